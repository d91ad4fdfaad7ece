/*
 * Runs the troop shop tab of a building info window: it builds a grid of UnitBuyCard controls from
 * a sorted troop list and, when a card is toggled, shows one bottom panel chosen in priority
 * order. That order is blocked by restrictions, production of this troop in progress, a same-type
 * troop already queued, trap limit reached, or the buy panel. The buy panel's slider sets
 * _selectedUnitCount, which the cost, time and hire label getters read; those getters return null
 * while no card is selected. Hire and buy clicks first check city resources or user gold, then
 * create an Action_WRAPPER_TROOP_START, and otherwise open an assistant popup leading to the
 * treasury or the bank. SetTroops or SetDefenceStructures fills the list before ShowControl
 * rebuilds the grid, and SetUnit can also ask for a unit's detail view to open right after the
 * grid is built.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using dalbelix.communication.action;
using dalbelix.components;
using dalbelix.data;
using dalbelix.data.model;
using dalbelix.ui.acceleration;
using dalbelix.ui.bank;
using dalbelix.ui.popups;
using dalbelix.ui.treasury;
using dalbelix.ui.troop_shop;
using UnityEngine;

namespace dalbelix.ui.building_info
{
    /// <summary>
    /// Window control whose state panels are GameObjects wired in the editor; the string getters
    /// below receive the ManagedLabel they fill, so several of them also recolor it.
    /// </summary>
    public class TroopShopWindow : Control
    {
        /// <summary>
        /// Shows the name of the troop being produced while the process panel is up.
        /// </summary>
        [SerializeField] private ManagedLabel lblProgressUnitNameLabel;
        [SerializeField] private ManagedLabel lblLimitLabel = null;
        [SerializeField] private GameObject goGrid;
        /// <summary>
        /// Shown together with the restriction cards when the selected troop still has unmet
        /// restrictions.
        /// </summary>
        [SerializeField] private GameObject goBlockedPanel;
        [SerializeField] private GameObject goGridRestrictions;
        /// <summary>
        /// Shown with a progress bar and countdown when the selected troop itself is in the
        /// production queue.
        /// </summary>
        [SerializeField] private GameObject goProcessPanel;
        [SerializeField] private GameObject goProgressBarPanel;
        [SerializeField] private GameObject goProgressTimeLabel;
        /// <summary>
        /// Shown when the selected troop is a trap and the city has no trap capacity left.
        /// </summary>
        [SerializeField] private GameObject goTrapsLimitPanel;
        [SerializeField] private GameObject goBuyPanel;
        [SerializeField] private GameObject goSlider;
        [SerializeField] private GameObject goHireButton;
        [SerializeField] private GameObject goArrowsBlock;
        /// <summary>
        /// Shown when a troop of the same type already occupies the production queue.
        /// </summary>
        [SerializeField] private GameObject goProcessNotEmptyPanel;
        /// <summary>
        /// Active only while the unit detail view replaces the grid.
        /// </summary>
        [SerializeField] private GameObject goBottomPanels;
        
        /// <summary>
        /// Troop whose card is toggled on; the getters treat an Id below 1 as no selection, and
        /// UpdateControl resets it so the next toggle re-runs the panel logic.
        /// </summary>
        private Troop _selectedCard = Defaults.Troop;
        /// <summary>
        /// Page counters read and changed by the arrow click handlers and shown by
        /// getPageLabelText.
        /// </summary>
        private int _currentPage = 1;
        private int _maxPages = 1;
        /// <summary>
        /// Upper bound of the slider: remaining trap capacity for traps, otherwise the producing
        /// building's Specific value.
        /// </summary>
        private int _maxUnitCount;
        /// <summary>
        /// Count chosen on the slider, kept at 1 or more; all cost, time and hire texts are
        /// computed for this count.
        /// </summary>
        private int _selectedUnitCount;
        /// <summary>
        /// Troop id stored by SetUnit; when positive, FillGrid opens that troop's details and
        /// OpenInfo sets it back to 0.
        /// </summary>
        private int _unitId;
        private bool _isDefenceStructures;

        /// <summary>
        /// Label color for a cost that exceeds what the city or the user holds.
        /// </summary>
        private readonly Color32 COLOR_RED = new Color32(255, 0, 10, 255);
        /// <summary>
        /// Troops shown as cards, in display order; replaced as a whole by SetTroops or
        /// SetDefenceStructures.
        /// </summary>
        private List<Troop> troops = new List<Troop>();
        /// <summary>
        /// Cards spawned by FillGrid, tracked so ClearCards can remove them again.
        /// </summary>
        private readonly List<Control> cards = new List<Control>();
        /// <summary>
        /// Restriction cards spawned for the blocked panel, removed by ClearRestrictionCards before
        /// each rebuild.
        /// </summary>
        private readonly List<Control> restrictionCards = new List<Control>();
        /// <summary>
        /// Detail view found among the registered child controls in ShowControl; stays null if none
        /// is registered, and then OpenDetailInfo does nothing.
        /// </summary>
        private UnitDetailsWindow UnitDetail;
        /// <summary>
        /// Id of the selection cleared by the last UpdateControl; the toggle handler compares it
        /// with the new card before reinitialising the slider, and FillGrid and HideControl reset
        /// it to 0.
        /// </summary>
        private int oldCardId;
        /// <summary>
        /// Queued troop of the selected card's type, from TroopHelper.GetTroopInQueueByType;
        /// getLimitLabelText builds its message from it.
        /// </summary>
        private Troop _productionSameTypeTroop = Defaults.Troop;
        /// <summary>
        /// True while the detail view is open; backButtonClick uses it to close the detail before
        /// hiding the window.
        /// </summary>
        private bool detailInfoOpened;
        /// <summary>
        /// Extra offset passed to ResizeScrollViewOnMobiles when the window is shown.
        /// </summary>
        private const int TABS_SCROLL_OFFSET = 100;

        /// <summary>
        /// The toggle handler is installed at construction; it acts only on a UnitBuyCard whose
        /// troop Id differs from the current selection, so toggling the same card again changes
        /// nothing until UpdateControl clears the selection.
        /// </summary>
        public TroopShopWindow()
        {
            OnToggleControl = control =>
            {
                if (control is UnitBuyCard)
                {
                    UnitBuyCard scriptComponent = control as UnitBuyCard;
                    if (null != scriptComponent)
                    {
                        if (_selectedCard.Id != scriptComponent.getUnit().Id)
                        {
                            _selectedCard = scriptComponent.getUnit();

                            // All five state panels are hidden first; each branch below then turns
                            // on at most one of them.
                            goBuyPanel.SetActive(false);
                            goProcessPanel.SetActive(false);
                            goBlockedPanel.SetActive(false);
                            goTrapsLimitPanel.SetActive(false);
                            goProcessNotEmptyPanel.SetActive(false);

                            // Production queue keyed by troop Id; it is read below to find whether
                            // this exact troop is being produced.
                            var productionTroops = GameState.selfCity.productionTroops();
                            _productionSameTypeTroop = TroopHelper.GetTroopInQueueByType(_selectedCard.FType);
                            
                            // check if not allowed
                            if (scriptComponent.getNeededRestrictionsCount() > 0)
                            {
                                // Unmet restrictions outrank every other state: the parent turns
                                // red and the restriction cards are rebuilt from scratch, the
                                // previous ones removed first.
                                this.getParentControl().GetComponent<BuildingInfoControl>().SetRedBG();
                                ClearRestrictionCards();
                                foreach (var restriction in scriptComponent.getRestrictions())
                                {
                                    var restrictionCard = Controls.get<RestrictionCard>(goGridRestrictions)
                                        .SetRestriction(restriction.FType, restriction.Value, 0);
                                    restrictionCard.ShowControl();
                                    // register control with new parent
                                    restrictionCards.Add(restrictionCard);
                                }
                                // Lays out the freshly added restriction cards before the blocked
                                // panel is shown.
                                goGridRestrictions.GetComponent<UIGrid>().Reposition();
                                goBlockedPanel.SetActive(true);
                            }
                            else
                            {
                                // Stays false unless this troop has a queue entry whose build span
                                // exceeds 1, which is what lets the later branches run.
                                bool isInProgress = false;

                                // check if troops in progress
                                if (productionTroops.ContainsKey(_selectedCard.Id))
                                {
                                    // An entry with BuildTime minus StartTime of 1 or less is not
                                    // treated as in progress, so control falls through to the
                                    // queue and buy checks.
                                    if (productionTroops[_selectedCard.Id].BuildTime -
                                        productionTroops[_selectedCard.Id].StartTime > 1)
                                    {
                                        this.getParentControl().GetComponent<BuildingInfoControl>().SetBlueBG();
                                        lblProgressUnitNameLabel.setServerString(_selectedCard.Name);
                                        // The countdown is stopped before its time is overwritten
                                        // and restarted below with the new value.
                                        goProgressTimeLabel.GetComponent<KHAWUICountDown>().stop();
                                        // Example: StartTime 1000, BuildTime 1600 and server time
                                        // 1250.7 give fullTime 600 and passedTime 250 after the
                                        // int cast, so the bar gets 600/250 and the countdown
                                        // starts at 350.
                                        float fullTime = productionTroops[_selectedCard.Id].BuildTime -
                                                         productionTroops[_selectedCard.Id].StartTime;
                                        float passedTime =
                                            (int) (GameState.currentServerTime -
                                                   productionTroops[_selectedCard.Id].StartTime);
                                        goProgressBarPanel.GetComponent<KHAWUIProgress>().full = fullTime;
                                        goProgressBarPanel.GetComponent<KHAWUIProgress>().passed = passedTime;
                                        goProgressTimeLabel.GetComponent<KHAWUICountDown>().time =
                                            fullTime -
                                            passedTime;
                                        goProgressTimeLabel.GetComponent<KHAWUICountDown>().start();
                                        goProgressBarPanel.GetComponent<KHAWUIProgress>().start();
                                        goProcessPanel.SetActive(true);
                                        isInProgress = true;
                                    }
                                }

                                // Any queued troop of the same type found by GetTroopInQueueByType
                                // blocks hiring on a red background, unless this troop's own
                                // progress panel is already shown.
                                if (!isInProgress && _productionSameTypeTroop.Id > 0)
                                {
                                    this.getParentControl().GetComponent<BuildingInfoControl>().SetRedBG();
                                    goProcessNotEmptyPanel.SetActive(true);
                                }
                                else if (!isInProgress)
                                {
                                    // Traps are bounded by the city's remaining trap capacity; a
                                    // capacity of 0 or less selects the trap-limit panel instead
                                    // of the buy panel.
                                    bool trapsLimitExpired = false;

                                    // check troop production buildin is available
                                    if (_selectedCard.IsTrap == 1)
                                    {
                                        _maxUnitCount = getCity().getAvalibleTraps();
                                        if (_maxUnitCount <= 0)
                                        {
                                            trapsLimitExpired = true;
                                        }
                                    }
                                    else
                                    {
                                        // getTroopBuilding maps the troop to its producing
                                        // building; _maxUnitCount is updated only when that
                                        // building's Id is above 0.
                                        Building scriptComponentum = getTroopBuilding(_selectedCard);
                                        if (scriptComponentum.Id > 0)
                                        {
                                            _maxUnitCount = (int) scriptComponentum.Specific;
                                        }
                                    }

                                    if (!trapsLimitExpired)
                                    {
                                        // fill BuyPanel fileds
                                        if (oldCardId != _selectedCard.Id || !goBuyPanel.activeSelf)
                                        {
                                            // The slider starts at GetCountUnitForHire's
                                            // suggestion. Example: _maxUnitCount 20 and a
                                            // suggestion of 5 give 0.25, which OnSliderValueChange
                                            // turns back into floor(19 × 0.25) + 1 = 5.
                                            if (_maxUnitCount > 0)
                                            {
                                                long unitCount = _selectedCard.GetCountUnitForHire(_maxUnitCount);
                                                float valueSlider = (float) unitCount / (float) _maxUnitCount;
                                                goSlider.GetComponent<UISlider>().value = valueSlider;
                                            }
                                            else
                                            {
                                                // With no capacity the slider is parked at 0, which
                                                // OnSliderValueChange still maps to a count of 1.
                                                goSlider.GetComponent<UISlider>().value = 0;
                                            }

                                            // Called directly so _selectedUnitCount matches the
                                            // new slider position before the buy panel appears.
                                            OnSliderValueChange();
                                        }

                                        this.getParentControl().GetComponent<BuildingInfoControl>().SetBlueBG();
                                        goBuyPanel.SetActive(true);
                                    }
                                    else
                                    {
                                        // The trap-limit case uses the blue background, unlike the
                                        // restriction and same-type queue cases.
                                        this.getParentControl().GetComponent<BuildingInfoControl>().SetBlueBG();
                                        goTrapsLimitPanel.SetActive(true);
                                    }
                                }
                            }

                            Debug.Log(string.Format("{0} UnitBuyCard selected at {1}", getName(),
                                (control as Control).gameObject.name));

                            // Flags the window for refresh once selection, slider and panel are
                            // all set.
                            this.SetControlChanged();
                        }
                    }
                }
            };
        }

        public override ControlType getType()
        {
            return ControlType.Window;
        }

        /// <summary>
        /// Maps troop ids to the producing city building: 1–4 barrack, 5–8 port, 9–12 airport,
        /// 13–16 factory, 17 arch energy, 18–19 magma generator; other ids and ids below 1 give
        /// Defaults.Building. For any id of 1 or more, a TRAP-type troop resolves to the light
        /// factory, since that check runs after the switch.
        /// </summary>
        static Building getTroopBuilding(Troop troop)
        {
            if (troop.Id < 1)
            {
                return Defaults.Building;
            }

            Building building = Defaults.Building;

            switch (troop.Id)
            {
                // ARMY
                case 1:
                case 2:
                case 3:
                case 4:
                    building =
                        GameState.selfCity.getBuildingInCityByType(BuildingType.BARRACK);
                    break;
                case 9:
                case 10:
                case 11:
                case 12:
                    building =
                        GameState.selfCity.getBuildingInCityByType(BuildingType.AIRPORT);
                    break;
                case 5:
                case 6:
                case 7:
                case 8:
                    building =
                        GameState.selfCity.getBuildingInCityByType(BuildingType.PORT);
                    break;
                case 13:
                case 14:
                case 15:
                case 16:
                    building =
                        GameState.selfCity.getBuildingInCityByType(BuildingType.FACTORY);
                    break;
                case 17:
                    building =
                        GameState.selfCity.getBuildingInCityByType(BuildingType.ARCHENERGY);
                    break;
                case 18:
                case 19:
                    building = 
                        GameState.selfCity.getBuildingInCityByType(BuildingType.MAGMAGENERATOR);
                    break;
            }

            if (troop.FType == TroopType.TRAP)
            {
                building =
                    GameState.selfCity.getBuildingInCityByType(BuildingType.LIGHT_FACTORY);
            }

            return building;
        }

        /// <summary>
        /// Replaces the list with the given ids looked up in GameStateStatic.troopsDict, where an
        /// id missing from the dictionary makes the indexer throw KeyNotFoundException; returns
        /// this for chaining before ShowControl.
        /// </summary>
        public TroopShopWindow SetTroops(List<int> troopsId)
        {
            _isDefenceStructures = false;
            troops.Clear();

            foreach (int troopId in troopsId)
            {
                troops.Add(GameStateStatic.troopsDict[troopId]);
            }

            // Troops listed in TroopHelper.getSortingOrder() come first in that list's order;
            // unlisted ones all get key 1000 and, since OrderBy is stable, keep their input order
            // after them. Example: order [7, 3] and input [3, 9, 7] give [7, 3, 9].
            troops = troops.OrderBy(r => TroopHelper.getSortingOrder().Contains(r.Id)
                ? TroopHelper.getSortingOrder().IndexOf(r.Id)
                : 1000).ToList();

            return this;
        }

        /// <summary>
        /// Takes every troop with IsTrap == 1 from the static dictionary instead of an id list,
        /// sorted the same way as SetTroops.
        /// </summary>
        public TroopShopWindow SetDefenceStructures()
        {
            _isDefenceStructures = true;

            troops.Clear();
            troops = GameStateStatic.troopsDict.Values.Where(x => x.IsTrap == 1).ToList();

            troops = troops.OrderBy(r => TroopHelper.getSortingOrder().Contains(r.Id)
                ? TroopHelper.getSortingOrder().IndexOf(r.Id)
                : 1000).ToList();

            return this;
        }

        public override void ShowControl()
        {
            // hide buy panels
            goBuyPanel.SetActive(false);
            // The remaining state panels are hidden too, so no panel from a previous showing stays
            // up before a card is toggled.
            goProcessPanel.SetActive(false);
            goBlockedPanel.SetActive(false);
            goTrapsLimitPanel.SetActive(false);
            goProcessNotEmptyPanel.SetActive(false);

            // The window always works on the player's own user and city.
            _userId = GameState.selfUserId;
            _cityId = GameState.selfCityId;

            Control.tabGroups++;

            // The detail view is looked up only while UnitDetail is null; if several registered
            // controls carry a UnitDetailsWindow, the last one found is kept.
            if (null == UnitDetail)
            {
                foreach (Control r in getRegisteredControls())
                {
                    if (r.GetComponent<UnitDetailsWindow>())
                    {
                        UnitDetail = r.GetComponent<UnitDetailsWindow>();
                    }
                }
            }

            base.ShowControl();

            // The scroll view's panel takes the parent's depth and is registered with
            // ControlManager, so it draws at the same depth as the window it sits in.
            MainScrollView.GetComponent<UIPanel>().depth = _parent.GetComponent<UIPanel>().depth;
            ControlManager.AddPanel(MainScrollView.GetComponent<UIPanel>(), false);
            MainScrollView.GetComponent<UIScrollView>().ResizeScrollViewOnMobiles(TABS_SCROLL_OFFSET);

            // The grid is rebuilt on every show, which also starts any detail view requested
            // through SetUnit.
            FillGrid();
        }

        /// <summary>
        /// Saves the current selection in oldCardId and clears it, so the next toggle of any card,
        /// the same one included, passes the id check in the toggle handler; every card is then
        /// updated.
        /// </summary>
        public override void UpdateControl()
        {
            oldCardId = _selectedCard.Id;
            _selectedCard = Defaults.Troop;

            foreach (var r in cards)
            {
                r.UpdateControl();
            }

            base.UpdateControl();
        }


        /// <summary>
        /// Removes all spawned cards and resets selection, page and oldCardId, so the next
        /// ShowControl starts on page 1 with nothing selected.
        /// </summary>
        public override void HideControl()
        {
            ClearCards();
            ClearRestrictionCards();
            _selectedCard = Defaults.Troop;
            _currentPage = 1;
            oldCardId = 0;
            base.HideControl();
        }

        /// <summary>
        /// RemoveControl runs on each card before the list is emptied, so no card stays spawned
        /// once the list forgets it.
        /// </summary>
        void ClearCards()
        {
            foreach (var r in cards)
            {
                r.RemoveControl();
            }

            cards.Clear();
        }

        void ClearRestrictionCards()
        {
            foreach (var r in restrictionCards)
            {
                r.RemoveControl();
            }

            restrictionCards.Clear();
        }

        /// <summary>
        /// Resets oldCardId, removes previous cards and clears the UIGrid, then spawns one
        /// UnitBuyCard per troop in list order with this window as parent.
        /// </summary>
        void FillGrid()
        {
            oldCardId = 0;
            ClearCards();

            goGrid.GetComponent<UIGrid>().clear();

            foreach (Troop troop in troops)
            {
                var troopCard = Controls.get<UnitBuyCard>(goGrid)
                    .SetParentControl(this).SetUnit(troop);
                troopCard.ShowControl();
                // register control with new parent
                cards.Add(troopCard);
            }

            // Reposition lays out the new cards and ResetPosition scrolls the view back to its
            // start, so the first card is visible.
            goGrid.GetComponent<UIGrid>().Reposition();

            MainScrollView.GetComponent<UIScrollView>().ResetPosition();
            this.SetControlChanged();

            // A pending SetUnit id opens that troop's details through a coroutine rather than
            // immediately.
            if (_unitId > 0)
            {
                StartCoroutine(OpenInfo());
            }
        }

        /// <summary>
        /// Only stores the id; it takes effect at the next FillGrid, which runs on ShowControl and
        /// on page changes.
        /// </summary>
        public TroopShopWindow SetUnit(int unitId)
        {
            _unitId = unitId;
            return this;
        }

        /// <summary>
        /// Hides the grid at once, waits one fixed-update step, then opens the detail view and
        /// clears _unitId so later grid rebuilds do not reopen it; the id must exist in
        /// GameStateStatic.troopsDict.
        /// </summary>
        IEnumerator OpenInfo()
        {
            goGrid.SetActive(false);
            yield return new WaitForFixedUpdate();
            // load troop info
            OpenDetailInfo(GameStateStatic.troopsDict[_unitId]);
            _unitId = 0;
        }

        /// <summary>
        /// Swaps the grid for the detail view, passing the troop and this window as parent; without
        /// a UnitDetail found in ShowControl nothing changes, including detailInfoOpened.
        /// </summary>
        public void OpenDetailInfo(Troop troop)
        {
            if (UnitDetail != null)
            {
                detailInfoOpened = true;
                goGrid.SetActive(false);
                UnitDetail.SetParentControl(this).SetUnitBuyCard(troop);
                UnitDetail.ShowControl();
                goBottomPanels.SetActive(true);
                MainScrollView.GetComponent<UIScrollView>().ResetPosition();
            }
        }

        /// <summary>
        /// Reverses OpenDetailInfo: clears the flag, shows the grid, hides the detail view and
        /// bottom panels, and scrolls back to the start.
        /// </summary>
        public void CloseDetailInfo()
        {
            detailInfoOpened = false;
            goGrid.SetActive(true);
            UnitDetail.HideControl();
            goBottomPanels.SetActive(false);
            MainScrollView.GetComponent<UIScrollView>().ResetPosition();
        }

        /// <summary>
        /// Returns true when only the detail view was closed and the window stays open, false after
        /// hiding the whole window.
        /// </summary>
        public bool backButtonClick()
        {
            if (detailInfoOpened)
            {
                CloseDetailInfo();
                return true;
            }

            HideControl();
            return false;
        }

        /// <summary>
        /// Maps the slider value in 0..1 onto 1.._maxUnitCount as floor((_maxUnitCount - 1) ×
        /// value) + 1. Example: _maxUnitCount 10 gives 1 at 0, floor(4.5) + 1 = 5 at 0.5 and 10 at
        /// 1; nothing happens while no card is selected.
        /// </summary>
        public void OnSliderValueChange()
        {
            if (_selectedCard.Id > 0)
            {
                _selectedUnitCount = (int) Math.Floor((_maxUnitCount - 1) * goSlider.GetComponent<UISlider>().value) + 1;
                // Keeps the count at 1 or more; e.g. _maxUnitCount 0 with the slider at 1 gives
                // floor(-1) + 1 = 0, which becomes 1.
                _selectedUnitCount = _selectedUnitCount > 0 ? _selectedUnitCount : 1;
                SetControlChanged();
            }
        }

        /// <summary>
        /// True only when each of the five resource costs at _selectedUnitCount is covered by the
        /// city's store; a zero cost skips its comparison.
        /// </summary>
        bool CheckHireState()
        {
            if (_selectedCard.GetCostFuel(_selectedUnitCount) > 0)
            {
                if (_selectedCard.GetCostFuel(_selectedUnitCount) > getCity().getStoreFuel())
                {
                    return false;
                }
            }

            if (_selectedCard.GetCostEnergy(_selectedUnitCount) > 0)
            {
                if (_selectedCard.GetCostEnergy(_selectedUnitCount) > getCity().getStoreEnergy())
                {
                    return false;
                }
            }

            if (_selectedCard.GetCostMetal(_selectedUnitCount) > 0)
            {
                if (_selectedCard.GetCostMetal(_selectedUnitCount) > getCity().getStoreMetal())
                {
                    return false;
                }
            }

            if (_selectedCard.GetCostMoney(_selectedUnitCount) > 0)
            {
                if (_selectedCard.GetCostMoney(_selectedUnitCount) >
                    getCity().getStoreMoney())
                {
                    return false;
                }
            }

            if (_selectedCard.GetCostPlastic(_selectedUnitCount) > 0)
            {
                if (_selectedCard.GetCostPlastic(_selectedUnitCount) >
                    getCity().getStorePlastic())
                {
                    return false;
                }
            }

            return true;
        }

        #region UI Label Text Filling functions

        /// <summary>
        /// This and the next four getters return the city's stored amount as plain text, whether or
        /// not a card is selected.
        /// </summary>
        string getFuelHaveCountText(ManagedLabel mLabel)
        {
            return getCity().getStoreFuel().ToString();
        }

        string getEnergyHaveCountText(ManagedLabel mLabel)
        {
            return getCity().getStoreEnergy().ToString();
        }

        string getMetalHaveCountText(ManagedLabel mLabel)
        {
            return getCity().getStoreMetal().ToString();
        }

        string getMoneyHaveCountText(ManagedLabel mLabel)
        {
            return getCity().getStoreMoney().ToString();
        }

        string getPlasticHaveCountText(ManagedLabel mLabel)
        {
            return getCity().getStorePlastic().ToString();
        }

        /// <summary>
        /// ARMY and RESEARCH troops get the TEACH wording and every other type PRODUCE, followed by
        /// the formatted count.
        /// </summary>
        string getHireLabelText(ManagedLabel mLabel)
        {
            if (_selectedCard.Id < 1)
            {
                return null;
            }

            if (_selectedCard.FType == TroopType.ARMY ||
                _selectedCard.FType == TroopType.RESEARCH)
            {
                return String.Format("{0} {1}", Localization.Get("TEACH"),
                    DALBELIXHelper.getFormattedNumber(_selectedUnitCount));
            }

            return String.Format("{0} {1}", Localization.Get("PRODUCE"),
                DALBELIXHelper.getFormattedNumber(_selectedUnitCount));
        }

        string getUnitCountLabelText(ManagedLabel mLabel)
        {
            if (_selectedCard.Id < 1)
            {
                return null;
            }

            return DALBELIXHelper.getFormattedNumber(_selectedUnitCount);
        }

        /// <summary>
        /// The five need-count getters share one pattern: return the cost at _selectedUnitCount and
        /// color the label red when that cost is positive and exceeds the city's store, white
        /// otherwise.
        /// </summary>
        string getFuelNeedCountText(ManagedLabel mLabel)
        {
            if (_selectedCard.Id < 1)
            {
                return null;
            }

            var needed = _selectedCard.GetCostFuel(_selectedUnitCount);

            if (needed > 0 && needed > getCity().getStoreFuel())
            {
                mLabel.lbl.color = COLOR_RED;
            }
            else
            {
                mLabel.lbl.color = Color.white;
            }

            return needed.ToString();
        }

        string getEnergyNeedCountText(ManagedLabel mLabel)
        {
            if (_selectedCard.Id < 1)
            {
                return null;
            }

            var needed = _selectedCard.GetCostEnergy(_selectedUnitCount);

            if (needed > 0 && needed > getCity().getStoreEnergy())
            {
                mLabel.lbl.color = COLOR_RED;
            }
            else
            {
                mLabel.lbl.color = Color.white;
            }

            return needed.ToString();
        }

        string getMetalNeedCountText(ManagedLabel mLabel)
        {
            if (_selectedCard.Id < 1)
            {
                return null;
            }

            var needed = _selectedCard.GetCostMetal(_selectedUnitCount);

            if (needed > 0 && needed > getCity().getStoreMetal())
            {
                mLabel.lbl.color = COLOR_RED;
            }
            else
            {
                mLabel.lbl.color = Color.white;
            }

            return needed.ToString();
        }

        string getMoneyNeedCountText(ManagedLabel mLabel)
        {
            if (_selectedCard.Id < 1)
            {
                return null;
            }

            var needed = _selectedCard.GetCostMoney(_selectedUnitCount);

            if (needed > 0 && needed > getCity().getStoreMoney())
            {
                mLabel.lbl.color = COLOR_RED;
            }
            else
            {
                mLabel.lbl.color = Color.white;
            }

            return needed.ToString();
        }

        string getPlasticNeedCountText(ManagedLabel mLabel)
        {
            if (_selectedCard.Id < 1)
            {
                return null;
            }

            var needed = _selectedCard.GetCostPlastic(_selectedUnitCount);

            if (needed > 0 && needed > getCity().getStorePlastic())
            {
                mLabel.lbl.color = COLOR_RED;
            }
            else
            {
                mLabel.lbl.color = Color.white;
            }

            return needed.ToString();
        }

        /// <summary>
        /// Formats need/have, wrapping only the have part in NGUI color markup when the need is
        /// positive and larger than the store; both numbers go through AsQuantityString. Example:
        /// need 500 and have 300 color the 300; a need of 0 never colors.
        /// </summary>
        string getFuelCountText(ManagedLabel mLabel)
        {
            if (_selectedCard.Id < 1)
            {
                return null;
            }

            var needed = _selectedCard.GetCostFuel(_selectedUnitCount);
            var have = getCity().getStoreFuel();

            var coloredHave = (needed > 0 && needed > getCity().getStoreFuel()
                ? string.Format("[{0}]{1}[-]", "ED1C24", have.AsQuantityString())
                : have.AsQuantityString());
            return string.Format("{0}/{1}", needed.AsQuantityString(), coloredHave);
        }

        string getEnergyCountText(ManagedLabel mLabel)
        {
            if (_selectedCard.Id < 1)
            {
                return null;
            }

            var needed = _selectedCard.GetCostEnergy(_selectedUnitCount);
            var have = getCity().getStoreEnergy();

            var coloredHave = (needed > 0 && needed > getCity().getStoreEnergy()
                ? string.Format("[{0}]{1}[-]", "ED1C24", have.AsQuantityString())
                : have.AsQuantityString());
            return string.Format("{0}/{1}", needed.AsQuantityString(), coloredHave);
        }

        string getMetalCountText(ManagedLabel mLabel)
        {
            if (_selectedCard.Id < 1)
            {
                return null;
            }

            var needed = _selectedCard.GetCostMetal(_selectedUnitCount);
            var have = getCity().getStoreMetal();

            var coloredHave = (needed > 0 && needed > getCity().getStoreMetal()
                ? string.Format("[{0}]{1}[-]", "ED1C24", have.AsQuantityString())
                : have.AsQuantityString());
            return string.Format("{0}/{1}", needed.AsQuantityString(), coloredHave);
        }

        string getMoneyCountText(ManagedLabel mLabel)
        {
            if (_selectedCard.Id < 1)
            {
                return null;
            }

            var needed = _selectedCard.GetCostMoney(_selectedUnitCount);
            var have = getCity().getStoreMoney();

            var coloredHave = (needed > 0 && needed > getCity().getStoreMoney()
                ? string.Format("[{0}]{1}[-]", "ED1C24", have.AsQuantityString())
                : have.AsQuantityString());
            return string.Format("{0}/{1}", needed.AsQuantityString(), coloredHave);
        }

        string getPlasticCountText(ManagedLabel mLabel)
        {
            if (_selectedCard.Id < 1)
            {
                return null;
            }

            var needed = _selectedCard.GetCostPlastic(_selectedUnitCount);
            var have = getCity().getStorePlastic();

            var coloredHave = (needed > 0 && needed > getCity().getStorePlastic()
                ? string.Format("[{0}]{1}[-]", "ED1C24", have.AsQuantityString())
                : have.AsQuantityString());
            return string.Format("{0}/{1}", needed.AsQuantityString(), coloredHave);
        }

        /// <summary>
        /// Production time for the chosen count; GetProductionTime also receives whether the city's
        /// HeroInCity is above 0.
        /// </summary>
        string getTimeLabelText(ManagedLabel mLabel)
        {
            if (_selectedCard.Id < 1)
            {
                return null;
            }

            return _selectedCard.GetProductionTime(_selectedUnitCount, getCity().HeroInCity > 0).ToString();
        }

        /// <summary>
        /// The gold cost comes from the city's dynamic pricing for the troop and count and is
        /// compared with the user's Money, the same test buyButtonClick uses to choose between
        /// buying and opening the bank.
        /// </summary>
        string getCrystalsCountLabelText(ManagedLabel mLabel)
        {
            if (_selectedCard.Id < 1)
            {
                return null;
            }

            var goldCost = getCity().getDynamicCostGold(_selectedCard, _selectedUnitCount);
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

        string getPageLabelText(ManagedLabel mLabel)
        {
            if (_selectedCard.Id < 1)
            {
                return null;
            }

            return _currentPage.ToString();
        }

        /// <summary>
        /// Uses the same ARMY/RESEARCH split as getHireLabelText to choose between the STUDYING and
        /// PRODUCTION headings.
        /// </summary>
        string getRecruitmentLabelText(ManagedLabel mLabel)
        {
            if (_selectedCard.Id < 1)
            {
                return null;
            }

            return Localization.Get(_selectedCard.FType == TroopType.ARMY
                                    || _selectedCard.FType == TroopType.RESEARCH
                ? "STUDYING"
                : "PRODUCTION");
        }

        /// <summary>
        /// Describes the queued same-type troop with its name and queued TroopCount; the trap type
        /// is checked first, then ARMY/RESEARCH, and any other type gets the generic produce
        /// message. The text is empty when nothing of that type is queued or the queue no longer
        /// holds its Id.
        /// </summary>
        string getLimitLabelText(ManagedLabel mLabel)
        {
            if (_productionSameTypeTroop.Id < 1)
            {
                return string.Empty;
            }

            if (GameState.selfCity.productionTroops().ContainsKey(_productionSameTypeTroop.Id))
            {
                int countInQueue = GameState.selfCity.productionTroops()[_productionSameTypeTroop.Id].TroopCount;
                if (_productionSameTypeTroop.FType == TroopType.TRAP)
                {
                    return String.Format(Localization.Get("PRODUCE_TRAPS_QUEUE_NOT_EMPTY"),
                        TroopExt.GetName(_productionSameTypeTroop), countInQueue);
                }

                if (_productionSameTypeTroop.FType == TroopType.ARMY ||
                    _productionSameTypeTroop.FType == TroopType.RESEARCH)
                {
                    return String.Format(Localization.Get("STUDING_TROOPS_QUEUE_NOT_EMPTY"),
                        TroopExt.GetName(_productionSameTypeTroop), countInQueue);
                }

                return String.Format(Localization.Get("PRODUCE_TROOPS_QUEUE_NOT_EMPTY"),
                    TroopExt.GetName(_productionSameTypeTroop), countInQueue);
            }

            return string.Empty;
        }

        #endregion

        #region onClick functions

        /// <summary>
        /// The four arrow handlers move _currentPage within 1.._maxPages and rebuild the grid,
        /// returning true only when the page actually changed.
        /// </summary>
        bool arrowPreviousClick(GameObject go)
        {
            if (_currentPage > 1)
            {
                _currentPage--;
                FillGrid();
                return true;
            }

            return false;
        }

        bool arrowNextClick(GameObject go)
        {
            if (_currentPage < _maxPages)
            {
                _currentPage++;
                FillGrid();
                return true;
            }

            return false;
        }

        bool arrowBeginClick(GameObject go)
        {
            if (_currentPage != 1)
            {
                _currentPage = 1;
                FillGrid();
                return true;
            }

            return false;
        }

        bool arrowEndClick(GameObject go)
        {
            if (_currentPage != _maxPages)
            {
                _currentPage = _maxPages;
                FillGrid();
                return true;
            }

            return false;
        }

        /// <summary>
        /// Moves the slider by 1/(_maxUnitCount - 1), one count step of the mapping in
        /// OnSliderValueChange; e.g. _maxUnitCount 10 gives a tick of 1/9, about 0.111.
        /// </summary>
        bool sliderPlusClick(GameObject go)
        {
            if (goSlider.GetComponent<UISlider>().value < _maxUnitCount)
            {
                var tick = (float) 1 / (_maxUnitCount - 1);
                goSlider.GetComponent<UISlider>().value += tick;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Steps down by the same tick as sliderPlusClick, only while the slider is above 0.
        /// </summary>
        bool sliderMinusClick(GameObject go)
        {
            if (goSlider.GetComponent<UISlider>().value > 0)
            {
                var tick = (float) -1 / (_maxUnitCount - 1);
                goSlider.GetComponent<UISlider>().value += tick;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Opens the acceleration control for this troop's production queue entry, passing that
        /// entry's own Id; the queue must hold the selected troop's Id, or the dictionary indexer
        /// throws.
        /// </summary>
        bool hireAccelerationButtonClick(GameObject go)
        {
            if (_selectedCard.Id < 1)
            {
                return false;
            }

            // show acceleration
            Controls.get<AccelerationControl>(null)
                .SetParentControl(this)
                .SetQueue(3, GameState.selfCity.productionTroops()[_selectedCard.Id].Id)
                .ShowControl();
            return true;
        }

        /// <summary>
        /// Resource path: when CheckHireState passes, it creates Action_WRAPPER_TROOP_START for the
        /// troop's city building, troop Id, chosen count and city, with the final flag false,
        /// whereas buyButtonClick sends the same action with true after a gold check.
        /// </summary>
        bool hireButtonClick(GameObject go)
        {
            if (_selectedCard.Id < 1)
            {
                return false;
            }

            // CheckResource
            if (CheckHireState())
            {
                // prepare Action_WRAPPER_TROOP_START request
                var doAction_WRAPPER_WALL_START =
                    Action_WRAPPER_TROOP_START.create(
                        getCity().getCityBuildingByTroop(_selectedCard).Id,
                        _selectedCard.Id,
                        _selectedUnitCount,
                        CityId,
                        false);
                return doAction_WRAPPER_WALL_START;
            }

            // not enought resources - go to premium shop
            Controls.get<AssistantSmallControl>(null)
                .Set(
                    2,
                    Localization.Get("NOT_ENOUGH_RES_GO_TO_PREMIUM"),
                    Localization.Get("TREASURY"),
                    Controls.get<TreasureLightControl>(null).SetCategory(3))
                .ShowControl();
            // On a resource shortfall the click still counts as handled once the treasury popup is
            // shown.
            return true;
        }

        /// <summary>
        /// Gold path: creates the start action with the final flag true when the dynamic gold cost
        /// is within the user's Money, otherwise it offers the bank through an assistant popup and
        /// still returns true.
        /// </summary>
        bool buyButtonClick(GameObject go)
        {
            if (_selectedCard.Id < 1)
            {
                return false;
            }

            // CheckGold
            var goldCost = getCity().getDynamicCostGold(_selectedCard, _selectedUnitCount);
            // A cost exactly equal to Money passes, matching the test that colors the crystal
            // label red only when the cost is greater.
            if (goldCost <= getUser().Money)
            {
                // prepare Action_WRAPPER_TROOP_START request
                var doAction_WRAPPER_WALL_START =
                    Action_WRAPPER_TROOP_START.create(
                        getCity().getCityBuildingByTroop(_selectedCard).Id,
                        _selectedCard.Id,
                        _selectedUnitCount,
                        CityId,
                        true);

                return doAction_WRAPPER_WALL_START;
            }

            // not enought crystals - go to bank
            Controls.get<AssistantSmallControl>(null)
                .Set(
                    2,
                    Localization.Get("NOT_ENOUGH_CRYSTALS"),
                    Localization.Get("BANK_TITLE"),
                    Controls.get<BankControl>(null).SetParentControl(this))
                .ShowControl();
            return true;
        }

        #endregion
    }
}
