/*
 * Drives a science detail window for one research topic in the player's city. It shows current and
 * next level text, resource and crystal costs, and one of several state panels. SetScience and
 * SetParentControl prepare the window, and then ShowControl subscribes to city and science data so
 * that UpdateControl runs again whenever that data changes. UpdateControl re-reads the science
 * from game state and picks which panel to show: max level, own research in progress, other
 * research in progress, blocked by restrictions, or buy. The ManagedLabel getters and click
 * handlers then read the fields that this refresh fills.
 */
using System.Collections.Generic;
using dalbelix.components;
using dalbelix.communication.action;
using dalbelix.data.model;
using UnityEngine;
using dalbelix.ui.acceleration;
using dalbelix.ui.additional_info;
using dalbelix.ui.bank;
using dalbelix.ui.education;
using dalbelix.ui.popups;
using dalbelix.ui.quest_model;
using dalbelix.ui.treasury;
using dalbelix.ui.troop_shop;
using dalbelix.quest.model;
using dalbelix.quest.Header;
using dalbelix.quest;
using dalbelix.data;
using dalbelix.ui.battle_model;

namespace dalbelix.ui.science
{
    /// <summary>
    /// Window control that must get its parent through SetParentControl before ShowControl,
    /// UpdateControl or HideControl run, because all three dereference parentControl.
    /// </summary>
    public class ScienceInfoWindow : Control
    {
        [SerializeField]
        private UISprite spriteScienceImage;
        [SerializeField]
        private UISprite spriteCurrentLevelIcon;
        [SerializeField]
        private UISprite spriteNextLevelIcon;

        [SerializeField]
        private GameObject goBGPanel;
        [SerializeField]
        private GameObject goScienceInfoPanel;
        [SerializeField]
        private GameObject goLevelDescriptions;
        [SerializeField]
        private GameObject goNextLevelPanel;
        [SerializeField]
        private GameObject goBuyPanel;
        [SerializeField]
        private GameObject goProcessPanel;
        [SerializeField]
        private GameObject goProgressBarPanel;
        [SerializeField]
        private GameObject goProgressTimeLabel;
        [SerializeField]
        private GameObject goFinishButton;
        [SerializeField]
        private GameObject goAccelerationButton;

        [SerializeField]
        private GameObject goBlockedPanel;
        [SerializeField]
        private GameObject goGridRestrictions;
        [SerializeField]
        private GameObject goMaxLevelPanel;
        [SerializeField]
        private GameObject goOtherScienceProcessPanel;

        [SerializeField]
        private GameObject goBlueBG;
        [SerializeField]
        private GameObject goRedBG;

        /// <summary>
        /// Science being displayed; when the player owns it, this is the level they have now.
        /// </summary>
        private Science _science;
        private CityScience _cityScience;
        /// <summary>
        /// Index into GameState.citySciencesList for the player's own record of this science; -1
        /// means the player has not studied it yet.
        /// </summary>
        private int _userScience;
        /// <summary>
        /// Level that researching or buying would produce; when the science is not owned, this is
        /// the same object as _science.
        /// </summary>
        private Science _scienceNextLevel;
        /// <summary>
        /// Requirements for reaching _scienceNextLevel; an empty list makes
        /// _allRestrictionsComplete true.
        /// </summary>
        private List<ScienceRestriction> _restrictions = new List<ScienceRestriction>();
        /// <summary>
        /// Lets Update watch the finish threshold only while this science's own research is in
        /// progress; UpdateControl sets it and Update clears it once.
        /// </summary>
        private bool _run = false;
        /// <summary>
        /// FinishTime of the running research, kept for the threshold check in Update.
        /// </summary>
        private long _researchTime = 0;
        private const int BLOCKED_PANEL_HEX_BG_HEIGHT = 430;
        private const int RESTRICTIONS_POS = 67;
        private bool _allRestrictionsComplete = false;
        private Control parentControl;

        /// <summary>
        /// Crystal cost label color used when the player cannot afford the cost.
        /// </summary>
        private Color32 COLOR_RED = new Color32(255, 0, 10, 255);

        //city
        private City _city = Defaults.City;
        /// <summary>
        /// Research queue entry shown in the process panel; the Defaults value has an Id below 1,
        /// which disables acceleration and finish clicks.
        /// </summary>
        private CityQueueScience _productionSciences = Defaults.CityQueueScience;

        //RestrictionCard
        private List<RestrictionCard> cards = new List<RestrictionCard>();

        public ScienceInfoWindow()
        {
        }

        #region Control
        public override ControlType getType() { return ControlType.Window; }

        /// <summary>
        /// Swaps the acceleration button for the finish button once server time enters a bonus
        /// window before the research ends, and only after the tutorial is finished.
        /// </summary>
        private void Update()
        {
            if (_run)
            {
                // With a VIP bonus of 0.5, the window becomes 300 × 1.5 = 450 units of server
                // time, so a research finishing at 10000 shows the finish button from 9550 on.
                float research_bonus = 1 + Bonus.getBonusAmountByType(BonusType.VipFasterScience, true);
                long bonus_finish_time = _researchTime - (long)(300f * research_bonus);
                if (GameState.currentServerTime >= bonus_finish_time && QuestHelper.isTutorialFinished())
                {
                    // Clearing _run first makes the swap happen once; a later UpdateControl turns
                    // the acceleration button back on and sets _run again.
                    _run = false;
                    goAccelerationButton.SetActive(false);
                    goFinishButton.SetActive(true);
                }

            }
        }

        /// <summary>
        /// Chooses the science to show and returns this, so calls can be chained. A non-negative
        /// userScience reads the owned record and its next level. Otherwise the given science is
        /// shown as the level to learn.
        /// </summary>
        public ScienceInfoWindow SetScience(Science science, int userScience = -1 )
        {
            _userScience = userScience;
            // Stops any threshold watch left from a science shown earlier.
            _run = false;

            //setup process IDs
            _userId = GameState.selfUserId;
            _cityId = GameState.selfCityId;
            
            if (_userScience > -1)
            {
                _cityScience = GameState.citySciencesList[_userScience];
                _science = GameStateStatic.sciencesDict[_cityScience.ScienceId];
                _scienceNextLevel = _science.NextLevel();
            }
            else
            {
                _cityScience = Defaults.CityScience;
                _science = science;
                _scienceNextLevel = _science;
            }

            spriteScienceImage.setControlImage(_science.Image);

            return this;
        }

        /// <summary>
        /// Reads the city first, subscribes to three data sources with "UpdateControl" as the
        /// callback name, and then, after the base show, gives the background and scroll panels the
        /// parent's depth so they draw at its level. It ends with a first refresh.
        /// </summary>
        public override void ShowControl()
        {
            _city = getCity();

            this.AddSubsciption(DALBELIXDataSources.City, CityId, "UpdateControl");
            this.AddSubsciption(DALBELIXDataSources.CityProductivity, 0, "UpdateControl");
            this.AddSubsciption(DALBELIXDataSources.CityScience, 0, "UpdateControl");

            base.ShowControl();

            // Copying depth means this only works after SetParentControl.
            goBGPanel.GetComponent<UIPanel>().depth = parentControl.GetComponent<UIPanel>().depth;
            ControlManager.AddPanel(goBGPanel.GetComponent<UIPanel>());

            MainScrollView.GetComponent<UIPanel>().depth = parentControl.GetComponent<UIPanel>().depth;
            ControlManager.AddPanel(MainScrollView.GetComponent<UIPanel>());
            // The scroll view is resized and moved back to the top so a window opened again does
            // not keep an old scroll offset.
            MainScrollView.GetComponent<UIScrollView>().ResizeScrollViewOnMobiles(0);
            MainScrollView.GetComponent<UIScrollView>().ResetPosition();

            UpdateControl();
        }

        /// <summary>
        /// Rebuilds the whole window from current game state. It hides every state panel and then
        /// turns on exactly one of them, so panels from an earlier state never stay visible. It is
        /// also the subscription callback, so it runs on each city or science update.
        /// </summary>
        public override void UpdateControl()
        {
            _city = getCity();

            //hide all dynamic panels
            goBuyPanel.SetActive(false);
            goBlockedPanel.SetActive(false);
            goProcessPanel.SetActive(false);
            goOtherScienceProcessPanel.SetActive(false);
            goMaxLevelPanel.SetActive(false);

            //get science


            _userScience = parentControl.GetComponent<ScienceControl>().GetUserScience();

            if (_userScience > -1)
            {
                _cityScience = GameState.citySciencesList[_userScience];
                _science = GameStateStatic.sciencesDict[_cityScience.ScienceId];
                _scienceNextLevel = _science.NextLevel();
            }

            //get science process info
            _productionSciences = Defaults.CityQueueScience;

            SetLevelDescriptionPanel();

            //set switch dynamic panel
            if (_science.Level == _science.GetMaxLevel() && IsScienceResearched(_science.Level)) // check Max level
            {
                goBlueBG.SetActive(true);
                goRedBG.SetActive(false);

                goMaxLevelPanel.SetActive(true);
            }
            else if ((_productionSciences.Id > 0) && (_productionSciences.FinishTime > _productionSciences.StartTime)) //check process
            {
                Science ps = GameStateStatic.sciencesDict[_productionSciences.ScienceId];
                // Research of the same FType as this science gets the progress panel; research of
                // a different type gets the red notice panel.
                if (ps.FType == _science.FType)    //production
                {
                    goBlueBG.SetActive(true);
                    goRedBG.SetActive(false);

                    // The countdown is stopped before its time is changed, so it restarts from the
                    // new value instead of carrying on.
                    goProgressTimeLabel.GetComponent<KHAWUICountDown>().stop();
                    float full = _productionSciences.FinishTime - _productionSciences.StartTime;
                    // Example: StartTime 1000, FinishTime 1600 and server time 1300 give full 600,
                    // passed 300, and a countdown of 300.
                    float passed = (int)(GameState.currentServerTime - _productionSciences.StartTime);
                    goProgressBarPanel.GetComponent<KHAWUIProgress>().full = full;
                    goProgressBarPanel.GetComponent<KHAWUIProgress>().passed = passed;
                    goProgressTimeLabel.GetComponent<KHAWUICountDown>().time = full - passed;
                    goProgressTimeLabel.GetComponent<KHAWUICountDown>().start();
                    goProgressBarPanel.GetComponent<KHAWUIProgress>().start();
                    goAccelerationButton.SetActive(true);
                    goFinishButton.SetActive(false);

                    goProcessPanel.SetActive(true);

                    _researchTime = _productionSciences.FinishTime;
                    _run = true;
                }
                else //other process
                {
                    goBlueBG.SetActive(false);
                    goRedBG.SetActive(true);

                    goOtherScienceProcessPanel.SetActive(true);
                }
            }
            else if (_restrictions.Count > 0 && !_allRestrictionsComplete)
            {
                goBlueBG.SetActive(false);
                goRedBG.SetActive(true);

                foreach (RestrictionCard card in cards)
                {
                    card.RemoveControl();
                }
                cards.Clear();

                foreach (ScienceRestriction restriction in _restrictions)
                {
                    RestrictionCard card = Controls.get<RestrictionCard>(goGridRestrictions).SetRestriction(restriction.FType, restriction.Value);
                    card.ShowControl();
                    cards.Add(card);
                }
                
                // The grid is repositioned after all cards are added, so the layout covers the
                // full set.
                goGridRestrictions.GetComponent<UIGrid>().Reposition();
                
                goBlockedPanel.SetActive(true);
                // Two or more cards move the grid up by RESTRICTIONS_POS; a single card stays at
                // the origin.
                goGridRestrictions.transform.localPosition = new UnityEngine.Vector3(0, (cards.Count > 1) ? RESTRICTIONS_POS : 0);
            }
            else
            {
                // Fallback state: nothing blocks research, so the buy panel with costs is shown.
                goBlueBG.SetActive(true);
                goRedBG.SetActive(false);
                
                goBuyPanel.SetActive(true);
            }

            // The base refresh comes after the field updates, so labels bound to the getters below
            // read the new values.
            base.UpdateControl();
            SetControlChanged();
        }

        /// <summary>
        /// Tells the parent ScienceControl to close its detail view and destroys the restriction
        /// cards before the base hide.
        /// </summary>
        public override void HideControl()
        {
            parentControl.GetComponent<ScienceControl>().HideDetail();
            foreach (RestrictionCard card in cards)
            {
                card.RemoveControl();
            }
            cards.Clear();

            base.HideControl();
        }
        public ScienceInfoWindow SetParentControl(Control control)
        {
            parentControl = control;
            return this;
        }
        #endregion
        #region Public

        /// <summary>
        /// Compares the level stored in game state for the owned record with the given level. It
        /// always returns false while _userScience is -1. Example: stored level 3 gives true for
        /// level 3 and false for level 4.
        /// </summary>
        public bool IsScienceResearched(int level)
        {
            if (_userScience > -1)
            {
                if (GameStateStatic.sciencesDict[GameState.citySciencesList[_userScience].ScienceId].Level >= level)
                {
                    return true;
                }
            }
            return false;
        }

        #endregion
        #region Private
        /// <summary>
        /// Sets _productionSciences from the queue, shows or hides the next-level panel, picks
        /// which restriction list applies, and computes _allRestrictionsComplete. UpdateControl
        /// relies on all four results.
        /// </summary>
        private void SetLevelDescriptionPanel()
        {
            if (GameState.cityQueueSciencesList.Count > 0)
            {
                _productionSciences = GameState.cityQueueSciencesList[0];
            }

            // A next level above 1 means there is a real upgrade to describe, so its restrictions
            // are the ones that apply.
            if (_scienceNextLevel.Id > 0 && _scienceNextLevel.Level > 1)
            {
                goNextLevelPanel.SetActive(true);

                // Anchors are refreshed before the blocked look is applied, so the sprite is
                // placed correctly once the panel becomes active.
                spriteNextLevelIcon.UpdateAnchors();
                KHAWUIHelper.SetSpriteBlockedForMobile(true, spriteNextLevelIcon.gameObject);

                goLevelDescriptions.GetComponent<UITable>().Reposition();
                _restrictions = _scienceNextLevel.GetScienceRestrictions();
            }
            else
            {
                // An unowned science at level 1 shows its own restrictions; an owned one with no
                // next level has none to check.
                if (_userScience < 0)
                {
                    _restrictions = _science.GetScienceRestrictions();
                }
                else
                {
                    _restrictions = new List<ScienceRestriction>();
                }

                goNextLevelPanel.SetActive(false);
                goLevelDescriptions.GetComponent<UITable>().Reposition();
            }

            // Starts at true and stops at the first unmet restriction, so an empty list counts as
            // complete.
            _allRestrictionsComplete = true;
            foreach (var restriction in _restrictions)
            {
                if (RestrictionCard.isRestrictionNotCompleted(restriction.FType, restriction.Value))
                {
                    _allRestrictionsComplete = false;
                    break;
                }
            }
        }

        
        /// <summary>
        /// Checks the next level's five resource costs against the city store and returns false on
        /// the first cost the city cannot cover; a zero cost is never checked.
        /// </summary>
        private bool CheckResearchState()
        {
            if (_scienceNextLevel.GetCostFuel() > 0)
            {
                if (_scienceNextLevel.GetCostFuel() > CityExt.getStoreFuel(getCity()))
                {
                    return false;
                }
            }
            if (_scienceNextLevel.GetCostEnergy() > 0)
            {
                if (_scienceNextLevel.GetCostEnergy() > CityExt.getStoreEnergy(getCity()))
                {
                    return false;
                }
            }
            if (_scienceNextLevel.GetCostMetal() > 0)
            {
                if (_scienceNextLevel.GetCostMetal() > CityExt.getStoreMetal(getCity()))
                {
                    return false;
                }
            }
            if (_scienceNextLevel.GetCostMoney() > 0)
            {
                if (_scienceNextLevel.GetCostMoney() > CityExt.getStoreMoney(getCity()))
                {
                    return false;
                }
            }
            if (_scienceNextLevel.GetCostPlastic() > 0)
            {
                if (_scienceNextLevel.GetCostPlastic() > CityExt.getStorePlastic(getCity()))
                {
                    return false;
                }
            }
            return true;
        }

        #endregion

        #region ControlMethod

        /// <summary>
        /// Each getter below feeds a ManagedLabel and returns null while its science has an Id
        /// below 1, which leaves the label without text.
        /// </summary>
        private string getNameLabelText(ManagedLabel mLabel)
        {
            if (_science.Id < 1)
            {
                return null;
            }
            return _science.GetName();
        }

        private string getProgressScienceNameLabelText(ManagedLabel mLabel)
        {
            if (_scienceNextLevel.Id < 1)
            {
                return null;
            }
            // Gives the name, the lowercased localized "level" word and the level number,
            // separated as "name - level 4".
            return string.Format("{0} - {1} {2}", _scienceNextLevel.GetName(), Localization.Get("LEVEL_LOWER").ToLower(), _scienceNextLevel.Level);
        }

        private string getLevelCountText(ManagedLabel mLabel)
        {
            if (_science.Id < 1)
            {
                return null;
            }
            return _science.Level.ToString();
        }

        private string getNextLevelCountText(ManagedLabel mLabel)
        {
            if (_scienceNextLevel.Id < 1)
            {
                return null;
            }
            return _scienceNextLevel.Level.ToString();
        }

        private string getCurrentLevelTxtText(ManagedLabel mLabel)
        {
            if (_science.Id < 1)
            {
                return null;
            }
            return Localization.Get("CURRENT_LEVEL") + " (" + _science.Level + "):";
        }

        private string getNextLevelTxtText(ManagedLabel mLabel)
        {
            if (_scienceNextLevel.Id < 1)
            {
                return null;
            }
            return Localization.Get("NEXT_LEVEL") + " (" + _scienceNextLevel.Level + "):";
        }

        private string getCurrentLevelDescriptionText(ManagedLabel mLabel)
        {
            if (_science.Id < 1)
            {
                return null;
            }
            return _science.GetDescription();
        }

        private string getNextLevelDescriptionText(ManagedLabel mLabel)
        {
            if (_scienceNextLevel.Id < 1)
            {
                return null;
            }
            return _scienceNextLevel.GetDescription();
        }

        private string getCurrentLevelPowerText(ManagedLabel mLabel)
        {
            if (_science.Id < 1)
            {
                return null;
            }
            return string.Format("{0} {1}", Localization.Get("POWER_COLON"), _science.Rating);
        }

        private string getNextLevelPowerText(ManagedLabel mLabel)
        {
            if (_scienceNextLevel.Id < 1)
            {
                return null;
            }
            return string.Format("{0} {1}", Localization.Get("POWER_COLON"), _scienceNextLevel.Rating);
        }

        /// <summary>
        /// The five resource getters follow the same pattern: "cost/stock", with the stock wrapped
        /// in an [ED1C24]…[-] color tag when the cost is positive and larger than the stock. With
        /// cost 500 and stock 300, the stock part is tagged; with cost 0, it never is.
        /// </summary>
        private string getFuelCountText(ManagedLabel mLabel)
        {
            if (_scienceNextLevel.Id < 1)
            {
                return null;
            }
            int cost = _scienceNextLevel.GetCostFuel();
            long have = _city.getStoreFuel();
            string cityStoreColored = (cost > 0 && cost > _city.getStoreFuel()) ? string.Format("[ED1C24]{0}[-]", have.AsQuantityString()) : have.AsQuantityString();
            return string.Format("{0}/{1}", cost.AsQuantityString(), cityStoreColored);
        }

        private string getEnergyCountText(ManagedLabel mLabel)
        {
            if (_scienceNextLevel.Id < 1)
            {
                return null;
            }
            int cost = _scienceNextLevel.GetCostEnergy();
            long have = _city.getStoreEnergy();
            string cityStoreColored = (cost > 0 && cost > _city.getStoreEnergy()) ? string.Format("[ED1C24]{0}[-]", have.AsQuantityString()) : have.AsQuantityString();
            return string.Format("{0}/{1}", cost.AsQuantityString(), cityStoreColored);
        }


        private string getMetalCountText(ManagedLabel mLabel)
        {
            if (_scienceNextLevel.Id < 1)
            {
                return null;
            }

            int cost = _scienceNextLevel.GetCostMetal();
            long have = _city.getStoreMetal();
            string cityStoreColored = (cost > 0 && cost > _city.getStoreMetal()) ? string.Format("[ED1C24]{0}[-]", have.AsQuantityString()) : have.AsQuantityString();
            return string.Format("{0}/{1}", cost.AsQuantityString(), cityStoreColored);
        }

        private string getMoneyCountText(ManagedLabel mLabel)
        {
            if (_scienceNextLevel.Id < 1)
            {
                return null;
            }
            int cost = _scienceNextLevel.GetCostMoney();
            long have = _city.getStoreMoney();
            string cityStoreColored = (cost > 0 && cost > _city.getStoreMoney()) ? string.Format("[ED1C24]{0}[-]", have.AsQuantityString()) : have.AsQuantityString();
            return string.Format("{0}/{1}", cost.AsQuantityString(), cityStoreColored);
        }

        private string getPlasticCountText(ManagedLabel mLabel)
        {
            if (_scienceNextLevel.Id < 1)
            {
                return null;
            }
            int cost = _scienceNextLevel.GetCostPlastic();
            long have = _city.getStorePlastic();
            string cityStoreColored = (cost > 0 && cost > _city.getStorePlastic()) ? string.Format("[ED1C24]{0}[-]", have.AsQuantityString()) : have.AsQuantityString();
            return string.Format("{0}/{1}", cost.AsQuantityString(), cityStoreColored);
        }

        private string getTimeLabelText(ManagedLabel mLabel)
        {
            if (_scienceNextLevel.Id < 1)
            {
                return null;
            }
            // Shows the research duration using the ToString of the value GetResearchingTime
            // returns.
            return _scienceNextLevel.GetResearchingTime().ToString();
        }

        private string getCrystalsCountLabelText(ManagedLabel mLabel)
        {
            if (_scienceNextLevel.Id < 1)
            {
                return null;
            }
            // The crystal cost is computed by the city for the next level, and the label color is
            // set on every call because the same label is reused across refreshes.
            long cost = _city.getDynamicCostGold(_scienceNextLevel);
            if ((cost > 0) && (cost > getUser().Money))
            {
                mLabel.lbl.color = COLOR_RED;
            }
            else
            {
                mLabel.lbl.color = Color.white;
            }
            return cost.getFormattedNumber();
        }

        #endregion

        #region ControlButtonMethod

        /// <summary>
        /// Label for the study button area. A running research with a duration above 1 takes
        /// priority and shows its queued level. Otherwise the label shows "studied" at max level,
        /// the next level for an owned science, or the shown level for one not yet owned.
        /// </summary>
        private string getDividerLabelText(ManagedLabel mLabel)
        {
            if ((_productionSciences.Id > 0) && (_productionSciences.FinishTime - _productionSciences.StartTime > 1))
            {
                return string.Format("{0} {1} {2}", Localization.Get("STUDY"),
                    GameStateStatic.sciencesDict[_productionSciences.ScienceId].Level.ToString(),
                    Localization.Get("LVL"));
            }

            if (_science.Id < 1)
            {
                return null;
            }

            if (IsScienceResearched(_science.Level))
            {
                if (_science.Level == _science.GetMaxLevel())
                {
                    return Localization.Get("STUDIED");
                }
                // Example: an owned science at level 2, max 5, reads as study 3.
                return string.Format("{0} {1} {2}", Localization.Get("STUDY"), (_science.Level+1).ToString(), Localization.Get("LVL"));
            }
            else
            {
                return string.Format("{0} {1} {2}", Localization.Get("STUDY"), _science.Level.ToString(), Localization.Get("LVL"));
            }
        }

        #endregion

        #region ClickMethods
        /// <summary>
        /// Sends a start-research action paid with resources, or opens an assistant pointing to the
        /// treasury's special category when a resource is short.
        /// </summary>
        private bool researchButtonClick(GameObject go)
        {
            //if already building exit
            //check res state and send
            if (_userScience > -1)
            {
                // If game state already holds a higher level than the window shows, the window is
                // stale; it refreshes instead of sending a start for a level already reached.
                if (GameStateStatic.sciencesDict[GameState.citySciencesList[_userScience].ScienceId].Level > _science.Level)
                {
                    UpdateControl();
                    return true;
                }
            }

            // The start action targets the city's laboratory building and the next level's Id, and
            // its result becomes the click result.
            if (CheckResearchState())
            {
                //success
                return Action_WRAPPER_SCIENCE_START.create(BuildingHelper.getMyCityBuildingByType(BuildType.Laboratory).Id, _scienceNextLevel.Id, ResearchTypes.Resources);
            }
            else
            { //not enough
                Controls.get<AssistantSmallControl>()
                    .Set(AssistantCloud.HELP, Localization.Get("NOT_ENOUGH_RES_GO_TO_PREMIUM"), Localization.Get("TREASURY"), Controls.get<TreasureLightControl>().SetCategory(TreasureType.Special))
                    .ShowControl();
            }
            return true;
        }

        /// <summary>
        /// Crystal payment path: it uses the same staleness check as the research button and then
        /// compares the city's dynamic gold cost with the user's Money.
        /// </summary>
        private bool buyButtonClick(GameObject go)
        {
            if (_scienceNextLevel.Id  < 1)
            {
                return false;
            }
            //if already building exit
            //check crystals state and send
            if (_userScience > -1)
            {
                if (GameStateStatic.sciencesDict[GameState.citySciencesList[_userScience].ScienceId].Level > _science.Level)
                {
                    UpdateControl();
                    return true;
                }
            }

            long cost = getCity().getDynamicCostGold(_scienceNextLevel);
            // Equal cost and balance is enough to buy; only a larger cost opens the bank prompt.
            if (cost <= getUser().Money)
            {
                //success
                return Action_WRAPPER_SCIENCE_START.create(BuildingHelper.getMyCityBuildingByType(BuildType.Laboratory).Id, _scienceNextLevel.Id, ResearchTypes.Crystals);
            }
            else
            { //not enough
                Controls.get<AssistantSmallControl>()
                    .Set(AssistantCloud.HELP, Localization.Get("NOT_ENOUGH_CRYSTALS"), Localization.Get("BANK_TITLE"), Controls.get<BankControl>().SetParentControl(this))
                    .ShowControl();
            }
            return true;
        }

        /// <summary>
        /// Opens the acceleration control on this window's science queue entry; it does nothing
        /// when no research is queued.
        /// </summary>
        private bool accelerationButtonClick(GameObject go)
        {
            if (_productionSciences.Id < 1)
            {
                return false;
            }

            Controls.get<AccelerationControl>()
                .SetParentControl(this)
                .SetQueue(sq.QTYPE_SCIENCE, _productionSciences.Id)
                .ShowControl();
            return true;
        }

        /// <summary>
        /// Sends the finish action for the queued entry; Update shows this button only once the
        /// bonus window starts.
        /// </summary>
        private bool finishButtonClick(GameObject go)
        {
            if (_productionSciences.Id < 1)
            {
                return false;
            }
            return Action_WRAPPER_SCIENCE_FINISH.create(_productionSciences.Id);
        }

        /// <summary>
        /// Opens the additional info control for the displayed science, using the current level
        /// object rather than the next one.
        /// </summary>
        private bool scienceFAQButtonClick(GameObject go)
        {
            if (_science.Id < 1)
            {
                return false;
            }

            Controls.get<AdditionalInfoControl>()
                .SetScience(_science)
                .ShowControl();
            return true;
        }
        #endregion
    }
}
