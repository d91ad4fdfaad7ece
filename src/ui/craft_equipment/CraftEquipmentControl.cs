/*
 * Shows the crafting window for one equipment slot, with one tab per item grade. SetSlot loads the
 * slot's items and sorts each into one of three groups: already in the craft queue, craftable now,
 * or not yet craftable. Each group is ordered by hero level and then split by FType 1–5 into
 * fifteen lists. When the tab framework hands over a tab id and grid, FillGrid spawns cards from
 * that tab's three lists. ShowControl registers six data sources with the name UpdateControl.
 * UpdateControl re-runs SetSlot and rebuilds the grid, so SetSlot and one grid fill must happen
 * before it.
 */
using dalterel.generic.extansions.linq;
using dalbelix.components;
using dalbelix.components.controls;
using dalbelix.data;
using dalbelix.data.model;
using dalbelix.net.requests;
using dalbelix.ui.building_info;
using dalbelix.ui.craft_equipment;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace dalbelix.ui.craft_equipment
{

    public class CraftEquipmentControl : TabsInterfaceWithUIGridContent
    {
        /// <summary>
        /// One scroll view per grade tab, in tab order: FillGrid resets the view whose number
        /// matches the tab id, and ShowControl sets up all five.
        /// </summary>
        [SerializeField] private GameObject goScrollView1;
        [SerializeField] private GameObject goScrollView2;
        [SerializeField] private GameObject goScrollView3;
        [SerializeField] private GameObject goScrollView4;
        [SerializeField] private GameObject goScrollView5;
        [SerializeField] private GameObject goBottomPanel;

        /// <summary>
        /// Tab id (1–5) last passed in by the tab framework; FillGrid uses it to choose which three
        /// lists to draw, and any other value draws nothing.
        /// </summary>
        private int _currentTab;
        private int _currentSlot;
        /// <summary>
        /// Assigned only in FillGridWithData and SelectCardInGrid, so it stays null until one of
        /// them runs, and UpdateControl reads it without a check.
        /// </summary>
        private UIGrid _currentGrid;
        /// <summary>
        /// Localized slot name chosen by SetSlot; a slot outside 1–6 keeps whatever title was set
        /// before.
        /// </summary>
        private string _title = string.Empty;

        /// <summary>
        /// True when the user's craft queue holds any entry at all, for any slot; passed to each
        /// craftable card's SetCreate.
        /// </summary>
        private bool crafting = false;

        /// <summary>
        /// Buckets filled by SetSlot: for each grade there is a crafting, a create and a future
        /// list, and FillGrid shows them in that order.
        /// </summary>
        private List<HeroItemsStatic> normalCraftingItems = new List<HeroItemsStatic>();
        private List<HeroItemsStatic> normalCreateItems = new List<HeroItemsStatic>();
        private List<HeroItemsStatic> normalFutureItems = new List<HeroItemsStatic>();

        private List<HeroItemsStatic> uncommonCraftingItems = new List<HeroItemsStatic>();
        private List<HeroItemsStatic> uncommonCreateItems = new List<HeroItemsStatic>();
        private List<HeroItemsStatic> uncommonFutureItems = new List<HeroItemsStatic>();

        private List<HeroItemsStatic> rareCraftingItems = new List<HeroItemsStatic>();
        private List<HeroItemsStatic> rareCreateItems = new List<HeroItemsStatic>();
        private List<HeroItemsStatic> rareFutureItems = new List<HeroItemsStatic>();

        private List<HeroItemsStatic> legendaryCraftingItems = new List<HeroItemsStatic>();
        private List<HeroItemsStatic> legendaryCreateItems = new List<HeroItemsStatic>();
        private List<HeroItemsStatic> legendaryFutureItems = new List<HeroItemsStatic>();

        private List<HeroItemsStatic> heroicCraftingItems = new List<HeroItemsStatic>();
        private List<HeroItemsStatic> heroicCreateItems = new List<HeroItemsStatic>();
        private List<HeroItemsStatic> heroicFutureItems = new List<HeroItemsStatic>();

        /// <summary>
        /// Height passed to ResizeScrollViewOnMobiles for each of the five scroll views in
        /// ShowControl.
        /// </summary>
        private const int MOBILE_TOP_PANEL_HEIGHT = 110;

        public override ControlType getType()
        {
            return ControlType.Interface;
        }

        public CraftEquipmentControl()
        {

        }


        /// <summary>
        /// Rebuilds every bucket for the given slot and returns this so it can be chained;
        /// UpdateControl calls it again with the stored slot, so it must be safe to repeat.
        /// </summary>
        public CraftEquipmentControl SetSlot(int slot)
        {
            _currentSlot = slot;

            switch (slot)
            {
                case 1:
                    {
                        _title = Localization.Get("HELMETS");
                        break;
                    }
                case 2:
                    {
                        _title = Localization.Get("ARMOR");
                        break;
                    }
                case 3:
                    {
                        _title = Localization.Get("AMULETS");
                        break;
                    }
                case 4:
                    {
                        _title = Localization.Get("BOOTS");
                        break;
                    }
                case 5:
                    {
                        _title = Localization.Get("WEAPONS");
                        break;
                    }
                case 6:
                    {
                        _title = Localization.Get("GLOVES");
                        break;
                    }
            }

            // Reset first so a flag from an earlier call cannot survive when the queue has since
            // emptied.
            crafting = false;

            // All fifteen lists are cleared before refilling; without this, repeated calls from
            // UpdateControl would show every item again.
            this.normalCraftingItems.Clear();
            this.normalCreateItems.Clear();
            this.normalFutureItems.Clear();

            this.uncommonCraftingItems.Clear();
            this.uncommonCreateItems.Clear();
            this.uncommonFutureItems.Clear();

            this.rareCraftingItems.Clear();
            this.rareCreateItems.Clear();
            this.rareFutureItems.Clear();

            this.legendaryCraftingItems.Clear();
            this.legendaryCreateItems.Clear();
            this.legendaryFutureItems.Clear();

            this.heroicCraftingItems.Clear();
            this.heroicCreateItems.Clear();
            this.heroicFutureItems.Clear();

            List<HeroItemsStatic> slotItems = dalbelix.data.HeroHelper.getHeroItemsBySlot(slot);
            List<HeroItemsStatic> craftingList = new List<HeroItemsStatic>();
            List<HeroItemsStatic> createList = new List<HeroItemsStatic>();
            List<HeroItemsStatic> futureList = new List<HeroItemsStatic>();

            // Any queued craft sets the flag, even one for an item of another slot.
            if (GameState.heroUserCraftQueuesList.Count > 0)
            {
                crafting = true;
            }

            // The checks run in order, so an item that is already queued goes to the crafting
            // group even if canCreateItem would also accept it; every other item goes to create or
            // future.
            foreach (HeroItemsStatic item in slotItems)
            {
                if (isItemCraft(item.Id))
                {
                    craftingList.Add(item);
                }
                else if (canCreateItem(item))
                {
                    createList.Add(item);
                }
                else
                {
                    futureList.Add(item);
                }
            }

            // Sorting happens before bucketing, and the loops below append in list order, so each
            // grade bucket keeps the hero-level order.
            craftingList.Sort(dalbelix.data.HeroHelper.CompareHeroItemsByHeroLevel);
            createList.Sort(dalbelix.data.HeroHelper.CompareHeroItemsByHeroLevel);
            futureList.Sort(dalbelix.data.HeroHelper.CompareHeroItemsByHeroLevel);

            // Items are routed by FType 1–5 to the matching grade; an item with any other FType is
            // added to no list and never appears in a tab.
            foreach (HeroItemsStatic item in craftingList)
            {
                switch (item.FType)
                {
                    case 1:
                        {
                            normalCraftingItems.Add(item);
                            break;
                        }
                    case 2:
                        {
                            uncommonCraftingItems.Add(item);
                            break;
                        }
                    case 3:
                        {
                            rareCraftingItems.Add(item);
                            break;
                        }
                    case 4:
                        {
                            legendaryCraftingItems.Add(item);
                            break;
                        }
                    case 5:
                        {
                            heroicCraftingItems.Add(item);
                            break;
                        }
                }
            }

            foreach (HeroItemsStatic item in createList)
            {
                switch (item.FType)
                {
                    case 1:
                        {
                            normalCreateItems.Add(item);
                            break;
                        }
                    case 2:
                        {
                            uncommonCreateItems.Add(item);
                            break;
                        }
                    case 3:
                        {
                            rareCreateItems.Add(item);
                            break;
                        }
                    case 4:
                        {
                            legendaryCreateItems.Add(item);
                            break;
                        }
                    case 5:
                        {
                            heroicCreateItems.Add(item);
                            break;
                        }
                }
            }

            foreach (HeroItemsStatic item in futureList)
            {
                switch (item.FType)
                {
                    case 1:
                        {
                            normalFutureItems.Add(item);
                            break;
                        }
                    case 2:
                        {
                            uncommonFutureItems.Add(item);
                            break;
                        }
                    case 3:
                        {
                            rareFutureItems.Add(item);
                            break;
                        }
                    case 4:
                        {
                            legendaryFutureItems.Add(item);
                            break;
                        }
                    case 5:
                        {
                            heroicFutureItems.Add(item);
                            break;
                        }
                }
            }

            return this;
        }


        /// <summary>
        /// Called by the tab framework to draw a tab. It records the tab and grid for later
        /// refreshes and then fills the grid, without removing any cards already in it.
        /// </summary>
        protected override void FillGridWithData(int tabId, UIGrid grid, int tabGroup)
        {
            _currentTab = tabId;
            _currentGrid = grid;
            FillGrid();
        }

        /// <summary>
        /// Adds one card per item of the current tab's grade: queued items get SetCrafting,
        /// craftable items get SetCreate with the queue flag, and the rest get SetNotAvailable.
        /// After that it lays out the grid and scrolls that tab's view back to the start. The five
        /// cases differ only in their lists and scroll view.
        /// </summary>
        private void FillGrid()
        {
            switch (_currentTab)
            {
                case 1:
                    {
                        foreach (HeroItemsStatic item in normalCraftingItems)
                        {
                            // A card is obtained from the grid's game object through get and
                            // configured by chained calls before ShowControl.
                            PlayerEquipmentCard card = _currentGrid.gameObject.get<PlayerEquipmentCard>();
                            card.SetEquipment(item).SetCrafting();
                            card.ShowControl();
                        }

                        foreach (HeroItemsStatic item in normalCreateItems)
                        {
                            PlayerEquipmentCard card = _currentGrid.gameObject.get<PlayerEquipmentCard>();
                            card.SetEquipment(item).SetCreate(crafting);
                            card.ShowControl();
                        }

                        foreach (HeroItemsStatic item in normalFutureItems)
                        {
                            PlayerEquipmentCard card = _currentGrid.gameObject.get<PlayerEquipmentCard>();
                            card.SetEquipment(item).SetNotAvailable();
                            card.ShowControl();
                        }

                        // Reposition runs after all cards are added so the layout includes every
                        // new card; ResetPosition then sets the scroll view to match the new
                        // content.
                        _currentGrid.Reposition();
                        goScrollView1.GetComponent<UIScrollView>().ResetPosition();
                        break;
                    }
                case 2:
                    {
                        foreach (HeroItemsStatic item in uncommonCraftingItems)
                        {
                            PlayerEquipmentCard card = _currentGrid.gameObject.get<PlayerEquipmentCard>();
                            card.SetEquipment(item).SetCrafting();
                            card.ShowControl();
                        }

                        foreach (HeroItemsStatic item in uncommonCreateItems)
                        {
                            PlayerEquipmentCard card = _currentGrid.gameObject.get<PlayerEquipmentCard>();
                            card.SetEquipment(item).SetCreate(crafting);
                            card.ShowControl();
                        }

                        foreach (HeroItemsStatic item in uncommonFutureItems)
                        {
                            PlayerEquipmentCard card = _currentGrid.gameObject.get<PlayerEquipmentCard>();
                            card.SetEquipment(item).SetNotAvailable();
                            card.ShowControl();
                        }

                        _currentGrid.Reposition();
                        goScrollView2.GetComponent<UIScrollView>().ResetPosition();
                        break;
                    }
                case 3:
                    {
                        foreach (HeroItemsStatic item in rareCraftingItems)
                        {
                            PlayerEquipmentCard card = _currentGrid.gameObject.get<PlayerEquipmentCard>();
                            card.SetEquipment(item).SetCrafting();
                            card.ShowControl();
                        }

                        foreach (HeroItemsStatic item in rareCreateItems)
                        {
                            PlayerEquipmentCard card = _currentGrid.gameObject.get<PlayerEquipmentCard>();
                            card.SetEquipment(item).SetCreate(crafting);
                            card.ShowControl();
                        }

                        foreach (HeroItemsStatic item in rareFutureItems)
                        {
                            PlayerEquipmentCard card = _currentGrid.gameObject.get<PlayerEquipmentCard>();
                            card.SetEquipment(item).SetNotAvailable();
                            card.ShowControl();
                        }

                        _currentGrid.Reposition();
                        goScrollView3.GetComponent<UIScrollView>().ResetPosition();
                        break;
                    }
                case 4:
                    {
                        foreach (HeroItemsStatic item in legendaryCraftingItems)
                        {
                            PlayerEquipmentCard card = _currentGrid.gameObject.get<PlayerEquipmentCard>();
                            card.SetEquipment(item).SetCrafting();
                            card.ShowControl();
                        }

                        foreach (HeroItemsStatic item in legendaryCreateItems)
                        {
                            PlayerEquipmentCard card = _currentGrid.gameObject.get<PlayerEquipmentCard>();
                            card.SetEquipment(item).SetCreate(crafting);
                            card.ShowControl();
                        }

                        foreach (HeroItemsStatic item in legendaryFutureItems)
                        {
                            PlayerEquipmentCard card = _currentGrid.gameObject.get<PlayerEquipmentCard>();
                            card.SetEquipment(item).SetNotAvailable();
                            card.ShowControl();
                        }

                        _currentGrid.Reposition();
                        goScrollView4.GetComponent<UIScrollView>().ResetPosition();
                        break;
                    }
                case 5:
                    {
                        foreach (HeroItemsStatic item in heroicCraftingItems)
                        {
                            PlayerEquipmentCard card = _currentGrid.gameObject.get<PlayerEquipmentCard>();
                            card.SetEquipment(item).SetCrafting();
                            card.ShowControl();
                        }

                        foreach (HeroItemsStatic item in heroicCreateItems)
                        {
                            PlayerEquipmentCard card = _currentGrid.gameObject.get<PlayerEquipmentCard>();
                            card.SetEquipment(item).SetCreate(crafting);
                            card.ShowControl();
                        }

                        foreach (HeroItemsStatic item in heroicFutureItems)
                        {
                            PlayerEquipmentCard card = _currentGrid.gameObject.get<PlayerEquipmentCard>();
                            card.SetEquipment(item).SetNotAvailable();
                            card.ShowControl();
                        }

                        _currentGrid.Reposition();
                        goScrollView5.GetComponent<UIScrollView>().ResetPosition();
                        break;
                    }
            }
        }

        /// <summary>
        /// Used when the shown tab changes. Every child of the grid is hidden and removed before
        /// FillGrid, so cards from the earlier tab or fill do not remain.
        /// </summary>
        protected override void SelectCardInGrid(int tabId, UIGrid grid)
        {
            _currentTab = tabId;
            _currentGrid = grid;
            foreach (Transform child in _currentGrid.GetComponent<UIGrid>().GetChildList())
            {
                child.GetComponent<Control>().HideControl();
                child.GetComponent<Control>().RemoveControl();
            }
            FillGrid();
        }

        /// <summary>
        /// Left empty: this window shows a whole tab at once and has no pages.
        /// </summary>
        protected override void FillGridPage(int tabId, UIGrid grid, int tabGroup, int page)
        {

        }


        /// <summary>
        /// Sets the user and city to the local player and registers data sources under the
        /// UpdateControl name. It then runs the base show before preparing the five scroll views.
        /// </summary>
        public override void ShowControl()
        {
            _userId = GameState.selfUserId;
            _cityId = GameState.selfCityId;

            // Six sources are registered: craft queue, city, city productivity, hero user, hero
            // materials and static hero items. Each feeds canCreateItem or the grouping in
            // SetSlot.
            DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.HeroUserCraftQueue, 0, "UpdateControl");
            DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.City, 0, "UpdateControl");
            DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.CityProductivity, 0, "UpdateControl");
            DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.HeroUser, 0, "UpdateControl");
            DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.HeroUserMaterials, 0, "UpdateControl");
            DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.HeroItemsStatic, 0, "UpdateControl");

            base.ShowControl();

            // Each scroll view panel takes this control's own panel depth, then is added to
            // ControlManager.
            goScrollView1.GetComponent<UIPanel>().depth = this.GetComponent<UIPanel>().depth;
            goScrollView2.GetComponent<UIPanel>().depth = this.GetComponent<UIPanel>().depth;
            goScrollView3.GetComponent<UIPanel>().depth = this.GetComponent<UIPanel>().depth;
            goScrollView4.GetComponent<UIPanel>().depth = this.GetComponent<UIPanel>().depth;
            goScrollView5.GetComponent<UIPanel>().depth = this.GetComponent<UIPanel>().depth;

            ControlManager.AddPanel(goScrollView1.GetComponent<UIPanel>(), false);
            ControlManager.AddPanel(goScrollView2.GetComponent<UIPanel>(), false);
            ControlManager.AddPanel(goScrollView3.GetComponent<UIPanel>(), false);
            ControlManager.AddPanel(goScrollView4.GetComponent<UIPanel>(), false);
            ControlManager.AddPanel(goScrollView5.GetComponent<UIPanel>(), false);

            // Every scroll view is reset here, not only the current tab's, so any tab opens at the
            // start of its content.
            goScrollView1.GetComponent<UIScrollView>().ResetPosition();
            goScrollView2.GetComponent<UIScrollView>().ResetPosition();
            goScrollView3.GetComponent<UIScrollView>().ResetPosition();
            goScrollView4.GetComponent<UIScrollView>().ResetPosition();
            goScrollView5.GetComponent<UIScrollView>().ResetPosition();

            goScrollView1.GetComponent<UIScrollView>().ResizeScrollViewOnMobiles(MOBILE_TOP_PANEL_HEIGHT);
            goScrollView2.GetComponent<UIScrollView>().ResizeScrollViewOnMobiles(MOBILE_TOP_PANEL_HEIGHT);
            goScrollView3.GetComponent<UIScrollView>().ResizeScrollViewOnMobiles(MOBILE_TOP_PANEL_HEIGHT);
            goScrollView4.GetComponent<UIScrollView>().ResizeScrollViewOnMobiles(MOBILE_TOP_PANEL_HEIGHT);
            goScrollView5.GetComponent<UIScrollView>().ResizeScrollViewOnMobiles(MOBILE_TOP_PANEL_HEIGHT);
        }

        /// <summary>
        /// Rebuilds the lists from current game state, removes all cards from the current grid and
        /// refills only the current tab before the base update runs. It throws if no grid has been
        /// set yet, since _currentGrid is read unchecked.
        /// </summary>
        public override void UpdateControl()
        {
            SetSlot(_currentSlot);
            foreach (Transform child in _currentGrid.GetComponent<UIGrid>().GetChildList())
            {
                child.GetComponent<Control>().HideControl();
                child.GetComponent<Control>().RemoveControl();
            }

            FillGrid();
            base.UpdateControl();
        }

        /// <summary>
        /// Adds nothing to the base hide.
        /// </summary>
        public override void HideControl()
        {
            base.HideControl();
        }


        /// <summary>
        /// Returns true only if every recipe row for the item is covered by the user's materials
        /// and the city has enough silver and essence. The item level must also not exceed the
        /// hero's level. With no recipe rows, only the cost and level checks apply.
        /// </summary>
        private bool canCreateItem(HeroItemsStatic heroItem)
        {
            // Recipe rows are found by a scan of every static craft entry whose ItemId matches
            // this item.
            List<HeroItemCraftStatic> materialsList = GameStateStatic.heroItemCraftStaticsDict.Values.Where(x => x.ItemId == heroItem.Id).ToList();

            foreach (HeroItemCraftStatic material in materialsList)
            {
                // A material the user does not have at all fails at once. One the user has fails
                // when the held count is below the recipe count: for example, needing 5 while
                // holding 3 returns false.
                if (GameState.heroUserMaterialsList.Any(x => x.MaterialId == material.MaterialId))
                {
                    if ((GameState.heroUserMaterialsList.Any(x => x.MaterialId == material.MaterialId))
                        &&
                        (GameState.heroUserMaterialsList.First(x => x.MaterialId == material.MaterialId).Count < material.Count))
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }

            // Silver is checked only when the item has a silver cost. The comparison uses the
            // bonus-reduced cost, not the listed one.
            if ((heroItem.CostSilver != 0)
                &&
                (GameState.selfCity.getStoreMoney() < getHeroItemCraftSilverCostWithBonus(heroItem)))
            {
                return false;
            }
            // Essence is compared to the city's held essence with no bonus applied.
            if (heroItem.CostEssence != 0)
            {
                if (GameState.selfCity.Essence < heroItem.CostEssence)
                {
                    return false;
                }
            }
            // An item above the hero's current level is never craftable, even with all materials
            // and money.
            if (heroItem.Level > GameState.selfHero.Level)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// True if any entry in the craft queue has this item id; SetSlot uses it to pick the
        /// crafting group.
        /// </summary>
        private bool isItemCraft(int itemId)
        {
            return GameState.heroUserCraftQueuesList.Any(x => x.ItemId == itemId);
        }

        /// <summary>
        /// Applies the grade's silver-cost bonus. The coefficient starts at 1 and the bonus for the
        /// item's FType is subtracted from it. With CostSilver 1000 and a bonus of 0.2, the
        /// coefficient is 0.8 and the cost is 800. The int cast truncates, so 999 gives 799. Any
        /// FType outside 1–5 keeps the full cost.
        /// </summary>
        private int getHeroItemCraftSilverCostWithBonus(HeroItemsStatic item)
        {
            float coef = 1;
            switch (item.FType)
            {
                case 1:
                    {
                        coef -= Bonus.getBonusAmountByType(238, true);
                        break;
                    }
                case 2:
                    {
                        coef -= Bonus.getBonusAmountByType(239, true);
                        break;
                    }
                case 3:
                    {
                        coef -= Bonus.getBonusAmountByType(240, true);
                        break;
                    }
                case 4:
                    {
                        coef -= Bonus.getBonusAmountByType(241, true);
                        break;
                    }
                case 5:
                    {
                        coef -= Bonus.getBonusAmountByType(242, true);
                        break;
                    }
            }
            return (int)(item.CostSilver * coef);
        }

        /// <summary>
        /// Returns the slot title set by SetSlot; the label argument is not read.
        /// </summary>
        private string getTitleText(ManagedLabel mLabel)
        {
            return _title;
        }
    }
}
