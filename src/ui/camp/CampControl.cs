/*
 * Shows the panel for one camp city and picks one of two views: an owner view that lists
 * stationed-army cards, or an enemy view with scouting and attack actions. SetCamp must run before
 * ShowControl, which subscribes to user, city and army-troop data and then calls UpdateControl.
 * UpdateControl resolves the city, then its owner, then the owner's clan, and requests whatever is
 * missing before returning early. Once all three are loaded it finds the camp army in
 * GameState.armysList and fills the panels. The label getters read the city, user, clan and army
 * fields that UpdateControl caches, and the button handlers act on CityId and that army.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using TNetSdk;
using dalbelix.communication;
using dalbelix.communication.action;
using dalbelix.components;
using dalbelix.ui.army;
using dalbelix.ui.city_profile;
using dalbelix.data.model;
using dalbelix.data;
using dalbelix.ui.acceleration;

namespace dalbelix.ui.camp
{
    public class CampControl : Control
    {
        [SerializeField]
        UISprite spriteControlCloseButton;
        [SerializeField]
        GameObject goMyCampPanel;
        [SerializeField]
        GameObject goEnemyCampPanel;
        [SerializeField]
        GameObject goMyDisbandCampPanel;
        [SerializeField]
        GameObject goMyProgressBarPanel;
        [SerializeField]
        GameObject goMyProgressLabel;
        [SerializeField]
        GameObject goEnemyDisbandCampPanel;
        [SerializeField]
        GameObject goEnemyProgressBarPanel;
        [SerializeField]
        GameObject goEnemyProgressLabel;
        [SerializeField]
        GameObject goUnitsContainer;
        [SerializeField]
        GameObject goGrid;
        [SerializeField]
        GameObject goUnitBG;

        /// <summary>
        /// Minimum height of the unit background sprite; taller content stretches the sprite
        /// instead.
        /// </summary>
        const int UNIT_CONTAINER_HEIGHT = 772;

        /// <summary>
        /// Slider cards built for the owner view; RemoveCards destroys them before each rebuild and
        /// on hide.
        /// </summary>
        List<Control> cards = new List<Control>();

        Control parentControl;

        /// <summary>
        /// Cached lookups start as Defaults placeholders, so getters can test Id &gt; 0 before any
        /// data arrives.
        /// </summary>
        City city = Defaults.City;
        User user = Defaults.User;
        Clan clan = Defaults.Clan;
        /// <summary>
        /// Scratch list that is refilled for each stationed army while the cards are built.
        /// </summary>
        List<ArmyTroop> troops = new List<ArmyTroop>();
        Army army = Defaults.Army;

        public override ControlType getType()
        {
            return ControlType.Interface;
        }

        /// <summary>
        /// Stores the camp id in the base city id, so CityId and the foreign-data subscription both
        /// refer to this camp. Returns this for chaining.
        /// </summary>
        public CampControl SetCamp(int campId)
        {
            _cityId = campId;
            return this;
        }

        public override void ShowControl()
        {
            DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.User, 0);
            DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.City, 0);
            DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.ArmyTroop, 0);

            // Foreign subscription keyed on city_id, using the id set by SetCamp.
            subscribeToForeignData("city", "city_id", _cityId.ToString());

            base.ShowControl();

            // Runs after base.ShowControl, so the panel is already active when its children are
            // toggled.
            UpdateControl();
        }

        public CampControl SetParentControl(Control control)
        {
            parentControl = control;
            return this;
        }

        /// <summary>
        /// Each lookup depends on the one before it: the city gives the owner id, and the owner
        /// gives the clan id.
        /// </summary>
        public override void UpdateControl()
        {
            base.UpdateControl();

            //city
            city = getCity();
            // An Id of 0 or less means the city is still a placeholder; the data is requested and
            // nothing else is updated on this pass. The user and clan checks below follow the same
            // pattern.
            if (city.Id <= 0)
            {//not loaded yet, requesting for data
                MyConn.GetData(DALBELIXDataSources.City, CityId);
                return;
            }
            else if (city.CellCoordinates <= 0)
            {
                // A city without cell coordinates is not shown as a camp, so the panel closes.
                HideControl();
                return;
            }

            _userId = city.UserId;
            user = getUser();
            if (user.Id <= 0)
            { //not loaded yet, requesting for data
                MyConn.GetData(DALBELIXDataSources.User, UserId);
                return;
            }

            // A ClanId of 0 means no clan, so the clan is only requested when an id is set but not
            // yet loaded.
            _clanId = user.ClanId;
            clan = getClan();
            if (user.ClanId > 0 && clan.Id <= 0)
            {
                MyConn.GetData(DALBELIXDataSources.Clan, ClanId);
                return;
            }
            // Old cards are removed before the owner branch adds new ones; otherwise each update
            // would stack duplicates.
            RemoveCards();
            //army
            army = Defaults.Army;
            // If several armies match, the last one in the list is kept. With no match, army stays
            // the Defaults placeholder, whose Id is 0 or less.
            foreach (Army armyTmp in GameState.armysList)
            {
                if (armyTmp.StationedCityId == CityId && armyTmp.MissionType == (int)Army.Mission.type.CAMP)
                {
                    army = armyTmp;
                }
            }
            
            // эта строка добавлена для устранения ошибки, когда сразу после разгрома лагеря пытается обновиться
            if(army.Id <= 0)
            {
                // The HideControl override also removes the cards.
                HideControl();
                return;
            }

            // Subscribes this control to changes of the camp army that was found.
            DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.Army, army.Id); 

            // Ownership is decided by comparing the city owner with GameState.selfUserId.
            if (city.UserId == GameState.selfUserId)
            {// user's camp (mine !!!)
                goEnemyCampPanel.SetActive(false);
                goEnemyDisbandCampPanel.SetActive(false);
                goUnitsContainer.SetActive(true);

                // A MoveStart later than the current server time means the army has a pending move
                // and is counting down.
                if (army.MoveStart > GameState.currentServerTime)
                { //return in progress
                    goMyDisbandCampPanel.SetActive(true);
                    goMyCampPanel.SetActive(false);
                    int total = 1800;//30 min/ 1/2 hour
                    // current is the elapsed part of the fixed span. With 600 left, current = 1800
                    // - 600 = 1200 and the countdown shows 600.
                    int current = (int)(total - (army.MoveStart - GameState.currentServerTime));

                    goMyProgressBarPanel.GetComponent<KHAWUIProgress>().full = total;
                    goMyProgressBarPanel.GetComponent<KHAWUIProgress>().passed = current;
                    goMyProgressLabel.GetComponent<KHAWUICountDown>().time = total - current;
                    goMyProgressLabel.GetComponent<KHAWUICountDown>().start();
                    goMyProgressBarPanel.GetComponent<KHAWUIProgress>().start();
                }
                else
                { //no any action for campant
                    goMyDisbandCampPanel.SetActive(false);
                    goMyCampPanel.SetActive(true);
                }

                // newH estimates the content height from a grid of unit icons, four per row.
                int newH = 0;
                foreach (Army campArmy in GameState.armysList)
                {
                    if (campArmy.StationedCityId == CityId)
                    {
                        // troops is refilled with only this army's entries.
                        troops.Clear();
                        foreach (ArmyTroop armyTroopTmp in GameState.armyTroopsList)
                        {
                            if (armyTroopTmp.ArmyId == campArmy.Id)
                            {
                                troops.Add(armyTroopTmp);
                            }
                        }

                        // A card is built only when the army's home city is in
                        // GameState.citysList; that city's name becomes the card title.
                        int idx = GameState.citysList.FindIndex(x => x.Id == campArmy.HomeCityId);
                        if (idx >= 0)
                        {
                            Control c = Controls.get<CampSliderCard>(goGrid).SetCard(troops, GameState.citysList[idx].Name, campArmy.HeroId);
                            c.ShowControl();
                            cards.Add(c);
                            // The hero takes one slot alongside the troops.
                            int unitsCount = troops.Count;
                            if (campArmy.HeroId > 0)
                                unitsCount++;
                            // Rows round up. For example, 5 troops plus a hero make 6 slots, 6 / 4
                            // = 1 with a remainder, so 2 rows and newH = 90 + 230 * 2 = 550.
                            int rows = unitsCount / 4;
                            if (unitsCount % 4 > 0)
                                rows++;
                            newH = 90 + 230 * rows;
                        }
                    }
                }

                // With newH = 550 the background stays at 772; only content taller than that grows
                // it.
                if (newH < UNIT_CONTAINER_HEIGHT)
                {
                    goUnitBG.GetComponent<UISprite>().height = UNIT_CONTAINER_HEIGHT;
                }
                else
                {
                    goUnitBG.GetComponent<UISprite>().height = (newH);
                }

                // The table layout and scroll position are reset after the cards change, so the
                // new cards are laid out from the top.
                goGrid.GetComponent<UITable>().Reposition();
                MainScrollView.ResetPosition();
            }
            else
            { //enemy's camp
                // The enemy view never shows the units container or the own-camp panel.
                goMyCampPanel.SetActive(false);
                goUnitsContainer.SetActive(false);

                if (army.MoveStart > GameState.currentServerTime)
                { //disband camp in progress
                    goEnemyCampPanel.SetActive(false);
                    goEnemyDisbandCampPanel.SetActive(true);
                    int total = 1800;//30 min/ 1/2 hour
                    // Same elapsed-time calculation as in the owner branch.
                    int current = (int)(total - (army.MoveStart - GameState.currentServerTime));
                    goEnemyProgressBarPanel.GetComponent<KHAWUIProgress>().full = total;
                    goEnemyProgressBarPanel.GetComponent<KHAWUIProgress>().passed = current;
                    goEnemyProgressLabel.GetComponent<KHAWUICountDown>().time = total - current;
                    goEnemyProgressLabel.GetComponent<KHAWUICountDown>().start();
                    goEnemyProgressBarPanel.GetComponent<KHAWUIProgress>().start();
                }
                else
                {// no enemy mission on camp
                    goEnemyCampPanel.SetActive(true);
                    goEnemyDisbandCampPanel.SetActive(false);
                }
                MainScrollView.ResetPosition();
            }
            
            // Marks the control as changed only after all panels are set; the early returns above
            // skip this.
            SetControlChanged();
        }

        /// <summary>
        /// Cards are removed on every hide, so the next show rebuilds them.
        /// </summary>
        public override void HideControl()
        {            
            base.HideControl();
            RemoveCards();
        }

        /// <summary>
        /// Each card is hidden and then removed before the list is emptied.
        /// </summary>
        void RemoveCards()
        {
            foreach (Control card in cards)
            {
                card.HideControl();
                card.RemoveControl();
            }
            cards.Clear();
        }

        /// <summary>
        /// The label getters also subscribe their label to the data source they read.
        /// </summary>
        string getCoordsText(ManagedLabel mLabel)
        {
            DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.City, 0);
            return city.GetCoordString();
        }
        /// <summary>
        /// Inserts 30 into the first placeholder of the localized description.
        /// </summary>
        string getCampDescriptionLabelText(ManagedLabel mLabel)
        {
            return String.Format(Localization.Get("CAMP_DESCRIPTION"), 30);
        }

        /// <summary>
        /// Returns empty text until the owner is loaded.
        /// </summary>
        string getOwnerText(ManagedLabel mLabel)
        {
            DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.User, 0);
            return user.Id > 0 ? user.Login : String.Empty;
        }
        /// <summary>
        /// Total TroopCount of every army stationed at this camp city, not just the camp army;
        /// armies holding 10 and 5 troops give "15". The army subscription is skipped while army is
        /// a placeholder.
        /// </summary>
        string getTroopsText(ManagedLabel mLabel)
        {
            if (army.Id > 0)
            {
                DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.Army, army.Id);
            }
            DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.ArmyTroop, 0);
            List<int> armyIds = GameState.armysList.Where(x => x.StationedCityId == CityId).Select(x => x.Id).ToList();

            return GameState.armyTroopsList.Aggregate(
                0,
                (acc, x) => acc + (armyIds.Contains(x.ArmyId) ? x.TroopCount : 0))
                .ToString();
        }

        /// <summary>
        /// Each troop type's four defence values are added and multiplied by its count, then summed
        /// over all stationed armies. For example, a type with 2, 3, 1 and 4 and a count of 5 adds
        /// 50.
        /// </summary>
        string getDefenceText(ManagedLabel mLabel)
        {
            if (army.Id > 0)
            {
                DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.Army, army.Id);
            }
            DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.ArmyTroop, 0);
            List<int> armyIds = GameState.armysList.Where(x => x.StationedCityId == CityId).Select(x => x.Id).ToList();

            List<ArmyTroop> collection = GameState.armyTroopsList.Where(x => armyIds.Contains(x.ArmyId)).Select(x => x).ToList();

            int defenceSum = 0;
            foreach (ArmyTroop t in collection)
            {
                Troop troop = GameStateStatic.troopsDict[t.TroopId];
                defenceSum += (troop.DefenceCav + troop.DefenceInf + troop.DefenceRan + troop.DefenceMag) * t.TroopCount;
            }
            return defenceSum.ToString();
        }

        string getClanText(ManagedLabel mLabel)
        {
            DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.Clan, 0);
            return clan.Id > 0 ? clan.Name : String.Empty;
        }

        /// <summary>
        /// Opens the acceleration dialog for the camp army, with this control as its parent.
        /// </summary>
        bool accelerateButtonClick(GameObject go)
        {
            Controls.get<AccelerationControl>().SetParentControl(this).SetQueue(11, army.Id).ShowControl();
            return false;
        }

        /// <summary>
        /// The three send handlers all open ArmySendControl aimed at this camp and differ only in
        /// mission type.
        /// </summary>
        bool scoutingButtonClick(GameObject go)
        {
            Controls.get<ArmySendControl>().SetParentControl(this).SetControl(CityId, (int)ArmyType.type.MISSION_SPY).ShowControl();
            return false;
        }

        bool attackButtonClick(GameObject go)
        {
            Controls.get<ArmySendControl>().SetParentControl(this).SetControl(CityId, (int)ArmyType.type.MISSION_ATTACK).ShowControl();
            return false;
        }

        /// <summary>
        /// Sends a return request for the camp army found by UpdateControl.
        /// </summary>
        bool disbandButtonClick(GameObject go)
        {
            Action_WRAPPER_ARMY_RETURN.create(army.Id);
            return false;
        }

        bool reinforceButtonClick(GameObject go)
        {
            Controls.get<ArmySendControl>().SetParentControl(this).SetControl(CityId, (int)ArmyType.type.MISSION_REINFORCE).ShowControl();
            return false;
        }
    }
}
