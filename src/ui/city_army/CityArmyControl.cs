/*
 * Shows the player's city army in three tabs: garrison troops that are not traps, traps, and
 * allied armies stationed in the city for defence. ShowControl subscribes to city, city troop and
 * army data so that every update calls UpdateControl, which refills whichever tab was last
 * selected through onSelectTab. Filling the garrison or trap tab rebuilds its cards, recomputes
 * the totals that the label getters round up for display, and stores the filtered list that the
 * disband-all buttons later pass to a confirmation dialog. HideControl removes every card and
 * resets the tabs.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

using com.synelix.json;

using dalbelix.components;
using dalbelix.components.sound;

using dalbelix.communication;
using dalbelix.communication.model;

using dalbelix.data.model;
using dalbelix.data;
using dalbelix.ui.popups;

using dalbelix.ui.army_moving;

namespace dalbelix.ui.city_army {
    public class CityArmyControl : Control {
        [SerializeField]
        UISprite spriteControlCloseButton;

        [SerializeField]
        GameObject goNoTroopsInGarrisonPanel;
        [SerializeField]
        GameObject goColliderScrollView1;
        [SerializeField]
        GameObject goGarrisonGrid;
        [SerializeField]
        GameObject goBottomPanel;
        [SerializeField]
        GameObject goDisbandAllButton;

        [SerializeField]
        GameObject goNoTrapsInCityPanel;

        [SerializeField]
        GameObject goBottomPanel2;
        [SerializeField]
        GameObject goScrollView2;
        [SerializeField]
        GameObject goTrapsGrid;
        [SerializeField]
        GameObject goDisbandAllTrapsButton;

        [SerializeField]
        GameObject goNoReinforceInCityPanel;
        [SerializeField]
        GameObject goScrollView3;
        [SerializeField]
        GameObject goReinforceGrid;

        [SerializeField]
        GameObject goBottomPanel3;
        [SerializeField]
        GameObject goUpkeep;

        
        /// <summary>
        /// Tab toggles; SetTab picks the one that starts active, and ResetControl keeps that
        /// choice.
        /// </summary>
        [SerializeField]
        List<UIToggle> tabs = new List<UIToggle>();

        /// <summary>
        /// Last filtered lists, kept so the disband-all handlers send exactly what the tab showed
        /// when it was last filled.
        /// </summary>
        List<CityTroop> troopsInGarrison = new List<CityTroop>();
        List<CityTroop> trapsInCity = new List<CityTroop>();

        /// <summary>
        /// Cards created for each tab, kept so the Clear methods can hide and remove them before a
        /// refill or on hide.
        /// </summary>
        List<Control> garrisonCards = new List<Control>();
        List<Control> trapCards = new List<Control>();
        List<Control> reinforceCards = new List<Control>();

        private const int SCROLL_TOP_OFFSET1 = 464;
        private const int SCROLL_TOP_OFFSET2 = 114;

        /// <summary>
        /// Totals read by the label getters. The garrison and trap fills share the defence fields,
        /// so the tab filled last decides the defence labels, while attack and upkeep change only
        /// on a garrison fill.
        /// </summary>
        private float _garrisonAttack;
        private float _garrisonDefence;

        private float _garrisonDefenceInfantry;
        private float _garrisonDefenceLightTechnics;
        private float _garrisonDefenceHeavyTechnics;
        private float _garrisonDefenceAviation;

        private float _garrisonUpkeep;

        /// <summary>
        /// Toggle last switched on; UpdateControl refills the tab it names.
        /// </summary>
        private UIToggle _toggle;
        
        private Control parentControl;

        public override ControlType getType() {
            return ControlType.Interface;
        }

        public CityArmyControl SetParentControl(Control control) {
            parentControl = control;
            return this;
        }

        public CityArmyControl SetTab(int tab) {
            // Only the toggle at the given position starts active; all others are set not to.
            for (int i = 0; i < tabs.Count; i++) {
                tabs[i].GetComponent<UIToggle>().startsActive = i == tab;
            }
            return this;
        }

        public override void ShowControl() {
            // The city id is set before the City subscription below, which passes CityId.
            _cityId = GameState.selfCityId;
            DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.City, CityId, "UpdateControl");
            DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.CityTroop, 0, "UpdateControl");
            DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.Army, 0, "UpdateControl");
            base.ShowControl();

            // Each scroll view panel takes this control's panel depth before it is registered with
            // ControlManager.
            goColliderScrollView1.GetComponent<UIPanel>().depth = GetComponent<UIPanel>().depth;
            goScrollView2.GetComponent<UIPanel>().depth = GetComponent<UIPanel>().depth;
            goScrollView3.GetComponent<UIPanel>().depth = GetComponent<UIPanel>().depth;

            ControlManager.AddPanel(goColliderScrollView1.GetComponent<UIPanel>(), false);
            ControlManager.AddPanel(goScrollView2.GetComponent<UIPanel>(), false);
            ControlManager.AddPanel(goScrollView3.GetComponent<UIPanel>(), false);

            // The garrison and trap views share SCROLL_TOP_OFFSET1; the reinforcement view uses
            // SCROLL_TOP_OFFSET2.
            goColliderScrollView1.GetComponent<UIScrollView>().ResizeScrollViewOnMobiles(SCROLL_TOP_OFFSET1);
            goScrollView2.GetComponent<UIScrollView>().ResizeScrollViewOnMobiles(SCROLL_TOP_OFFSET1);
            goScrollView3.GetComponent<UIScrollView>().ResizeScrollViewOnMobiles(SCROLL_TOP_OFFSET2);
        }

        public override void UpdateControl() {
            // Runs on each subscribed data change and rebuilds the selected tab from the current
            // game state.
            onSelectTab(_toggle);
            base.UpdateControl();
        }

        public override void HideControl() {
            ClearGarissonCards();
            ClearTrapCards();
            ClearReinforceCards();
            // Cards of all three tabs are cleared before the tabs are reset, so no card survives a
            // hide.
            ResetControl();
            base.HideControl();
        }

        void ClearGarissonCards() {
            foreach(Control card in garrisonCards) {
                card.HideControl();
                card.RemoveControl();
            }
            garrisonCards.Clear();
        }

        void ClearTrapCards() {
            foreach (Control card in trapCards) {
                card.HideControl();
                card.RemoveControl();
            }
            trapCards.Clear();
        }

        void ClearReinforceCards() {
            foreach (Control card in reinforceCards) {
                card.HideControl();
                card.RemoveControl();
            }
            reinforceCards.Clear();
        }

        public override void ResetControl() {
            foreach (UIToggle tab in tabs) {
                if(null == tab)
                    continue;
                // startsActive is saved and written back around the toggle's reset, so a tab
                // chosen through SetTab still starts active the next time.
                bool startsActive = tab.startsActive;
                tab.ResetControl();
                tab.transform.GetComponent<UIToggledObjects>().ResetControl();
                tab.startsActive = startsActive;
            }
            base.ResetControl();
        }

        public void onSelectTab(UIToggle toggle) {
            // Deselection is ignored; only a toggle being switched on selects and fills a tab.
            if(toggle.value) {
                _toggle = toggle;
                int currentTab = -1;
                // The tab number is the part of the toggle's GameObject name after its first
                // underscore, e.g. Tab_2 gives 2 and fills the trap tab. The name must contain an
                // underscore; a non-numeric suffix makes TryParse leave 0, and any number other
                // than 1 to 3 fills nothing.
                int.TryParse(_toggle.gameObject.name.Split(new char[] { '_' }, 2)[1], out currentTab);
                UnityEngine.Debug.Log(string.Format("On Select tab #{0}", currentTab));
                switch (currentTab) {
                    case 1:
                        FillTroopsInCity();
                        break;
                    case 2:
                        FillTrapsInCity();
                        break;
                    case 3:
                        FillReinforceInCity();
                        break;
                }
            }
        }

        private void FillTroopsInCity() {
            ClearGarissonCards();
            troopsInGarrison.Clear();
            // Keeps this city's rows with a positive count whose static troop has IsTrap below 1;
            // every TroopId must exist in troopsDict, or the lookup throws.
            troopsInGarrison = GameState.cityTroopsList.Where(x => x.CityId == getCity().Id && x.TroopCount > 0 && GameStateStatic.troopsDict[x.TroopId].IsTrap < 1).ToList();

            // Troops follow their position in TroopHelper.getSortingOrder(); ids not in it get key
            // 1000 and so come after the listed ones, keeping their original relative order
            // because OrderBy is stable.
            troopsInGarrison = troopsInGarrison.OrderBy(r => {
                if(TroopHelper.getSortingOrder().Contains(r.TroopId)) {
                    return TroopHelper.getSortingOrder().IndexOf(r.TroopId);
                }
                return 1000;
            }).ToList();

            // Totals restart at zero so that each refill, including the one after a data update,
            // does not add onto the previous sums.
            _garrisonAttack = 0;
            _garrisonDefence = 0;

            _garrisonDefenceInfantry = 0;
            _garrisonDefenceLightTechnics = 0;
            _garrisonDefenceHeavyTechnics = 0;
            _garrisonDefenceAviation = 0;

            _garrisonUpkeep = 0;

            if (troopsInGarrison.Count > 0) {
                goNoTroopsInGarrisonPanel.SetActive(false);
                // The upkeep panel and the disband-all button are active only while the garrison
                // has troops.
                goUpkeep.SetActive(true);
                KHAWUIHelper.SetButtonState(true, goDisbandAllButton, 1f);
                foreach (CityTroop troop in troopsInGarrison) {
                    Troop _troop = GameStateStatic.troopsDict[troop.TroopId];
                    // Bonuses scale attack and defence up and upkeep down: Attack 10, 5 troops and
                    // an attack bonus of 0.2 add 10 × 5 × 1.2 = 60; Upkeep 2, 5 troops and an
                    // upkeep bonus of 0.1 add 2 × 5 × 0.9 = 9.
                    float _attackMultiply = 1 + _troop.getAttackBonus();
                    float _defenceMultiply = 1 + _troop.getDefenceBonus();
                    float _upkeepMultiply = 1 - _troop.getUpkeepBonus();
                    _garrisonAttack += _troop.Attack * troop.TroopCount * _attackMultiply;
                    _garrisonDefenceInfantry += _troop.DefenceInf * troop.TroopCount * _defenceMultiply;
                    _garrisonDefenceLightTechnics += _troop.DefenceCav * troop.TroopCount * _defenceMultiply;
                    _garrisonDefenceHeavyTechnics += _troop.DefenceRan * troop.TroopCount * _defenceMultiply;
                    _garrisonDefenceAviation += _troop.DefenceMag * troop.TroopCount * _defenceMultiply;
                    // Overall defence is recomputed as the sum of the four category totals after
                    // each troop, so it is complete once the loop ends.
                    _garrisonDefence = _garrisonDefenceInfantry + _garrisonDefenceLightTechnics + _garrisonDefenceHeavyTechnics + _garrisonDefenceAviation;
                    _garrisonUpkeep += _troop.Upkeep * troop.TroopCount * _upkeepMultiply;
                    CityTroopCard card = Controls.get<CityTroopCard>(goGarrisonGrid).SetTroop(troop);
                    card.ShowControl();
                    garrisonCards.Add(card);
                }
                goGarrisonGrid.GetComponent<UIGrid>().Reposition();
                goColliderScrollView1.GetComponent<UIScrollView>().ResetPosition();
            } else {
                goNoTroopsInGarrisonPanel.SetActive(true);
                goUpkeep.SetActive(false);
                KHAWUIHelper.SetButtonState(false, goDisbandAllButton, 1f);
            }
            // Called after both branches, so the change is flagged even when the garrison is
            // empty.
            SetControlChanged();
        }

        private void FillTrapsInCity() {
            ClearTrapCards();
            // Only the defence totals are reset here; attack and upkeep keep the values from the
            // last garrison fill.
            _garrisonDefence = 0;

            _garrisonDefenceInfantry = 0;
            _garrisonDefenceLightTechnics = 0;
            _garrisonDefenceHeavyTechnics = 0;
            _garrisonDefenceAviation = 0;

            trapsInCity.Clear();
            // Same filter as the garrison tab but keeping rows whose troop has IsTrap above 0,
            // followed by the same sort.
            trapsInCity = GameState.cityTroopsList.Where(x => x.CityId == getCity().Id && x.TroopCount > 0 && GameStateStatic.troopsDict[x.TroopId].IsTrap > 0).ToList();

            trapsInCity = trapsInCity.OrderBy(r => {
                if (TroopHelper.getSortingOrder().Contains(r.TroopId)) {
                    return TroopHelper.getSortingOrder().IndexOf(r.TroopId);
                }
                return 1000;
            }).ToList();

            if (trapsInCity.Count > 0) {
                goNoTrapsInCityPanel.SetActive(false);
                KHAWUIHelper.SetButtonState(true, goDisbandAllTrapsButton, 1f);
                foreach (CityTroop troopTrap in trapsInCity) {
                    Troop _troop = GameStateStatic.troopsDict[troopTrap.TroopId];
                    // Traps add only defence, scaled by their defence bonus, e.g. DefenceInf 4, 10
                    // traps and a bonus of 0.5 add 60 to infantry defence.
                    float _defenceMultiply = 1 + _troop.getDefenceBonus();
                    _garrisonDefenceInfantry += _troop.DefenceInf * troopTrap.TroopCount * _defenceMultiply;
                    _garrisonDefenceLightTechnics += _troop.DefenceCav * troopTrap.TroopCount * _defenceMultiply;
                    _garrisonDefenceHeavyTechnics += _troop.DefenceRan * troopTrap.TroopCount * _defenceMultiply;
                    _garrisonDefenceAviation += _troop.DefenceMag * troopTrap.TroopCount * _defenceMultiply;
                    _garrisonDefence = _garrisonDefenceInfantry + _garrisonDefenceLightTechnics + _garrisonDefenceHeavyTechnics + _garrisonDefenceAviation;
                    CityTrapCard card = Controls.get<CityTrapCard>(goTrapsGrid).SetTrap(troopTrap);
                    card.ShowControl();
                    trapCards.Add(card);
                }
                goTrapsGrid.GetComponent<UIGrid>().Reposition();
                goScrollView2.GetComponent<UIScrollView>().ResetPosition();
            } else {
                goNoTrapsInCityPanel.SetActive(true);
                KHAWUIHelper.SetButtonState(false, goDisbandAllTrapsButton, 1f);
            }
            SetControlChanged();
        }

        private void FillReinforceInCity() {
            ClearReinforceCards();
            // Armies stationed here with the defence send mission type and a MissionType below 1;
            // no totals are computed for this tab.
            List<Army> armys = GameState.armysList.Where(x => x.MissionType < 1 && x.SendMissionType == ArmyHelper.MISSION_TYPE_DEFENCE && x.StationedCityId == getCity().Id).ToList();
            if(armys.Count > 0) {
                goNoReinforceInCityPanel.SetActive(false);
                foreach(Army army in armys) {
                    ArmyMovingReinforcementTroopsCard card = Controls.get<ArmyMovingReinforcementTroopsCard>(goReinforceGrid).SetArmy(army, false);
                    card.ShowControl();
                    reinforceCards.Add(card);
                }
                goReinforceGrid.GetComponent<UIGrid>().Reposition();
                goScrollView3.GetComponent<UIScrollView>().ResetPosition();
            } else {
                goNoReinforceInCityPanel.SetActive(true);
            }
        }

        string getAttackLabelText(ManagedLabel mLabel) {
            // Totals are rounded up before formatting, so 12.1 shows as 13.
            return DALBELIXHelper.getFormattedNumber((int)Math.Ceiling(_garrisonAttack)); 
        }

        string getDefenceLabelText(ManagedLabel mLabel) {
            return DALBELIXHelper.getFormattedNumber((int)Math.Ceiling(_garrisonDefence));
        }

        string getDefenceInfantryLabelText(ManagedLabel mLabel) {
            return DALBELIXHelper.getFormattedNumber((int)Math.Ceiling(_garrisonDefenceInfantry));
        }

        string getDefenceLightLabelText(ManagedLabel mLabel) {
            return DALBELIXHelper.getFormattedNumber((int)Math.Ceiling(_garrisonDefenceLightTechnics));
        }

        string getDefenceHeavyLabelText(ManagedLabel mLabel) {
            return DALBELIXHelper.getFormattedNumber((int)Math.Ceiling(_garrisonDefenceHeavyTechnics));
        }

        string getDefenceAviationLabelText(ManagedLabel mLabel) {
            return DALBELIXHelper.getFormattedNumber((int)Math.Ceiling(_garrisonDefenceAviation));
        }

        string getUpkeepLabelText(ManagedLabel mLabel) {
            return DALBELIXHelper.getFormattedNumber((int)Math.Ceiling(_garrisonUpkeep));
        }

        bool disbandAllButtonClick(UnityEngine.GameObject go) {
            // Builds one troop_id and count entry per garrison troop, using the list from the last
            // garrison fill and each troop's full count; if that tab was never filled, the array
            // is empty.
            JSONArray troopsTrapsArray = new JSONArray();
            foreach(CityTroop troop in troopsInGarrison) {
                JSONObject unit = new JSONObject();
                unit.putInt("troop_id", troop.TroopId);
                unit.putInt("count", troop.TroopCount);
                troopsTrapsArray.pushObject(unit);
            }
            // The list goes to the confirmation dialog's action together with CityId instead of
            // being sent directly.
            Controls.get<AssistantSmallControl>().Set(2, Localization.Get("WARNING_DISBAND_TROOP"), Localization.Get("DISSOLVE"), null).SetAction(8, CityId, troopsTrapsArray).ShowControl();
            return true;
        }
        
        bool disbandAllTrapsButtonClick(UnityEngine.GameObject go) {
            // Same as the garrison version but for the traps from the last trap fill, with
            // trap-specific warning text.
            JSONArray troopsTrapsArray = new JSONArray();
            foreach (CityTroop trap in trapsInCity) {
                JSONObject unit = new JSONObject();
                unit.putInt("troop_id", trap.TroopId);
                unit.putInt("count", trap.TroopCount);
                troopsTrapsArray.pushObject(unit);
            }
            Controls.get<AssistantSmallControl>().Set(2, Localization.Get("WARNING_DISBAND_ALL_TRAPS"), Localization.Get("DEMOUNT"), null).SetAction(8, CityId, troopsTrapsArray).ShowControl();
            return true;
        }

    }
}
