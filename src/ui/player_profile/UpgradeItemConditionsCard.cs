/*
 * Builds the list of quest conditions that unlock an item's upgrade. SetCard finds the quest tied
 * to the item, empties the conditions grid, adds one UpgradeItemConditionCard per condition and
 * stretches the background down to the last card. Progress comes from the user's quest conditions
 * when the player's hero wears the item, and is shown as 0 otherwise.
 */
using System.Collections.Generic;
using System.Linq;
using dalbelix.components;
using dalbelix.data;
using dalbelix.data.model;
using dalbelix.ui.upgrade;
using UnityEngine;

namespace dalbelix.ui.player_profile
{
    public class UpgradeItemConditionsCard : Control
    {
        [SerializeField] private GameObject goBG;
        [SerializeField] private GameObject goConditionsGrid;
        private HeroItemsStatic _item;
        private HeroItemsStatic _newitem = Defaults.HeroItemsStatic;

        public override ControlType getType()
        {
            return ControlType.SliderCard;
        }

        public override void ShowControl()
        {
            base.ShowControl();
        }

        public UpgradeItemConditionsCard SetCard(HeroItemsStatic item)
        {
            _item = item;
            // First throws if no item quest refers to this item, so SetCard requires the item to
            // have an upgrade quest; if there are several, the first one found is used.
            var heroItemQuest = GameStateStatic.heroItemQuestsDict.Values.First(x => x.ItemId == _item.Id);
            var questId = heroItemQuest.QuestId;

            _newitem = GameStateStatic.heroItemsStaticsDict[heroItemQuest.NewItemId];

            // Collects the condition ids of that quest, which are used to pick out the user's own
            // progress entries.
            List<int> conditionsId = GameStateStatic.questConditionsDict.Values.Where(condition => condition.QuestId == questId).Select(condition => condition.Id).ToList();

            var userQuestConditions = GameState.userQuestConditionsList.Where(condition => conditionsId.Contains(condition.QuestConditionId)).ToList();

            // Existing cards are removed before the grid's own clear, so repeated SetCard calls
            // start from an empty list.
            foreach (Transform child in goConditionsGrid.transform)
            {
                var control = child.GetComponent<Control>();
                if (control != null)
                {
                    control.RemoveControl();
                }
            }

            goConditionsGrid.GetComponent<UIGrid>().clear();

            GameObject lastGoContainer = null;

            if (_item.IsDressed(GameState.selfHeroId))
            {
                // For a worn item there is one card per user progress entry, so a condition with
                // no entry for this user gets no card.
                foreach (var variable in userQuestConditions)
                {
                    QuestCondition questCondition = GameStateStatic.questConditionsDict[variable.QuestConditionId];
                    var cond = Controls.get<UpgradeItemConditionCard>(goConditionsGrid);
                    cond.SetCard(new ConditionProgress(questCondition.GetDescription(), variable.Points,
                        questCondition.Data1));
                    NGUITools.SetActive(cond.gameObject, true);

                    lastGoContainer = cond.gameObject;
                }
            }
            else
            {
                List<QuestCondition> conditions = GameStateStatic.questConditionsDict.Values
                    .Where(x => x.QuestId == questId)
                    .ToList();
                foreach (var variable in conditions)
                {
                    var cond = Controls.get<UpgradeItemConditionCard>(goConditionsGrid);
                    cond.SetCard(new ConditionProgress(variable.GetDescription(), 0, variable.Data1));
                    NGUITools.SetActive(cond.gameObject, true);

                    lastGoContainer = cond.gameObject;
                }
            }

            // Anchoring the background's bottom edge to the last card makes it grow with the list;
            // with no cards, the anchor keeps its previous target.
            if (lastGoContainer != null)
            {
                goBG.GetComponent<UIWidget>().bottomAnchor.target = lastGoContainer.transform;
            }
            return this;
        }

        private string getTitleText(ManagedLabel mLabel)
        {
            return _newitem.GetBonusDescriptionString();
        }
    }
}
