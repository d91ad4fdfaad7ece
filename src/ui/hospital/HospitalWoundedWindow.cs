/*
 * Shows the hospital's wounded troops as a scrollable list and turns the player's selection into a
 * heal request. UpdateControl reads the threshold FREE for the current building level and rebuilds
 * the rows through FillTroops. Each WoundedTroopCard reports slider changes back through
 * UpdateCurrentTroopCount, which recomputes the selected count and the cost fields. The label
 * getters format those costs against the city's stores, and the two button handlers read the same
 * fields: one pays resources for the selected counts, the other pays gold for every wounded unit.
 * SetParentControl must be called before SetWindow or ShowControl, since both read parentControl.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using dalbelix.data;
using dalbelix.data.model;
using dalbelix.communication.action;
using dalbelix.ui.popups;
using dalbelix.ui.building_info;
using dalbelix.ui.bank;
using dalbelix.ui.treasury;
using dalbelix.components;
using System;

namespace dalbelix.ui.hospital
{
    public class HospitalWoundedWindow : Control
    {
        [SerializeField] private GameObject goScrollView;
        [SerializeField] private GameObject goTable;
        [SerializeField] private GameObject goScrollBar;
        [SerializeField] private GameObject goFooter;
        [SerializeField] private GameObject goHealingDividerPanel;
        [SerializeField] private GameObject goNoTroopsPanel;

        /// <summary>
        /// Unit total at or below which healing costs stay zero. UpdateControl replaces the initial
        /// value with Specific2 of the type-32 building entry whose level matches the city's
        /// type-19 building.
        /// </summary>
        private int FREE = 10000;
        private const int TABS_HEIGHT = 100;
        private const int BOTTOM_PANEL_HEIGHT = 440;
        /// <summary>
        /// Resource costs are 0.8 of each troop's cost per selected unit, rounded to the nearest
        /// integer. For example, a cost of 25 with 3 selected units gives 75 × 0.8 = 60.
        /// </summary>
        private const float RES_DELTA = 0.8f;
        /// <summary>
        /// Gold is 0.015 per GoldCoef per wounded unit, rounded up. For example, GoldCoef 1 with
        /// 150 wounded gives 2.25, charged as 3.
        /// </summary>
        private const float GOLD_DELTA = 0.015f;

        readonly Color32 COLOR_RED = new Color32(255, 0, 10, 255);
        /// <summary>
        /// Category title rows are kept apart from woundedCards, so only the troop rows are read
        /// when summing selections and building requests.
        /// </summary>
        List<Control> cards = new List<Control>();
        List<WoundedTroopCard> woundedCards = new List<WoundedTroopCard>();
        /// <summary>
        /// Total of every wounded unit that has a row, rebuilt in FillTroops. _currentUnitCount is
        /// the sum of the sliders' selections.
        /// </summary>
        int _allUnitCount;
        int _currentUnitCount;

        /// <summary>
        /// UpdateCurrentTroopCount recomputes these costs. The label getters also zero them when
        /// the total is below FREE, and CheckBuildState and buyButtonClick read whatever value is
        /// left.
        /// </summary>
        int fuelNeed;
        int plasticNeed;
        int energyNeed;
        int metalNeed;
        int moneyNeed;
        int goldNeed;

        City city;
        Control parentControl;

        public override ControlType getType()
        {
            return ControlType.Window;
        }

        public void SetWindow()
        {
            _userId = GameState.selfUserId;
            _cityId = GameState.selfCityId;

            // Places the scroll panel one depth above the parent's panel so the list draws over
            // it. This reads parentControl, so SetParentControl must come first.
            goScrollView.GetComponent<UIPanel>().depth = parentControl.GetComponent<UIPanel>().depth + 1;
            ControlManager.AddPanel(goScrollView.GetComponent<UIPanel>(), false);
            goScrollView.GetComponent<UIScrollView>().ResizeScrollViewOnMobiles(540);

            UpdateControl();
        }

        public override void ShowControl()
        {
            parentControl.GetComponent<BuildingInfoControl>().SetBlueBG();
            base.ShowControl();
        }

        public override void UpdateControl()
        {
            city = getCity();

            // Single throws unless exactly one type-32 building entry has the same level as the
            // city's type-19 building, so a missing or duplicated level entry stops the whole
            // update.
            int mainlevel = city.getBuildingInCityByType(19).Level;
            FREE = (int)GameStateStatic.buildingsDict.Values.Single(x => x.Level == mainlevel && x.FType == 32).Specific2;

            ClearCards();
            ClearWoundedCards();
            // With no hospital troops, the table and footer are hidden and the empty panel is
            // shown instead.
            if (GameState.hospitalTroopsList.Count > 0)
            {
                goTable.SetActive(true);
                goFooter.SetActive(true);
                goNoTroopsPanel.SetActive(false);
                FillTroops();
            }
            else
            {
                goFooter.SetActive(false);
                goNoTroopsPanel.SetActive(true);
                goTable.SetActive(false);
                goScrollView.GetComponent<UIScrollView>().ResetPosition();
            }
                
            base.UpdateControl();
        }

        public override void HideControl()
        {
            // Rows are removed on hide as well as before each refill, so no row from an earlier
            // view remains when the window returns.
            ClearCards();
            ClearWoundedCards();
            base.HideControl();
        }

        private void ClearCards()
        {
            foreach (Control card in cards)
            {
                card.HideControl();
                card.RemoveControl();
            }
            cards.Clear();
        }

        private void ClearWoundedCards()
        {
            foreach (WoundedTroopCard card in woundedCards)
            {
                card.HideControl();
                card.RemoveControl();
            }
            woundedCards.Clear();
        }

        public HospitalWoundedWindow SetParentControl(Control control)
        {
            parentControl = control;
            return this;
        }

        /// <summary>
        /// Called at the end of FillTroops and by each WoundedTroopCard when its slider moves.
        /// Everything is recomputed from zero, so no card's earlier contribution lingers.
        /// </summary>
        public void UpdateCurrentTroopCount()
        {
            _currentUnitCount = 0;

            fuelNeed = 0;
            plasticNeed = 0;
            energyNeed = 0;
            metalNeed = 0;
            moneyNeed = 0;
            goldNeed = 0;


            foreach (WoundedTroopCard card in woundedCards)
            {
                _currentUnitCount += card.GetCurrentTroopCount();

                Troop t = GameStateStatic.troopsDict[card.GetCurrentTroop().TroopId];

                // Costs are added only when the hospital holds more than FREE units in total,
                // judged by _allUnitCount rather than by the selection. For example, with FREE 100
                // and 120 wounded, even a selection of 5 units is charged.
                if (_allUnitCount > FREE)
                {
                    fuelNeed += (int)Math.Round((double)(t.CostStone * card.GetCurrentTroopCount() * RES_DELTA));
                    plasticNeed += (int)Math.Round((double)(t.CostWood * card.GetCurrentTroopCount() * RES_DELTA));
                    energyNeed += (int)Math.Round((double)(t.CostFood * card.GetCurrentTroopCount() * RES_DELTA));
                    metalNeed += (int)Math.Round((double)(t.CostIron * card.GetCurrentTroopCount() * RES_DELTA));
                    moneyNeed += (int)Math.Round((double)(t.CostSilver * card.GetCurrentTroopCount() * RES_DELTA));

                    // Gold uses the card's full wounded count, not the slider value, so goldNeed
                    // is the price of healing every listed unit. This is what buyButtonClick
                    // sends.
                    goldNeed += (int)Math.Ceiling((double)(t.GoldCoef * card.GetCurrentTroop().TroopCount * GOLD_DELTA));
                }
            }
        }


        /// <summary>
        /// Groups troops by the FType of their definition and orders each group. It then adds a
        /// title row plus one WoundedTroopCard per troop, rebuilding _allUnitCount as rows are
        /// added.
        /// </summary>
        private void FillTroops()
        {
            _allUnitCount = 0;

            Dictionary<int, List<HospitalTroop>> troopsByTypeDict = new Dictionary<int, List<HospitalTroop>>();
            foreach (HospitalTroop item in GameState.hospitalTroopsList)
            {
                // Entries with no units get no row and add nothing to the total.
                if (item.TroopCount < 1) continue;

                int type = GameStateStatic.troopsDict[item.TroopId].FType;

                if (!troopsByTypeDict.ContainsKey(type))
                {
                    troopsByTypeDict.Add(type, new List<HospitalTroop>());
                }

                troopsByTypeDict[type].Add(item);
            }

            foreach (var item in troopsByTypeDict.Keys)
            {
                // Troops listed in TroopHelper.getSortingOrder come first, in that list's order.
                // Any other id gets 1000, and because OrderBy keeps equal keys in input order,
                // those troops follow in their original order.
                List<HospitalTroop> sorted = troopsByTypeDict[item].OrderBy(r =>
                {
                    if (TroopHelper.getSortingOrder().Contains(r.TroopId))
                        return TroopHelper.getSortingOrder().IndexOf(r.TroopId);
                    return 1000;
                }).ToList();
                // The list is refilled in place, so the dictionary keeps holding the same list
                // object.
                troopsByTypeDict[item].RemoveRange(0, troopsByTypeDict[item].Count);
                troopsByTypeDict[item].AddRange(sorted);
            }

            foreach (KeyValuePair<int, List<HospitalTroop>> category in troopsByTypeDict)
            {
                // Categories 4 and 5 are skipped here and shown after all the others under one
                // shared title.
                if (category.Key == 4 || category.Key == 5) continue;

                TroopCategoryTitleCard titleCard = goTable.@get<TroopCategoryTitleCard>().SetTroopCategoryTitleCard(category.Key);
                titleCard.ShowControl();
                cards.Add(titleCard);

                foreach (HospitalTroop item in category.Value)
                {
                    _allUnitCount += item.TroopCount;

                    WoundedTroopCard card = goTable.@get<WoundedTroopCard>().SetParentControl(this).SetHospitalTroop(item);
                    card.ShowControl();
                    woundedCards.Add(card);
                }
            }

            // One title card with category 4 heads both groups, with type 4 troops listed before
            // type 5.
            if (troopsByTypeDict.ContainsKey(4) || troopsByTypeDict.ContainsKey(5))
            {
                TroopCategoryTitleCard titleCard = goTable.@get<TroopCategoryTitleCard>().SetTroopCategoryTitleCard(4);
                titleCard.ShowControl();
                cards.Add(titleCard);

                if (troopsByTypeDict.ContainsKey(4))
                {
                    foreach (HospitalTroop item in troopsByTypeDict[4])
                    {
                        _allUnitCount += item.TroopCount;

                        WoundedTroopCard card = goTable.@get<WoundedTroopCard>().SetParentControl(this).SetHospitalTroop(item);
                        card.ShowControl();
                        woundedCards.Add(card);
                    }
                }
                

                if (troopsByTypeDict.ContainsKey(5))
                {
                    foreach (HospitalTroop item in troopsByTypeDict[5])
                    {
                        _allUnitCount += item.TroopCount;

                        WoundedTroopCard card = goTable.@get<WoundedTroopCard>().SetParentControl(this).SetHospitalTroop(item);
                        card.ShowControl();
                        woundedCards.Add(card);
                    }
                }
            }

            // The table is repositioned only after all rows exist. The scroll then resets to its
            // start, and the cost fields are computed for the new rows.
            goTable.GetComponent<UITable>().Reposition();
            goScrollView.GetComponent<UIScrollView>().ResetPosition();
            UpdateCurrentTroopCount();
        }

        /// <summary>
        /// Returns false at the first resource whose positive need exceeds the city's store,
        /// checking fuel, energy, metal, money, then plastic. Gold is not checked here.
        /// </summary>
        private bool CheckBuildState()
        {
            int res; 
            res = fuelNeed;
            if (res > 0 && res > getCity().getStoreFuel()) return false;

            res = energyNeed;
            if (res > 0 && res > getCity().getStoreEnergy()) return false;

            res = metalNeed;
            if (res > 0 && res > getCity().getStoreMetal()) return false;

            res = moneyNeed;
            if (res > 0 && res > getCity().getStoreMoney()) return false;

            res = plasticNeed;
            if (res > 0 && res > getCity().getStorePlastic()) return false;

            return true;
        }

        /// <summary>
        /// Builds "needed/stored" and wraps the stored amount in an ED1C24 color tag when the need
        /// is positive and larger. For example, a need of 60 with 40 stored shows the 40 in that
        /// color. Also zeroes fuelNeed when the total is below FREE.
        /// </summary>
        private string getFuelCountText(ManagedLabel mLabel)
        {
            if (_allUnitCount < FREE)
            {
                fuelNeed = 0;
            }

            long neededRes = fuelNeed;
            long userRes = getCity().getStoreFuel();
            String resString;
            if ((neededRes > 0) && (neededRes > getCity().getStoreFuel()))
            {
                resString = String.Format("[ED1C24]{0}[-]", DALBELIXHelper.AsQuantityString(userRes));
            }
            else
            {
                resString = DALBELIXHelper.AsQuantityString(userRes);
            }

            return String.Format("{0}/{1}", DALBELIXHelper.AsQuantityString(neededRes), resString);
        }

        /// <summary>
        /// Same layout and zeroing as getFuelCountText, for energyNeed against the energy store.
        /// </summary>
        private string getEnergyCountText(ManagedLabel mLabel)
        {
            if (_allUnitCount < FREE)
            {
                energyNeed = 0;
            }

            long neededRes = energyNeed;
            long userRes = getCity().getStoreEnergy();
            String resString;
            if ((neededRes > 0) && (neededRes > getCity().getStoreEnergy()))
            {
                resString = String.Format("[ED1C24]{0}[-]", DALBELIXHelper.AsQuantityString(userRes));
            }
            else
            {
                resString = DALBELIXHelper.AsQuantityString(userRes);
            }

            return String.Format("{0}/{1}", DALBELIXHelper.AsQuantityString(neededRes), resString);
        }

        /// <summary>
        /// Same layout and zeroing as getFuelCountText, for metalNeed against the metal store.
        /// </summary>
        private string getMetalCountText(ManagedLabel mLabel)
        {
            if (_allUnitCount < FREE)
            {
                metalNeed = 0;
            }

            long neededRes = metalNeed;
            long userRes = getCity().getStoreMetal();
            string resString;
            if ((neededRes > 0) && (neededRes > getCity().getStoreMetal()))
            {
                resString = String.Format("[ED1C24]{0}[-]", DALBELIXHelper.AsQuantityString(userRes));
            }
            else
            {
                resString = DALBELIXHelper.AsQuantityString(userRes);
            }

            return String.Format("{0}/{1}", DALBELIXHelper.AsQuantityString(neededRes), resString);
        }

        /// <summary>
        /// Same layout and zeroing as getFuelCountText, for moneyNeed against the money store.
        /// </summary>
        private string getMoneyCountText(ManagedLabel mLabel)
        {
            if (_allUnitCount < FREE)
            {
                moneyNeed = 0;
            }

            long neededRes = moneyNeed;
            long userRes = getCity().getStoreMoney();
            string resString;
            if ((neededRes > 0) && (neededRes > getCity().getStoreMoney()))
            {
                resString = String.Format("[ED1C24]{0}[-]", DALBELIXHelper.AsQuantityString(userRes));
            }
            else
            {
                resString = DALBELIXHelper.AsQuantityString(userRes);
            }

            return String.Format("{0}/{1}", DALBELIXHelper.AsQuantityString(neededRes), resString);
        }

        /// <summary>
        /// Same layout and zeroing as getFuelCountText, for plasticNeed against the plastic store.
        /// </summary>
        private string getPlasticCountText(ManagedLabel mLabel)
        {
            if (_allUnitCount < FREE)
            {
                plasticNeed = 0;
            }

            long neededRes = plasticNeed;
            long userRes = getCity().getStorePlastic();
            string resString;
            if ((neededRes > 0) && (neededRes > getCity().getStorePlastic()))
            {
                resString = String.Format("[ED1C24]{0}[-]", DALBELIXHelper.AsQuantityString(userRes));
            }
            else
            {
                resString = DALBELIXHelper.AsQuantityString(userRes);
            }

            return String.Format("{0}/{1}", DALBELIXHelper.AsQuantityString(neededRes), resString);
        }

        /// <summary>
        /// Colors the label red when the gold price exceeds the user's Money. Otherwise, including
        /// when nothing is owed, the label is white.
        /// </summary>
        private string getCrystalsCountLabelText(ManagedLabel mLabel)
        {

            if (_allUnitCount < FREE)
            {
                goldNeed = 0;
            }

            if (goldNeed > 0)
            {
                if (goldNeed > getUser().Money)
                {
                    mLabel.lbl.color = COLOR_RED;
                }
                else
                {
                    mLabel.lbl.color = Color.white;
                }
            } else
            {
                mLabel.lbl.color = Color.white;
            }

            return goldNeed.getFormattedNumber();
        }

        private string getHealLabelText(ManagedLabel mLabel)
        {
            return _currentUnitCount.getFormattedNumber();
        }

        private string getHealAllLabelText(ManagedLabel mLabel)
        {
            return _allUnitCount.getFormattedNumber();
        }

        /// <summary>
        /// Resources are checked before the selection, so a shortfall shows the popup even when
        /// nothing is selected. With enough resources and nothing selected, it returns true and
        /// sends nothing.
        /// </summary>
        private bool healButtonClick(GameObject go)
        {
            bool isEnoghResources = CheckBuildState();

            if (isEnoghResources)
            {
                if (_currentUnitCount > 0)
                {
                    Dictionary<int, int> unitsToSend = new Dictionary<int, int>();
                    foreach (WoundedTroopCard card in woundedCards)
                    {
                        if (card.GetCurrentTroopCount() > 0)
                        {
                            // If two cards share a TroopId, the later card's selection replaces
                            // the earlier one instead of adding to it.
                            if (unitsToSend.ContainsKey(card.GetCurrentTroop().TroopId))
                            {
                                unitsToSend[card.GetCurrentTroop().TroopId] = card.GetCurrentTroopCount();
                            }
                            else
                            {
                                unitsToSend.Add(card.GetCurrentTroop().TroopId, card.GetCurrentTroopCount());
                            }
                        }
                    }
                    // The flag is false here and true in buyButtonClick, which separates this
                    // request from the gold purchase. The target is the city's type-32 building,
                    // and the create result becomes this handler's return value.
                    return Action_WRAPPER_TROOP_START_HEAL.create(CityId, getCity().getCityBuildingByType(32).Id, false, unitsToSend);
                }
            }
            else
            {
                // On a shortfall, shows a small assistant popup that links to the treasury, opened
                // at category 3.
                Controls.@get<AssistantSmallControl>(null).Set(2, Localization.Get("NOT_ENOUGH_RES_GO_TO_PREMIUM"), Localization.Get("TREASURY"), Controls.@get<TreasureLightControl>(null).SetCategory(3)).ShowControl();
            }
            return true;
        }

        /// <summary>
        /// Heals every listed unit for gold. It compares goldNeed with the user's Money, then sends
        /// each card's full wounded count regardless of the sliders.
        /// </summary>
        private bool buyButtonClick(GameObject go)
        {
            if (goldNeed <= getUser().Money)
            {
                Dictionary<int, int> unitsToSend = new Dictionary<int, int>();
                foreach (WoundedTroopCard card in woundedCards)
                {
                    if (unitsToSend.ContainsKey(card.GetCurrentTroop().TroopId))
                    {
                        unitsToSend[card.GetCurrentTroop().TroopId] = card.GetCurrentTroop().TroopCount;
                    }
                    else
                    {
                        unitsToSend.Add(card.GetCurrentTroop().TroopId, card.GetCurrentTroop().TroopCount);
                    }
                }

                // With no cards, no request is sent and the handler still returns true.
                if (unitsToSend.Count > 0)
                {
                    return Action_WRAPPER_TROOP_START_HEAL.create(CityId, getCity().getCityBuildingByType(32).Id, true, unitsToSend);
                }
            }
            else
            {
                // Shows a popup that links to the bank, with this window set as the bank's parent.
                Controls.@get<AssistantSmallControl>(null).Set(2, Localization.Get("NOT_ENOUGH_CRYSTALS"), Localization.Get("BANK_TITLE"), Controls.@get<BankControl>(null).SetParentControl(this)).ShowControl();
            }

            return true;
        }
    }
}
