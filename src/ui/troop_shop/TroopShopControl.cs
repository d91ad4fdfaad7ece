/*
 * Drives a tabbed shop screen where the player picks a troop or trap card, sees why it cannot be
 * hired or how far its production has got, sets a count on a slider and starts hiring with
 * resources or with gold. ShowControl splits the static troop dictionary into a troops list
 * (IsTrap 0) and a defences list (IsTrap 1) and sorts both. The overridden grid methods then place
 * UnitBuyCard controls for the active tab, four per page when paging. Toggling a card runs the
 * handler built in the constructor, which shows exactly one of five bottom panels and, for the buy
 * panel, seeds the slider. OnSliderValueChange turns the slider into _selectedUnitCount, which
 * every cost, time and hire label reads. _selectedCard, _maxUnitCount and _selectedUnitCount are
 * the shared state: HideControl resets all of it, and UpdateControl resets part of it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using synelix.subscription;
using dalbelix.components;
using dalbelix.components.controls;
using dalbelix.data;
using dalbelix.data.model;
using dalbelix.ui.acceleration;
using dalbelix.ui.bank;
using dalbelix.ui.popups;
using dalbelix.ui.treasury;
using dalbelix.ui.viewport;
using UnityEngine;

namespace dalbelix.ui.troop_shop
{
    /// <summary>
    /// Keeps a page number per tab in _currentPage, but a single _maxPages for whichever tab
    /// SelectCardInGrid measured last.
    /// </summary>
    public class TroopShopControl : TabsInterfaceWithUIGridContent
    {
        [SerializeField] private ManagedLabel lblProgressUnitNameLabel;
        [SerializeField] private ManagedLabel lblLimitLabel;
        [SerializeField] private UISprite spriteControlCloseButton;
        [SerializeField] private GameObject goContent1;
        [SerializeField] private GameObject goContent2;
        [SerializeField] private GameObject goBuyPanel;
        [SerializeField] private GameObject goSlider;
        [SerializeField] private GameObject goHireButton;
        [SerializeField] private GameObject goTrapsLimitPanel;
        [SerializeField] private GameObject goProcessPanel;
        [SerializeField] private GameObject goProgressBarPanel;
        [SerializeField] private GameObject goProgressTimeLabel;
        [SerializeField] private GameObject goBlockedPanel;
        [SerializeField] private GameObject goGridRestrictions;
        [SerializeField] private GameObject goArrowsBlock;
        [SerializeField] private GameObject goProcessNotEmptyPanel;
        [SerializeField] private GameObject goBottomPanels;
        [SerializeField] private GameObject goBlueBG;
        [SerializeField] private GameObject goRedBG;
        /// <summary>
        /// City cached from _cityId in ShowControl and UpdateControl; several cost getters read it
        /// directly instead of calling getCity().
        /// </summary>
        private City _city;
        private int _currentTab;
        /// <summary>
        /// Upper bound for the slider: the free trap count for traps, or the producing building's
        /// Specific value for other units.
        /// </summary>
        private int _maxUnitCount;
        /// <summary>
        /// Number of units the player is about to hire, at least 1 after OnSliderValueChange; every
        /// cost, time and hire label reads it.
        /// </summary>
        private int _selectedUnitCount;
        /// <summary>
        /// Unit requested through SetUnit; while above zero, ShowControl switches to its tab and
        /// OpenInfo opens its details, after which it is cleared.
        /// </summary>
        private int _unitId;
        /// <summary>
        /// Preset count from SetUnit, applied once to the slider when the buy panel opens and then
        /// set back to 0.
        /// </summary>
        private int _neededCount;
        /// <summary>
        /// Content object of the current tab (goContent1 for tab 1, goContent2 otherwise), hidden
        /// while the details window or OpenInfo is active.
        /// </summary>
        private GameObject _selectedContent;

        private UnitDetailsWindow UnitDetail;

        private UIGrid _currentGrid;

        /// <summary>
        /// Id of the card that was selected before the last UpdateControl; every grid fill resets
        /// it to 0 so the next toggle reseeds the slider.
        /// </summary>
        private int oldCardId;

        private bool detailInfoOpened;
        /// <summary>
        /// Card in the freshly filled grid whose troop matches _unitId, or null; OpenInfo consumes
        /// it.
        /// </summary>
        private UnitBuyCard selectedTroop;

        // SCREEN SPECIFIC CONSTANTS
        private const int TABS_SCROLL_OFFSET = 100;
        private Control parentControl;

        /// <summary>
        /// Currently selected troop; Defaults.Troop (Id below 1) means none, and most label getters
        /// then return null.
        /// </summary>
        private Troop _selectedCard = Defaults.Troop;
        /// <summary>
        /// Page number per tab id, set to 1 on each full grid fill and changed by FillGridPage.
        /// </summary>
        private Dictionary<int, int> _currentPage = new Dictionary<int, int>();
        /// <summary>
        /// Page count of the tab last handled by SelectCardInGrid; the arrow handlers keep paging
        /// within it.
        /// </summary>
        private int _maxPages = 1;
        /// <summary>
        /// Troops list for tab 1 and defences list for tab 2, both rebuilt and re-sorted on each
        /// ShowControl.
        /// </summary>
        private List<Troop> troops = new List<Troop>();
        private List<Troop> defences = new List<Troop>();

        public TroopShopControl()
        {
            // Every panel decision happens inside this handler, so the order of the branches below
            // decides which single panel the player sees.
            OnToggleControl = (control) =>
            {
                if (control is UnitBuyCard)
                {
                    var current = control as UnitBuyCard;
                    if (null != current)
                    {
                        // Reacts only when the selected card changes; UpdateControl clears
                        // _selectedCard so that toggling the same card again still passes this
                        // check.
                        if (_selectedCard.Id != current.getUnit().Id)
                        {
                            _selectedCard = current.getUnit();
                            // Captured before the panels are hidden, because a card reselected
                            // while the buy panel was closed must reseed the slider.
                            var buyPanelWasActive = goBuyPanel.activeSelf;
                            goBuyPanel.SetActive(false);
                            goProcessPanel.SetActive(false);
                            goBlockedPanel.SetActive(false);
                            goTrapsLimitPanel.SetActive(false);
                            goProcessNotEmptyPanel.SetActive(false);

                            var productionTroops = GameState.selfCity.productionTroops();
                            // Any troop of the same FType already in the queue; a result with Id
                            // above 0 blocks hiring and also feeds getLimitLabelText.
                            _productionSameTypeTroop = TroopHelper.GetTroopInQueueByType(_selectedCard.FType);

                            // Branch order is unmet restrictions, then running production of this
                            // very troop, then a busy queue for its type, then the trap limit, and
                            // only then the buy panel.
                            if (current.getNeededRestrictionsCount() > 0)
                            {
                                goBlueBG.SetActive(false);
                                goRedBG.SetActive(true);

                                // Old restriction cards are hidden and removed before the new ones
                                // are added, so the grid never mixes cards from an earlier
                                // selection.
                                foreach (Transform t in goGridRestrictions.GetComponent<UIGrid>().GetChildList())
                                {
                                    t.GetComponent<Control>().HideControl();
                                    t.GetComponent<Control>().RemoveControl();
                                }

                                foreach (var trRestriction in current.getRestrictions())
                                {
                                    Controls.get<RestrictionCard>(goGridRestrictions)
                                        .SetRestriction(trRestriction.FType, trRestriction.Value).ShowControl();
                                }
                                // Reposition lays out the new restriction cards before the blocked
                                // panel appears.
                                goGridRestrictions.GetComponent<UIGrid>().Reposition();

                                goBlockedPanel.SetActive(true);
                            }
                            else if (productionTroops.ContainsKey(_selectedCard.Id) &&
                                     productionTroops[_selectedCard.Id].BuildTime -
                                     productionTroops[_selectedCard.Id].StartTime > 1)
                            {
                                // Reached only when this troop is in production with a duration
                                // over 1; shorter or absent entries fall through to the queue
                                // check below.
                                goBlueBG.SetActive(true);
                                goRedBG.SetActive(false);

                                lblProgressUnitNameLabel.setServerString(_selectedCard.Name);
                                goProgressTimeLabel.GetComponent<KHAWUICountDown>().stop();
                                // Example: StartTime 1000, BuildTime 1600 and server time 1250
                                // give fullTime 600, passedTime 250 and a countdown of 350; the
                                // countdown is stopped first so it restarts from these values.
                                float fullTime = productionTroops[_selectedCard.Id].BuildTime -
                                                 productionTroops[_selectedCard.Id].StartTime;
                                float passedTime = (int) (GameState.currentServerTime -
                                                          productionTroops[_selectedCard.Id].StartTime);
                                goProgressBarPanel.GetComponent<KHAWUIProgress>().full = fullTime;
                                goProgressBarPanel.GetComponent<KHAWUIProgress>().passed = passedTime;
                                goProgressTimeLabel.GetComponent<KHAWUICountDown>().time = fullTime - passedTime;
                                goProgressTimeLabel.GetComponent<KHAWUICountDown>().start();
                                goProgressBarPanel.GetComponent<KHAWUIProgress>().start();

                                goProcessPanel.SetActive(true);
                            }
                            else
                            {
                                // Another troop of the same type is queued, so the red background
                                // and the queue-not-empty panel replace the buy panel.
                                if (_productionSameTypeTroop.Id > 0)
                                {
                                    goBlueBG.SetActive(false);
                                    goRedBG.SetActive(true);
                                    goProcessNotEmptyPanel.SetActive(true);
                                }
                                else
                                {
                                    var isBlockedBuy = false;
                                    if (_selectedCard.IsTrap == 1)
                                    {
                                        // Traps are limited by the city's free trap capacity; zero
                                        // or less blocks buying and shows the traps limit panel
                                        // instead.
                                        _maxUnitCount = getCity().getAvalibleTraps();
                                        if (_maxUnitCount <= 0)
                                        {
                                            isBlockedBuy = true;
                                        }
                                    }
                                    else
                                    {
                                        // Other units take their maximum from the producing
                                        // building's Specific value; when no building is found,
                                        // _maxUnitCount is left as it was.
                                        var troopBuilding = getTroopBuilding(_selectedCard);
                                        if (troopBuilding.Id > 0)
                                        {
                                            _maxUnitCount = (int) troopBuilding.Specific;
                                        }
                                    }

                                    if (!isBlockedBuy)
                                    {
                                        // The slider is reseeded only for a new card or when the
                                        // buy panel was hidden, so refreshes of the same card keep
                                        // the count the player chose.
                                        if (oldCardId != _selectedCard.Id || !buyPanelWasActive)
                                        {
                                            // Example: _maxUnitCount 20, _neededCount 8 and
                                            // GetCountUnitForHire 5 give _neededCount 5 and a
                                            // slider of 0.25, which OnSliderValueChange maps back
                                            // to 5 units; the preset is then cleared so it applies
                                            // once.
                                            if (_neededCount > 0 && _neededCount <= _maxUnitCount)
                                            {
                                                _neededCount = _neededCount <= _selectedCard.GetCountUnitForHire(_maxUnitCount)
                                                    ? _neededCount
                                                    : (int) _selectedCard.GetCountUnitForHire(_maxUnitCount);
                                                goSlider.GetComponent<UISlider>().value =
                                                    (float) _neededCount / (float) _maxUnitCount;
                                                _neededCount = 0;
                                            }
                                            else if (_maxUnitCount > 0)
                                            {
                                                // Without a preset, the slider starts at the
                                                // hireable count's share of the maximum, so 12 of 20
                                                // gives 0.6.
                                                var unitForHire = (float)_selectedCard.GetCountUnitForHire(_maxUnitCount);
                                                var percentage = unitForHire/ _maxUnitCount;
                                                goSlider.GetComponent<UISlider>().value = percentage;
                                            }
                                            else
                                            {
                                                goSlider.GetComponent<UISlider>().value = 0;
                                            }

                                            // Called directly so that _selectedUnitCount matches
                                            // the slider value set above before the panels are
                                            // shown.
                                            OnSliderValueChange();
                                        }

                                        goBlueBG.SetActive(true);
                                        goRedBG.SetActive(false);
                                        goBuyPanel.SetActive(true);
                                    }
                                    else
                                    {
                                        goBlueBG.SetActive(true);
                                        goRedBG.SetActive(false);
                                        goTrapsLimitPanel.SetActive(true);
                                    }
                                }
                            }

                            Debug.Log($"{getName()} UnitBuyCard selected at {control.gameObject.name}");
                            SetControlChanged();
                        }
                    }
                }
            };
        }

        /// <summary>
        /// Maps a troop to the city building that produces it. Ids 1 to 4, 5 to 8, 9 to 12, 13 to
        /// 16, 17 and 18 to 19 each map to one building type. Ids below 1 and unlisted Ids get
        /// Defaults.Building, and FType 10 overrides the Id mapping with the DEFENCE building. For
        /// example, Id 6 looks up INFANTRY_BASE unless its FType is 10.
        /// </summary>
        private static Building getTroopBuilding(Troop troop)
        {
            if (troop.Id < 1)
            {
                return Defaults.Building;
            }

            var building = Defaults.Building;
            switch (troop.Id)
            {
                case 1:
                case 2:
                case 3:
                case 4:
                    building = GameState.selfCity.getBuildingInCityByType(BuildingType.SOLDIER_BASE);
                    break;
                case 9:
                case 10:
                case 11:
                case 12:
                    building = GameState.selfCity.getBuildingInCityByType(BuildingType.PLANE_BASE);
                    break;
                case 5:
                case 6:
                case 7:
                case 8:
                    building = GameState.selfCity.getBuildingInCityByType(BuildingType.INFANTRY_BASE);
                    break;
                case 13:
                case 14:
                case 15:
                case 16:
                    building = GameState.selfCity.getBuildingInCityByType(BuildingType.TANK_BASE);
                    break;
                case 17:
                    building = GameState.selfCity.getBuildingInCityByType(BuildingType.MISSLE_BASE);
                    break;
                case 18:
                case 19:
                    building = GameState.selfCity.getBuildingInCityByType(BuildingType.BALLOON_BASE);
                    break;
            }

            if (troop.FType == 10)
            {
                building = GameState.selfCity.getBuildingInCityByType(BuildingType.DEFENCE);
            }

            return building;
        }

        /// <summary>
        /// Stores the unit to open and an optional preset count and returns this for chaining; it
        /// must run before ShowControl, which reads _unitId.
        /// </summary>
        public TroopShopControl SetUnit(int unitId, int neededUnitsCount = 0)
        {
            _unitId = unitId;
            _neededCount = neededUnitsCount;
            return this;
        }

        /// <summary>
        /// Does nothing until ShowControl has found a UnitDetailsWindow among the registered
        /// controls; otherwise it hides the tab content, shows the bottom panels and hands the
        /// troop to the window.
        /// </summary>
        public void OpenDetailInfo(Troop troop)
        {
            if (UnitDetail != null)
            {
                detailInfoOpened = true;
                goBottomPanels.SetActive(true);
                _selectedContent.SetActive(false);
                UnitDetail.SetParentControl(this).SetUnitBuyCard(troop);
                UnitDetail.ShowControl();
            }
        }

        /// <summary>
        /// Hides the window and bottom panels without restoring the tab content; CloseDetailInfo
        /// adds that step.
        /// </summary>
        public void HideDetailsWindow()
        {
            detailInfoOpened = false;
            goBottomPanels.SetActive(false);
            UnitDetail.HideControl();
        }

        /// <summary>
        /// Guarded by detailInfoOpened, so a call with no details open leaves the content and
        /// window untouched.
        /// </summary>
        public void CloseDetailInfo()
        {
            if (!detailInfoOpened)
            {
                return;
            }

            HideDetailsWindow();
            _selectedContent.SetActive(true);
        }

        /// <summary>
        /// Full rebuild of a tab: resets its page to 1, creates one UnitBuyCard per troop in the
        /// tab's list and remembers the card for _unitId. Tab 1 lists troops, tab 2 defences, and
        /// any other id leaves the grid empty.
        /// </summary>
        protected override void FillGridWithData(int tabId, UIGrid grid, int tabGroup)
        {
            // oldCardId is cleared on every fill so the first toggle afterwards always reseeds the
            // slider.
            oldCardId = 0;
            _currentTab = tabId;
            _currentGrid = grid;

            if (_currentTab == 1)
            {
                _selectedContent = goContent1;
            }
            else
            {
                _selectedContent = goContent2;
            }

            if (!_currentPage.ContainsKey(_currentTab))
            {
                _currentPage.Add(_currentTab, 1);
            }
            else
            {
                _currentPage[_currentTab] = 1;
            }

            var res = new List<Troop>();
            switch (_currentTab)
            {
                case 1:
                    res.AddRange(troops);
                    break;
                case 2:
                    res.AddRange(defences);
                    break;
            }

            selectedTroop = null;
            foreach (var troop in res)
            {
                var ubc = Controls.get<UnitBuyCard>(_currentGrid.gameObject).SetParentControl(this).SetUnit(troop);
                ubc.ShowControl();

                // _unitId is matched here, which is why SetUnit must come before the grid fills.
                if (_unitId > 0 && troop.Id == _unitId)
                {
                    selectedTroop = ubc;
                }
            }

            // Layout and scroll position are reset only after all cards exist, with the scroll
            // view resized by TABS_SCROLL_OFFSET.
            _currentGrid.Reposition();
            _currentGrid.transform.parent.GetComponent<UIScrollView>().ResetPosition();
            _currentGrid.transform.parent.GetComponent<UIScrollView>().ResizeScrollViewOnMobiles(TABS_SCROLL_OFFSET);
        }

        /// <summary>
        /// Measures the tab's page count and replays the toggle of the first card whose UIToggle is
        /// on, so the bottom panels match the current selection. For example, 9 troops give
        /// Mathf.CeilToInt(2.25) = 3 pages.
        /// </summary>
        protected override void SelectCardInGrid(int tabId, UIGrid grid)
        {
            oldCardId = 0;
            _currentTab = tabId;
            _currentGrid = grid;

            if (_currentTab == 1)
            {
                _selectedContent = goContent1;
            }
            else
            {
                _selectedContent = goContent2;
            }

            switch (_currentTab)
            {
                case 1:
                    _maxPages = Mathf.CeilToInt(troops.Count / 4f);
                    break;
                case 2:
                    _maxPages = Mathf.CeilToInt(defences.Count / 4f);
                    break;
            }

            foreach (Transform t in _currentGrid.GetChildList())
            {
                var toggle = t.GetComponent<UIToggle>();
                if (toggle.value)
                {
                    t.GetComponent<UnitBuyCard>().OnControlToggle(toggle);
                    break;
                }
            }
        }

        /// <summary>
        /// Refills the existing grid children with one page of four cards without creating new
        /// ones. For example, page 3 of 10 troops removes the first 8 entries, leaving 2 that go
        /// into children 0 and 1. Math.Min keeps RemoveRange in range when the page lies past the
        /// end of the list.
        /// </summary>
        protected override void FillGridPage(int tabId, UIGrid grid, int tabGroup, int page)
        {
            oldCardId = 0;
            _currentTab = tabId;
            _currentGrid = grid;

            _currentPage[_currentTab] = page;

            var res = new List<Troop>();

            switch (_currentTab)
            {
                case 1:
                    res.AddRange(troops);
                    break;
                case 2:
                    res.AddRange(defences);
                    break;
            }

            res.RemoveRange(0, Math.Min(res.Count, (page - 1) * 4));
            for (var i = 0; i < 4 && res.Count > 0; i++)
            {
                _currentGrid.GetChild(i).gameObject.SetActive(true);

                var ubc = _currentGrid.GetChild(i).GetComponent<UnitBuyCard>().SetUnit(res[0]);
                res.RemoveAt(0);
                ubc.ShowControl();
            }

            _currentGrid.Reposition();
            _currentGrid.transform.parent.GetComponent<UIScrollView>().ResetPosition();
            _currentGrid.transform.parent.GetComponent<UIScrollView>().ResizeScrollViewOnMobiles(TABS_SCROLL_OFFSET);
        }

        /// <summary>
        /// Each store getter registers its label with the City source for this city and with
        /// CityProductivity, then returns the raw stored amount as text.
        /// </summary>
        private string getFuelHaveCountText(ManagedLabel mLabel)
        {
            DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.City, CityId);
            DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.CityProductivity, 0);
            return getCity().getStoreFuel().ToString();
        }

        private string getEnergyHaveCountText(ManagedLabel mLabel)
        {
            DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.City, CityId);
            DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.CityProductivity, 0);
            return getCity().getStoreEnergy().ToString();
        }

        private string getMetalHaveCountText(ManagedLabel mLabel)
        {
            DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.City, CityId);
            DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.CityProductivity, 0);
            return getCity().getStoreMetal().ToString();
        }

        private string getMoneyHaveCountText(ManagedLabel mLabel)
        {
            DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.City, CityId);
            DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.CityProductivity, 0);
            return getCity().getStoreMoney().ToString();
        }

        private string getPlasticHaveCountText(ManagedLabel mLabel)
        {
            DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.City, CityId);
            DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.CityProductivity, 0);
            return getCity().getStorePlastic().ToString();
        }

        public TroopShopControl SetParentControl(Control control)
        {
            parentControl = control;
            return this;
        }

        /// <summary>
        /// All five bottom panels start hidden; only a card toggle turns one of them on.
        /// </summary>
        public override void ShowControl()
        {
            goBuyPanel.SetActive(false);
            goProcessPanel.SetActive(false);
            goBlockedPanel.SetActive(false);
            goTrapsLimitPanel.SetActive(false);
            goProcessNotEmptyPanel.SetActive(false);
            // Always shows the player's own user and city, then registers this control's
            // UpdateControl with six city-related data sources.
            _userId = GameState.selfUserId;
            _cityId = GameState.selfCityId;
            _city = getCityById(_cityId);
            DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.City, CityId, "UpdateControl");
            DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.CityBuildingQueueProduction, 0, "UpdateControl");
            DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.CityTroop, 0, "UpdateControl");
            DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.CityBuilding, 0, "UpdateControl");
            DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.CityResearch, 0, "UpdateControl");
            DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.CityScience, 0, "UpdateControl");

            troops.Clear();
            defences.Clear();

            // Zombie units are skipped; IsTrap 0 goes to troops, IsTrap 1 to defences, and any
            // other value to neither list.
            foreach (var troop in GameStateStatic.troopsDict.Values)
            {
                if (troop.IsZombie == 1) continue;

                if (troop.IsTrap == 0) troops.Add(troop);
                else if (troop.IsTrap == 1) defences.Add(troop);
            }

            // Units are ordered by their position in TroopHelper.getSortingOrder(). Unlisted Ids
            // get 1000 and so come after all listed ones, keeping their dictionary order because
            // OrderBy is stable.
            troops = troops.OrderBy(r =>
                TroopHelper.getSortingOrder().Contains(r.Id) ? TroopHelper.getSortingOrder().IndexOf(r.Id) : 1000).ToList();
            defences = defences.OrderBy(r =>
                TroopHelper.getSortingOrder().Contains(r.Id) ? TroopHelper.getSortingOrder().IndexOf(r.Id) : 1000).ToList();

            // Looked up only once per instance; if several registered controls carry a
            // UnitDetailsWindow, the last one found is kept.
            if (UnitDetail == null)
                foreach (var c in getRegisteredControls())
                    if (c.GetComponent<UnitDetailsWindow>())
                        UnitDetail = c.GetComponent<UnitDetailsWindow>();

            // For a requested FType 10 unit, the tab and content switch to the defences side
            // before base.ShowControl runs; other units use the first content.
            if (_unitId > 0)
            {
                if (GameStateStatic.troopsDict[_unitId].FType == 10) //traps
                {
                    SetTab(1);
                    _selectedContent = goContent2;
                }
                else
                {
                    _selectedContent = goContent1;
                }
            }

            base.ShowControl();

            // Started after base.ShowControl so that selectedTroop, set while the grid fills, can
            // already point at the requested card.
            if (_unitId > 0)
            {
                StartCoroutine(OpenInfo());
            }

            // Both content panels take this control's panel depth and are registered with
            // ControlManager, so they draw at the screen's own level.
            goContent1.GetComponent<UIPanel>().depth = GetComponent<UIPanel>().depth;
            ControlManager.AddPanel(goContent1.GetComponent<UIPanel>(), false);

            goContent2.GetComponent<UIPanel>().depth = GetComponent<UIPanel>().depth;
            ControlManager.AddPanel(goContent2.GetComponent<UIPanel>(), false);
            MainScrollView.GetComponent<UIScrollView>().ResizeScrollViewOnMobiles(TABS_SCROLL_OFFSET);
        }

        IEnumerator OpenInfo()
        {
            // The list is hidden before waiting one fixed update; if no card matched _unitId,
            // selectedTroop stays null, nothing opens and the list is shown again.
            _selectedContent.SetActive(false);
            yield return new WaitForFixedUpdate();
            if (selectedTroop != null)
            {
                selectedTroop.OpenTroopInfo();
            }
            else
            {
                _selectedContent.SetActive(true);
            }

            // Cleared so later shows and grid fills do not reopen the same unit.
            _unitId = 0;
        }

        /// <summary>
        /// Besides removing restriction cards, clears the selection, the requested unit, the preset
        /// and the remembered card, so the next ShowControl starts with no card chosen.
        /// </summary>
        public override void HideControl()
        {
            Controls.get<ViewPortBottomMobile>(null).ResetButtons();
            foreach (Transform t in goGridRestrictions.GetComponent<UIGrid>().GetChildList())
            {
                t.GetComponent<Control>().HideControl();
                t.GetComponent<Control>().RemoveControl();
            }

            _selectedCard = Defaults.Troop;
            _unitId = 0;
            _neededCount = 0;
            oldCardId = 0;
            base.HideControl();
        }

        /// <summary>
        /// Reloads the city and stores the selected card in oldCardId before clearing
        /// _selectedCard. A following toggle of the same card then passes the change check but
        /// keeps its slider. Every card in the current grid then updates itself.
        /// </summary>
        public override void UpdateControl()
        {
            _city = getCityById(_cityId);
            oldCardId = _selectedCard.Id;
            _selectedCard = Defaults.Troop;

            foreach (Transform t in _currentGrid.GetChildList())
            {
                t.GetComponent<UnitBuyCard>().UpdateControl();
            }

            base.UpdateControl();
        }

        /// <summary>
        /// Back first closes an open details window and hides the whole screen only when none is
        /// open; the click is always reported as handled.
        /// </summary>
        protected override bool controlBackButtonClick(GameObject go)
        {
            if (detailInfoOpened)
            {
                CloseDetailInfo();
            }
            else
            {
                HideControl();
            }

            return true;
        }

        /// <summary>
        /// Maps a slider value from 0 to 1 onto 1 to _maxUnitCount. With _maxUnitCount 10, a value
        /// of 0 gives 1, 0.5 gives floor(4.5)+1 = 5, and 1 gives 10. The result is never below 1,
        /// and nothing changes while no card is selected.
        /// </summary>
        public void OnSliderValueChange()
        {
            if (_selectedCard.Id > 0)
            {
                _selectedUnitCount = (int) (Math.Floor((_maxUnitCount - 1) * goSlider.GetComponent<UISlider>().value) +
                                            1);
                _selectedUnitCount = _selectedUnitCount > 0 ? _selectedUnitCount : 1;
                SetControlChanged();
            }
        }

        /// <summary>
        /// Checks all five resources against the cost of _selectedUnitCount units. A resource with
        /// zero cost never blocks, and the first shortfall returns false.
        /// </summary>
        private bool CheckHireState()
        {
            long costWood = _selectedCard.GetCostFuel(_selectedUnitCount);
            if (costWood > 0 && costWood > getCity().getStoreFuel())
            {
                return false;
            }

            long costEnergy = _selectedCard.GetCostEnergy(_selectedUnitCount);
            if (costEnergy > 0 && costEnergy > getCity().getStoreEnergy())
            {
                return false;
            }

            long costMetal = _selectedCard.GetCostMetal(_selectedUnitCount);
            if (costMetal > 0 && costMetal > getCity().getStoreMetal())
            {
                return false;
            }

            long costMoney = _selectedCard.GetCostMoney(_selectedUnitCount);
            if (costMoney > 0 && costMoney > getCity().getStoreMoney())
            {
                return false;
            }

            long costPlastic = _selectedCard.GetCostPlastic(_selectedUnitCount);
            if (costPlastic > 0 && costPlastic > getCity().getStorePlastic())
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Units of FType 1 or 4 use the TEACH text and every other type uses PRODUCE, followed by
        /// the formatted count.
        /// </summary>
        private string getHireLabelText(ManagedLabel mLabel)
        {
            if (_selectedCard.Id < 1)
                return null;

            if (_selectedCard.FType == 1 || _selectedCard.FType == 4)
                return $"{Localization.Get("TEACH")} {DALBELIXHelper.getFormattedNumber(_selectedUnitCount)}";
            else
                return $"{Localization.Get("PRODUCE")} {DALBELIXHelper.getFormattedNumber(_selectedUnitCount)}";
        }

        private string getUnitCountLabelText(ManagedLabel mLabel)
        {
            if (_selectedCard.Id < 1)
                return null;
            return DALBELIXHelper.getFormattedNumber(_selectedUnitCount);
        }

        /// <summary>
        /// Returns cost/stock, with the stock wrapped in NGUI colour markup closed by [-] when the
        /// cost is above zero and exceeds it. For example, a cost of 1500 with 1200 stored marks
        /// 1200, while a cost of 0 never marks anything.
        /// </summary>
        private string getFuelCountText(ManagedLabel mLabel)
        {
            if (_selectedCard.Id < 1)
                return null;

            var costWood = _selectedCard.GetCostFuel(_selectedUnitCount);
            var storeWood = getCity().getStoreFuel();
            var storeWoodTextLabel = costWood > 0 && costWood > getCity().getStoreFuel()
                ? $"[ED1C24]{DALBELIXHelper.AsQuantityString(storeWood)}[-]"
                : $"{DALBELIXHelper.AsQuantityString(storeWood)}";
            return $"{DALBELIXHelper.AsQuantityString(costWood)}/{storeWoodTextLabel}";
        }

        /// <summary>
        /// Same cost/stock format as the fuel text, but the stock is read from the _city cached by
        /// ShowControl and UpdateControl.
        /// </summary>
        private string getEnergyCountText(ManagedLabel mLabel)
        {
            if (_selectedCard.Id < 1)
                return null;

            var costEnergy = _selectedCard.GetCostEnergy(_selectedUnitCount);
            var storeEnergy = _city.getStoreEnergy();
            var storeEnergyTextLabel = costEnergy > 0 && costEnergy > _city.getStoreEnergy()
                ? $"[ED1C24]{DALBELIXHelper.AsQuantityString(storeEnergy)}[-]"
                : $"{DALBELIXHelper.AsQuantityString(storeEnergy)}";
            return $"{DALBELIXHelper.AsQuantityString(costEnergy)}/{storeEnergyTextLabel}";
        }

        private string getMetalCountText(ManagedLabel mLabel)
        {
            if (_selectedCard.Id < 1)
                return null;

            var costMetal = _selectedCard.GetCostMetal(_selectedUnitCount);
            var storeMetal = _city.getStoreMetal();
            var storeMetalTextLabel = costMetal > 0 && costMetal > _city.getStoreMetal()
                ? $"[ED1C24]{DALBELIXHelper.AsQuantityString(storeMetal)}[-]"
                : $"{DALBELIXHelper.AsQuantityString(storeMetal)}";
            return $"{DALBELIXHelper.AsQuantityString(costMetal)}/{storeMetalTextLabel}";
        }

        private string getMoneyCountText(ManagedLabel mLabel)
        {
            if (_selectedCard.Id < 1)
                return null;

            var costMoney = _selectedCard.GetCostMoney(_selectedUnitCount);
            var storeMoney = _city.getStoreMoney();
            var storeMoneyTextLabel = costMoney > 0 && costMoney > _city.getStoreMoney()
                ? $"[ED1C24]{DALBELIXHelper.AsQuantityString(storeMoney)}[-]"
                : $"{DALBELIXHelper.AsQuantityString(storeMoney)}";
            return $"{DALBELIXHelper.AsQuantityString(costMoney)}/{storeMoneyTextLabel}";
        }

        private string getPlasticCountText(ManagedLabel mLabel)
        {
            if (_selectedCard.Id < 1)
                return null;

            var costPlastic = _selectedCard.GetCostPlastic(_selectedUnitCount);
            var storePlastic = _city.getStorePlastic();
            var storePlasticTextLabel = costPlastic > 0 && costPlastic > _city.getStorePlastic()
                ? $"[ED1C24]{DALBELIXHelper.AsQuantityString(storePlastic)}[-]"
                : $"{DALBELIXHelper.AsQuantityString(storePlastic)}";
            return $"{DALBELIXHelper.AsQuantityString(costPlastic)}/{storePlasticTextLabel}";
        }

        /// <summary>
        /// Label colour used by the need-count and crystal getters when the city or user is short.
        /// </summary>
        Color32 COLOR_RED = new Color32(255, 0, 10, 255);

        /// <summary>
        /// Unlike the cost/stock getters, the need-count getters register their label first, then
        /// tint it COLOR_RED or white and return only the raw cost.
        /// </summary>
        private string getFuelNeedCountText(ManagedLabel mLabel)
        {
            DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.City, CityId);
            DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.CityProductivity, 0);
            if (_selectedCard.Id < 1)
                return null;

            var costWood = _selectedCard.GetCostFuel(_selectedUnitCount);
            if (costWood > 0 && costWood > getCity().getStoreFuel())
            {
                mLabel.lbl.color = COLOR_RED;
            }
            else
            {
                mLabel.lbl.color = Color.white;
            }

            return costWood.ToString();
        }

        private string getEnergyNeedCountText(ManagedLabel mLabel)
        {
            DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.City, CityId);
            DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.CityProductivity, 0);
            if (_selectedCard.Id < 1)
                return null;

            var costEnergy = _selectedCard.GetCostEnergy(_selectedUnitCount);
            if (costEnergy > 0 && costEnergy > getCity().getStoreEnergy())
            {
                mLabel.lbl.color = COLOR_RED;
            }
            else
            {
                mLabel.lbl.color = Color.white;
            }

            return costEnergy.ToString();
        }

        private string getMetalNeedCountText(ManagedLabel mLabel)
        {
            DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.City, CityId);
            DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.CityProductivity, 0);
            if (_selectedCard.Id < 1)
                return null;

            var costMetal = _selectedCard.GetCostMetal(_selectedUnitCount);
            if (costMetal > 0 && costMetal > getCity().getStoreMetal())
            {
                mLabel.lbl.color = COLOR_RED;
            }
            else
            {
                mLabel.lbl.color = Color.white;
            }

            return costMetal.ToString();
        }

        private string getMoneyNeedCountText(ManagedLabel mLabel)
        {
            DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.City, CityId);
            DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.CityProductivity, 0);
            if (_selectedCard.Id < 1)
                return null;

            var costMoney = _selectedCard.GetCostMoney(_selectedUnitCount);
            if (costMoney > 0 && costMoney > getCity().getStoreMoney())
            {
                mLabel.lbl.color = COLOR_RED;
            }
            else
            {
                mLabel.lbl.color = Color.white;
            }

            return costMoney.ToString();
        }

        private string getPlasticNeedCountText(ManagedLabel mLabel)
        {
            DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.City, CityId);
            DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.CityProductivity, 0);
            if (_selectedCard.Id < 1)
                return null;

            var costPlastic = _selectedCard.GetCostPlastic(_selectedUnitCount);
            if (costPlastic > 0 && costPlastic > getCity().getStorePlastic())
            {
                mLabel.lbl.color = COLOR_RED;
            }
            else
            {
                mLabel.lbl.color = Color.white;
            }

            return costPlastic.ToString();
        }

        /// <summary>
        /// Production time for the chosen count; the second argument is true when HeroInCity is
        /// above zero.
        /// </summary>
        private string getTimeLabelText(ManagedLabel mLabel)
        {
            if (_selectedCard.Id < 1)
                return null;

            return _selectedCard.GetProductionTime(_selectedUnitCount, getCity().HeroInCity > 0).ToString();
        }

        /// <summary>
        /// Gold cost of an instant purchase, tinted against the user's Money; it registers the
        /// label with the User source as well as City and CityProductivity.
        /// </summary>
        private string getCrystalsCountLabelText(ManagedLabel mLabel)
        {
            DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.User, _userId);
            DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.City, CityId);
            DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.CityProductivity, 0);
            if (_selectedCard.Id < 1)
                return null;

            var cost = getCity().getDynamicCostGold(_selectedCard, _selectedUnitCount);
            if (cost > 0)
            {
                if (cost > getUser().Money)
                {
                    mLabel.lbl.color = COLOR_RED;
                }
                else
                {
                    mLabel.lbl.color = Color.white;
                }
            }
            else
            {
                mLabel.lbl.color = Color.white;
            }

            return DALBELIXHelper.getFormattedNumber(cost);
        }

        /// <summary>
        /// Returns null until a grid fill has recorded a page for the current tab.
        /// </summary>
        protected override string getPageLabelText(ManagedLabel mLabel)
        {
            if (!_currentPage.ContainsKey(_currentTab))
                return null;

            return _currentPage[_currentTab].ToString();
        }

        /// <summary>
        /// Uses the same FType 1 or 4 split as the hire label, choosing the STUDYING title or the
        /// PRODUCTION title.
        /// </summary>
        private string getRecruitmentLabelText(ManagedLabel mLabel)
        {
            if (_selectedCard.Id < 1)
                return null;

            if (_selectedCard.FType == 1 || _selectedCard.FType == 4)
            {
                return Localization.Get("STUDYING");
            }
            else
            {
                return Localization.Get("PRODUCTION");
            }
        }

        /// <summary>
        /// Queued troop of the same FType as the selected card, or Defaults.Troop; the toggle
        /// handler sets it and getLimitLabelText reads it.
        /// </summary>
        Troop _productionSameTypeTroop = Defaults.Troop;

        /// <summary>
        /// Empty unless a same-type troop is queued and still present in productionTroops. FType 10
        /// picks the traps message, FType 1 or 4 the studying message and others the troops
        /// message, each formatted with the troop name and queued count.
        /// </summary>
        private string getLimitLabelText(ManagedLabel mLabel)
        {
            if (_productionSameTypeTroop.Id < 1)
            {
                return string.Empty;
            }

            if (GameState.selfCity.productionTroops().ContainsKey(_productionSameTypeTroop.Id))
            {
                var Count = GameState.selfCity.productionTroops()[_productionSameTypeTroop.Id].TroopCount;
                if (_productionSameTypeTroop.FType == 10)
                {
                    return string.Format(Localization.Get("PRODUCE_TRAPS_QUEUE_NOT_EMPTY"),
                        _productionSameTypeTroop.GetName(), Count);
                }
                else if (_productionSameTypeTroop.FType == 1 || _productionSameTypeTroop.FType == 4)
                {
                    return string.Format(Localization.Get("STUDING_TROOPS_QUEUE_NOT_EMPTY"),
                        _productionSameTypeTroop.GetName(), Count);
                }
                else
                {
                    return string.Format(Localization.Get("PRODUCE_TROOPS_QUEUE_NOT_EMPTY"),
                        _productionSameTypeTroop.GetName(), Count);
                }
            }
            else
                return string.Empty;
        }

        /// <summary>
        /// The arrow handlers move the current tab's page within 1 to _maxPages through SetPage and
        /// return false when it is already at the limit.
        /// </summary>
        protected override bool arrowPreviousClick(GameObject go)
        {
            if (_currentPage[_currentTab] > 1)
            {
                SetPage(_currentTab, _currentPage[_currentTab] - 1);
                return true;
            }

            return false;
        }

        protected override bool arrowNextClick(GameObject go)
        {
            if (_currentPage[_currentTab] < _maxPages)
            {
                SetPage(_currentTab, _currentPage[_currentTab] + 1);
                return true;
            }

            return false;
        }

        protected override bool arrowBeginClick(GameObject go)
        {
            if (_currentPage[_currentTab] != 1)
            {
                SetPage(_currentTab, 1);
                return true;
            }

            return false;
        }

        protected override bool arrowEndClick(GameObject go)
        {
            if (_currentPage[_currentTab] != _maxPages)
            {
                SetPage(_currentTab, _maxPages);
                return true;
            }

            return false;
        }

        /// <summary>
        /// One click adds 1/(_maxUnitCount - 1), which is one unit in OnSliderValueChange's
        /// mapping; for example, _maxUnitCount 11 gives 0.1 per click.
        /// </summary>
        bool sliderPlusClick(GameObject go)
        {
            if (goSlider.GetComponent<UISlider>().value < _maxUnitCount)
            {
                float percentage = 1 / (float) (_maxUnitCount - 1);
                goSlider.GetComponent<UISlider>().value += percentage;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Lowers the slider by one unit step while its value is above 0.
        /// </summary>
        bool sliderMinusClick(GameObject go)
        {
            if (goSlider.GetComponent<UISlider>().value > 0)
            {
                float percentage = -1 / (float) (_maxUnitCount - 1);
                goSlider.GetComponent<UISlider>().value += percentage;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Finds this city's production queue entry for the selected troop and opens the
        /// acceleration control on it with TROOP_PRODUCTION.
        /// </summary>
        bool hireAccelerationButtonClick(GameObject go)
        {
            if (_selectedCard.Id < 1)
            {
                return false;
            }

            var Id = GameState.cityBuildingQueueProductionsList
                .Find(x => x.CityId == CityId && x.TroopId == _selectedCard.Id).Id;
            Controls.get<AccelerationControl>(null).SetParentControl(this)
                .SetQueue(AcceleratorType.TROOP_PRODUCTION, Id).ShowControl();
            return true;
        }


        /// <summary>
        /// With enough resources, starts production through the action wrapper with the producing
        /// building's Id, the troop Id, the count and the city, passing false. Otherwise it shows
        /// the assistant with the not-enough-resources text and a treasury control, and still
        /// returns true.
        /// </summary>
        bool hireButtonClick(GameObject go)
        {
            if (_selectedCard.Id < 1)
            {
                return false;
            }

            if (CheckHireState())
            {
                return dalbelix.communication.action.Action_WRAPPER_TROOP_START.create(getCity().getCityBuildingByTroop(_selectedCard).Id,
                    _selectedCard.Id, _selectedUnitCount, CityId, false);
            }

            Controls.get<AssistantSmallControl>(null)
                .Set(2, Localization.Get("NOT_ENOUGH_RES_GO_TO_PREMIUM"), Localization.Get("TREASURY"),
                    Controls.get<TreasureLightControl>(null).SetCategory(3))
                .ShowControl();
            return true;
        }


        /// <summary>
        /// For an instant purchase, when the gold cost exceeds the user's Money the assistant
        /// offers the bank; otherwise the same start action runs with true as its last argument.
        /// </summary>
        bool buyButtonClick(GameObject go)
        {
            if (_selectedCard.Id < 1)
            {
                return false;
            }

            var cost = getCity().getDynamicCostGold(_selectedCard, _selectedUnitCount);

            if (cost > getUser().Money)
            {
                Controls.get<AssistantSmallControl>(null)
                    .Set(2, Localization.Get("NOT_ENOUGH_CRYSTALS"), Localization.Get("BANK_TITLE"),
                        Controls.get<BankControl>(null).SetParentControl(this)).ShowControl();
                return true;
            }
            else
            {
                return dalbelix.communication.action.Action_WRAPPER_TROOP_START.create(getCity().getCityBuildingByTroop(_selectedCard).Id,
                    _selectedCard.Id, _selectedUnitCount, CityId, true);
            }
        }
    }
}
