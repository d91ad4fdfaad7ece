/*
 * Builds a scrollable breakdown of one resource for the player's own city, with the resource
 * chosen by one of five tab numbers. ShowControl subscribes to city, science, hero, bonus and VIP
 * data and then calls setState. setState removes the previous cards and fills the grid with three
 * sections: hourly production, storage capacity and safety capacity. In each section the block
 * methods add one card per contributing building or bonus and add into shared fields (the
 * productivity and upkeep fields and the two dictionaries). The section's total method then reads
 * those fields, so every block must run before its total, and the dictionaries are cleared between
 * sections. The header labels and the plus button read the same _tab.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using dalbelix.data;
using dalbelix.data.model;
using dalbelix.components;
using UnityEngine;

namespace dalbelix.ui.resourcesdetail
{
    public class ResourcesDetailControl : Control
    {
        [SerializeField]
        private ManagedLabel lblTopResourceNameLabel = default;
        [SerializeField]
        private ManagedLabel lblTopResourceCountLabel = default;
        [SerializeField]
        private UISprite spriteControlCloseButton = default;
        [SerializeField]
        private GameObject goScrollView = default;
        [SerializeField]
        private GameObject goTableHorizontal = default;
        [SerializeField]
        private GameObject goGrid = default;
        /// <summary>
        /// Height passed to ResizeScrollViewOnMobiles when the control is shown.
        /// </summary>
        private const int MOBILE_SCROLLVIEW_HEIGHT = 352;
        private const int RESOURCE_PANEL_OFFSET = -960;
        /// <summary>
        /// Tab toggles in tab order: button index is the tab number minus one, so TAB_FUEL (1) is
        /// index 0 and TAB_MONEY (5) is index 4.
        /// </summary>
        public UIToggle[] ResourceButtons;
        public const int TAB_FUEL = 1;
        public const int TAB_METAL = 2;
        public const int TAB_ENERGY = 3;
        public const int TAB_PLASTIC = 4;
        public const int TAB_MONEY = 5;
        /// <summary>
        /// Current tab number; it is set by SetTab before showing and by setState afterwards.
        /// </summary>
        private int _tab;
        #region fields
        /// <summary>
        /// Per-section sums of building values keyed by building FType, filled by
        /// createBuildingsBlock and read by the storage and cache totals.
        /// </summary>
        Dictionary<int, double> allStorageCount = new Dictionary<int, double>();
        /// <summary>
        /// Per-section sums of bonus fractions keyed by bonus type, where 0.1 means 10%; every
        /// bonus block adds to it and the totals read it.
        /// </summary>
        Dictionary<int, double> allStorageBonusesAmount = new Dictionary<int, double>();
        Color32 COLOR_RED = new Color32(174, 8, 11, 255);
        Color32 COLOR_MAGENTA = new Color32(181, 100, 212, 255);
        Color32 COLOR_YELLOW = new Color32(255, 255, 101, 255);
        Color32 COLOR_GREEN = new Color32(75, 190, 0, 255);
        /// <summary>
        /// Replaced with getCity() before each rebuild and each update, so the default only matters
        /// until the first of those.
        /// </summary>
        City city = Defaults.City;
        /// <summary>
        /// Flat storage amount added by the storage total; setState sets it to 5000 for every tab.
        /// </summary>
        private int baseCapacity;
        /// <summary>
        /// Sum of base hourly output from resource buildings, reset at the start of the production
        /// section.
        /// </summary>
        private int _allProductivity;
        /// <summary>
        /// Sum of productivity bonus fractions; the production total multiplies _allProductivity by
        /// it.
        /// </summary>
        private float _allProductivityBonus;
        private int _cityUpkeep;
        private int _troopsUpkeep;
        /// <summary>
        /// Every card created for the grid goes here so RemoveCards can hide and remove all of them
        /// before a rebuild or on hide.
        /// </summary>
        private List<Control> cards = new List<Control>();
        /// <summary>
        /// False while ShowControl runs its first setState, which forces a full rebuild and toggle
        /// sync even when the tab is unchanged.
        /// </summary>
        private bool _opened = false;
        private Control parentControl;
        #endregion

        #region type
        public override ControlType getType()
        {
            return ControlType.Interface;
        }
        #endregion
        
        /// <summary>
        /// Picks the tab to open with before ShowControl, and returns this for chaining.
        /// </summary>
        public ResourcesDetailControl SetTab(int newTab)
        {
            _tab = newTab;
            return this;
        }
        
        #region button click handlers
        /// <summary>
        /// Tab click: rebuilds for fuel and marks the control changed only when setState did work,
        /// which means the tab differs from the current one. Always returns true.
        /// </summary>
        bool backgroundFuelClick(GameObject go)
        {
            if (setState(TAB_FUEL))
            {
                SetControlChanged();
            }

            return true;
        }
        bool backgroundMetalClick(GameObject go)
        {
            if (setState(TAB_METAL))
            {
                SetControlChanged();
            }

            return true;
        }
        bool backgroundEnergyClick(GameObject go)
        {
            if (setState(TAB_ENERGY))
            {
                SetControlChanged();
            }

            return true;
        }
        bool backgroundPlasticClick(GameObject go)
        {
            if (setState(TAB_PLASTIC))
            {
                SetControlChanged();
            }

            return true;
        }
        bool backgroundMoneyClick(GameObject go)
        {
            if (setState(TAB_MONEY))
            {
                SetControlChanged();
            }

            return true;
        }
        #endregion
        
        #region control updates
        /// <summary>
        /// Takes the user and city from GameState before subscribing, so every later getCity and
        /// getUser call refers to the player's own city.
        /// </summary>
        public override void ShowControl()
        {
            _userId = GameState.selfUserId;
            _cityId = GameState.selfCityId;
            DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.City, 0);
            DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.CityProductivity, 0);
            DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.CityBuilding, 0);
            DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.CityRoomBonus, 0);
            DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.CityScience, 0);
            DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.HeroUserItemRunes, 0);
            DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.HeroUserItems, 0);
            DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.HeroUserSlots, 0);
            DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.HeroUserTalent, 0);
            DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.UserBonus, 0);
            DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.UserVipInfo, 0);
            
            // _opened is cleared around the first setState so it skips its early return and sets
            // the toggles to match _tab; after that, clicks on the active tab do nothing.
            _opened = false;
            base.ShowControl();
            setState(_tab);
            _opened = true;

            // The scroll view keeps its own UIPanel, so it is given this control's depth and
            // registered with ControlManager to draw at the same level.
            goScrollView.GetComponent<UIPanel>().depth = GetComponent<UIPanel>().depth;
            ControlManager.AddPanel(goScrollView.GetComponent<UIPanel>());
            goScrollView.GetComponent<UIScrollView>().ResizeScrollViewOnMobiles(MOBILE_SCROLLVIEW_HEIGHT);
        }
        /// <summary>
        /// Refreshes the city, then calls setState with the unchanged tab; once the control is open
        /// that call returns straight away, so the cards are not rebuilt here.
        /// </summary>
        public override void UpdateControl()
        {
            city = getCity();

            setState(_tab);
            
            base.UpdateControl();
        }
        /// <summary>
        /// Cards are removed before the base hide, so no grid cards are left behind when the
        /// control is hidden.
        /// </summary>
        public override void HideControl()
        {
            RemoveCards();
            base.HideControl();
        }
        /// <summary>
        /// Hides and removes each card, then empties the list so the next rebuild starts with no
        /// cards.
        /// </summary>
        private void RemoveCards()
        {
            foreach (var c in cards)
            {
                c.HideControl();
                c.RemoveControl();
            }
            cards.Clear();
        }
        #endregion

        /// <summary>
        /// Stores the parent control and returns this for chaining.
        /// </summary>
        public ResourcesDetailControl SetParentControl(Control control)
        {
            parentControl = control;
            return this;
        }
        
        #region control state
        /// <summary>
        /// Rebuilds every card for the given tab. It returns false only when the tab is already
        /// shown and the control is open; in every other case it rebuilds and returns true.
        /// </summary>
        private bool setState(int tab)
        {
            if (_tab == tab && _opened) return false;

            _tab = tab;
            // Toggles are set only on the first call; after that, the user's own click has already
            // changed them.
            if (!_opened)
            {
                for (var i = 0; i < ResourceButtons.Length; i++)
                {
                    if (_tab - 1 == i)
                    {
                        ResourceButtons[_tab - 1].value = true;
                    }
                    else
                    {
                        ResourceButtons[i].value = false;
                    }
                }
            }

            city = getCity();

            RemoveCards();
            #region checking tabs
            // These defaults match the energy case, so any tab number outside 1 to 5 shows the
            // energy building values.
            int buildingType = 2;
            int storageSpec = 15;
            // Each tab's productivity bonus types start with 40 followed by one type that differs
            // per tab; buildingTypes are the storage building types for the storage section.
            int[] frameBonusTypes = { 40, 8 };
            int[] buildingTypes = { 6, 26 };
            
            baseCapacity = 5000;
            cards.Add(Controls.get<ResourceDetailGlowCard>(goGrid).SetText(Localization.Get("PRODUCTION")));
            switch (tab)
            {
                case TAB_ENERGY:
                    buildingType = 2;
                    storageSpec = 15;
                    frameBonusTypes = new int[] { 40, 8 };
                    buildingTypes = new int[] { 6, 26 };

                    baseCapacity = 5000;
                    break;
                case TAB_METAL:
                    buildingType = 4;
                    storageSpec = 18;
                    frameBonusTypes = new int[] { 40, 7 };
                    buildingTypes = new int[] { 6, 26 };

                    baseCapacity = 5000;
                    break;
                case TAB_PLASTIC:
                    buildingType = 1;
                    storageSpec = 16;
                    frameBonusTypes = new int[] { 40, 5 };
                    buildingTypes = new int[] { 6, 26 };

                    baseCapacity = 5000;
                    break;
                case TAB_FUEL:
                    buildingType = 3;
                    storageSpec = 17;
                    frameBonusTypes = new int[] { 40, 6 };
                    buildingTypes = new int[] { 6, 26 };

                    baseCapacity = 5000;
                    break;
                case TAB_MONEY:
                    buildingType = 31;
                    storageSpec = 29;
                    frameBonusTypes = new int[] { 40, 33 };
                    buildingTypes = new int[] { 5, 19 };

                    baseCapacity = 5000;
                    break;
                default:
                    break;
            }
            #endregion
            
            #region mining pool prod
            {
                // Reset here because each block adds to these fields, and a rebuild must not add
                // on top of the previous tab's values.
                _allProductivity = 0;
                _allProductivityBonus = 0;
                _cityUpkeep = 0;
                _troopsUpkeep = 0;
                createResourceBuildingBlock(buildingType);
                cards.Add(Controls.get<ResourceDetailTextCard>(goGrid).SetFirst().SetText(Localization.Get("MINING_BONUS"), " ", new Color32()));
                allStorageCount.Clear();
                allStorageBonusesAmount.Clear();
                createBonusResourceBuildingBlock(storageSpec);
                createRoomsBonusBlock(frameBonusTypes);
                createScienceBonusBlock(frameBonusTypes);
                сreateVipBlock(frameBonusTypes);
                createPremiumItemsBlock(frameBonusTypes);
                createHeroEffectsBlock(frameBonusTypes);
                // Only energy has upkeep: city and troop upkeep are subtracted in the total, and
                // upkeep bonus cards are shown with a minus sign and are not added to the
                // productivity bonus.
                if (tab == TAB_ENERGY)
                {
                    createCityUpkeepBlock();
                    createTroopsUpkeepBlock();
                    cards.Add(Controls.get<ResourceDetailTextCard>(goGrid).SetText(Localization.Get("UPKEEP_BONUS"), " ", new Color32()));
                    createPremiumItemsBlock(Bonus.bonusTypesUnkeep);
                    createRoomsBonusBlock(Bonus.bonusTypesUnkeep, true);
                    createScienceBonusBlock(Bonus.bonusTypesUnkeep, true);
                }
                createProductivityAllBlock();
            }
            #endregion

            #region storage cap
            cards.Add(Controls.get<ResourceDetailGlowCard>(goGrid).SetText(Localization.Get("STORAGE")));
            cards.Add(Controls.get<ResourceDetailTextCard>(goGrid).SetFirst().SetText(Localization.Get("BASE_STORAGE"), DALBELIXHelper.getFormattedNumber(baseCapacity), new Color32()));
            // Cleared so that production bonuses already collected do not enter the storage total.
            allStorageCount.Clear();
            allStorageBonusesAmount.Clear();
            createBuildingsBlock(buildingTypes);
            // Money storage shows only premium item bonuses; the other tabs also show rooms,
            // science, VIP and heroes.
            if (tab != TAB_MONEY)
            {
                createRoomsBonusBlock(Bonus.storageBonusTypes);
                createScienceBonusBlock(Bonus.storageBonusTypes);
                сreateVipBlock(Bonus.storageBonusTypes);
                createHeroEffectsBlock(Bonus.storageBonusTypes);
            }
            createPremiumItemsBlock(Bonus.storageBonusTypes);
            createStorageAllBlock();
            #endregion

            #region cache cap
            cards.Add(Controls.get<ResourceDetailGlowCard>(goGrid).SetText(Localization.Get("SAFETY")));
            cards.Add(Controls.get<ResourceDetailTextCard>(goGrid).SetFirst().SetText(Localization.Get("BASE_STORAGE"), DALBELIXHelper.getFormattedNumber(50000), new Color32()));
            allStorageCount.Clear();
            allStorageBonusesAmount.Clear();
            // Money reads the building's Specific2 and the other resources read Specific; see
            // createBuildingsBlock.
            var type = _tab == TAB_MONEY ? 2 : 1;
            createBuildingsBlock(new int[] { 10 }, type);
            createRoomsBonusBlock(Bonus.cacheBonusTypes);
            createScienceBonusBlock(Bonus.cacheBonusTypes);
            сreateVipBlock(Bonus.cacheBonusTypes);
            createPremiumItemsBlock(Bonus.cacheBonusTypes);
            createHeroEffectsBlock(Bonus.cacheBonusTypes);
            createChacheAllBlock();
            #endregion

            // The grid is repositioned after all cards exist and the scroll view is reset to its
            // start, so a new tab is not shown at the old scroll offset.
            goGrid.GetComponent<UIGrid>().Reposition();
            goScrollView.GetComponent<UIScrollView>().ResetPosition();
            SetControlChanged();
            return true;
        }
        #endregion
        
        #region model

        /// <summary>
        /// Adds one card for all of the city's buildings of the given type. Its output is the sum
        /// of every productivity record whose BuildingId matches each building's id; for example,
        /// three buildings each matched by one record of 100 give 300 per hour.
        /// </summary>
        private void createResourceBuildingBlock(int buildingType)
        {
            var resourseBuildings = city.getCityBuildingsByType(buildingType);
            if (resourseBuildings.Count > 0)
            {
                // The title takes the name from the first building only, followed by the count,
                // for example "Name (3 SHT-text)".
                string title = String.Format("{0} ({1} {2})",
                            GameStateStatic.buildingsDict[resourseBuildings[0].BuildingId()].GetName(),
                            resourseBuildings.Count, 
                            Localization.Get("SHT"));
                float allProd = 0.0f;
                foreach (var item in resourseBuildings)
                {
                    foreach (var prod in GameStateStatic.buildingProductivitysDict.Values)
                    {
                        if (prod.BuildingId == item.BuildingId())
                        {
                            allProd += prod.Amount;
                        }
                    }
                }
                // The sum is truncated to int before it is added, so 250.9 adds 250.
                _allProductivity += (int) allProd;
                var value = String.Format("{0} {1}",
                            DALBELIXHelper.getFormattedNumber((int)allProd),
                            Localization.Get("SPACE_IN_HOUR"));
                cards.Add(Controls.get<ResourceDetailTextCard>(goGrid).SetText(title, value));
            }
        }
        /// <summary>
        /// Adds a card for the single bonus building of the given type, when one exists with an Id
        /// above zero.
        /// </summary>
        private void createBonusResourceBuildingBlock(int buildingType)
        {
            var resourseBuilding = city.getBuildingInCityByType(buildingType);
            if (resourseBuilding.Id > 0)
            {
                string title = String.Format("{0} {1} {2}",
                            resourseBuilding.GetName(),
                            resourseBuilding.Level,
                            Localization.Get("LEVEL_LOWER"));
                // Specific holds a percent: a value of 15 is shown as "15%" and adds 0.15 to
                // _allProductivityBonus.
                string value = String.Format("{0}%",
                            resourseBuilding.Specific);
                _allProductivityBonus += (float)resourseBuilding.Specific / 100;
                cards.Add(Controls.get<ResourceDetailTextCard>(goGrid).SetText(title, value));
            }
        }
        /// <summary>
        /// Adds a card for each bonus type that has an active room bonus above zero, and adds that
        /// bonus to the dictionary.
        /// </summary>
        private void createRoomsBonusBlock(int[] bonusTypes, bool upkeep=false)
        {
            foreach (var bonusType in bonusTypes)
            {
                double bonusAmount = city.getActiveRoomBonusAmountByType(bonusType);
                // The room is looked up by type and amount only to build its name and level for
                // the title.
                var room = city.getRoomByBonusTypeAndAmount(bonusType, (float) bonusAmount);
                if (room.Id > 0 && bonusAmount > 0)
                {
                    allStorageBonusesAmount[bonusType] = allStorageBonusesAmount.ContainsKey(bonusType) ?
                                                         allStorageBonusesAmount[bonusType] + bonusAmount :
                                                         bonusAmount;
                    string title = string.Format("{0}: {1} {2} {3}",
                                  Localization.Get("ROOM"),
                                  room.GetName(),
                                  room.Level,
                                  Localization.Get("LEVEL_LOWER"));
                    // Upkeep cards get a "- " prefix and are not counted in the productivity
                    // bonus, since upkeep is handled separately in the total.
                    string negative = upkeep ? "- " : string.Empty;
                    // Rounded to a whole percent with Math.Round, so 0.157 shows as "16%".
                    string value = string.Format(negative+"{0}%",
                                   Math.Round(bonusAmount * 100));
                    if (!upkeep)
                    {
                        _allProductivityBonus += (float)bonusAmount;
                    }
                    cards.Add(Controls.get<ResourceDetailTextCard>(goGrid).SetText(title, value, COLOR_GREEN));
                }
            }
        }
        /// <summary>
        /// Adds science bonus cards. addedScience stops one science that covers several bonus types
        /// from being listed again with the same amount.
        /// </summary>
        private void createScienceBonusBlock(int[] bonusTypes, bool upkeep = false)
        {
            var addedScience = new Dictionary<int, double>();
            foreach (var bonusType in bonusTypes)
            {
                var science = getUser().getScienceByBonusType(bonusType);
                if (science.Id > 0)
                {
                    double bonusAmount = getUser().getScienceBonusAmountByType(bonusType);
                    // Zero amounts are skipped here, so only positive amounts reach the card
                    // below.
                    if ((addedScience.ContainsKey(science.Id) &&
                        addedScience[science.Id] == bonusAmount) || bonusAmount == 0)
                        continue;
                    
                    addedScience.Add(science.Id, bonusAmount);

                    if (bonusAmount > 0)
                    {
                        allStorageBonusesAmount[bonusType] = allStorageBonusesAmount.ContainsKey(bonusType) ?
                                                             allStorageBonusesAmount[bonusType] + bonusAmount :
                                                             bonusAmount;

                        string title = string.Format("{0}: {1} {2} {3}",
                                       Localization.Get("SCIENCE"),
                                       science.GetName(),
                                       science.Level,
                                       Localization.Get("LEVEL_LOWER"));
                        string negative = upkeep ? "- " : string.Empty;
                        string value = string.Format(negative + "{0}%",
                                       Math.Round(bonusAmount * 100));
                        // Upkeep science is shown in magenta and left out of the bonus sum;
                        // productivity science is shown in yellow and counted.
                        var color = COLOR_MAGENTA;
                        if (!upkeep)
                        {
                            color =COLOR_YELLOW;
                            _allProductivityBonus += (float)bonusAmount;
                        }
                        cards.Add(Controls.get<ResourceDetailTextCard>(goGrid).SetText(title, value, color));
                    }
                }
            }
        }
        /// <summary>
        /// VIP bonuses count only when the user has a VIP info entry and the current VIP is active
        /// according to the first entry's expiry date.
        /// </summary>
        private void сreateVipBlock(int[] bonusTypes)
        {
            if (GameState.userVipInfosList.Count > 0)
            {
                var vip = getUser().getCurrentVip();
                if (vip.isVipActive(GameState.userVipInfosList[0].ExpireDate))
                {
                    double bonusAmount = 0.0;
                    foreach (var bonusType in bonusTypes)
                    {
                        bonusAmount = vip.getVipBonusAmountByBonusType(bonusType);
                        if (bonusAmount > 0)
                        {
                            // Each positive VIP bonus type is added to both the dictionary and the
                            // productivity bonus, with one card per type.
                            allStorageBonusesAmount[bonusType] = allStorageBonusesAmount.ContainsKey(bonusType) ? allStorageBonusesAmount[bonusType] + bonusAmount : bonusAmount;
                            _allProductivityBonus += (float)bonusAmount;
                            cards.Add(Controls.get<ResourceDetailTextCard>(goGrid).SetText(Localization.Get("VIP_VIP"), string.Format("{0}%", Math.Round(bonusAmount * 100)), COLOR_GREEN));
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Lists the user's bonuses whose Made time is before the current server time, and keeps
        /// those whose type is in bonusTypes.
        /// </summary>
        private void createPremiumItemsBlock(int[] bonusTypes)
        {
            var myBonus = GameState.userBonusList.Where(x => x.UserId == UserId &&
                                                            GameState.currentServerTime > x.Made).ToList();
            PremiumItems item;
            foreach (var ub in myBonus)
            {
                if (bonusTypes.Contains(ub.BonusType))
                {
                    // The premium item is read from the dictionary only for its display name.
                    item = GameStateStatic.premiumItemsDict[ub.PremiumItemId];

                    allStorageBonusesAmount[ub.BonusType] = allStorageBonusesAmount.ContainsKey(ub.BonusType)
                                                        ? allStorageBonusesAmount[ub.BonusType] + ub.BonusAmount
                                                        : ub.BonusAmount;
                    _allProductivityBonus += ub.BonusAmount;
                    // Unlike rooms, rounding keeps two decimals, so 0.1234 shows as "12.34%".
                    cards.Add(Controls.get<ResourceDetailTextCard>(goGrid).SetText(item.GetName(), string.Format("{0}%", Math.Round(ub.BonusAmount * 100, 2)), COLOR_GREEN));
                }
            }
        }
        /// <summary>
        /// Adds one magenta card per bonus type for which the city's summed hero bonuses are
        /// positive.
        /// </summary>
        private void createHeroEffectsBlock(int[] bonusTypes)
        {
            double bonusAmount = 0.0;
            foreach (var bonusType in bonusTypes)
            {
                bonusAmount = Bonus.getAllHeroBonusesAmountByTypes(city, bonusType);
                if (bonusAmount > 0)
                {
                    allStorageBonusesAmount[bonusType] = allStorageBonusesAmount.ContainsKey(bonusType) ? allStorageBonusesAmount[bonusType] + bonusAmount : bonusAmount;
                    _allProductivityBonus += (float)bonusAmount;
                    cards.Add(Controls.get<ResourceDetailTextCard>(goGrid).SetText(Localization.Get("HERO_EFFECTS"), string.Format("{0}%", Math.Round(bonusAmount * 100, 2)), COLOR_MAGENTA));
                }
            }
        }
        /// <summary>
        /// City upkeep equals the city population and is shown as a negative hourly amount in red.
        /// </summary>
        private void createCityUpkeepBlock()
        {
            _cityUpkeep = city.Population;
            cards.Add(Controls.get<ResourceDetailTextCard>(goGrid).SetText(Localization.Get("BUILDING_UPKEEP"), string.Format("-{0} {1}", DALBELIXHelper.getFormattedNumber(_cityUpkeep), Localization.Get("SPACE_IN_HOUR")), COLOR_RED));
        }
        private void createTroopsUpkeepBlock()
        {
            // Troop upkeep is city.Upkeep minus population, so the two upkeep cards together
            // subtract exactly city.Upkeep.
            _troopsUpkeep = city.Upkeep - city.Population;
            cards.Add(Controls.get<ResourceDetailTextCard>(goGrid).SetText(Localization.Get("ARMY_UPKEEP"), string.Format("-{0} {1}", DALBELIXHelper.getFormattedNumber(_troopsUpkeep), Localization.Get("SPACE_IN_HOUR")), COLOR_RED));
        }
        /// <summary>
        /// Total = base + truncated(base × bonus) − city upkeep − troop upkeep. For example, 1000 +
        /// (int)(1000 × 0.25) − 300 − 200 = 750; a negative result is drawn in red.
        /// </summary>
        private void createProductivityAllBlock()
        {
            var allProductivityVal = _allProductivity + (int)(_allProductivity * _allProductivityBonus) - _cityUpkeep - _troopsUpkeep;
            if (allProductivityVal < 0)
            {
                cards.Add(Controls.get<ResourceDetailTextCard>(goGrid).SetText(Localization.Get("TOTAL_COLON"), string.Format("{0} {1}", DALBELIXHelper.getFormattedNumber(allProductivityVal), Localization.Get("SPACE_IN_HOUR")), COLOR_RED));
            }
            else
            {
                cards.Add(Controls.get<ResourceDetailTextCard>(goGrid).SetText(Localization.Get("TOTAL_COLON"), string.Format("{0} {1}", DALBELIXHelper.getFormattedNumber(allProductivityVal), Localization.Get("SPACE_IN_HOUR")), new Color32()));
            }
        }
        /// <summary>
        /// Storage total multiplies the summed building values by 1 plus bonus type 12. For
        /// example, with values 10000 and 20000 and a type 12 bonus of 0.2: 5000 + 30000 × 1.2 =
        /// 41000.
        /// </summary>
        private void createStorageAllBlock()
        {
            double allStorageVal = 0.0;
            double resourceBonuses = allStorageBonusesAmount.ContainsKey(12) ? 1 + allStorageBonusesAmount[12] : 1;
            // Outside money, the values under keys 6 and 26 are each first scaled by their own
            // bonus (types 163 and 128) before the shared multiplier is applied.
            if (_tab != TAB_MONEY)
            {
                double autoCoffer = allStorageCount.ContainsKey(6) ? allStorageCount[6] : 0;
                double offsetAutoCoffer = autoCoffer * (allStorageBonusesAmount.ContainsKey(163) ? 1 + allStorageBonusesAmount[163] : 1);
                double ironSafe = allStorageCount.ContainsKey(26) ? allStorageCount[26] : 0;
                double offsetIronSafe = ironSafe * (allStorageBonusesAmount.ContainsKey(128) ? 1 + allStorageBonusesAmount[128] : 1);
                allStorageVal = baseCapacity + (offsetAutoCoffer + offsetIronSafe) * resourceBonuses;
            }
            else
            {
                double cache = allStorageCount.ContainsKey(19) ? allStorageCount[19] : 0;
                double wallet = allStorageCount.ContainsKey(5) ? allStorageCount[5] : 0;
                allStorageVal = baseCapacity + (cache + wallet) * resourceBonuses;
            }
            // Truncated to int for display, so 41000.7 shows as 41000.
            cards.Add(Controls.get<ResourceDetailTextCard>(goGrid).SetText(Localization.Get("TOTAL_COLON"), DALBELIXHelper.getFormattedNumber((int)allStorageVal), new Color32()));
        }
        /// <summary>
        /// Safety total = 50000 + (sum of all building values) × (1 + sum of all collected
        /// bonuses). For example, one value of 20000 with a 0.1 bonus gives 50000 + 20000 × 1.1 =
        /// 72000.
        /// </summary>
        private void createChacheAllBlock()
        {
            double sumOfAllStorageSafety = allStorageCount.Aggregate(0.0, (acc, x) => acc + x.Value);
            double bonusOfAllStorageSafety = 1 + allStorageBonusesAmount.Aggregate(0.0, (acc, x) => acc + x.Value);
            double allStorageSafetyVal = 50000.0 + sumOfAllStorageSafety * bonusOfAllStorageSafety;
            cards.Add(Controls.get<ResourceDetailTextCard>(goGrid).SetText(Localization.Get("TOTAL_COLON"), DALBELIXHelper.getFormattedNumber((int)allStorageSafetyVal), new Color32()));
        }
        /// <summary>
        /// Adds one card per city building of the given types, showing the Specific field chosen by
        /// spec (1, 2 or 3; any other value falls back to Specific). Each value is added into
        /// allStorageCount under the building's FType.
        /// </summary>
        private void createBuildingsBlock(int[] types, int spec = 1)
        {
            var buildings = city.getBuildingsInCityByTypes(types);
            if (buildings.Count > 0)
            {
                foreach (var building in buildings)
                {
                    string title = String.Format("{0} {1} {2}",
                            building.GetName(),
                            building.Level,
                            Localization.Get("LEVEL_LOWER"));
                    float value = 0;
                    switch (spec)
                    {
                        case 1:
                            value = building.Specific;
                            break;
                        case 2:
                            value = building.Specific2;
                            break;
                        case 3:
                            value = building.Specific3;
                            break;
                        default:
                            value = building.Specific;
                            break;

                    }
                    // Buildings with the same FType are added together, so two level buildings of
                    // 5000 each store 10000 under one key.
                    allStorageCount[building.FType] = allStorageCount.ContainsKey(building.FType) ? allStorageCount[building.FType] + value : value;
                    cards.Add(Controls.get<ResourceDetailTextCard>(goGrid).SetText(title, DALBELIXHelper.getFormattedNumber((int)value)));
                }
            }
        }
        #endregion
        #region binding strings
        /// <summary>
        /// Header title for the current tab; an unknown tab shows the fuel title.
        /// </summary>
        private string getTopResourceNameLabelText(ManagedLabel managedLabel)
        {
            switch (_tab)
            {
                case TAB_FUEL:
                    return Localization.Get("FUEL");
                case TAB_METAL:
                    return Localization.Get("METAL");
                case TAB_ENERGY:
                    return Localization.Get("ENERGY");
                case TAB_PLASTIC:
                    return Localization.Get("PLASTIC");
                case TAB_MONEY:
                    return Localization.Get("MONEY");
            }
            return Localization.Get("FUEL");
        }

        private string getTopResourceCountLabelText(ManagedLabel managedLabel)
        {
            // Subscribes the label itself, so the count text is rebuilt when city or productivity
            // data changes.
            DALBELIXHelper.AddSubsciption(managedLabel, DALBELIXDataSources.City, 0);
            DALBELIXHelper.AddSubsciption(managedLabel, DALBELIXDataSources.CityProductivity, 0);
            
            city = getCity();
            // Shows "-/-" when there is no valid city yet.
            if (city.Id <= 0)
            {
                return "-/-";
            }
            switch (_tab)
            {
                case TAB_FUEL:
                    // Shows "stored \ max", with the max part wrapped in an NGUI colour tag that
                    // draws it grey; an unknown tab shows fuel.
                    return DALBELIXHelper.getFormattedNumber(city.getStoreFuel()) +
                           "[acacac] \\ " +
                           DALBELIXHelper.getFormattedNumber(city.getMaxFuel()) +
                           "[-]";
                case TAB_METAL:
                    return DALBELIXHelper.getFormattedNumber(city.getStoreMetal()) +
                           "[acacac] \\ " +
                           DALBELIXHelper.getFormattedNumber(city.getMaxMetal()) +
                           "[-]";
                case TAB_ENERGY:
                    return DALBELIXHelper.getFormattedNumber(city.getStoreEnergy()) +
                           "[acacac] \\ " +
                           DALBELIXHelper.getFormattedNumber(city.getMaxEnergy()) +
                           "[-]";
                case TAB_PLASTIC:
                    return DALBELIXHelper.getFormattedNumber(city.getStorePlastic()) +
                           "[acacac] \\ " +
                           DALBELIXHelper.getFormattedNumber(city.getMaxPlastic()) +
                           "[-]";
                case TAB_MONEY:
                    return DALBELIXHelper.getFormattedNumber(city.getStoreMoney()) +
                           "[acacac] \\ " +
                           DALBELIXHelper.getFormattedNumber(city.getMaxMoney()) +
                           "[-]";
            }
            return DALBELIXHelper.getFormattedNumber(city.getStoreFuel()) +
                           "[acacac] \\ " +
                           DALBELIXHelper.getFormattedNumber(city.getMaxFuel()) +
                           "[-]";
        }
        #endregion

        /// <summary>
        /// Opens the treasury control at the category for the current tab; an unknown tab opens
        /// nothing. Always returns true.
        /// </summary>
        private bool plusButtonClick(GameObject go)
        {
            switch (_tab)
            {
                case TAB_FUEL:
                    Controls.get<treasury.TreasureLightControl>(null).SetCategory(8).ShowControl();
                    break;
                case TAB_METAL:
                    Controls.get<treasury.TreasureLightControl>(null).SetCategory(9).ShowControl();
                    break;
                case TAB_ENERGY:
                    Controls.get<treasury.TreasureLightControl>(null).SetCategory(7).ShowControl();
                    break;
                case TAB_PLASTIC:
                    Controls.get<treasury.TreasureLightControl>(null).SetCategory(10).ShowControl();
                    break;
                case TAB_MONEY:
                    Controls.get<treasury.TreasureLightControl>(null).SetCategory(11).ShowControl();
                    break;
            }

            return true;
        }
    }
}
