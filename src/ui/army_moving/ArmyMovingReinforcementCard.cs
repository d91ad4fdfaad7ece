/*
 * Builds a list card for one army. It picks a city: the home city for reinforcement, otherwise the
 * stationed city. It sets a city icon from that city's state and main-building level, then fills a
 * four-column grid with an empty card, the hero card and one card per troop stack. While filling
 * the grid it totals upkeep and bonus-adjusted defence, which the upkeep and defence label getters
 * read. SetArmy must run before ShowControl, since both ShowControl and UpdateControl read the
 * army, and every UpdateControl rebuilds the cards, resizes the background collider to the row
 * count and refreshes the parent details control when one was set.
 */
using System.Collections.Generic;
using System.Linq;
using dalbelix.communication;
using dalbelix.communication.action;
using dalbelix.components;
using dalbelix.data;
using dalbelix.data.model;
using dalbelix.ui.reports;

namespace dalbelix.ui.army_moving
{
    public class ArmyMovingReinforcementCard : Control
    {
        [UnityEngine.SerializeField] private UISprite spriteCityIcon;
        [UnityEngine.SerializeField] private UnityEngine.GameObject goColliderBG;
        [UnityEngine.SerializeField] private UnityEngine.GameObject goGrid;

        /// <summary>
        /// Cards created by the latest UpdateControl; ClearCards removes them before each rebuild
        /// and on hide.
        /// </summary>
        private List<Control> cards = new List<Control>();

        private Army _army;
        private User user;
        private City city;
        /// <summary>
        /// Rebuilt on every UpdateControl; the label getters return the value from the last pass,
        /// and 0 before the first one.
        /// </summary>
        private int _upkeep;
        private int _defence;
        /// <summary>
        /// When true the card describes the army's home city rather than the city it is stationed
        /// in.
        /// </summary>
        private bool _reinforcement;
        private Control parentControl;

        /// <summary>
        /// Height added to the background for each grid row; see the collider sizing at the end of
        /// UpdateControl.
        /// </summary>
        private const int ColliderHeight = 300;
        /// <summary>
        /// Cards per grid row, used to turn the grid's child count into a row count.
        /// </summary>
        private const int ColumnCount = 4;

        public ArmyMovingReinforcementCard() { }

        public override ControlType getType()
        {
            return ControlType.SliderCard;
        }

        /// <summary>
        /// Only stores the army and mode; nothing is drawn until ShowControl. Returns this so calls
        /// can be chained.
        /// </summary>
        public ArmyMovingReinforcementCard SetArmy(Army army, bool reinforcement = false)
        {
            _army = army;
            _reinforcement = reinforcement;

            return this;
        }

        public override void ShowControl()
        {
            // Requests building data of the stationed city, science of the owner's capital and the
            // owner's VIP info, which the icon, bonus and VIP lookups in UpdateControl read.
            subscribeToForeignData("city_building", "city_id", _army.StationedCityId.ToString());
            subscribeToForeignData("city_science", "city_id", getUserById(_army.UserId).Capital.ToString());
            subscribeToForeignData("user_vip_info", "user_id", _army.UserId.ToString());

            // Each of these sources runs UpdateControl again when its data changes.
            DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.CityScience, 0, "UpdateControl");
            DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.City, 0, "UpdateControl");
            DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.CityBuilding, 0, "UpdateControl");
            DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.CityResearch, 0, "UpdateControl");
            DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.ArmyTroop, 0, "UpdateControl");
            DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.UserVipInfo, 0, "UpdateControl");

            // Hero and talent data are only needed, and so only subscribed, when the army has a
            // hero.
            if (_army.HeroId > 0)
            {
                subscribeToForeignData("hero_user", "user_id", _army.UserId.ToString());
                subscribeToForeignData("hero_user_talent", "hero_user_id", _army.HeroId.ToString());

                DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.HeroUser, 0, "UpdateControl");
                DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.HeroUserTalent, 0, "UpdateControl");
            }

            base.ShowControl();

            // Draws once right away instead of waiting for the first data change.
            UpdateControl();
        }

        public override void UpdateControl()
        {
            // Reset before accumulating: both totals grow with += per troop stack, so without this
            // every update would add onto the previous totals.
            _upkeep = 0;
            _defence = 0;

            base.UpdateControl();

            user = getUserById(_army.UserId);

            if (_reinforcement)
            {
                city = getCityById(_army.HomeCityId);
            }
            else
            {
                city = getCityById(_army.StationedCityId);
            }

            // State 8 shows the encampment icon and state 1 a city icon; any other state leaves
            // the previous sprite in place.
            switch (city.State)
            {
                case 8: KHAWUIHelper.setControlImage(spriteCityIcon, "player_encampment_1_miniature"); break;
                case 1:
                    {
                        Building cityHall = city.getBuildingInCityByType(BUILDING_TYPES.CITY_HALL);
                        // A city without a city hall (Id < 1) falls back to its arsenal for the
                        // level.
                        if (cityHall.Id < 1) cityHall = city.getBuildingInCityByType(BUILDING_TYPES.ARSENAL);

                        string avatar = "player_city_lvl_1_miniature";

                        // Levels map in steps of five: level 12 matches the "< 15" case and gives
                        // the lvl_3 icon, and level 20 or more gives lvl_5. When neither building
                        // exists the lvl_1 default stays.
                        if (cityHall.Id > 0)
                            switch (cityHall.Level)
                            {
                                case int x when x < 5: avatar = "player_city_lvl_1_miniature"; break;
                                case int x when x < 10: avatar = "player_city_lvl_2_miniature"; break;
                                case int x when x < 15: avatar = "player_city_lvl_3_miniature"; break;
                                case int x when x < 20: avatar = "player_city_lvl_4_miniature"; break;
                                case int x when x >= 20: avatar = "player_city_lvl_5_miniature"; break;
                            }

                        KHAWUIHelper.setControlImage(spriteCityIcon, avatar);
                    }
                    break;
                default: break;
            }

            // Old cards are removed first so repeated updates do not stack duplicates in the grid.
            ClearCards();

            // The first grid cell is always an empty card.
            ReportScoutingUnitCard card = Controls.get<ReportScoutingUnitCard>(goGrid).SetEmpty();
            card.ShowControl();
            cards.Add(card);

            // The hero card is only added when the hero is found in the local hero list, so a hero
            // not yet loaded is skipped until a later update.
            if (_army.HeroId > 0 && GameState.heroUsersList.Any(x => x.Id == _army.HeroId))
            {
                int heroLvl = GameState.heroUsersList.Find(x => x.Id == _army.HeroId).Level;
                card = Controls.get<ReportScoutingUnitCard>(goGrid).SetHero(heroLvl, user.Gender);
                card.ShowControl();
                cards.Add(card);
            }

            var troops = GameState.armyTroopsList.Where(x => x.ArmyId == _army.Id).ToList();

            foreach (ArmyTroop troop in troops)
            {
                // Sum of the accuracy and defence upgrade levels researched in the army's home
                // city; a research with Id < 1 adds nothing. For example, levels 2 and 3 give 5.
                int upgradeLevel = 0;

                TroopUpgrade AccuracyUpgrade = Defaults.TroopUpgrade;
                Research AccuracyResearch = ResearchHelper.GetUnitUpgradeResearchInCity(troop.TroopId, RESEARCH_UPGRADE_TYPES.ACCURACY, _army.HomeCityId);

                if (AccuracyResearch.Id > 0)
                {
                    AccuracyUpgrade = AccuracyResearch.GetUpgrade();
                    upgradeLevel += AccuracyUpgrade.UpgradeLevel;
                }

                TroopUpgrade DefenceUpgrade = Defaults.TroopUpgrade;
                Research DefenceResearch = ResearchHelper.GetUnitUpgradeResearchInCity(troop.TroopId, RESEARCH_UPGRADE_TYPES.DEFENCE, _army.HomeCityId);

                if (DefenceResearch.Id > 0)
                {
                    DefenceUpgrade = DefenceResearch.GetUpgrade();
                    upgradeLevel += DefenceUpgrade.UpgradeLevel;
                }

                // Stack upkeep is per-unit upkeep times unit count, e.g. 4 upkeep × 250 units adds
                // 1000.
                _upkeep += GameStateStatic.troopsDict[troop.TroopId].Upkeep * troop.TroopCount;

                // Bonus amounts keyed by bonus type; hero talent, capital science and active VIP
                // bonuses of the same type are summed, so a hero +10 and a science +5 of one type
                // give 15. The dictionary is rebuilt for each troop stack.
                Dictionary<int, float> bonusList = new Dictionary<int, float>();

                if (_army.HeroId > 0)
                {
                    List<Bonus> heroBonuses = Bonus.getTalentHeroBonus(_army.HeroId, true);

                    foreach (var hero in heroBonuses)
                    {
                        if (!bonusList.ContainsKey(hero.type)) bonusList.Add(hero.type, hero.amount);
                        else bonusList[hero.type] += hero.amount;
                    }
                }

                List<Bonus> scienceBonuses = Bonus.getScienseBonuses(user.Capital);

                foreach (var science in scienceBonuses)
                {
                    if (!bonusList.ContainsKey(science.type)) bonusList.Add(science.type, science.amount);
                    else bonusList[science.type] += science.amount;
                }

                // VIP bonuses count only when the user has a VIP entry that is still active for
                // its expiry date.
                if (user.getCurrentVip().Id > 0)
                {
                    if (user.getCurrentVip().isVipActive(user.getVipInfo().ExpireDate))
                    {
                        List<VipBonus> vipBonuses = GameStateStatic.vipBonusDict.Values.Where(x => x.VipId == user.getCurrentVip().Id).ToList();

                        foreach (var vip in vipBonuses)
                        {
                            if (!bonusList.ContainsKey(vip.BonusType)) bonusList.Add(vip.BonusType, vip.Amount);
                            else bonusList[vip.BonusType] += vip.Amount;
                        }
                    }
                }

                // Defence of the whole stack: the unit's defence computed with the merged bonuses,
                // times the unit count.
                _defence += GameStateStatic.troopsDict[troop.TroopId].getTroopDefence(bonusList) * troop.TroopCount;

                card = Controls.get<ReportScoutingUnitCard>(goGrid).SetTroop(troop.TroopId, upgradeLevel, troop.TroopCount, 100);
                card.ShowControl();
                cards.Add(card);
            }

            // Reposition lays out the new cards before the children are counted below.
            goGrid.GetComponent<UIGrid>().Reposition();

            // Rows are the child count divided by four, rounded up. Seven cards (empty, hero, five
            // troops) give 1 plus one for the remainder of 3, so 2 rows and a background height of
            // 45 + 2 × 300 = 645.
            int count = goGrid.GetComponent<UIGrid>().GetChildList().Count / ColumnCount;

            if (goGrid.GetComponent<UIGrid>().GetChildList().Count % ColumnCount > 0) count++;

            goColliderBG.GetComponent<UIWidget>().height = 45 + (ColliderHeight * count);

            // The collider is centred half its height below the origin, so it spans from the
            // origin down to the background's bottom edge; its size matches the background's width
            // and new height.
            goColliderBG.GetComponent<UnityEngine.BoxCollider>().center = new UnityEngine.Vector3(0, -goColliderBG.GetComponent<UIWidget>().height / 2f);

            goColliderBG.GetComponent<UnityEngine.BoxCollider>().size = new UnityEngine.Vector3(goColliderBG.GetComponent<UIWidget>().width, goColliderBG.GetComponent<UIWidget>().height);

            SetControlChanged();

            // The parent must carry an ArmyMovingDetailsControl component, which is refreshed
            // after every update of this card.
            if (parentControl != null)
            {
                parentControl.GetComponent<ArmyMovingDetailsControl>().UpdateControl();
            }
        }

        public override void HideControl()
        {
            // Cards are removed before the base hide so none are left in the grid.
            ClearCards();

            base.HideControl();
        }

        /// <summary>
        /// Removes every card control, forgets them and clears the grid.
        /// </summary>
        private void ClearCards()
        {
            foreach (Control card in cards)
            {
                card.RemoveControl();
            }

            cards.Clear();
            goGrid.GetComponent<UIGrid>().clear();
        }

        /// <summary>
        /// Sets the control whose ArmyMovingDetailsControl is refreshed at the end of each
        /// UpdateControl; returns this for chaining.
        /// </summary>
        public ArmyMovingReinforcementCard SetParentControl(Control control)
        {
            parentControl = control;

            return this;
        }

        /// <summary>
        /// Subscribes the label to City data and returns null while the chosen city is not loaded
        /// (Id &lt; 1), otherwise its transliterated name.
        /// </summary>
        protected override string getCityNameText(ManagedLabel mLabel)
        {
            DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.City);

            if (city.Id < 1) return null;

            return DALBELIXHelper.translitString(city.Name);
        }

        /// <summary>
        /// Same rule as the city name, with the coordinates wrapped in parentheses.
        /// </summary>
        private string getCityCoordLabelText(ManagedLabel mLabel)
        {
            DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.City);

            if (city.Id < 1) return null;

            return string.Format("({0})", city.GetCoordString());
        }

        private string getUpkeepCountLabelText(ManagedLabel mLabel)
        {
            return DALBELIXHelper.getFormattedNumber(_upkeep);
        }

        private string getDefenceCountLabelText(ManagedLabel mLabel)
        {
            return DALBELIXHelper.getFormattedNumber(_defence);
        }
    }
}
