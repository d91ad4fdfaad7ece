/*
 * Shows the player's current quests as a scrollable grid of cards while the city is in its normal
 * mode. ShowControl hides the viewport in any other mode or when another viewport is fullscreen.
 * Otherwise it subscribes to the UserQuest data source so that UpdateControl runs again whenever
 * quest data changes. Each refresh clears the grid and rebuilds it with finished quests first,
 * then unfinished ones grouped by category. The count of finished quests is kept between refreshes
 * so that a sound plays only when it grows.
 */
using synelix.subscription;
using dalbelix.components;
using dalbelix.controllers;
using dalbelix.data;
using dalbelix.data.model;
using dalbelix.quest;
using dalbelix.ui.quest_line;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Z.Linq;

namespace dalbelix.ui.viewport
{
    class ViewPortQuestLine : Control
    {
        [SerializeField]
        GameObject goPanelBackground;

        [SerializeField]
        GameObject goScrollView;

        [SerializeField]
        GameObject goGrid;

        public const int CATEGORY_BUILD = 1;
        public const int CATEGORY_SCIENCES = 2;
        public const int CATEGORY_HIRE_UNITS = 3;
        public const int CATEGORY_OTHER = 4;
        public const int CATEGORY_COMPLETED = 5;

        const int SCROLL_TOP_OFFSET = 160;
        const int SCROLL_BOTTOM_OFFSET = 80;
        /// <summary>
        /// Unfinished quests are laid out in the order of this list.
        /// </summary>
        List<int> categories = new List<int>() { CATEGORY_COMPLETED, CATEGORY_BUILD, CATEGORY_SCIENCES, CATEGORY_HIRE_UNITS, CATEGORY_OTHER };

        UIGrid _grid;
        UIPanel _scrollViewPanel;
        /// <summary>
        /// Finished-quest count from the previous refresh, compared with the new count to decide
        /// whether to play the sound.
        /// </summary>
        int _lastCompletedQuestsCount;
        int _newCompletedQuestsCount;
        public override ControlType getType()
        {
            return ControlType.Viewport;
        }
        public override void ShowControl()
        {
            if (GameController.CurrentMode != GameMode.City || GameController.CurrentCityMode != CityMode.Normal || ControlManager.isViewportFullscreen())
            {
                HideControl();
                return;
            }
            // Registers UpdateControl as the callback, so any quest data change rebuilds the whole
            // grid.
            DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.UserQuest, 0, "UpdateControl");
            base.ShowControl();
            UpdateControl();
            // Scrolls back to the start after the grid has been filled and positioned.
            goScrollView.GetComponent<UIScrollView>().ResetPosition();
        }

        /// <summary>
        /// Finished quests are added as cards straight away, so they sit ahead of all unfinished
        /// ones. Unfinished quests are held in per-category lists until the loop ends and are then
        /// added in the order given by categories.
        /// </summary>
        void fillQuestGrid()
        {
            prepareGrid();

            Dictionary<int, List<UserQuest>> userQuestDict = new Dictionary<int, List<UserQuest>>();

            _newCompletedQuestsCount = 0;

            foreach (UserQuest userQuest in QuestHelper.GetActualUserQuests())
            {
                // Finds the condition record linked to this quest so its type and map visibility
                // can be read.
                int index = GameState.userQuestConditionsList.FindIndex((x) => x.UserQuestId == userQuest.Id);
                UserQuestCondition crntUserQuestCondition = GameState.userQuestConditionsList[index];
                QuestCondition condition = GameStateStatic.questConditionsDict[crntUserQuestCondition.QuestConditionId];

                // In map mode, quests whose condition does not ask to be shown on the map are
                // skipped and are not counted.
                if (GameController.CurrentMode == GameMode.Map && !condition.needShowOnMap())
                {
                    continue;
                }

                if (userQuest.isQuestFinished())
                {
                    _newCompletedQuestsCount++;
                    Controls.get<QuestLineCard>(_grid.gameObject).SetQuest(userQuest).ShowControl();
                    continue;
                }

                // A category that is missing from categories is still collected here but never
                // displayed.
                int crntCategory = QuestConstants.questTypes[condition.FType];

                if (!userQuestDict.ContainsKey(crntCategory))
                {
                    userQuestDict.Add(crntCategory, new List<UserQuest>());
                }

                userQuestDict[crntCategory].Add(userQuest);
            }

            // For example, going from 2 finished quests to 3 plays the sound. Going from 3 to 1
            // plays nothing but lowers the baseline to 1.
            if(_newCompletedQuestsCount > _lastCompletedQuestsCount)
            {
                SoundPlayerFunctions.PlaySound(42); 
            }

            _lastCompletedQuestsCount = _newCompletedQuestsCount;

            for (int i = 0; i < categories.Count; i++)
            {
                if (!userQuestDict.ContainsKey(categories[i]))
                {
                    continue;
                }

                foreach (UserQuest userQuest in userQuestDict[categories[i]])
                {
                    Controls.get<QuestLineCard>(_grid.gameObject).SetQuest(userQuest).ShowControl();
                }
            }

            _grid.Reposition();
        }

        public override void UpdateControl()
        {
            fillQuestGrid();
            UpdatePosition();
            base.UpdateControl();
        }

        public override void HideControl()
        {
            if (_grid != null)
            {
                // Each card is hidden and then removed so that no card stays attached after the
                // viewport closes.
                foreach (Transform child in _grid.GetChildList())
                {
                    child.GetComponent<Control>().HideControl();
                    child.GetComponent<Control>().RemoveControl();
                }
            }

            base.HideControl();
        }

        public void prepareGrid()
        {
            _grid = goGrid.GetComponent<UIGrid>();
            // Turning hideInactive off makes GetChildList include inactive children, so hidden
            // cards are removed as well. It is switched back on before the grid is cleared.
            _grid.hideInactive = false;
            var c = _grid.GetChildList();
            foreach (var a in c.Where((t) => t.GetComponent<Control>() != null))
                a.GetComponent<Control>().RemoveControl();
            _grid.hideInactive = true;
            _grid.clear();
        }

        public void UpdateScrollPosition()
        {
            int topPosition = Controls.get<ViewPortProgressMobile>().GetInterfaceHeight();
            // The scroll view's reserved height is both fixed offsets plus the mobile interface
            // height. For example, 160 + 80 + 100 = 340.
            goScrollView.GetComponent<UIScrollView>().ResizeScrollViewOnMobiles(SCROLL_TOP_OFFSET + SCROLL_BOTTOM_OFFSET + topPosition);
        }

        public override void UpdatePosition()
        {
            MoveToTop(-860f, MoveType.Default);
            MoveToLeft(0f, MoveType.Default);
            base.UpdatePosition();
        }
    }
}
