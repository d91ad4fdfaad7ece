/*
 * Shows a shop of the buildings the player's current city can still place, split by SortType into
 * three tab lists that fill three scrollable contents. ShowControl loads the city, subscribes to
 * city and build-queue changes and rebuilds the lists with SetBuildings; the base tab control then
 * calls FillGridWithData, FillGridPage and SelectCardInGrid. Toggling a card counts built and
 * queued buildings of its kind and shows one of three panels: the limit panel, the blocked panel
 * with restriction cards, or the buy panel. The build and buy buttons check stock or gold against
 * the selected building, then start placing it on the city map and hide the shop.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using dalbelix.components;
using dalbelix.components.controls;
using UnityEngine;
using dalbelix.data;
using dalbelix.data.model;
using dalbelix.data.fields;
using dalbelix.controllers;
using dalbelix.ui.troop_shop;
using dalbelix.ui.bank;
using dalbelix.ui.acceleration;
using dalbelix.ui.popups;
using dalbelix.ui.premium_shop;
using dalbelix.ui.treasury;
using dalbelix.ui.quest_panel;
using dalbelix.ui.viewport;

namespace dalbelix.ui.building_shop
{

	/// <summary>
	/// The selected building lives in _selectedCard, which every label getter and both buy buttons
	/// read; an Id below 1 is treated as no selection.
	/// </summary>
	public class BuildingShopControl : TabsInterfaceWithUIGridContent
	{

        /// <summary>
        /// Receives the server string Description1 of the card that was toggled last.
        /// </summary>
        [SerializeField]
        private ManagedLabel                    lblDescriptionLabel;

        [SerializeField]
        private GameObject              goFooterBG;

        /// <summary>
        /// Scroll content roots for tab ids 1, 2 and 3. The grid methods pick one into
        /// _selectedContent by tab id, and ShowControl gives each the panel depth of this control.
        /// </summary>
        [SerializeField]
        private GameObject              goContent1;
        [SerializeField]
        private GameObject              goContent2;
        [SerializeField]
        private GameObject              goContent3;

        /// <summary>
        /// On a card toggle all three of the buy, blocked and max-buildings panels are hidden
        /// first, then exactly one is activated.
        /// </summary>
        [SerializeField]
        private GameObject              goBuyPanel;
        [SerializeField]
        private GameObject              goBuildButton;
        [SerializeField]
        private GameObject              goBlockedPanel;
        /// <summary>
        /// Holds the RestrictionCard instances made for the blocked panel; they are tracked in
        /// restrictionCards so ClearRestrictionCards can remove them.
        /// </summary>
        [SerializeField]
        private GameObject              goGridRestrictions;
        [SerializeField]
        private GameObject              goMaxBuildingsPanel;
        [SerializeField]
        private GameObject              goArrowsBlock;

        /// <summary>
        /// Background pair: red only while the blocked panel is chosen, blue in the other cases
        /// that set them.
        /// </summary>
        [SerializeField]
        private GameObject              goBlueBG;
        [SerializeField]
        private GameObject              goRedBG;

        /// <summary>
        /// Tab id given by the base class; 1, 2 and 3 map to resourceBuildings, warBuildings and
        /// otherBuildings.
        /// </summary>
        private int                 _currentTab = 0;

        /// <summary>
        /// FType to preselect when the shop opens; 0 means none. It is set through SetBuildingType
        /// and reset to 0 by OpenInfo after one use.
        /// </summary>
        private int                     _buildingType = 0;

        private GameObject              _selectedContent;
        /// <summary>
        /// Reset to Defaults.Building by UpdateControl and HideControl, so the next toggle of any
        /// card is handled as a change.
        /// </summary>
        private Building _selectedCard = Defaults.Building;
        /// <summary>
        /// Found among the registered controls in ShowControl; OpenDetailInfo does nothing while it
        /// is null.
        /// </summary>
        private BuildingDetailsWindow   BuildingDetail;

        /// <summary>
        /// 1-based page per tab id. FillGridWithData resets its tab's entry to 1 and FillGridPage
        /// overwrites it. The arrow handlers and getPageLabelText index it directly, so the current
        /// tab must have been filled before they run.
        /// </summary>
        private Dictionary<int, int>            _currentPage = new Dictionary<int, int>();

        /// <summary>
        /// Page count of the current tab at four cards per page, set in SelectCardInGrid: 9
        /// buildings give ceil(9/4) = 3, and an empty tab gives 0.
        /// </summary>
        private int                             _maxPages = 1;

        private UIGrid                          _currentGrid;
        private int                             _tabGroup;

        /// <summary>
        /// Decides whether the back button closes only the details view or the whole shop.
        /// </summary>
        private bool                            detailInfoOpened;

        /// <summary>
        /// Card in the last filled grid whose building FType equals _buildingType; if several
        /// match, the last one wins. OpenInfo opens its info.
        /// </summary>
        private BuildingBuyCard                 selectedBuild;

        /// <summary>
        /// Filled by SetBuildings with the lowest-level Building of each FType, filtered for this
        /// city and ordered by BuildingHelper's sorting list.
        /// </summary>
        private List<Building> resourceBuildings = new List<Building>();
        private List<Building> warBuildings = new List<Building>();
        private List<Building> otherBuildings = new List<Building>();

        private Color32                         COLOR_RED = new Color32(255, 0, 10, 255);

        /// <summary>
        /// RestrictionCards currently shown in goGridRestrictions, emptied by
        /// ClearRestrictionCards.
        /// </summary>
        private List<Control>                   restrictionCards = new List<Control>();
        /// <summary>
        /// Refreshed from getCity() in ShowControl, UpdateControl and buildButtonClick;
        /// CheckBuildState and SetBuildings read stock and buildings from it.
        /// </summary>
        private          City                            _city = Defaults.City;

        /// <summary>
        /// Offset passed to ResizeScrollViewOnMobiles for each scroll view this control resizes.
        /// </summary>
        private const int TABS_SCROLL_OFFSET = 90;

        /// <summary>
        /// Installs the toggle handler that runs when a grid card is toggled. Only BuildingBuyCard
        /// toggles are handled, and only when the card's building Id differs from the current
        /// selection, so toggling the same card again does nothing.
        /// </summary>
        public BuildingShopControl()
        {
            OnToggleControl = (Control control) =>
            {
                if (control is BuildingBuyCard)
                {
                    BuildingBuyCard buildingControl = control as BuildingBuyCard;
                    if (null != buildingControl)
                    {
                        if (_selectedCard.Id != buildingControl.getBuilding().Id)
                        {
                            _selectedCard = buildingControl.getBuilding();
                            lblDescriptionLabel.setServerString(_selectedCard.Description1);
                            goBuyPanel.SetActive(false);
                            goBlockedPanel.SetActive(false);
                            goMaxBuildingsPanel.SetActive(false);

                            // Counts the buildings that share the selected building's limit: the
                            // same FType, or any resource building when the selection is one.
                            // Example: two resource buildings built and one level-1 resource
                            // building queued give 3 for any selected resource building.
                            int buildingCounter = 0;
                            List<CityBuilding> cityBuildings = getCity().buildingsValues();

                            foreach (CityBuilding buildState in cityBuildings)
                            {
                                // Built buildings count whatever their level.
                                if (GameStateStatic.buildingsDict[buildState.BuildingId].FType == _selectedCard.FType)
                                {
                                    buildingCounter++;
                                }
                                else
                                {
                                    if (_selectedCard.FType.isResourceBuilding())
                                    {
                                        if (GameStateStatic.buildingsDict[CityBuildingExt.BuildingId(buildState)].FType.isResourceBuilding())
                                        {
                                            buildingCounter++;
                                        }
                                    }
                                }
                            }

                            // Queue entries count only when their building is Level 1, so a queued
                            // higher level of a kind adds nothing here.
                            Dictionary<int, CityQueueBuilding> cityProductionBuildings = getCity().productionBuildings();

                            foreach (CityQueueBuilding buildState in cityProductionBuildings.Values)
                            {
                                if (GameStateStatic.buildingsDict[buildState.BuildingId].FType == _selectedCard.FType &&
                                    GameStateStatic.buildingsDict[buildState.BuildingId].Level == 1)
                                {
                                    buildingCounter++;
                                }
                                else
                                {
                                    if (_selectedCard.FType.isResourceBuilding())
                                    {
                                        if (GameStateStatic.buildingsDict[buildState.BuildingId].FType.isResourceBuilding())
                                        {
                                            if (GameStateStatic.buildingsDict[buildState.BuildingId].Level == 1)
                                            {
                                                buildingCounter++;
                                            }
                                        }
                                    }
                                }
                            }

                            // Reaching the restriction count has priority over the other two
                            // panels; a limit of 3 with buildingCounter 3 shows
                            // goMaxBuildingsPanel.
                            if(_selectedCard.GetRestrictionCount() <= buildingCounter)
                            {
                                goBlueBG.SetActive(true);
                                goRedBG.SetActive(false);
                                goMaxBuildingsPanel.SetActive(true);
                            }
                            else if (GameState.selfCity.getNeededBuildingRestrictionCount(buildingControl.getBuilding()) > 0)
                            {
                                // Reached when getNeededBuildingRestrictionCount on the player's
                                // own city reports unmet requirements. Earlier restriction cards
                                // are removed first so they do not pile up across toggles.
                                goBlueBG.SetActive(false);
                                goRedBG.SetActive(true);
                                ClearRestrictionCards();
                                foreach (BuildingRestriction restriction in buildingControl.getRestrictions())
                                {
                                    // One RestrictionCard per restriction of the toggled card, set
                                    // from FType, Value and Value2. The grid is repositioned only
                                    // after all of them are added.
                                    RestrictionCard restrictionCard = goGridRestrictions.get<RestrictionCard>()
                                        .SetRestriction(restriction.FType, restriction.Value, restriction.Value2);
                                    restrictionCard.ShowControl();
                                    restrictionCards.Add(restrictionCard);
                                }
                                goGridRestrictions.GetComponent<UIGrid>().Reposition();
                                goBlockedPanel.SetActive(true);
                            }
                            else
                            {
                                goBlueBG.SetActive(true);
                                goRedBG.SetActive(false);
                                goBuyPanel.SetActive(true);
                            }

                            Debug.Log(string.Format("{0} BuildingBuyCard selected at {1}", getName(), control.gameObject.name));
                            // call custom event:
                            SetControlChanged();
                        }
                    }

                }
            };
        }

        /// <summary>
        /// Has to run before ShowControl to take effect, since ShowControl and OpenInfo read
        /// _buildingType and OpenInfo then clears it. Returns this for chaining.
        /// </summary>
        public BuildingShopControl SetBuildingType(int buildingType)
        {
            _buildingType = buildingType;
            return this;
        }

        /// <summary>
        /// Hides the current tab content and shows the details window for the given building.
        /// _selectedContent must already have been set by a grid method or ShowControl.
        /// </summary>
        public void OpenDetailInfo(Building building)
        {
            if (BuildingDetail != null)
            {
                detailInfoOpened = true;
                _selectedContent.SetActive(false);
                BuildingDetail.SetParentControl(this).SetUnitBuyCard(building);
                BuildingDetail.ShowControl();
            }
        }

        /// <summary>
        /// Restores the tab content and deactivates the GameObject of every registered control,
        /// which includes the details window found in ShowControl.
        /// </summary>
        public void CloseDetailInfo()
        {
            detailInfoOpened = false;
            _selectedContent.SetActive(true);
            foreach (Control control in getRegisteredControls())
            {
                control.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Populates a tab's grid by creating one BuildingBuyCard per building in that tab's list,
        /// for the whole list rather than one page, and remembers which card matches _buildingType.
        /// A tab id outside 1 to 3 keeps the previous _selectedContent and adds no cards.
        /// </summary>
        protected override void FillGridWithData(int tabId, UIGrid grid, int tabGroup)
        {
            _currentTab = tabId;
            _currentGrid = grid;
            _tabGroup = tabGroup;

            if (_currentTab == 1)
            {
                _selectedContent = goContent1;
            }
            else if (_currentTab == 2)
            {
                _selectedContent = goContent2;
            }
            else if (_currentTab == 3)
            {
                _selectedContent = goContent3;
            }

            // Each fill restarts the tab at page 1.
            if (!_currentPage.ContainsKey(_currentTab))
            {
                _currentPage.Add(_currentTab, 1);
            }
            else
            {
                _currentPage[_currentTab] = 1;
            }

            int skip = (_currentPage[_currentTab] - 1) * 4;
            List<Building> buildings = new List<Building>();
            switch (_currentTab)
            {
                case 1:
                    buildings.AddRange(this.resourceBuildings);
                    break;
                case 2:
                    buildings.AddRange(this.warBuildings);
                    break;
                case 3:
                    buildings.AddRange(this.otherBuildings);
                    break;
            }

            selectedBuild = null;
            foreach (Building building in buildings)
            {
                // Each card gets this control as parent and its building through SetUnit before
                // being shown.
                BuildingBuyCard buildingControl = _currentGrid.gameObject.get<BuildingBuyCard>().SetParentControl(this).SetUnit(building);
                buildingControl.ShowControl();
                // Only a nonzero _buildingType can pick a card, so normal fills leave
                // selectedBuild null.
                if (_buildingType > 0 && building.FType == _buildingType)
                {
                    selectedBuild = buildingControl;
                }
            }
            // The new cards are laid out before the tab's scroll view is reset to its start and
            // resized for mobiles.
            _currentGrid.Reposition();
            _selectedContent.GetComponent<UIScrollView>().ResetPosition();
            _selectedContent.GetComponent<UIScrollView>().ResizeScrollViewOnMobiles(TABS_SCROLL_OFFSET);
        }

        /// <summary>
        /// Runs for a chosen tab. It sets _maxPages from that tab's list. If the grid has children
        /// it shows the buy panel on blue, otherwise it hides all three panels. It then replays the
        /// toggle of the first child whose UIToggle is on, so the selection handler updates the
        /// description and panels.
        /// </summary>
        protected override void SelectCardInGrid(int tabId, UIGrid grid)
        {
            _currentTab = tabId;
            _currentGrid = grid;

            if (_currentTab == 1)
            {
                _selectedContent = goContent1;
            }
            else if (_currentTab == 2)
            {
                _selectedContent = goContent2;
            }
            else if (_currentTab == 3)
            {
                _selectedContent = goContent3;
            }

            switch (_currentTab)
            {
                case 1:
                    _maxPages = Mathf.CeilToInt((float)this.resourceBuildings.Count / 4); break;
                case 2:
                    _maxPages = Mathf.CeilToInt((float)this.warBuildings.Count / 4); break;
                case 3:
                    _maxPages = Mathf.CeilToInt((float)this.otherBuildings.Count / 4); break;
            }

            if (_currentGrid.GetChildList().Count < 1)
            {
                goBuyPanel.SetActive(false);
                goBlockedPanel.SetActive(false);
                goMaxBuildingsPanel.SetActive(false);
            }
            else
            {
                goBlueBG.SetActive(true);
                goRedBG.SetActive(false);
                goBuyPanel.SetActive(true);
            }

            // Only the first child that is toggled on is replayed. The handler ignores it when
            // that card is already _selectedCard, and if no child is on the panels stay as set
            // above.
            foreach (Transform child in _currentGrid.GetChildList())
            {
                UIToggle toggle = child.GetComponent<UIToggle>();
                if (toggle.value)
                {
                    child.GetComponent<BuildingBuyCard>().OnControlToggle(toggle);
                    break;
                }
            }
        }
        /// <summary>
        /// Shows one page of up to four buildings by reusing the first four grid children instead
        /// of creating cards. Example: page 2 of a 6-item list skips 4 and fills children 0 and 1,
        /// while children 2 and 3 are not touched here.
        /// </summary>
        protected override void FillGridPage(int tabId, UIGrid grid, int tabGroup, int page)
        {
            _currentTab = tabId;
            _currentPage[_currentTab] = page;
            _currentGrid = grid;

            int skip = (_currentPage[_currentTab] - 1) * 4;

            List<Building> buildings = new List<Building>();
            switch (_currentTab)
            {
                case 1:
                    buildings.AddRange(this.resourceBuildings);
                    break;
                case 2:
                    buildings.AddRange(this.warBuildings);
                    break;
                case 3:
                    buildings.AddRange(this.otherBuildings);
                    break;
            }

            buildings = buildings.Skip(skip).ToList();
            // The loop takes buildings[0] and removes it on each pass, so it stops after four
            // cards or when the page runs out.
            for (int i = 0; i < 4 && buildings.Count > 0; i++)
            {
                _currentGrid.GetChild(i).gameObject.SetActive(true);
                BuildingBuyCard buildingControl = _currentGrid.GetChild(i).GetComponent<BuildingBuyCard>().SetUnit(buildings[0]);

                buildings.RemoveAt(0);
                buildingControl.ShowControl();
            }
            _currentGrid.Reposition();
            // Here the scroll view comes from the grid's parent rather than from _selectedContent.
            _currentGrid.transform.parent.GetComponent<UIScrollView>().ResetPosition();
            _currentGrid.transform.parent.GetComponent<UIScrollView>().ResizeScrollViewOnMobiles(TABS_SCROLL_OFFSET);
		}

        /// <summary>
        /// Order matters here. The city ids and city are loaded before the subscriptions and
        /// SetBuildings. The lists and BuildingDetail exist before base.ShowControl runs.
        /// _selectedContent is chosen before OpenInfo hides it.
        /// </summary>
        public override void ShowControl()
        {
            // All three panels start hidden until a card toggle or SelectCardInGrid picks one.
            goBuyPanel.SetActive(false);
            goBlockedPanel.SetActive(false);
            goMaxBuildingsPanel.SetActive(false);

			_userId = GameState.selfUserId;
			_cityId = GameState.selfCityId;
            _city = getCity();

            // Changes to this city, its buildings or its build queue call UpdateControl by name.
            DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.City, CityId, "UpdateControl");
            DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.CityBuilding, CityId, "UpdateControl");
            DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.CityQueueBuilding, CityId, "UpdateControl");

            SetBuildings();

            // If several registered controls carry a BuildingDetailsWindow, the last one becomes
            // BuildingDetail.
            foreach (Control control in getRegisteredControls())
            {
                if (control.GetComponent<BuildingDetailsWindow>())
                {
                    BuildingDetail = control.GetComponent<BuildingDetailsWindow>();
                }
            }

            if (_buildingType > 0)
            {
                // First throws when no building has this FType, so _buildingType must be an
                // existing FType. SortType 2 pairs SetTab(1) with goContent2, and SortType 4 pairs
                // SetTab(2) with goContent3. Any other SortType keeps the current tab and uses
                // goContent1.
                Building building = GameStateStatic.buildingsDict.Values.First(x => x.FType == _buildingType);
                if (building.SortType == 2)
                {
                    SetTab(1);
                    _selectedContent = goContent2;
                }
                else if (building.SortType == 4)
                {
                    SetTab(2);
                    _selectedContent = goContent3;
                }
                else
                {
                    _selectedContent = goContent1;
                }
            }

            base.ShowControl();

            // Started only after base.ShowControl. OpenInfo also waits one fixed update before
            // using selectedBuild.
            if (_buildingType > 0) StartCoroutine(OpenInfo());

            // Each content panel takes this control's panel depth and is registered with
            // ControlManager.
            goContent1.GetComponent<UIPanel>().depth = GetComponent<UIPanel>().depth;
            ControlManager.AddPanel(goContent1.GetComponent<UIPanel>());

            goContent2.GetComponent<UIPanel>().depth = GetComponent<UIPanel>().depth;
            ControlManager.AddPanel(goContent2.GetComponent<UIPanel>());

            goContent3.GetComponent<UIPanel>().depth = GetComponent<UIPanel>().depth;
            ControlManager.AddPanel(goContent3.GetComponent<UIPanel>());

            MainScrollView.GetComponent<UIScrollView>().ResizeScrollViewOnMobiles(TABS_SCROLL_OFFSET);
        }

        /// <summary>
        /// Hides the selected content and waits one fixed update. It then opens the info of the
        /// preselected card, or shows the content again if no card matched. _buildingType is
        /// cleared so that later openings do not preselect.
        /// </summary>
        private IEnumerator OpenInfo()
        {
            _selectedContent.SetActive(false);
            yield return new WaitForFixedUpdate();
            if (selectedBuild != null) selectedBuild.OpenBuildingInfo();
            else _selectedContent.SetActive(true);
            _buildingType = 0;

        }

        /// <summary>
        /// Runs on subscribed data changes. It reloads the city, clears the selection so the next
        /// toggle is handled in full, and refreshes every card in the current grid. _currentGrid
        /// must already have been set by a grid method.
        /// </summary>
        public override void UpdateControl()
        {
            _city = getCity();
            _selectedCard = Defaults.Building;
            foreach (Transform child in _currentGrid.GetChildList())
            {
                child.GetComponent<BuildingBuyCard>().UpdateControl();
            }
            base.UpdateControl();
        }

        /// <summary>
        /// Resets the bottom mobile viewport buttons. It removes restriction cards and clears the
        /// details flag and the selection before the base hide.
        /// </summary>
        public override void HideControl()
        {
            get<ViewPortBottomMobile>().ResetButtons();
            ClearRestrictionCards();
            detailInfoOpened = false;
            _selectedCard = Defaults.Building;
            base.HideControl();
        }

        /// <summary>
        /// Removes each tracked card and empties the list; calling it with no cards does nothing.
        /// </summary>
        private void ClearRestrictionCards()
        {
            foreach (Control card in restrictionCards)
            {
                card.RemoveControl();
            }
            restrictionCards.Clear();
        }

        /// <summary>
        /// Rebuilds the three tab lists from GameStateStatic.buildingsDict, keeping only the
        /// lowest-Level entry for each FType. Example: if an FType has entries at levels 1, 2 and
        /// 3, only the level-1 Building is considered.
        /// </summary>
        private void SetBuildings()
        {
            resourceBuildings.Clear();
            warBuildings.Clear();
            otherBuildings.Clear();
            List<CityBuilding> allCityBuildings = _city.buildingsValues();

            List<Building> _buildings = GameStateStatic.buildingsDict.Values
                .GroupBy(x => x.FType, (key, g) => g.OrderBy(e => e.Level).First()).ToList();

            foreach (Building building in _buildings)
            {
                // Skipped entries are: religious buildings when the city's Religion is not -1,
                // CapitalType 3 in the user's capital, CapitalType 2 in any other city, and every
                // ForCitadel building. && binds tighter than ||, so the Religion test applies only
                // to religious buildings.
                if (building.IsReligious == 1 && _city.Religion != -1 ||
                    (CityId == getUser().Capital && building.CapitalType == 3) ||
                    (CityId != getUser().Capital && building.CapitalType == 2) ||
                    building.ForCitadel == 1) continue;

                // The four FTypes 5, 19, 7 and 25 are offered only while the city has none of
                // them; owning any one hides all four.
                if (building.FType == 5 || building.FType == 19 || building.FType == 7 || building.FType == 25)
                {
                    if (allCityBuildings.Any(x => x.BuildingType() == 5 || x.BuildingType() == 19 || x.BuildingType() == 7 || x.BuildingType() == 25)) continue;
                }

                // Only SortType 1, 2 and 4 are listed; buildings with other sort types are
                // dropped.
                if (building.SortType == 1)
                {
                    resourceBuildings.Add(building);
                }
                else if (building.SortType == 2)
                {
                    warBuildings.Add(building);
                }
                else if (building.SortType == 4)
                {
                    otherBuildings.Add(building);
                }
            }

            // Ids found in BuildingHelper.getSortingOrder() come first, in that list's order.
            // Other Ids get key 1000 and, since OrderBy is stable, keep their relative order after
            // them.
            this.resourceBuildings = resourceBuildings.OrderBy(r => BuildingHelper.getSortingOrder().Contains(r.Id) ? BuildingHelper.getSortingOrder().IndexOf(r.Id) : 1000).ToList();
            this.warBuildings = warBuildings.OrderBy(r => BuildingHelper.getSortingOrder().Contains(r.Id) ? BuildingHelper.getSortingOrder().IndexOf(r.Id) : 1000).ToList();
            this.otherBuildings = otherBuildings.OrderBy(r => BuildingHelper.getSortingOrder().Contains(r.Id) ? BuildingHelper.getSortingOrder().IndexOf(r.Id) : 1000).ToList();
        }
        /// <summary>
        /// Returns false as soon as the stock of fuel, energy, metal, money or plastic is below the
        /// selected building's cost, checked in that order; costs of 0 or less are never checked.
        /// Example: fuel cost 500 with 400 stored returns false before energy is looked at.
        /// </summary>
        private bool CheckBuildState()
        {
            int cost = _selectedCard.GetCostFuel();
            if (cost > 0)
            {
                if (cost > _city.getStoreFuel())
                {
                    return false;
                }
            }

            cost = _selectedCard.GetCostEnergy();
            if (cost > 0)
            {
                if (cost > _city.getStoreEnergy())
                {
                    return false;
                }
            }

            cost = _selectedCard.GetCostMetal();
            if (cost > 0)
            {
                if (cost > _city.getStoreMetal())
                {
                    return false;
                }
            }

            cost = _selectedCard.GetCostMoney();
            if (cost > 0)
            {
                if (cost > _city.getStoreMoney())
                {
                    return false;
                }
            }

            cost = _selectedCard.GetCostPlastic();
            if (cost > 0)
            {
                if (cost > _city.getStorePlastic())
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Each of the five Have getters subscribes its label to City and CityProductivity changes
        /// and returns the city's current stock of one resource as text.
        /// </summary>
        private string getFuelHaveCountText(ManagedLabel mLabel)
        {
            DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.City, CityId);
            DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.CityProductivity, 0);
            return getCity().getStoreFuel().ToString();
        }

        /// <summary>
        /// Energy stock of the city, with the same subscriptions as the fuel getter.
        /// </summary>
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

        /// <summary>
        /// Subscribes the label, then returns null when nothing is selected. Otherwise it returns
        /// the fuel cost, coloured red when the cost is positive and above the stock and white
        /// otherwise.
        /// </summary>
        private string getFuelNeedCountText(ManagedLabel mLabel)
        {
            DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.City, CityId);
            DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.CityProductivity, 0);
            if (_selectedCard.Id < 1) return null;
            int count = _selectedCard.GetCostFuel();
            if (count > 0 && count > getCity().getStoreFuel())
            {
                mLabel.lbl.color = COLOR_RED;
            }
            else
            {
                mLabel.lbl.color = Color.white;
            }
            return count.ToString();
        }

        /// <summary>
        /// Same rule as the fuel cost label, for energy.
        /// </summary>
        private string getEnergyNeedCountText(ManagedLabel mLabel)
        {
            DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.City, CityId);
            DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.CityProductivity, 0);
            if (_selectedCard.Id < 1) return null;
            int count = _selectedCard.GetCostEnergy();
            if (count > 0 && count > getCity().getStoreEnergy())
            {
                mLabel.lbl.color = COLOR_RED;
            }
            else
            {
                mLabel.lbl.color = Color.white;
            }
            return count.ToString();
        }

        /// <summary>
        /// Same rule as the fuel cost label, for metal.
        /// </summary>
        private string getMetalNeedCountText(ManagedLabel mLabel)
        {
            DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.City, CityId);
            DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.CityProductivity, 0);
            if (_selectedCard.Id < 1) return null;
            int count = _selectedCard.GetCostMetal();
            if (count > 0 && count > getCity().getStoreMetal())
            {
                mLabel.lbl.color = COLOR_RED;
            }
            else
            {
                mLabel.lbl.color = Color.white;
            }
            return count.ToString();
        }

        /// <summary>
        /// Same rule as the fuel cost label, for money.
        /// </summary>
        private string getMoneyNeedCountText(ManagedLabel mLabel)
        {
            DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.City, CityId);
            DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.CityProductivity, 0);
            if (_selectedCard.Id < 1) return null;
            int count = _selectedCard.GetCostMoney();
            if (count > 0 && count > getCity().getStoreMoney())
            {
                mLabel.lbl.color = COLOR_RED;
            }
            else
            {
                mLabel.lbl.color = Color.white;
            }
            return count.ToString();
        }

        /// <summary>
        /// Same rule as the fuel cost label, for plastic.
        /// </summary>
        private string getPlasticNeedCountText(ManagedLabel mLabel)
        {
            DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.City, CityId);
            DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.CityProductivity, 0);
            if (_selectedCard.Id < 1) return null;
            int count = _selectedCard.GetCostPlastic();
            if (count > 0 && count > getCity().getStorePlastic())
            {
                mLabel.lbl.color = COLOR_RED;
            }
            else
            {
                mLabel.lbl.color = Color.white;
            }
            return count.ToString();
        }

        /// <summary>
        /// Unlike the other label getters, this one subscribes its label to nothing.
        /// </summary>
        private string getTimeLabelText(ManagedLabel mLabel)
        {

            if (_selectedCard.Id < 1) return null;
            return _selectedCard.GetBuildingTime().ToString();

        }
        /// <summary>
        /// Also subscribes to the user, since the red check compares the city's dynamic gold cost
        /// with the user's Money; the value is formatted by getFormattedNumber.
        /// </summary>
        private string getCrystalsCountLabelText(ManagedLabel mLabel)
        {
            DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.User, _userId);
            DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.City, CityId);
            DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.CityProductivity, 0);
            if (_selectedCard.Id < 1) return null;
            long goldCost = getCity().getGoldDynamicCost(_selectedCard);
            if (goldCost > 0 && goldCost > getUser().Money)
            {
                mLabel.lbl.color = COLOR_RED;
            }
            else
            {
                mLabel.lbl.color = Color.white;
            }
            return DALBELIXHelper.getFormattedNumber(goldCost);
        }
        /// <summary>
        /// Returns null while nothing is selected, so the name label is tied to the selection.
        /// </summary>
        private string getNameLabelText(ManagedLabel mLabel)
        {
            if (_selectedCard.Id < 1) return null;
            return _selectedCard.GetName();

        }
        /// <summary>
        /// Returns null while nothing is selected, even when the tab has a page number.
        /// </summary>
        protected override string getPageLabelText(ManagedLabel mLabel)
        {
            if (_selectedCard.Id < 1) return null;
            return _currentPage[_currentTab].ToString();

        }

        /// <summary>
        /// Each arrow handler returns true only when it changed the page through SetPage, keeping
        /// the page within 1 to _maxPages.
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

        /// <summary>
        /// When _maxPages is 0 for an empty tab, page 1 is never below it, so this does nothing.
        /// </summary>
        protected override bool arrowNextClick(GameObject go)
        {
            if (_currentPage[_currentTab] < _maxPages)
            {
                SetPage(_currentTab, _currentPage[_currentTab] + 1);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Jumps straight to page 1 from any later page.
        /// </summary>
        protected override bool arrowBeginClick(GameObject go)
        {
            if (_currentPage[_currentTab] != 1)
            {
                SetPage(_currentTab, 1);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Uses != so it jumps straight to _maxPages from any other page.
        /// </summary>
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
        /// Always reports the click as handled, whether it closed the details view or the shop.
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
        /// Returns false with no selection. If this city already has an entry in the build queue,
        /// it offers to accelerate the first such entry instead of building. Otherwise, with enough
        /// stock, it switches the city to BuildNew, creates a moving BuildBuilding with the last
        /// flag false and hides the shop; without enough stock it points to the treasury.
        /// </summary>
        private bool buildButtonClick(GameObject go)
        {
            if (_selectedCard.Id < 1) return false;
            _city = getCity();
            if (GameState.cityQueueBuildingsList.Any(x => x.CityId == CityId))
            {
                get<AssistantSmallControl>().Set(2, Localization.Get("BUILDING_QUEUE_FILLED"), Localization.Get("ACCELERATE"), get<AccelerationControl>().SetParentControl(this).SetQueue(1, GameState.cityQueueBuildingsList.First(x => x.CityId == CityId).Id)).ShowControl();
            }
            else
            {
                if (CheckBuildState())
                {
                    GameController.SetCityMode(CityMode.BuildNew);
                    CityMapController.getInstance().CreateMovingObject(new BuildBuilding(_selectedCard.Id, _selectedCard.FType, _selectedCard.LocationType, false));
                    HideControl();
                }
                else
                {
                    get<AssistantSmallControl>().Set(2, Localization.Get("NOT_ENOUGH_RES_GO_TO_PREMIUM"), Localization.Get("TREASURY"), get<TreasureLightControl>().SetCategory(1)).ShowControl();
                }
            }
            return true;
        }

        /// <summary>
        /// Places the building like the build button but with the last BuildBuilding flag true. It
        /// is gated only on the dynamic gold cost not exceeding the user's Money, with equality
        /// allowed and no queue check. When gold is short it offers the bank. Returns true whenever
        /// a card is selected.
        /// </summary>
        private bool buyButtonClick(GameObject go)
        {
            if (_selectedCard.Id < 1) return false;
            long goldCost = getCity().getGoldDynamicCost(_selectedCard);
            if (goldCost <= getUser().Money)
            {
                GameController.SetCityMode(CityMode.BuildNew);
                CityMapController.getInstance().CreateMovingObject(new BuildBuilding(_selectedCard.Id, _selectedCard.FType, _selectedCard.LocationType, true));
                HideControl();
                return true;
            }
            else
            {
                get<AssistantSmallControl>().Set(2, Localization.Get("NOT_ENOUGH_CRYSTALS"), Localization.Get("BANK_TITLE"), get<BankControl>().SetParentControl(this)).ShowControl();
                return true;
            }
        }
    }
}
