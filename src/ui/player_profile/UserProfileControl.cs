/*
 * Drives the signed-in player's profile window, where four tabs (main info, equipment, inventory,
 * talents) share one control and selecting a tab through onSelectTab rebuilds only that tab's
 * content from GameState and GameStateStatic. ShowControl copies the player's ids, subscribes the
 * control to eight data sources with UpdateControl as the callback, aligns panel depths and then
 * refreshes. UpdateControl re-runs onSelectTab for the current tab and loads the city and owner
 * holding the hero captive. Dynamic cards are kept in four lists so HideControl can hide and
 * remove them. Talent selection flows from the OnToggleControl delegate into the first registered
 * control, used as a TalentInfoWindow, whose labels read _selectedCard.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using synelix;
using dalbelix.communication;
using dalbelix.communication.action;
using dalbelix.components;
using dalbelix.controllers;
using dalbelix.data;
using dalbelix.data.model;
using dalbelix.quest;
using dalbelix.ui.acceleration;
using dalbelix.ui.alliance;
using dalbelix.ui.cities;
using dalbelix.ui.city_profile;
using dalbelix.ui.items_complect;
using dalbelix.ui.mail;
using dalbelix.ui.popups;
using dalbelix.ui.treasury;
using UnityEngine;

namespace dalbelix.ui.player_profile {
    public class UserProfileControl : Control {
        /// <summary>
        /// Ordered so that tabs[n - 1] is the toggle for tab number n; SetTab and ResetControl both
        /// index it that way.
        /// </summary>
        public UIToggle[] tabs;
        /// <summary>
        /// Tab numbers are 1-based and must match the number after the underscore in each toggle's
        /// GameObject name, because onSelectTab parses that suffix and switches on it.
        /// </summary>
        public const int TAB_MAIN_INFO = 1;
        public const int TAB_EQUIPMENT = 2;
        public const int TAB_INVENTORY = 3;
        public const int TAB_TALENTS = 4;
        /// <summary>
        /// Height passed to ResizeScrollViewOnMobiles for the main, inventory and talents scroll
        /// views in ShowControl.
        /// </summary>
        private const int TABS_HEIGHT = 100;
        [SerializeField]
        private UISprite spriteControlCloseButton;
        [SerializeField]
        private UISprite spritePlayerAvatar;
        [SerializeField]
        private UISprite spriteTitleInfo;
        [SerializeField]
        private UISprite spriteProfileImage;
        [SerializeField]
        private UISprite spriteTopEllipse;
        [SerializeField]
        private UISprite spriteBottomEllipse;
        [SerializeField]
        private UISprite spriteBottomEllipse2;
        [SerializeField]
        private GameObject goBG;
        [SerializeField]
        private GameObject goTopOrder;
        [SerializeField]
        private GameObject goContent;
    
        [SerializeField]
        private GameObject goToolTipThreeButtons;
        [SerializeField]
        private GameObject goAboutUser;
        [SerializeField]
        private GameObject goInputArea;
        [SerializeField]
        private GameObject goColliderInputNameLabel;
        [SerializeField]
        private GameObject goCitiesScrollView;
        [SerializeField]
        private GameObject goCitiesGrid;
        [SerializeField]
        private GameObject goFrontLayer;
        [SerializeField]
        private GameObject goFrontSmoke;
        [SerializeField]
        private GameObject goFrontSparkles;
        [SerializeField]
        private GameObject goBackLayer;
        [SerializeField]
        private GameObject goBackSmoke;
        [SerializeField]
        private GameObject goBackSparkles;
        [SerializeField]
        private GameObject goBottomPanelObjects;
        [SerializeField]
        private GameObject goBottomPanel;
        [SerializeField]
        private GameObject goEnergyAddButton;
        [SerializeField]
        private GameObject goEnergyProgressBar;
        [SerializeField]
        private GameObject goExpAddButton;
        [SerializeField]
        private GameObject goExpProgressBar;
        [SerializeField]
        private GameObject goCapturedPanel;
        [SerializeField]
        private GameObject goCaptureToolTip;
        [SerializeField]
        private GameObject goResurrectionPanel;
        [SerializeField]
        private GameObject goResurrectionProgressBar;
        [SerializeField]
        private GameObject goResurrectionValue;
        [SerializeField]
        private GameObject goProfileEquipmentToolTip;
        [SerializeField]
        private GameObject goVipImage;
        /// <summary>
        /// Six equipment slot cards, where Slots[i] shows the item of slot number i + 1.
        /// </summary>
        public EquipItemCard[] Slots;
        /// <summary>
        /// Open equipment tooltip, or null; setWearEquip either tears it down or refreshes its
        /// list, and HideControl removes it.
        /// </summary>
        private EquipmentToolTipCard equipmentToolTipCard;
        /// <summary>
        /// Set once the inventory has been filled, so the inventory scroll view is reset only on
        /// the first fill after entering the tab; the other tab branches clear it again.
        /// </summary>
        private bool _isInventoryOpened;
        [SerializeField]
        private GameObject goInventoryScrollView;
        [SerializeField]
        private GameObject goInventoryTable;
        [SerializeField]
        private GameObject goInventoryScrollBar;
        [SerializeField]
        private GameObject goEmptyPanel;
        /// <summary>
        /// Talent id requested through SetTalent; fillTalents passes it to every talent column and
        /// then clears it, so it applies to one fill only.
        /// </summary>
        private int _selectedTalentId;
        /// <summary>
        /// Level-1 talents grouped by PositionLevel; built lazily by the first fillTalents call and
        /// reused afterwards.
        /// </summary>
        private Dictionary<int, List<HeroTalentStatic>> talents;
        [SerializeField]
        private GameObject goTalentResearchedPanel;
        [SerializeField]
        private GameObject goInfoPanel;
        [SerializeField]
        private GameObject goResearchButton;
        [SerializeField]
        private GameObject goBlockedPanel;
        [SerializeField]
        private GameObject goGridRestrictions;
        [SerializeField]
        private GameObject goTitleDivider;
        [SerializeField]
        private GameObject goTitleDividerPanel;
        [SerializeField]
        private GameObject goTalentsScrollView;
        [SerializeField]
        private GameObject goGrid;
        /// <summary>
        /// Last talent card toggled by the player; fillTalents re-selects it after rebuilding, and
        /// leaving the talents tab or hiding clears it.
        /// </summary>
        public TalentCard _talentCard;
        private UIToggle _currentToggle;
        /// <summary>
        /// True while the talent info window has been opened by this control; decides whether a new
        /// selection only updates the window or has to show it first.
        /// </summary>
        public bool _isTalentInterfaceOpened;
        [SerializeField]
        private UILabel lblOutputNameLabel;
        [SerializeField]
        private GameObject setInfoButton;
        [SerializeField]
        private GameObject goBlueBG;
        [SerializeField]
        private GameObject goPlayerBG;
        /// <summary>
        /// False until SetPanels has run in ShowControl and again after HideControl, so a
        /// talents-tab selection before then skips fillTalents.
        /// </summary>
        private bool _isPanelsInitialized;
        /// <summary>
        /// Slot number (1 to 6) mapped to the item static dressed there; ShowControl seeds every
        /// key with Defaults.HeroItemsStatic so slots can be read by key without checks.
        /// </summary>
        private Dictionary<int, HeroItemsStatic> _dressedItems = new Dictionary<int, HeroItemsStatic>();
        private Control parentControl;
        /// <summary>
        /// When true, the next fillTalents resets the talents scroll position; set again whenever
        /// another tab is selected or the control hides.
        /// </summary>
        private bool _needReposition = true;
        /// <summary>
        /// Talent shown in the info window; the default record has Id below 1, which the talent
        /// label getters treat as "nothing selected" and answer with null.
        /// </summary>
        private HeroTalentStatic _selectedCard = Defaults.HeroTalentStatic;
        private HeroTalentStatic _talentNextLevel = Defaults.HeroTalentStatic;
        /// <summary>
        /// City and its owner that hold the hero captive; both start as default records with Id
        /// below 1 and are filled in by UpdateControl once the data is loaded.
        /// </summary>
        private City _prisonCity = Defaults.City;
        private User _prisonUser = Defaults.User;
        #region Colalps/Expands
        /// <summary>
        /// Cards created by fillCitiesBlock, fillTalents and fillInventory are collected in these
        /// lists so the matching Clear method can hide and remove them before a rebuild or on hide.
        /// </summary>
        private List<Control> cityCards = new List<Control>();
        private List<Control> restrictionCards = new List<Control>();
        private List<Control> talentCards = new List<Control>();
        private List<Control> inventoryCards = new List<Control>();
        #endregion

        public UserProfileControl() {
            // Runs when a child control is toggled; only TalentCard instances are handled, and
            // they make the toggled talent the selection shown by the info window.
            OnToggleControl = delegate(Control control) {
                if (control is TalentCard) {
                    TalentCard talentCard = control as TalentCard;
                    if (null != talentCard) {
                        this._talentCard = talentCard;
                        this._selectedCard = talentCard.getTalent();
                        // With the window already open, only its content is refreshed; otherwise
                        // it is given this control as parent and the talent, shown, and the flag
                        // is raised so the next selection just updates it.
                        if (this._isTalentInterfaceOpened)
                            getRegisteredControls()[0].GetComponent<TalentInfoWindow>().UpdateControl();
                        else {
                            getRegisteredControls()[0].GetComponent<TalentInfoWindow>().SetParentControl(this).SetTalent(this._selectedCard).ShowControl();
                            this._isTalentInterfaceOpened = true;
                        }
                    }
                }
            };
        }

        public override ControlType getType() {
            return ControlType.Interface;
        }

        /// <summary>
        /// Handles a tab toggle's change; only the "on" transition is acted on, so the toggle that
        /// switches off does nothing.
        /// </summary>
        public void onSelectTab(UIToggle toggle) {
            if (toggle.value) {
                // Remembering the previous toggle lets the equipment tab tell a repeat refresh of
                // the same tab from a fresh switch to it.
                UIToggle lastToggle = _currentToggle;
                _currentToggle = toggle;
                int tabIndex = -1;
                // The toggle name must contain an underscore, and the text after the first one is
                // parsed: "Tab_3" gives 3. A non-numeric suffix makes TryParse yield 0, which
                // matches no case below.
                int.TryParse((toggle.gameObject.name.Split(new char[] {'_'}, 2))[1], out tabIndex);
                Debug.Log(String.Format("On Select tab #{0}", tabIndex));
                UIToggledObjects toggledObjects = toggle.transform.GetComponent<UIToggledObjects>();
                goCaptureToolTip.SetActive(false);
                // Leaving the talents tab drops the talent selection and arms a scroll reset for
                // the next time talents are shown.
                if (tabIndex != TAB_TALENTS) {
                    _talentCard = null;
                    _selectedTalentId = 0;
                    _needReposition = true;
                }
                switch (tabIndex) {
                    case 1: {
                        goBlueBG.SetActive(true);
                        goPlayerBG.SetActive(false);
                        _isInventoryOpened = false;
                        setVipAvatar();
                        setTitleIcon();
                        fillCitiesBlock();
                        break;
                    }
                    case 2: {
                        goBlueBG.SetActive(false);
                        goPlayerBG.SetActive(true);
                        _isInventoryOpened = false;
                        SetProfileImage();
                        // UpdateControl calls onSelectTab with the same toggle again, so this
                        // argument is true on a data refresh and false when the player has just
                        // switched to the tab, which closes the item tooltip.
                        setWearEquip(_currentToggle == lastToggle);
                        SetProgressBarEnergy();
                        SetProgressBarExp();
                        SetProgressBarResurrection();
                        break;
                    }
                    case 3: {
                        goBlueBG.SetActive(false);
                        goPlayerBG.SetActive(false);
                        // _isInventoryOpened is left alone here so that repeated refreshes of this
                        // tab don't scroll the list back to the top.
                        fillInventory();
                        break;
                    }
                    case 4: {
                        _isInventoryOpened = false;
                        goBlueBG.SetActive(true);
                        goPlayerBG.SetActive(false);
                        // Talent cards are only built after SetPanels has run, because their
                        // panels take the depth set there.
                        if (_isPanelsInitialized)
                            fillTalents();
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Selects a tab by its 1-based number, e.g. TAB_INVENTORY (3) turns on tabs[2]. Every
        /// toggle is reset and loses startsActive first, so only the chosen one starts active.
        /// </summary>
        public UserProfileControl SetTab(int activeTabNum = TAB_MAIN_INFO) {
            foreach (UIToggle uIToggle in tabs) {
                uIToggle.startsActive = false;
                uIToggle.ResetControl();
            }
            tabs[activeTabNum - 1].startsActive = true;
            tabs[activeTabNum - 1].value = true;
            return this;
        }

        public UserProfileControl SetParentControl(Control control) {
            parentControl = control;
            return this;
        }

        /// <summary>
        /// Prepares a fresh display of the player's own profile; the order matters because
        /// SetPanels must finish before UpdateControl so that a selected talents tab can build its
        /// cards.
        /// </summary>
        public override void ShowControl() {
            _isPanelsInitialized = false;
            // A new group number makes this showing's toggles a mutually exclusive set, separate
            // from toggles that received an earlier number.
            tabGroups++;
            foreach (UIToggle toggle in this.tabs)
                toggle.group = tabGroups;
            _currentToggle = null;
            _dressedItems.Clear();
            // Seeds slots 1 to 6 with the default item so setWearEquip and the full-set handlers
            // can index any slot by key.
            for (int i = 1; i < 7; i++) {
                _dressedItems.Add(i, Defaults.HeroItemsStatic);
            }
            _userId = GameState.selfUserId;
            _cityId = GameState.selfCityId;
            _clanId = GameState.selfClanId;
            _heroId = GameState.selfHeroId;
            // Each subscription names UpdateControl, the method that re-renders the current tab
            // and the capture info.
            DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.User, 0, "UpdateControl");
            DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.City, 0, "UpdateControl");
            DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.Clan, 0, "UpdateControl");
            DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.HeroUser, 0, "UpdateControl");
            DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.HeroUserItems, 0, "UpdateControl");
            DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.HeroUserSlots, 0, "UpdateControl");
            DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.HeroUserMaterials, 0, "UpdateControl");
            DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.HeroUserTalent, 0, "UpdateControl");
            equipmentToolTipCard = null;
            base.ShowControl();
            SetPanels();
            UpdateControl();
            // The talents scroll view is reset before the three views are resized for mobile using
            // TABS_HEIGHT.
            goTalentsScrollView.GetComponent<UIScrollView>().ResetPosition();
            MainScrollView.GetComponent<UIScrollView>().ResizeScrollViewOnMobiles(TABS_HEIGHT);
            goInventoryScrollView.GetComponent<UIScrollView>().ResizeScrollViewOnMobiles(TABS_HEIGHT);
            goTalentsScrollView.GetComponent<UIScrollView>().ResizeScrollViewOnMobiles(TABS_HEIGHT);
        }

        public override void UpdateControl() {
            // The avatar is refreshed on every update, whatever tab is selected.
            KHAWUIHelper.setControlImage(spritePlayerAvatar, UserExt.getUserAvatarName(GameState.selfUser));
            // Replays the current tab's selection so its content is rebuilt from the latest data;
            // before any tab was selected _currentToggle is null and this step is skipped.
            if (_currentToggle != null)
                onSelectTab(_currentToggle);
            base.UpdateControl();
            #region City Info
            // When the hero is held captive, the capturing city and then its owner are looked up;
            // if either isn't in GameState yet, it is requested and the method stops, leaving the
            // capture labels returning null until both have Id of at least 1.
            if (getHero().PrisonCityId > 0) {
                _prisonCity = getCityById(getHero().PrisonCityId);
                if (_prisonCity.Id < 1) {
                    MyConn.GetData(DALBELIXDataSources.City, getHero().PrisonCityId);
                    return;
                }
                _prisonUser = getUserById(_prisonCity.UserId);
                if (_prisonUser.Id < 1) {
                    MyConn.GetData(DALBELIXDataSources.User, _prisonCity.UserId);
                    return;
                }
            }
            #endregion   
        }

        /// <summary>
        /// Gives every sub-panel the control's own panel depth and registers the panels with
        /// ControlManager; each particle renderer copies its layer's sortingOrder right after that
        /// layer is registered, so smoke and sparkles draw with the layer they belong to.
        /// </summary>
        private void SetPanels() {
            goBG.GetComponent<UIPanel>().depth = GetComponent<UIPanel>().depth;
            goBackLayer.GetComponent<UIPanel>().depth = GetComponent<UIPanel>().depth;
            goContent.GetComponent<UIPanel>().depth = GetComponent<UIPanel>().depth;
            goFrontLayer.GetComponent<UIPanel>().depth = GetComponent<UIPanel>().depth;
            goBottomPanelObjects.GetComponent<UIPanel>().depth = GetComponent<UIPanel>().depth;
            goProfileEquipmentToolTip.GetComponent<UIPanel>().depth = GetComponent<UIPanel>().depth;
            goInventoryScrollView.GetComponent<UIPanel>().depth = GetComponent<UIPanel>().depth;
            goCitiesScrollView.GetComponent<UIPanel>().depth = GetComponent<UIPanel>().depth;
            goTalentsScrollView.GetComponent<UIPanel>().depth = GetComponent<UIPanel>().depth;
            goTopOrder.GetComponent<UIPanel>().depth = GetComponent<UIPanel>().depth;
            ControlManager.AddPanel(goBG.GetComponent<UIPanel>(), false);
            ControlManager.AddPanel(goBackLayer.GetComponent<UIPanel>(), false);
            goBackSmoke.GetComponent<ParticleSystemRenderer>().sortingOrder = goBackLayer.GetComponent<UIPanel>().sortingOrder;
            goBackSparkles.GetComponent<ParticleSystemRenderer>().sortingOrder = goBackLayer.GetComponent<UIPanel>().sortingOrder;
            ControlManager.AddPanel(goContent.GetComponent<UIPanel>(), false);
            ControlManager.AddPanel(goFrontLayer.GetComponent<UIPanel>(), false);
            goFrontSmoke.GetComponent<ParticleSystemRenderer>().sortingOrder = goFrontLayer.GetComponent<UIPanel>().sortingOrder;
            goFrontSparkles.GetComponent<ParticleSystemRenderer>().sortingOrder = goFrontLayer.GetComponent<UIPanel>().sortingOrder;
            ControlManager.AddPanel(goProfileEquipmentToolTip.GetComponent<UIPanel>(), false);
            ControlManager.AddPanel(goCitiesScrollView.GetComponent<UIPanel>(), false);
            ControlManager.AddPanel(goTalentsScrollView.GetComponent<UIPanel>(), false);
            ControlManager.AddPanel(goBottomPanelObjects.GetComponent<UIPanel>(), false);
            ControlManager.AddPanel(goTopOrder.GetComponent<UIPanel>(), false);
            ControlManager.AddPanel(goInventoryScrollView.GetComponent<UIPanel>(), false);
            // Only now may onSelectTab build talent cards.
            _isPanelsInitialized = true;
        }

        /// <summary>
        /// Turns every tab and its toggled objects back to their initial state, then switches the
        /// first tab (main info) back on.
        /// </summary>
        public override void ResetControl() {
            for (int i = 0; i < tabs.Length; i++) {
                tabs[i].ResetControl();
                tabs[i].GetComponent<UIToggledObjects>().ResetControl();
                if (i == 0)
                    tabs[i].value = true;
            }
            base.ResetControl();
        }

        /// <summary>
        /// Tears down everything ShowControl and the tabs built: the equipment tooltip, all four
        /// card lists and the talent info window. Flags are reset so the next ShowControl starts
        /// from a clean state, and ResetControl runs before the base hide.
        /// </summary>
        public override void HideControl() {
            if (equipmentToolTipCard != null) {
                equipmentToolTipCard.HideControl();
                equipmentToolTipCard.RemoveControl();
                equipmentToolTipCard = null;
            }
            ClearInventoryCards();
            ClearTalentCards();
            ClearRestrictionCards();
            ClearCityCards();
            _talentCard = null;
            // The first registered control is the talent info window; it is hidden only if it is
            // currently active.
            if (getRegisteredControls()[0].isActiveAndEnabled)
                getRegisteredControls()[0].HideControl();
            _isTalentInterfaceOpened = false;
            _needReposition = true;
            goToolTipThreeButtons.SetActive(false);
            goInputArea.SetActive(false);
            goAboutUser.SetActive(true);
            _isPanelsInitialized = false;
            ResetControl();
            base.HideControl();
        }

        /// <summary>
        /// Back first closes the talent info window if it is showing and only closes the whole
        /// profile when it isn't; the click is always reported as handled.
        /// </summary>
        protected override bool controlBackButtonClick(GameObject go) {
            if (getRegisteredControls()[0].isActiveAndEnabled) {
                getRegisteredControls()[0].HideControl();
            } else
                HideControl();
            return true;
        }

        /// <summary>
        /// Each Clear method hides and removes every card it tracked, then empties the list so the
        /// next fill starts from nothing.
        /// </summary>
        private void ClearCityCards() {
            foreach (Control card in cityCards) {
                card.HideControl();
                card.RemoveControl();
            }
            cityCards.Clear();
        }
        
        private void ClearRestrictionCards() {
            foreach (Control card in restrictionCards) {
                card.HideControl();
                card.RemoveControl();
            }
            restrictionCards.Clear();
        }
        
        private void ClearTalentCards() {
            foreach (Control card in talentCards) {
                card.HideControl();
                card.RemoveControl();
            }
            talentCards.Clear();
        }

        private void ClearInventoryCards() {
            foreach (Control card in inventoryCards) {
                card.HideControl();
                card.RemoveControl();
            }
            inventoryCards.Clear();
        }

        /// <summary>
        /// Picks the gender artwork (Gender 1 shows the male image, any other value the female one)
        /// and tints it by the hero's state. A captive hero is checked first and gets a grey
        /// half-transparent tint; a killed hero awaiting resurrection gets red and swaps the bottom
        /// panel for the resurrection panel; otherwise the tint is opaque white.
        /// </summary>
        private void SetProfileImage() {
            goBottomPanel.SetActive(true);
            goResurrectionPanel.SetActive(false);
            KHAWUIHelper.setControlImage(spriteProfileImage, getUser().Gender == 1 ? "profile_man" : "profile_woman");
            if (HeroUserExt.isCaptive(getHero()))
                spriteProfileImage.color = KHAWUIHelper.SetColor(90, 90, 90, 127);
            else if (HeroUserExt.isKilledAndResurrection(getHero())) {
                spriteProfileImage.color = KHAWUIHelper.SetColor(255, 0, 0, 127);
                goBottomPanel.SetActive(false);
                goResurrectionPanel.SetActive(true);
            } else
                spriteProfileImage.color = KHAWUIHelper.SetColor(255, 255, 255, 255);
            // Energy and experience add buttons are disabled while the hero is captive or dead.
            if (HeroUserExt.isCaptiveOrDead(getHero())) {
                KHAWUIHelper.SetButtonState(false, goEnergyAddButton, 1f);
                KHAWUIHelper.SetButtonState(false, goExpAddButton, 1f);
            } else {
                KHAWUIHelper.SetButtonState(true, goEnergyAddButton, 1f);
                KHAWUIHelper.SetButtonState(true, goExpAddButton, 1f);
            }
            goCapturedPanel.SetActive(HeroUserExt.isCaptive(getHero()));
        }
        #region Equipment
        /// <summary>
        /// Rebuilds the six slot cards from the hero's dressed items and checks for a full set;
        /// isOpened is true only when the equipment tab is refreshed in place, and decides whether
        /// the open item tooltip is removed or refreshed.
        /// </summary>
        private void setWearEquip(bool isOpened) {
            List<HeroUserItems> dressed = GameState.heroUserItemsList.Where(x => x.HeroId == HeroId && x.IsDressed == 1).ToList();
            // Every slot is reset to the default item first so an item taken off since the last
            // refresh doesn't stay shown.
            for (int i = 1; i < 7; i++) {
                _dressedItems[i] = Defaults.HeroItemsStatic;
            }
            // A captive or dead hero shows all slots empty, even if items are marked dressed.
            if (!getHero().isCaptiveOrDead())
                foreach (HeroUserItems heroUserItem in dressed) {
                    HeroItemsStatic itemsStatic = GameStateStatic.heroItemsStaticsDict[heroUserItem.ItemId];
                    _dressedItems[itemsStatic.Slot] = itemsStatic;
                }
            // The set counts as full only if all six slot entries carry the same ComplectId above
            // 0. The first mismatch ends the check.
            bool fullSet = _dressedItems.Count == 6;
            if (fullSet) {
                int complect = _dressedItems.First().Value.ComplectId;
                fullSet = complect > 0;
                foreach (HeroItemsStatic itemsStatic in _dressedItems.Values) {
                    if (itemsStatic.ComplectId != complect) {
                        fullSet = false;
                        break;
                    }
                }
            }
            setInfoButton.SetActive(fullSet);
            // Keys are slot numbers starting at 1 and Slots is zero-based, so slot 1 goes to
            // Slots[0]; fullSet tells each card whether it is part of a complete set.
            foreach (KeyValuePair<int, HeroItemsStatic> heroItemStatic in _dressedItems) {
                int slot = heroItemStatic.Key - 1;
                Slots[slot].SetItem(heroItemStatic.Value, fullSet);
            }
            // On a fresh switch to the tab any open tooltip is removed; on an in-place refresh
            // after the tutorial it is rebuilt only when needed.
            if (!isOpened) {
                if (equipmentToolTipCard != null) {
                    equipmentToolTipCard.HideControl();
                    equipmentToolTipCard.RemoveControl();
                    equipmentToolTipCard = null;
                }
            } else if (equipmentToolTipCard != null && QuestHelper.isTutorialFinished()) {
                int openedSlot = equipmentToolTipCard._slot;
                // Lists all hero items for the tooltip's slot, sorted by FType and then Id.
                List<HeroItemsStatic> heroItemses = GameState.heroUserItemsList.Where(x => x.HeroId == HeroId)
                    .Select(items => GameStateStatic.heroItemsStaticsDict[items.ItemId])
                    .Where(itemsStatic => itemsStatic.Slot == openedSlot).OrderBy(x => x.FType).ThenBy(x => x.Id)
                    .ToList();
                bool needRecount = false;
                // The tooltip is rebuilt only if the number of items in that slot or the dressed
                // item has changed since it was last filled.
                if (equipmentToolTipCard._itemsCount != heroItemses.Count || equipmentToolTipCard._dressedItem.Id != _dressedItems[openedSlot].Id)
                    needRecount = true;
                // The dressed item is moved to the front, so it heads the list the tooltip
                // receives.
                if (_dressedItems.ContainsKey(openedSlot))
                    if (_dressedItems[openedSlot].Id > 0) {
                        HeroItemsStatic dressedItem = _dressedItems[openedSlot];
                        heroItemses.Remove(dressedItem);
                        heroItemses.Insert(0, dressedItem);
                    }
                if (needRecount) {
                    // The tooltip card takes a zero-based slot index, hence openedSlot - 1.
                    equipmentToolTipCard.SetCard(heroItemses, GetComponent<UIPanel>(), openedSlot - 1).UpdateControl();
                }
            }
        }

        private void selectSlot(int slot) {
            for (int i = 0; i < 6; i++) {
                Slots[i].Selected.gameObject.SetActive(false);
            }
            Slots[slot].Selected.gameObject.SetActive(true);
        }

        /// <summary>
        /// Opens the HeroEquipment window for a slot number from HeroItemsStaticExt; the returned
        /// true marks the click as handled.
        /// </summary>
        public bool showWearItem(int slot) {
            int categoryId = slot - 1;
            List<HeroItemsStatic> heroItemses = GameState.heroUserItemsList.Where(x => x.HeroId == HeroId)
                .Select(items => GameStateStatic.heroItemsStaticsDict[items.ItemId])
                .Where(itemsStatic => itemsStatic.Slot == slot).OrderBy(x => x.FType).ThenBy(x => x.Id).ToList();
            if (_dressedItems.ContainsKey(slot))
                if (_dressedItems[slot].Id > 0) {
                    HeroItemsStatic dressed = _dressedItems[slot];
                    heroItemses.Remove(dressed);
                    heroItemses.Insert(0, dressed);
                }
            string slotCategoryString = GetSlotCategoryString(slot);
            // The category handed to HeroEquipment is the zero-based slot index, e.g. slot 3 opens
            // category 2.
            Controls.get<HeroEquipment>(null).SetParentControl(this).SetCategory(categoryId).ShowControl();
            return true;
        }
        #endregion

        private void setTitleIcon() {
            // The icon name is built from the title number, e.g. title 5 uses sprite
            // "player_rank_lvl_5".
            string titleIconName = String.Format("player_rank_lvl_{0}", getUser().Title);
            KHAWUIHelper.setControlImage(spriteTitleInfo, titleIconName);
        }

        /// <summary>
        /// The VIP badge shows only when both the current VIP record and the user's VIP info exist
        /// (Id above 0) and VipExt reports the VIP active at the info's expiry date; otherwise it
        /// is hidden.
        /// </summary>
        private void setVipAvatar() {
            Vip activeVip = getUser().getCurrentVip();
            UserVipInfo userVipInfo = getUser().getVipInfo();
            if (activeVip.Id > 0 && userVipInfo.Id > 0 && VipExt.isVipActive(activeVip, userVipInfo.ExpireDate)) {
                goVipImage.SetActive(true);
                goVipImage.GetComponent<VipImageCard>().SetVipCard(activeVip);
            } else
                goVipImage.SetActive(false);
        }

        /// <summary>
        /// Rebuilds the list of the profile user's cities: old cards are cleared, cities in states
        /// 4, 5, 10 or 12 are skipped and the rest get a CityRecord card in the grid. The grid is
        /// repositioned before the scroll view is reset so the reset uses the new layout.
        /// </summary>
        private void fillCitiesBlock() {
            ClearCityCards();
            List<City> allCities = GameState.citysList.Where(x => x.UserId == UserId).ToList();
            foreach (City city in allCities) {
                if (city.State == 4 || city.State == 5 || city.State == 12 || city.State == 10)
                    continue;
                CityRecord cityAllianceCard = Controls.get<CityRecord>(goCitiesGrid).SetParentControl(this).SetCityRecord(city, false);
                cityAllianceCard.ShowControl();
                cityCards.Add(cityAllianceCard);
            }
            goCitiesGrid.GetComponent<UIGrid>().Reposition();
            goCitiesScrollView.GetComponent<UIScrollView>().ResetPosition();
        }
        #region ProfileCard
        /// <summary>
        /// Each ManagedLabel getter in this region subscribes its label to the data source its
        /// value depends on and then returns the current text.
        /// </summary>
        private string getNameValueText(ManagedLabel label) {
            DALBELIXHelper.AddSubsciption(label, DALBELIXDataSources.User, UserId);
            return getUser().Login;
        }

        private string getAboutUserText(ManagedLabel label) {
            DALBELIXHelper.AddSubsciption(label, DALBELIXDataSources.User, UserId);
            return getUser().About;
        }

        private string getCitiesCountValueText(ManagedLabel label) {
            DALBELIXHelper.AddSubsciption(label, DALBELIXDataSources.City, CityId);
            // Counts only the user's cities in state 1 or 8, a different filter from the one
            // fillCitiesBlock uses for the card list.
            return GameState.citysList.Where(x => x.UserId == UserId && (x.State == 1 || x.State == 8)).ToList().Count.ToString();
        }

        private string getPowerValueText(ManagedLabel label) {
            DALBELIXHelper.AddSubsciption(label, DALBELIXDataSources.User, UserId);
            return DALBELIXHelper.AsQuantityString(getUser().Power);
        }

        private string getAllianceNameText(ManagedLabel label) {
            DALBELIXHelper.AddSubsciption(label, DALBELIXDataSources.Clan, 0);
            // Without a clan (Id below 1) the localized "NO" text is shown.
            return getClan().Id > 0 ? getClan().Name : Localization.Get("NO");
        }

        private string getAllianceRangValueText(ManagedLabel label) {
            DALBELIXHelper.AddSubsciption(label, DALBELIXDataSources.Clan, 0);
            // The rank comes from the clan member entry whose UserId matches this profile; without
            // a clan a dash is shown.
            return getClan().Id > 0 ? GameState.clanMembersList.Find(x => x.UserId == UserId).Rang.ToString() : "-";
        }

        /// <summary>
        /// Builds the "progress/target" text toward the next title. It looks for the first started,
        /// unfinished quest that has a GET_UPKEEP condition and, if found, shows that condition's
        /// Points over its QuestConditionId's Data1.
        /// </summary>
        private string getTitleProgress() {
            string progressText = string.Empty;
            UserQuestCondition userQuestCondition = Defaults.UserQuestCondition;
            // The inner loop stops at the first matching condition and the outer loop stops once
            // one was found, so only the first match is used.
            foreach (UserQuest startQuest in GameState.userQuestsList) {
                if (startQuest.Started == 1 && startQuest.IsFinished != 1) {
                    List<UserQuestCondition> userQuestConditions = GameState.userQuestConditionsList.Where(x => x.UserQuestId == startQuest.Id).ToList();
                    foreach (UserQuestCondition condition in userQuestConditions) {
                        int qcType = GameStateStatic.questConditionsDict[condition.QuestConditionId].FType;
                        if (qcType == QuestConditionTypes.GET_UPKEEP) {
                            userQuestCondition = condition;
                            break;
                        }
                    }
                    if (userQuestCondition.Id > 0)
                        break;
                }
            }
            if (userQuestCondition.Id > 0) {
                progressText = string.Format("{0}/{1}", DALBELIXHelper.getFormattedNumber(userQuestCondition.Points),
                    DALBELIXHelper.getFormattedNumber(GameStateStatic.questConditionsDict[userQuestCondition.QuestConditionId].Data1));
            } else {
                // Without such a quest, userTitlesDict.Count is treated as the highest title
                // number. Below it, e.g. title 3 of 10, the text is "0/" plus title 4's
                // NeedUpkeep; at the top title both sides show that title's NeedUpkeep, e.g.
                // "500/500".
                int upkeep = getUser().Title + 1 <= GameStateStatic.userTitlesDict.Count ? (GameStateStatic.userTitlesDict[getUser().Title + 1]).NeedUpkeep : (GameStateStatic.userTitlesDict[getUser().Title]).NeedUpkeep;
                if (getUser().Title + 1 <= GameStateStatic.userTitlesDict.Count)
                    progressText = string.Format("0/{0}", DALBELIXHelper.getFormattedNumber(upkeep));
                else
                    progressText = string.Format("{0}/{1}", DALBELIXHelper.getFormattedNumber(upkeep), DALBELIXHelper.getFormattedNumber(upkeep));
            }
            return progressText;
        }

        private string getTitleNameText(ManagedLabel label) {
            DALBELIXHelper.AddSubsciption(label, DALBELIXDataSources.User, UserId);
            return UserTitleExt.GetName(GameStateStatic.userTitlesDict[getUser().Title]);
        }
        
        private string getTitleProgressText(ManagedLabel label) {
            DALBELIXHelper.AddSubsciption(label, DALBELIXDataSources.UserQuestCondition, 0);
            return getTitleProgress();
        }

        private string getOutputNameLabelText(ManagedLabel label) {
            DALBELIXHelper.AddSubsciption(label, DALBELIXDataSources.User, UserId);
            // Reads the signed-in user's About text, not the profile user's.
            return GameState.selfUser.About;
        }

        /// <summary>
        /// Label and button click handlers return true when the click is handled;
        /// allianceButtonClick returns false when the user has no clan.
        /// </summary>
        private bool titleInfoClick(GameObject go) {
            Controls.get<UserProfileTitlesControl>(null).ShowControl();
            return true;
        }

        private bool allianceButtonClick(GameObject go) {
            if (ClanId < 1)
                return false;
            Controls.get<AllianceInfoControl>(null).SetParentControl(this).SetClan(ClanId).ShowControl();
            return true;
        }

        private bool profileSettingsButtonClick(GameObject go) {
            // Toggles the three-button settings tooltip; the change name and avatar handlers open
            // their windows and close it.
            goToolTipThreeButtons.SetActive(!goToolTipThreeButtons.activeSelf);
            return true;
        }

        private bool equipmentButtonClick(GameObject go) {
            // Reads the ComplectId of the first entry in _dressedItems; a set window opens only
            // when it is above 0, and the lookup then needs that id in heroComplectStaticsDict.
            int complectId = _dressedItems.First().Value.ComplectId;
            if (complectId > 0)
                Controls.get<ItemsComplectControl>(null).SetComplect(GameStateStatic.heroComplectStaticsDict[complectId], GameState.selfUserId).ShowControl();
            return true;
        }

        private bool changeNameLabelClick(GameObject go) {
            Controls.get<UserProfileChangeNameControl>(null).ShowControl();
            goToolTipThreeButtons.SetActive(false);
            return true;
        }

        private bool changeAvatarLabelClick(GameObject go) {
            Controls.get<UserProfileChangeAvatarControl>(null).ShowControl();
            goToolTipThreeButtons.SetActive(false);
            return true;
        }

        /// <summary>
        /// Switches the About text between display and edit. Entering edit copies the displayed
        /// text into the input and into lblOutputNameLabel.
        /// </summary>
        private bool aboutInputButtonClick(GameObject go) {
            if (!goInputArea.activeSelf) {
                goInputArea.SetActive(true);
                goAboutUser.SetActive(false);
                goColliderInputNameLabel.GetComponent<UIInput>().value = goAboutUser.GetComponent<UILabel>().text;
                lblOutputNameLabel.text = goAboutUser.GetComponent<UILabel>().text;
            } else {
                // Leaving edit shows lblOutputNameLabel's text as the new About and sends it
                // through WrapperHelper together with the gender and email, with the text encoded
                // by Base64WebSave.
                goInputArea.SetActive(false);
                goAboutUser.SetActive(true);
                goAboutUser.GetComponent<UILabel>().text = lblOutputNameLabel.text;
                WrapperHelper.wrapperRequest(20, GameState.selfUser.Gender.ToString(), CryptoFunctionsHelper.Base64WebSave(lblOutputNameLabel.text), GameState.selfUser.Email);
            }
            return true;
        }
        #endregion ProfileCard

        #region BottomPanel
        /// <summary>
        /// The bar's full value is the Exp threshold of the next hero level, e.g. a level 7 hero
        /// uses heroStaticsDict[8].Exp; at the last level in the table the current level's
        /// threshold is used. The passed value is the hero's Exp.
        /// </summary>
        private void SetProgressBarExp() {
            float full = 0;
            if (GameStateStatic.heroStaticsDict.ContainsKey(getHero().Level + 1))
                full = GameStateStatic.heroStaticsDict[getHero().Level + 1].Exp;
            else
                full = GameStateStatic.heroStaticsDict[getHero().Level].Exp;
            goExpProgressBar.GetComponent<KHAWUIProgress>().full = full;
            goExpProgressBar.GetComponent<KHAWUIProgress>().passed = getHero().Exp;
        }

        /// <summary>
        /// Sets the bar's rate, fills it once and hooks RecountEnergy to the bar's OnUpdate so it
        /// is refilled on later updates.
        /// </summary>
        private void SetProgressBarEnergy() {
            goEnergyProgressBar.GetComponent<KHAWUIProgress>().rate = 1f;
            RecountEnergy();
            goEnergyProgressBar.GetComponent<KHAWUIProgress>().OnUpdate += RecountEnergy;
        }

        private void SetProgressBarResurrection() {
            if (HeroUserExt.isKilledAndResurrection(getHero())) {
                // Only for a hero awaiting resurrection: e.g. start 1000, finish 1600 and server
                // time 1150 give full 600, passed 150 and a countdown starting at 450.
                float full = getHero().ResurrectionFinish - getHero().ResurrectionStart;
                float passed = (int)GameState.currentServerTime - getHero().ResurrectionStart;
                goResurrectionProgressBar.GetComponent<KHAWUIProgress>().full = full;
                goResurrectionProgressBar.GetComponent<KHAWUIProgress>().passed = passed;
                goResurrectionProgressBar.GetComponent<KHAWUIProgress>().start();
                goResurrectionValue.GetComponent<KHAWUICountDown>().time = full - passed;
                goResurrectionValue.GetComponent<KHAWUICountDown>().start();
            }
        }

        /// <summary>
        /// Uses GameState.selfHero directly and leaves the bar untouched while that hero isn't
        /// loaded (Id 0 or below).
        /// </summary>
        private void RecountEnergy() {
            if (GameState.selfHero.Id > 0) {
                goEnergyProgressBar.GetComponent<KHAWUIProgress>().full = HeroExt.getHeroMaxEnergy(GameState.selfHero);
                goEnergyProgressBar.GetComponent<KHAWUIProgress>().passed = GameState.selfHero.getCurrentEnergy();
            }
        }

        private string getLevelValueText(ManagedLabel label) {
            return getHero().Level.ToString();
        }

        private string getExpValueText(ManagedLabel mLabel) {
            DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.HeroUser, 0);
            int full = 0;
            // Same threshold rule as SetProgressBarExp, so the label reads like "1,200/3,000" next
            // to the bar, with the numbers formatted by getFormattedNumber.
            if (GameStateStatic.heroStaticsDict.ContainsKey(getHero().Level + 1))
                full = GameStateStatic.heroStaticsDict[getHero().Level + 1].Exp;
            else
                full = GameStateStatic.heroStaticsDict[getHero().Level].Exp;
            return DALBELIXHelper.getFormattedNumber(getHero().Exp) + "/" + DALBELIXHelper.getFormattedNumber(full);
        }
        #endregion

        #region Capture
        /// <summary>
        /// Returns the difference between PrisonBreakTime and the current server time, as an
        /// integer in server-time units; a hero that isn't captive gets null.
        /// </summary>
        private string getEscapeAfterTimeText(ManagedLabel label) {
            if (!HeroUserExt.isCaptive(getHero()))
                return null;
            return (getHero().PrisonBreakTime - (int) GameState.currentServerTime).ToString();
        }

        private string getCaptureByPlayerText(ManagedLabel label) {
            // Stays null until UpdateControl has loaded both the capturing city and its owner; the
            // text reads "Login (transliterated city name coordinates)".
            if (!HeroUserExt.isCaptive(getHero()) || _prisonCity.Id < 1 || _prisonUser.Id < 1)
                return null;
            return String.Format("{0} ({1} {2})", _prisonUser.Login, DALBELIXHelper.translitString(_prisonCity.Name, 0), _prisonCity.GetCoordString());
        }

        private bool captureByPlayerClick(GameObject go) {
            goCaptureToolTip.SetActive(!goCaptureToolTip.activeSelf);
            return true;
        }

        /// <summary>
        /// The capture tooltip actions (message, map, profile) all act on the city or user holding
        /// the hero and close the tooltip.
        /// </summary>
        private bool writeMessageLabelClick(GameObject go) {
            Controls.get<MailUserDialogControl>(null).SetParentControl(this).SetUser(_prisonUser.Id).ShowControl();
            goCaptureToolTip.SetActive(false);
            return true;
        }
        
        private bool showOnMapLabelClick(GameObject go) {
            goCaptureToolTip.SetActive(false);
            // CellCoordinates packs both axes into one number: x is the remainder and y the
            // quotient of division by 10000, e.g. 1230045 gives tile (45, 123). The visible
            // control stack is closed afterwards so the map is shown.
            GameController.ShowGlobalMapOnTile(new Vector2(_prisonCity.CellCoordinates % 10000, _prisonCity.CellCoordinates / 10000), null);
            ControlManager.CloseVisibleStack();
            return true;
        }
        
        private bool playerProfileLabelClick(GameObject go) {
            Controls.get<UserProfileEnemyControl>(null).SetParentControl(this).SetUser(_prisonUser.Id).ShowControl();
            goCaptureToolTip.SetActive(false);
            return true;
        }
        #endregion

        private bool accelerateButtonClick(GameObject go) {
            // Opens the acceleration window for queue type 14 with the hero's id; the meaning of
            // 14 is defined by AccelerationControl.
            Controls.get<AccelerationControl>(null).SetParentControl(this).SetQueue(14, getHero().Id).ShowControl();
            return true;
        }

        private bool powerBtnClick(GameObject go) {
            goCaptureToolTip.SetActive(false);
            Controls.get<UserProfilePowerInfo>(null).SetHero(GameState.selfHeroId).ShowControl();
            return true;
        }

        private bool fAQBtnClick(GameObject go) {
            goCaptureToolTip.SetActive(false);
            Controls.get<UserProfileHeroLevelsControl>(null).ShowControl();
            return true;
        }

        private bool energyAddButtonClick(GameObject go) {
            // Both add buttons open TreasureLightControl on a fixed category, 21 for energy and 14
            // for experience.
            Controls.get<TreasureLightControl>(null).SetCategory(21).ShowControl();
            return true;
        }

        private bool expAddButtonClick(GameObject go) {
            Controls.get<TreasureLightControl>(null).SetCategory(14).ShowControl();
            return true;
        }

        private bool toolTipCloseButtonClick(GameObject go) {
            goCaptureToolTip.SetActive(false);
            return true;
        }

        #region Equipment Show
        /// <summary>
        /// Every slot click closes the capture tooltip and refuses, returning false, while the hero
        /// is captive or dead; otherwise it opens the equipment window for the slot mapped here,
        /// e.g. the visor button opens SLOT_AMULETS.
        /// </summary>
        private bool visorClick(GameObject go) {
            goCaptureToolTip.SetActive(false);
            if (HeroUserExt.isCaptiveOrDead(getHero()))
                return false;
            return showWearItem(HeroItemsStaticExt.SLOT_AMULETS);
        }

        private bool weaponClick(GameObject go) {
            goCaptureToolTip.SetActive(false);
            if (HeroUserExt.isCaptiveOrDead(getHero()))
                return false;
            return showWearItem(HeroItemsStaticExt.SLOT_WEAPONS);
        }

        private bool bootsClick(GameObject go) {
            goCaptureToolTip.SetActive(false);
            if (HeroUserExt.isCaptiveOrDead(getHero()))
                return false;
            return showWearItem(HeroItemsStaticExt.SLOT_BOOTS);
        }

        private bool helmetClick(GameObject go) {
            goCaptureToolTip.SetActive(false);
            if (HeroUserExt.isCaptiveOrDead(getHero()))
                return false;
            return showWearItem(HeroItemsStaticExt.SLOT_HELMETS);
        }

        private bool glovesClick(GameObject go) {
            goCaptureToolTip.SetActive(false);
            if (HeroUserExt.isCaptiveOrDead(getHero()))
                return false;
            return showWearItem(HeroItemsStaticExt.SLOT_GLOVES);
        }

        private bool backpackClick(GameObject go) {
            goCaptureToolTip.SetActive(false);
            if (HeroUserExt.isCaptiveOrDead(getHero()))
                return false;
            return showWearItem(HeroItemsStaticExt.SLOT_ARMOR);
        }
        #endregion

        /// <summary>
        /// Full-set handlers open the set window for the complect of the item dressed in the given
        /// slot; the lookup expects that ComplectId to be a key of heroComplectStaticsDict, and the
        /// window shows it for the profile user.
        /// </summary>
        private bool visorFullSetClick(GameObject go) {
            Controls.get<ItemsComplectControl>(null).SetParentControl(this).SetComplect(GameStateStatic.heroComplectStaticsDict[_dressedItems[HeroItemsStaticExt.SLOT_AMULETS].ComplectId], UserId).ShowControl();
            return true;
        }

        private bool weaponFullSetClick(GameObject go) {
            Controls.get<ItemsComplectControl>(null).SetParentControl(this).SetComplect(GameStateStatic.heroComplectStaticsDict[_dressedItems[HeroItemsStaticExt.SLOT_WEAPONS].ComplectId], UserId).ShowControl();
            return true;
        }

        private bool bootsFullSetClick(GameObject go) {
            Controls.get<ItemsComplectControl>(null).SetParentControl(this).SetComplect(GameStateStatic.heroComplectStaticsDict[_dressedItems[HeroItemsStaticExt.SLOT_BOOTS].ComplectId], UserId).ShowControl();
            return true;
        }

        private bool helmetFullSetClick(GameObject go) {
            Controls.get<ItemsComplectControl>(null).SetParentControl(this).SetComplect(GameStateStatic.heroComplectStaticsDict[_dressedItems[HeroItemsStaticExt.SLOT_HELMETS].ComplectId], UserId).ShowControl();
            return true;
        }

        private bool glovesFullSetClick(GameObject go) {
            Controls.get<ItemsComplectControl>(null).SetParentControl(this).SetComplect(GameStateStatic.heroComplectStaticsDict[_dressedItems[HeroItemsStaticExt.SLOT_GLOVES].ComplectId], UserId).ShowControl();
            return true;
        }

        private bool backpackFullSetClick(GameObject go) {
            Controls.get<ItemsComplectControl>(null).SetParentControl(this).SetComplect(GameStateStatic.heroComplectStaticsDict[_dressedItems[HeroItemsStaticExt.SLOT_ARMOR].ComplectId], UserId).ShowControl();
            return true;
        }

        #region Inventory
        /// <summary>
        /// Rebuilds the inventory: for each slot number 1 to 6 a title row with the item count and
        /// a grid of those items, followed by a materials title, materials grid and a new-equipment
        /// card. All cards go into inventoryCards for later clearing.
        /// </summary>
        public void fillInventory() {
            ClearInventoryCards();
            // One static entry is taken per owned item record, so two copies of the same item
            // count twice.
            List<int> itemsIds = GameState.heroUserItemsList.Where(x => x.HeroId == HeroId).Select(items => items.ItemId).ToList();
            List<HeroItemsStatic> heroUserItemsStatics = new List<HeroItemsStatic>();
            foreach (int id in itemsIds) {
                heroUserItemsStatics.Add(GameStateStatic.heroItemsStaticsDict[id]);
            }
            Dictionary<int, int> categories = new Dictionary<int, int>();
            for (int i = 1; i <= 6; i++) {
                categories.Add(i, heroUserItemsStatics.Where(x => x.Slot == i).ToList().Count);
            }
            foreach (KeyValuePair<int, int> category in categories) {
                CityTitleRowCard row = Controls.get<CityTitleRowCard>(goInventoryTable).SetCityTitleRowCard(GetSlotCategoryString(category.Key), category.Value, false);
                row.ShowControl();
                inventoryCards.Add(row);
                // Grid items are matched by localized category string, not by Slot number, so the
                // title count and the grid's contents agree only while each slot's string matches
                // GetItemCategoryString.
                List<HeroItemsStatic> row1 = heroUserItemsStatics.Where(x => x.GetItemCategoryString() == GetSlotCategoryString(category.Key)).ToList();
                HeroItemsGridCard grid = Controls.get<HeroItemsGridCard>(goInventoryTable).SetItems(row1, category.Key);
                grid.ShowControl();
                inventoryCards.Add(grid);
            }
            // The materials title shows the sum of Count over all material entries, e.g. 3 and 5
            // give 8.
            int qty = GameState.heroUserMaterialsList.Sum(materials => materials.Count);
            CityTitleRowCard cityTitleRowCard = Controls.get<CityTitleRowCard>(goInventoryTable).SetCityTitleRowCard(Localization.Get("MATERIALS"), qty, true);
            cityTitleRowCard.ShowControl();
            inventoryCards.Add(cityTitleRowCard);
            HeroItemsGridCard materialsGrid = Controls.get<HeroItemsGridCard>(goInventoryTable).SetMaterials(GameState.heroUserMaterialsList);
            materialsGrid.ShowControl();
            NewEquipmentItemCard newEquipmentItemCard = Controls.get<NewEquipmentItemCard>(goInventoryTable).SetMaterialsCard();
            newEquipmentItemCard.ShowControl();
            inventoryCards.Add(newEquipmentItemCard);
            inventoryCards.Add(materialsGrid);
            // Each item grid is repositioned before the table so the table lays out with the
            // grids' final sizes.
            foreach (Transform transform in goInventoryTable.GetComponent<UITable>().GetChildList()) {
                if (transform.GetComponent<HeroItemsGridCard>())
                    transform.GetComponent<HeroItemsGridCard>().GridReposition();

            }
            goInventoryTable.GetComponent<UITable>().Reposition();
            // Scroll position is reset only on the first fill after entering the tab; refreshes
            // keep the player's place.
            if (!_isInventoryOpened) {
                goInventoryScrollView.GetComponent<UIScrollView>().ResetPosition();
                _isInventoryOpened = true;
            }
        }

        /// <summary>
        /// Maps a slot number to its localized category name; a number outside the six known slots
        /// gets the localized "SOON" text.
        /// </summary>
        public static string GetSlotCategoryString(int slot) {
            string category = "SOON";
            switch (slot) {
                case HeroItemsStaticExt.SLOT_HELMETS:
                    category = "HELMETS";
                    break;
                case HeroItemsStaticExt.SLOT_ARMOR:
                    category = "ARMOR";
                    break;
                case HeroItemsStaticExt.SLOT_AMULETS:
                    category = "AMULETS";
                    break;
                case HeroItemsStaticExt.SLOT_BOOTS:
                    category = "BOOTS";
                    break;
                case HeroItemsStaticExt.SLOT_WEAPONS:
                    category = "WEAPONS";
                    break;
                case HeroItemsStaticExt.SLOT_GLOVES:
                    category = "GLOVES";
                    break;
            }
            return Localization.Get(category);
        }
        #endregion

        #region Talents
        /// <summary>
        /// Rebuilds the talent columns, one per PositionLevel. On first use the level-1 talents are
        /// grouped by PositionLevel and the map is rebuilt in key order so columns follow ascending
        /// PositionLevel.
        /// </summary>
        private void fillTalents() {
            ClearTalentCards();
            if (talents == null) {
                talents = new Dictionary<int, List<HeroTalentStatic>>();
                List<HeroTalentStatic> eachLevel = GameStateStatic.heroTalentStaticsDict.Values.Where(x => x.Level == 1).ToList();
                foreach (HeroTalentStatic talent in eachLevel) {
                    int level = talent.PositionLevel;
                    if (!talents.ContainsKey(level)) {
                        talents.Add(level, new List<HeroTalentStatic>());
                    }
                    talents[level].Add(talent);
                }
                talents = talents.OrderBy(pair => pair.Key).ToDictionary(pair => pair.Key, pair => pair.Value);
            }
            tabGroups++;
            int colsCount = 0;
            foreach (KeyValuePair<int, List<HeroTalentStatic>> keyValuePair in talents) {
                // Until the tutorial is finished only the first three columns (colsCount 0, 1 and
                // 2) are created.
                if (colsCount > 2 && !QuestHelper.isTutorialFinished())
                    break;
                TalentLevelCard talentLevelCard = Controls.get<TalentLevelCard>(goGrid).SetParentControl(this);
                // A pending talent id from SetTalent is given to every column before its talents
                // are set; the first column is flagged by the third SetLevel argument.
                if (_selectedTalentId > 0)
                    talentLevelCard.SelectTalent(_selectedTalentId);
                talentLevelCard.SetLevel(keyValuePair.Key, talents[keyValuePair.Key], colsCount == 0);
                talentLevelCard.ShowControl();
                talentCards.Add(talentLevelCard);
                ++colsCount;
            }
            goGrid.GetComponent<UIGrid>().Reposition();
            // The scroll view is reset only when _needReposition was armed, so refreshes while
            // staying on the tab keep the scroll position.
            if (_needReposition) {
                goTalentsScrollView.GetComponent<UIScrollView>().ResetPosition();
                _needReposition = false;
            }
            // A previously toggled card is toggled on again and fed through OnToggleControl, so
            // the info window follows the selection after the rebuild.
            if (_talentCard != null) {
                _talentCard.GetComponent<UIToggle>().Set(true, true);
                OnToggleControl(_talentCard);
            }
            // If SetTalent requested a talent but the info window isn't open yet, it is opened
            // with _selectedCard.
            if (!_isTalentInterfaceOpened && _selectedTalentId > 0) {
                getRegisteredControls()[0].GetComponent<TalentInfoWindow>().SetParentControl(this).SetTalent(_selectedCard).ShowControl();
                _isTalentInterfaceOpened = true;
            }
            // The requested id is cleared so it selects a talent on this fill only.
            _selectedTalentId = 0;
        }

        /// <summary>
        /// Stores a talent to select when the talents tab is next filled; returns this so it can be
        /// chained with SetTab and ShowControl.
        /// </summary>
        public UserProfileControl SetTalent(int talentId) {
            _selectedTalentId = talentId;
            return this;
        }

        /// <summary>
        /// Asks QuestHelper to scroll the talents scroll view to the given card, identified by this
        /// control's name, the scroll view's name and the card's GameObject name.
        /// </summary>
        public void SetSelectedCard(TalentLevelCard selectedCard) {
            QuestHelper.scrollSliderToElementDelayed(getName(), goTalentsScrollView.name, selectedCard.gameObject.name);
        }

        private bool CheckResearchState() {
            if (HeroTalentExt.IsStudied(_selectedCard))
                return getHero().Points >= _talentNextLevel.CostPoints;
            else
                return getHero().Points >= _selectedCard.CostPoints;
        }

        /// <summary>
        /// Button title for the selected talent: studied at max level shows "STUDIED"; studied
        /// below max offers the next level, e.g. level 2 gives "STUDY 3 LVL"; not yet studied
        /// offers its own level.
        /// </summary>
        private string getTitleLabelText(ManagedLabel mLabel) {
            if (_selectedCard.Id < 1)
                return null;
            else
                return _selectedCard.IsStudied() ? (_selectedCard.Level == _selectedCard.GetMaxLevel() ? Localization.Get("STUDIED") : Localization.Get("STUDY") + " " + (_selectedCard.Level + 1) + " " + Localization.Get("LVL")) : Localization.Get("STUDY") + " " + _selectedCard.Level + " " + Localization.Get("LVL");
        }

        /// <summary>
        /// When a next level exists and the talent is studied, the next level's description is
        /// shown, with the current value added as a percentage when the current level's description
        /// has substitutions. In all other cases the selected talent's own description is used.
        /// </summary>
        private string getDescriptionLabelText(ManagedLabel mLabel) {
            if (_selectedCard.Id < 1)
                return null;
            string desc = string.Empty;
            HeroTalentStatic nextLevel = _selectedCard.NextLevel();
            if (nextLevel.Id > 0) {
                if (!HeroTalentExt.IsStudied(_selectedCard))
                    desc = _selectedCard.GetDescription();
                else {
                    desc = nextLevel.GetDescription();
                    if (_selectedCard.Description.GetValueOrDefault().SubstLength > 0)
                        desc = String.Format(desc + " (" + Localization.Get("CURRENT_LEVEL") + ": {0}%)", _selectedCard.Description.GetValueOrDefault().Subst(0));
                }
            } else
                desc = _selectedCard.GetDescription();
            return desc;
        }

        private string getTalentNameLabelText(ManagedLabel mLabel) {
            if (_selectedCard.Id < 1)
                return null;
            return _selectedCard.GetName();
        }

        private string getTotalSkillPointsValueText(ManagedLabel mLabel) {
            DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.HeroUser, 0);
            return getHero().Points.ToString();
        }

        private string getCostValueText(ManagedLabel mLabel) {
            if (_selectedCard.Id < 1)
                return null;
            // Shows the selected talent's cost when it is unstudied or at max level, otherwise the
            // next level's cost, e.g. a studied level 2 talent shows level 3's cost.
            return !HeroTalentExt.IsStudied(_selectedCard) || _selectedCard.Level == HeroTalentExt.GetMaxLevel(_selectedCard) ? _selectedCard.CostPoints.ToString() : HeroTalentExt.NextLevel(_selectedCard).CostPoints.ToString();
        }

        private bool resetTalentPointsButtonClick(GameObject go) {
            // Offers premium item type 31 with the "DROP_HERO_TALENTS" description; type 31 is
            // resolved by PremiumItemHelper.
            Controls.get<BuyOrUsePremiumItemControl>(null).SetPremiumItemAndDescription(PremiumItemHelper.getPremiumItemByType(31), Localization.Get("DROP_HERO_TALENTS"), String.Empty, 0).ShowControl();
            return true;
        }

        /// <summary>
        /// A captive or dead hero only gets the prison notice and no request is sent. Otherwise the
        /// start action is created for the next level's id if the talent is already studied, or for
        /// its own id if not, and the action's result is returned as the click's result.
        /// </summary>
        private bool researchButtonClick(GameObject go) {
            if (getHero().isCaptiveOrDead()) {
                Controls.get<AssistantSmallControl>(null).Set(1, Localization.Get("RESTR_HERO_IN_PRISON"), Localization.Get("OK"), null).ShowControl();
                return true;
            }
            if (_selectedCard.IsStudied())
                return Action_WRAPPER_HERO_TALENT_START.create(_selectedCard.NextLevel().Id);
            return Action_WRAPPER_HERO_TALENT_START.create(_selectedCard.Id);
        }
        #endregion Talents
    }
}
