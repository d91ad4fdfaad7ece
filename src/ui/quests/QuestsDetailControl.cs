/*
 * Shows one quest in detail: its title, icon and condition text, a "current/target" progress
 * string, and the resource and item rewards laid out as award cards in NGUI grids. SetQuest must
 * run before ShowControl, because it loads the quest, the user's condition record, the condition
 * itself and its awards, and every other method reads those fields. ShowControl subscribes
 * UpdateControl to the UserQuest and UserQuestCondition sources. UpdateControl re-reads both
 * records from GameState, toggles the help and take-award buttons, and rebuilds the reward grids.
 * HideControl resets every field to its Defaults value and removes the spawned cards.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using dalbelix.data.model;
using dalbelix.data;
using dalbelix.components;
using dalbelix.quest;
using dalbelix.communication;
using dalbelix.communication.action;
using dalbelix.controllers;
using BestHTTP.JSON;

namespace dalbelix.ui.quests
{
    public class QuestsDetailControl : Control
    {
        #region SerializeFields

        [SerializeField] private ManagedLabel lblTitle;
        [SerializeField] private ManagedLabel lblConditionText;
        [SerializeField] private ManagedLabel lblExpCountLabel;
        [SerializeField] private UISprite spriteQuestIcon;
        [SerializeField] private GameObject goBottomPanel;
        [SerializeField] private GameObject goHelpButton;
        [SerializeField] private GameObject goTakeAwardButton;
        [SerializeField] private GameObject goRewards;
        [SerializeField] private GameObject goResourcesRewardGrid;
        [SerializeField] private GameObject goItemsTable;
        [SerializeField] private GameObject goItemsRewardGrid;
        [SerializeField] private GameObject goItemsRewardGrid2;
        #endregion

        #region Fields

        private UserQuest _userQuest;
        private PremiumAwards _awards;
        private Quest _quest;
        private QuestCondition _questCondition;
        private UserQuestCondition _userQuestCondition;
        #endregion

        public QuestsDetailControl() : base() { }

        public override ControlType getType()
        {
            return ControlType.Interface;
        }

        /// <summary>
        /// Loads all quest state from the static and per-user game data and returns this for
        /// chaining. The dictionary indexers throw if the quest or condition id is absent.
        /// List.Find takes the first condition whose UserQuestId matches, so any later matches are
        /// ignored.
        /// </summary>
        public QuestsDetailControl SetQuest(UserQuest userQuest)
        {
            this._userQuest = userQuest;
            this._quest = GameStateStatic.questsDict[this._userQuest.QuestId];
            this._userQuestCondition = GameState.userQuestConditionsList.Find(x => x.UserQuestId == this._userQuest.Id);
            this._questCondition = GameStateStatic.questConditionsDict[this._userQuestCondition.QuestConditionId];
            this._awards = _questCondition.getAwardPremiumItem().Awards.GetValueOrDefault();

            return this;
        }

        public override void ShowControl()
        {
            // Both subscriptions call UpdateControl by name, so progress and button state follow
            // server updates while the panel is open.
            DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.UserQuest, 0, "UpdateControl");
            DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.UserQuestCondition, 0, "UpdateControl");

            // Only the first showing of a quest sets its shown flag; later showings skip the call.
            if (! _userQuest.isQuestWasShown() ) {
                _userQuest.setQuestWasShown();
            }

            // A null icon name is passed as an empty string rather than null.
            KHAWUIHelper.setControlImage(spriteQuestIcon, _quest.Img1 ?? string.Empty);
            lblConditionText.setServerString(_questCondition.Name);
            lblTitle.setServerString(_quest.Name);
            // UpdateControl runs after base.ShowControl, so the buttons and reward grids are
            // filled once the control is shown.
            base.ShowControl();
            UpdateControl();

            goItemsRewardGrid2.GetComponent<UIGrid>().Reposition();
            // The items table is repositioned and the scroll view reset only when QuestHelper
            // reports the tutorial finished.
            if (QuestHelper.isTutorialFinished())
            {
                goItemsTable.GetComponent<UITable>().Reposition();
                MainScrollView.ResetPosition();
            }
        }

        public override void UpdateControl()
        {
            // Replaces the cached quest with the current entry from GameState.userQuestsList by
            // id, so finish and award flags reflect the latest data.
            this._userQuest = GameState.userQuestsList.Find(x => x.Id == this._userQuest.Id);
            // The help button shows while the quest is unfinished; the take-award button shows
            // only once it is finished and the award is not yet taken. At most one of the two is
            // visible.
            this.goHelpButton.SetActive(this._userQuest.isQuestFinished() ? false : true);
            this.goTakeAwardButton.SetActive((this._userQuest.isQuestFinished() && !this._userQuest.isAwardTaken()) ? true : false);
            
            // The condition record is looked up again by the refreshed quest id. The condition
            // definition and awards from SetQuest are kept.
            this._userQuestCondition = GameState.userQuestConditionsList.Find(x => x.UserQuestId == this._userQuest.Id);
            this.fillResourcesPanel();
            this.fillItemsGrid();
            // Grids are repositioned after both fills so the new cards are laid out.
            goItemsRewardGrid2.GetComponent<UIGrid>().Reposition();
            if (QuestHelper.isTutorialFinished())
            {
                goItemsTable.GetComponent<UITable>().Reposition();
            }
            base.UpdateControl();
            SetControlChanged();
        }

        /// <summary>
        /// Adds one award card for each resource in the awards that has a positive amount, in the
        /// fixed order Silver, Food, Stone, Iron, Wood, Gold, each with its own numeric code passed
        /// to SetResource. Zero or negative amounts add no card.
        /// </summary>
        private void fillResourcesPanel()
        {
            // Old cards are cleared first, so repeated updates don't stack duplicate cards.
            this.prepareGrid(goResourcesRewardGrid);

            if (_awards.Resources.HasValue)
            {
                if (_awards.Resources.GetValueOrDefault().Silver > 0)
                    goResourcesRewardGrid.get<QuestsDetailAwardCard>().SetResource(1, _awards.Resources.GetValueOrDefault().Silver).ShowControl();
                if (_awards.Resources.GetValueOrDefault().Food > 0)
                    goResourcesRewardGrid.get<QuestsDetailAwardCard>().SetResource(3, _awards.Resources.GetValueOrDefault().Food).ShowControl();
                if (_awards.Resources.GetValueOrDefault().Stone > 0)
                    goResourcesRewardGrid.get<QuestsDetailAwardCard>().SetResource(2, _awards.Resources.GetValueOrDefault().Stone).ShowControl();
                if (_awards.Resources.GetValueOrDefault().Iron > 0)
                    goResourcesRewardGrid.get<QuestsDetailAwardCard>().SetResource(4, _awards.Resources.GetValueOrDefault().Iron).ShowControl();
                if (_awards.Resources.GetValueOrDefault().Wood > 0)
                    goResourcesRewardGrid.get<QuestsDetailAwardCard>().SetResource(5, _awards.Resources.GetValueOrDefault().Wood).ShowControl();
                if (_awards.Resources.GetValueOrDefault().Gold > 0)
                    goResourcesRewardGrid.get<QuestsDetailAwardCard>().SetResource(6, _awards.Resources.GetValueOrDefault().Gold).ShowControl();
                // The grid is repositioned only when the awards carry a Resources entry.
                goResourcesRewardGrid.GetComponent<UIGrid>().Reposition();
            }
        }

        /// <summary>
        /// Spreads item awards over two grids: the first three items with a positive Id go to
        /// goItemsRewardGrid and the rest to goItemsRewardGrid2. Example: items with Ids 5, 0, 7,
        /// 9, 4 put 5, 7 and 9 in the first grid and 4 in the second; the 0 is skipped and not
        /// counted.
        /// </summary>
        private void fillItemsGrid()
        {
            prepareGrid(goItemsRewardGrid);
            prepareGrid(goItemsRewardGrid2);
            int cnt = 0;
            for (int i = 0; i < _awards.PremiumItemsLength; i++)
            {
                PremiumItems item = _awards.getPremiumItem(i);
                // The counter advances only for items that get a card, so skipped entries don't
                // shift the three-card split.
                if (item.Id > 0)
                {
                    (cnt < 3 ? goItemsRewardGrid : goItemsRewardGrid2).get<QuestsDetailAwardCard>().SetItem(item, _awards.PremiumItems(i).GetValueOrDefault().Count).ShowControl();
                    cnt++;
                }
            }
            goItemsRewardGrid.GetComponent<UIGrid>().Reposition();
        }

        public override void HideControl()
        {
            // Every quest field goes back to its Defaults value, so no state from this quest
            // survives into the next SetQuest.
            this._userQuest = Defaults.UserQuest;
            this._awards = Defaults.PremiumAwards;
            this._quest = Defaults.Quest;
            this._questCondition = Defaults.QuestCondition;
            this._userQuestCondition = Defaults.UserQuestCondition;

            // Hides and removes the cards in the first item grid and the resources grid.
            foreach (Transform i in goItemsRewardGrid.GetComponent<UIGrid>().GetChildList())
            {
                i.GetComponent<Control>().HideControl();
                i.GetComponent<Control>().RemoveControl();
            }
            foreach (Transform i in goResourcesRewardGrid.GetComponent<UIGrid>().GetChildList())
            {
                i.GetComponent<Control>().HideControl();
                i.GetComponent<Control>().RemoveControl();
            }
            base.HideControl();
        }

        /// <summary>
        /// Removes every Control among the grid's children, then clears the grid. hideInactive is
        /// turned off first so that NGUI's GetChildList also returns inactive children. It is
        /// turned back on before clear.
        /// </summary>
        public void prepareGrid(GameObject grid) {
            UIGrid uiGrid = grid.GetComponent<UIGrid>();

            // With hideInactive true, GetChildList would skip inactive cards and leave them
            // behind.
            uiGrid.hideInactive = false;

            List<Transform> children = uiGrid.GetChildList();
            foreach(Transform child in children) {
                Control childControl = child.GetComponent<Control>();
                if (childControl != null)
                    childControl.RemoveControl();
            }

            uiGrid.hideInactive = true;
            uiGrid.clear();
        }

        private string getExpCountLabelText(ManagedLabel mLabel)
        {
            return this._awards.Exp(0).GetValueOrDefault().Id.ToString();
        }

        /// <summary>
        /// Builds the "current/target" progress text. The branch is chosen by the condition's
        /// FType. For the listed types, progress is binary, "0/1" or "1/1". Type 19 compares
        /// capital-city stock against capacity. Type 47 extrapolates saved production over elapsed
        /// server time. Every other type uses the condition's Points against Data1.
        /// </summary>
        private string getStepsLabelText(ManagedLabel managedLabel)
        {
            string currentValueStr = string.Empty;
            string conditionValueStr = string.Empty;
            switch (_questCondition.FType)
            {
                // For these types only IsFinished matters: 1 gives "1/1", anything else "0/1".
                case 37:
                case 39:
                case 41:
                case 24:
                case 27:
                case 45:
                case 8:
                case 32:
                    if (_userQuest.IsFinished == 1)
                    {
                        currentValueStr = "1";
                    }
                    else
                    {
                        currentValueStr = "0";
                    }
                    conditionValueStr = "1";
                    break;
                // Data1 selects which capital-city store and capacity pair is read. A Data1 value
                // outside the listed cases leaves both at 0, giving "0/0".
                case 19:
                    double curPoints = 0;
                    double maxPoints = 0;
                    // The label is subscribed to City and CityProductivity because this value
                    // comes from city state rather than quest state.
                    DALBELIXHelper.AddSubsciption(managedLabel, DALBELIXDataSources.City, 0);
                    DALBELIXHelper.AddSubsciption(managedLabel, DALBELIXDataSources.CityProductivity, 0);
                    switch (_questCondition.Data1)
                    {
                        case 3:
                            curPoints = GameState.selfCapitalCity.getStoreEnergy();
                            maxPoints = GameState.selfCapitalCity.getMaxEnergy();
                            break;
                        case 5:
                            curPoints = GameState.selfCapitalCity.getStorePlastic();
                            maxPoints = GameState.selfCapitalCity.getMaxPlastic();
                            break;
                        case 4:
                            curPoints = GameState.selfCapitalCity.getStoreMetal();
                            maxPoints = GameState.selfCapitalCity.getMaxMetal();
                            break;
                        case 2:
                            curPoints = GameState.selfCapitalCity.getStoreFuel();
                            maxPoints = GameState.selfCapitalCity.getMaxFuel();
                            break;
                        case 1:
                            curPoints = GameState.selfCapitalCity.getStoreMoney();
                            maxPoints = GameState.selfCapitalCity.getMaxMoney();
                            break;
                    }
                    conditionValueStr = ((long)maxPoints).AsQuantityString();

                    // The current value is shown as the capacity when the quest is finished or
                    // stock exceeds capacity, so the text never reads above the target.
                    if (_userQuest.IsFinished == 1 || (long)curPoints >(long)maxPoints)
                    {
                        currentValueStr = conditionValueStr;
                    }
                    else
                    {
                        currentValueStr = ((long)curPoints).AsQuantityString();
                    }
                    break;
                case 47:
                    DALBELIXHelper.AddSubsciption(managedLabel, DALBELIXDataSources.City, 0);
                    DALBELIXHelper.AddSubsciption(managedLabel, DALBELIXDataSources.CityProductivity, 0);
                    double lastResourceValue = 0;
                    double lastCalcCooldown = 0;
                    double lastResourcePerHour = 0;
                    double bonusResourceValue = 0;

                    long _last_time = 0;
                    // Parses the condition's JSON Data. Any failure in decoding or casting is
                    // swallowed, and each value not yet read keeps its default of 0.
                    if (_userQuestCondition.Data != null)
                    {
                        try
                        {
                            object res = Json.Decode(_userQuestCondition.Data);
                            Dictionary<string, object> dRes = res as Dictionary<string, object>;
                            if (dRes.ContainsKey("last_res"))
                            {
                                lastResourceValue = (double)dRes["last_res"];
                            }
                            if (dRes.ContainsKey("last_time"))
                            {
                                _last_time = Convert.ToInt64(dRes["last_time"]);
                            }
                            if (dRes.ContainsKey("rslt_res"))
                            {
                                lastCalcCooldown = (double)dRes["rslt_res"];
                            }
                            if (dRes.ContainsKey("last_prod"))
                            {
                                lastResourcePerHour = (double)dRes["last_prod"];
                            }
                        }
                        catch
                        {
                        }
                    }

                    // Extra output accrues only when a positive hourly rate exists and server time
                    // is past the saved timestamp. Example: last_prod 600, 1800 seconds elapsed
                    // gives 600 * 1800 / 3600 = 300.
                    if (lastResourcePerHour > 0 && GameState.currentServerTime > _last_time)
                    {
                        bonusResourceValue = (double)lastResourcePerHour * (GameState.currentServerTime - _last_time) / 3600d;
                    }

                    conditionValueStr = _questCondition.Data1.AsQuantityString();

                    // Progress is rslt_res plus the accrued amount, capped at Data1 for display.
                    // Example: 1000 + 300 = 1300 against Data1 2000 gives "1300/2000", while 2100
                    // would show "2000/2000".
                    if (_userQuest.IsFinished == 1 || (long)(lastCalcCooldown + bonusResourceValue) >_questCondition.Data1)
                    {
                        currentValueStr = conditionValueStr;
                    }
                    else
                    {
                        currentValueStr = ((long)(lastCalcCooldown + bonusResourceValue)).AsQuantityString();
                    }
                    break;
                // Finished quests show the target as the current value; otherwise the user
                // condition's Points is shown.
                default:
                    conditionValueStr = _questCondition.Data1.AsQuantityString();
                    if (_userQuest.IsFinished == 1)
                    {
                        currentValueStr = conditionValueStr;
                    }
                    else
                    {
                        currentValueStr = _userQuestCondition.Points.AsQuantityString();
                    }
                    break;
            }

            return string.Format("{0}/{1}", currentValueStr, conditionValueStr);
        }

        /// <summary>
        /// Asks QuestHelper for help with the current condition, but only when both the quest and
        /// the condition have positive ids. In map mode it first closes every stacked control. It
        /// then hides this panel.
        /// </summary>
        private bool helpButtonClick(GameObject go)
        {
            if (_quest.Id > 0 && _userQuestCondition.Id > 0)
            {
                QuestHelper.helpUserWithQuestCondition(this._userQuestCondition, this._quest.Id, this._quest.ChapterId);
            }

            if (GameController.CurrentMode == GameMode.Map)
            {
                ControlManager.HideAllVisibleStackControls();
            }

            this.HideControl();

            return true;
        }

        /// <summary>
        /// Requests the reward only for a user quest with a positive id. The panel is hidden either
        /// way.
        /// </summary>
        private bool takeAwardButtonClick(GameObject go)
        {
            if (_userQuest.Id > 0)
            {
                Action_WRAPPER_QUEST_GET_REWARD.create(_userQuest.Id);
            }

            this.HideControl();

            return true;
        }
    }
}
