/*
 * Builds a grid of unit cards for one or more moving armies and totals their troop count and their
 * attack, or their defence when they are reinforcements. SetArmies must run before ShowControl.
 * ShowControl subscribes to shared and per-army data, with UpdateControl as the callback, and then
 * calls UpdateControl. Each update discards the old cards, merges bonuses per army from hero
 * talents, hero items, user bonuses, capital science and active VIP, and applies them per troop.
 * The intelligence level decides how much detail the cards show. Afterwards the background
 * collider is resized to fit rows of four, and the parent control, if set, is refreshed.
 */
using System.Collections.Generic;
using System.Linq;
using synelix.subscription;
using dalbelix.communication;
using dalbelix.components;
using dalbelix.data;
using dalbelix.data.model;
using dalbelix.ui.reports;
using UnityEngine;

namespace dalbelix.ui.army_moving
{
    public class ArmyMovingAllArmyGridCard : Control
    {
        /// <summary>
        /// Background widget whose height and BoxCollider are resized after every rebuild so they
        /// cover all rows of cards.
        /// </summary>
        [SerializeField] private GameObject goColliderBG;
        /// <summary>
        /// Parent of every spawned card; the child count of its UIGrid sets how many rows the
        /// collider must cover.
        /// </summary>
        [SerializeField] private GameObject goGrid;

        /// <summary>
        /// Height of one row of cards in widget units. UpdateControl adds a fixed margin of 25 to
        /// the total.
        /// </summary>
        const int ColliderHeight = 300;
        const int ColumnCount = 4;

        /// <summary>
        /// Cards spawned by the last UpdateControl. ClearCards hides and removes them, so a rebuild
        /// does not stack duplicates under goGrid.
        /// </summary>
        private List<Control> cards = new List<Control>();
        
        private List<Army> _armies;
        /// <summary>
        /// Running totals across all armies, reset at the start of each UpdateControl. _attack
        /// holds defence instead when _reinforcement is set.
        /// </summary>
        private int _armyCount = 0;
        private float _attack = 0f;
        private bool _myArmy = false;
        private bool _reinforcement = false;
        /// <summary>
        /// Own armies get 100, which passes every detail threshold used here (13, 16, 19 and 25).
        /// </summary>
        private int intelligenceLevel = 0;
        private Control parentControl;
        
        public ArmyMovingAllArmyGridCard()
        {

        }

        public override ControlType getType()
        {
            return ControlType.SliderCard;
        }

        /// <summary>
        /// Must be called before ShowControl, whose loops go through _armies. Returns this so it
        /// can be chained with SetParentControl.
        /// </summary>
        public ArmyMovingAllArmyGridCard SetArmies(List<Army> armies, bool myArmy, bool reinforcement)
        {
            _armies = armies;
            _myArmy = myArmy;
            _reinforcement = reinforcement;
            // The intelligence level is read only here. A later change in the self city's level
            // shows up only after SetArmies is called again.
            if (_myArmy)
                intelligenceLevel = 100;
            else
                intelligenceLevel = GameState.selfCity.GetIntelligenceLevel();
            return this;
        }
        
       public override void ShowControl()
        {
            // Each subscription names UpdateControl, so a change in any of these sources rebuilds
            // the whole grid.
            this.AddSubsciption(DALBELIXDataSources.CityScience, dataKeySubscribe: "UpdateControl");
            this.AddSubsciption(DALBELIXDataSources.CityBuilding, dataKeySubscribe: "UpdateControl");
            this.AddSubsciption(DALBELIXDataSources.UserVipInfo, dataKeySubscribe: "UpdateControl");
            this.AddSubsciption(DALBELIXDataSources.UserBonus, dataKeySubscribe: "UpdateControl");
            this.AddSubsciption(DALBELIXDataSources.City, dataKeySubscribe: "UpdateControl");
            this.AddSubsciption(DALBELIXDataSources.CityResearch, dataKeySubscribe: "UpdateControl");
            this.AddSubsciption(DALBELIXDataSources.ArmyTroop, dataKeySubscribe: "UpdateControl");
            this.AddSubsciption(DALBELIXDataSources.HeroUser, dataKeySubscribe: "UpdateControl");
            this.AddSubsciption(DALBELIXDataSources.HeroUserTalent, dataKeySubscribe: "UpdateControl");
            this.AddSubsciption(DALBELIXDataSources.HeroUserItems, dataKeySubscribe: "UpdateControl");
        
            // Per-army subscriptions for the home city, the owner's capital and the owner's user
            // id. Each one is keyed exactly by the value passed here.
            foreach (var army in _armies)
            {
                subscribeToForeignData("city_building", "city_id", army.HomeCityId.ToString());
                subscribeToForeignData("city_science", "city_id", getUserById(army.UserId).Capital.ToString());
                subscribeToForeignData("user", "id", army.UserId.ToString());
                subscribeToForeignData("user_vip_info", "user_id", army.UserId.ToString());
                subscribeToForeignData("hero_user", "user_id", army.UserId.ToString());
                subscribeToForeignData("hero_user_talent", "hero_user_id", army.UserId.ToString());
                subscribeToForeignData("hero_user_items", "hero_user_id", army.UserId.ToString());
            }

            // UpdateControl runs right away so the grid is filled from the data already held,
            // without waiting for a notification.
            base.ShowControl();
            UpdateControl();
        }

        public override void UpdateControl()
        {
            base.UpdateControl();

            // Totals and cards are reset first, so an update that returns early leaves an empty
            // grid and not stale cards.
            _armyCount = 0;
            _attack = 0f;

            ClearCards();
            
            // Maps troop id to combined upgrade level to count, merged across all armies. The same
            // troop at the same level in two armies becomes one entry.
            var dictFull = new Dictionary<int, Dictionary<int, int>>();

            foreach (var army in _armies)
            {
                var user = getUserById(army.UserId);
                // If the owner has not loaded yet (Id below 1) and the user id is not below -1000,
                // this requests the user and VIP info and leaves the whole update. The grid then
                // stays empty, the collider keeps its old size, and the totals hold only the
                // armies before this one, until UpdateControl runs again.
                if (user.Id < 1 && army.UserId > -1000)
                {
                    MyConn.GetData(DALBELIXDataSources.User, army.UserId);
                    MyConn.GetUserVipInfoByUserId(army.UserId);
                    return;
                }
                
                // Bonus type mapped to its summed amount. The five sources below all add into it,
                // so a type given by several sources stacks. For example, talent type 2 = 0.1 plus
                // user bonus type 2 = 0.05 gives 0.15.
                var bonusesGeneral = new Dictionary<int, float>();
                
                var talentBonuses = Bonus.getTalentHeroBonus(army.HeroId, (army.HeroId > 0));
                foreach (Bonus bonus in talentBonuses)
                {
                    if(!bonusesGeneral.ContainsKey(bonus.type))
                        bonusesGeneral.Add(bonus.type,bonus.amount);
                    else
                        bonusesGeneral[bonus.type] += bonus.amount;
                }

                // Item bonuses are looked up by the army's user id, while talent bonuses use the
                // hero id.
                var itemBonuses = Bonus.getItemsHeroBonus(army.UserId, (army.HeroId > 0));
                foreach (Bonus bonus in itemBonuses)
                {
                    if(!bonusesGeneral.ContainsKey(bonus.type))
                        bonusesGeneral.Add(bonus.type,bonus.amount);
                    else
                        bonusesGeneral[bonus.type] += bonus.amount;
                }
         
                var bonuses = GameState.userBonusList.Where(x => x.UserId == army.UserId).ToList();
                foreach (var bonus in bonuses)
                {
                    if(!bonusesGeneral.ContainsKey(bonus.BonusType))
                        bonusesGeneral.Add(bonus.BonusType,bonus.BonusAmount);
                    else
                        bonusesGeneral[bonus.BonusType] += bonus.BonusAmount;
                }

                var scienceBonuses = Bonus.getScienseBonuses(user.Capital);
                foreach (var bonus in scienceBonuses)
                {
                    if(!bonusesGeneral.ContainsKey(bonus.type))
                        bonusesGeneral.Add(bonus.type,bonus.amount);
                    else
                        bonusesGeneral[bonus.type] += bonus.amount;
                }
                
                // VIP bonuses count only when the owner has a current VIP with a positive Id that
                // is active for its expiry date. The same GameState.vipBonuses table is added for
                // every qualifying owner.
                if (user.getCurrentVip().Id > 0)
                {
                    if (user.getCurrentVip().isVipActive(user.getVipInfo().ExpireDate))
                    {
                        foreach (KeyValuePair<int, double> bon in GameState.vipBonuses)
                        {
                            if(!bonusesGeneral.ContainsKey(bon.Key))
                                bonusesGeneral.Add(bon.Key,(float)bon.Value);
                            else
                                bonusesGeneral[bon.Key] += (float)bon.Value;
                        }
                    }
                }

                //Hero
                if (intelligenceLevel > 16 && army.HeroId > 0 && GameState.heroUsersList.Any(x => x.Id == army.HeroId))
                {
                    var heroLevel = GameState.heroUsersList.Find(x => x.Id == army.HeroId).Level;
                    var heroCard = Controls.get<ReportScoutingUnitCard>(goGrid).SetHero(heroLevel,user.Gender);
                    heroCard.ShowControl();
                    cards.Add(heroCard);
                }
                
                var troops = GameState.armyTroopsList.Where(x => x.ArmyId == army.Id).ToList();
                var attack = 0f;
                foreach (var tr in troops)
                {
                    _armyCount += tr.TroopCount;
                    // up is the sum of the attack and defence upgrade levels. It is the second key
                    // in dictFull, so troops with different upgrades get separate cards.
                    var up = 0;
                    // Multiplier is 1 plus the summed bonuses. For example, a general attack bonus
                    // of 0.15 plus an infantry bonus of 0.1 gives 1.25.
                    var bonusAttack = 1f + getBonusAttackForArmyTroop(tr.TroopId, bonusesGeneral);
                    var upgA = Defaults.TroopUpgrade;
                    // The second argument 1 selects the research whose upgrade feeds the attack
                    // multiplier; 2 below feeds defence. An Id of 0 or less means no research, so
                    // Defaults.TroopUpgrade stays and adds nothing.
                    var researchAttack = ResearchHelper.GetUnitUpgradeResearchInCity(tr.TroopId, 1, army.HomeCityId);
                    if (researchAttack.Id > 0)
                    {
                        upgA = researchAttack.GetUpgrade();
                        up += upgA.UpgradeLevel;
                        bonusAttack += upgA.GetCurrentUpgradeBonus();
                    }

                    var bonusDefence = 1f + getBonusDefenceForArmyTroop(tr.TroopId, bonusesGeneral);
                    var upgD = Defaults.TroopUpgrade;
                    var researchDef = ResearchHelper.GetUnitUpgradeResearchInCity(tr.TroopId, 2, army.HomeCityId);
                    if (researchDef.Id > 0)
                    {
                        upgD = researchDef.GetUpgrade();
                        up += upgD.UpgradeLevel;
                        bonusDefence += upgD.GetCurrentUpgradeBonus();
                    }

                    if (!dictFull.ContainsKey(tr.TroopId))
                        dictFull.Add(tr.TroopId,new Dictionary<int, int>());
                    if (!dictFull[tr.TroopId].ContainsKey(up))
                        dictFull[tr.TroopId].Add(up,tr.TroopCount);
                    else
                        dictFull[tr.TroopId][up] += tr.TroopCount;
                    
                    // A reinforcement adds its four defence stats times count times the defence
                    // multiplier, without rounding. continue skips the building bonus and attack
                    // math. For example, stats 10, 8, 6 and 4 with count 100 and multiplier 1.2
                    // give 28 × 100 × 1.2 = 3360.
                    if (_reinforcement)
                    {
                        var troop = GameStateStatic.troopsDict[tr.TroopId];
                        
                        var def1 = troop.DefenceInf * tr.TroopCount * bonusDefence;
                        var def2 = troop.DefenceCav * tr.TroopCount * bonusDefence;
                        var def3 = troop.DefenceRan * tr.TroopCount * bonusDefence;
                        var def4 = troop.DefenceMag * tr.TroopCount * bonusDefence;
                        
                        attack += (def1+def2+def3+def4);
                        continue;
                    }
                    
                    // Building bonus 13 of the home city is added to this troop's own multiplier.
                    // bonusAttack is rebuilt per troop, so it does not pile up across troops.
                    bonusAttack += Bonus.getBonusFromBuildingForCity(13, getCityById(army.HomeCityId));
                    var dmg = GameStateStatic.troopsDict[tr.TroopId].Attack * tr.TroopCount;
                    
                    // Rounded up per troop before summing. For example, attack 7 × count 3 × 1.1 =
                    // 23.1 becomes 24.
                    attack += Mathf.CeilToInt(dmg * bonusAttack);
                }
                _attack += attack;
            }

            // At 16 or below no unit cards are shown. At 17 and 18 only one card per troop type is
            // shown. From 19, one exact card is shown per troop and upgrade level.
            if (intelligenceLevel > 16)
            {
                if (intelligenceLevel < 19)
                {
                    // Troop id 18 also counts toward type 1, id 19 toward type 3, and FType 6 is
                    // shown under type 11.
                    if (dictFull.Any(x => GameStateStatic.troopsDict[x.Key].FType == 1 || x.Key == 18))
                    {
                        var mCard = Controls.get<ArmyMovingUnitCard>(goGrid).SetTroopType(1, intelligenceLevel);
                        mCard.ShowControl();
                        cards.Add(mCard);
                    }
                    if (dictFull.Any(x => GameStateStatic.troopsDict[x.Key].FType == 2))
                    {
                        var mCard = Controls.get<ArmyMovingUnitCard>(goGrid).SetTroopType(2, intelligenceLevel);
                        mCard.ShowControl();
                        cards.Add(mCard);
                    }
                    if (dictFull.Any(x => GameStateStatic.troopsDict[x.Key].FType == 3 || x.Key == 19))
                    {
                        var mCard = Controls.get<ArmyMovingUnitCard>(goGrid).SetTroopType(3, intelligenceLevel);
                        mCard.ShowControl();
                        cards.Add(mCard);
                    }
                    if (dictFull.Any(x => GameStateStatic.troopsDict[x.Key].FType == 11 || GameStateStatic.troopsDict[x.Key].FType == 6))
                    {
                        var mCard = Controls.get<ArmyMovingUnitCard>(goGrid).SetTroopType(11, intelligenceLevel);
                        mCard.ShowControl();
                        cards.Add(mCard);
                    }
                }
                else
                {
                    // One card per troop id and upgrade level pair, carrying the count merged over
                    // all armies.
                    foreach (var trp in dictFull)
                    {
                        foreach (var tr in trp.Value)
                        {
                            var mCard = Controls.get<ArmyMovingUnitCard>(goGrid).SetTroop(trp.Key,tr.Key,tr.Value,intelligenceLevel);
                            mCard.ShowControl();
                            cards.Add(mCard);
                        }
                    }
                }
            }
            
            // Reposition runs first so the child list includes the new cards. Rows are the child
            // count divided by four, rounded up. For example, 9 cards give 2, then 3 rows, so the
            // height is 25 + 900 = 925.
            goGrid.GetComponent<UIGrid>().Reposition();
            var count = goGrid.GetComponent<UIGrid>().GetChildList().Count / ColumnCount;
            if (goGrid.GetComponent<UIGrid>().GetChildList().Count % ColumnCount > 0)
                count++;
            goColliderBG.GetComponent<UIWidget>().height = 25 + ColliderHeight * count;
            // The collider is centred half its height below the widget's origin and sized to the
            // widget's width and height, so it spans the widget as it grows downward.
            goColliderBG.GetComponent<BoxCollider>().center =
                new Vector3(0, -goColliderBG.GetComponent<UIWidget>().height / 2f);
            goColliderBG.GetComponent<BoxCollider>().size = new Vector3(
                goColliderBG.GetComponent<UIWidget>().width,
                goColliderBG.GetComponent<UIWidget>().height
            );
            
            // The parent is refreshed after this card's size has changed. It is read as carrying
            // an ArmyMovingDetailsControl component.
            if (parentControl != null)
                parentControl.GetComponent<ArmyMovingDetailsControl>().UpdateControl();
            
            SetControlChanged();
        }
        
        public override void HideControl()
        {
            // Spawned cards are removed before the base hide runs.
            ClearCards();
            base.HideControl();
        }

        /// <summary>
        /// Each card is hidden and then removed before the list is emptied, so no references remain
        /// to cards already removed.
        /// </summary>
        private void ClearCards()
        {
            foreach (var card in cards)
            {
                card.HideControl();
                card.RemoveControl();
            }

            cards.Clear();
        }

        public ArmyMovingAllArmyGridCard SetParentControl(Control control)
        {
            parentControl = control;
            return this;
        }
        
        /// <summary>
        /// Sums the general attack bonus (2), a bonus chosen by the troop's FType, a per-troop-id
        /// bonus and a tier bonus. Types missing from the dictionary add 0. FTypes 4 and 5 share
        /// bonus 154 and each adds one more type of its own.
        /// </summary>
        private float getBonusAttackForArmyTroop(int troopId, Dictionary<int, float> bonuses)
        {
            float resultBonus = 0f;
            resultBonus += getBonusIfExist(2,bonuses); //general
            switch (GameStateStatic.troopsDict[troopId].FType)
            {
                case 1:
                    resultBonus += getBonusIfExist(27,bonuses); //inf
                    break;
                case 2:
                    resultBonus += getBonusIfExist(28,bonuses); //cav
                    break;
                case 3:
                    resultBonus += getBonusIfExist(29,bonuses); //ran
                    break;
                case 11:
                    resultBonus += getBonusIfExist(365,bonuses); //mag
                    break;
                case 5: // siege
                    resultBonus += getBonusIfExist(154,bonuses); //siege
                    resultBonus += getBonusIfExist(92,bonuses);
                    break;
                case 4:
                    resultBonus += getBonusIfExist(154,bonuses); //siege
                    resultBonus += getBonusIfExist(90,bonuses);
                    break;
            }
            if (Bonus.TROOPS_ATTACK_BONUS.ContainsKey(troopId))
                resultBonus += getBonusIfExist(Bonus.TROOPS_ATTACK_BONUS[troopId],bonuses);
            if (Bonus.ATTACK_TROOPS_BONUS_TYPES.ContainsKey(TroopHelper.getTroopTierById(troopId)))
                resultBonus += getBonusIfExist(Bonus.ATTACK_TROOPS_BONUS_TYPES[TroopHelper.getTroopTierById(troopId)],bonuses); //t1..t4
            return resultBonus;
        }
        
        /// <summary>
        /// Defence counterpart: general bonus 3, a bonus per FType, then a tier bonus. It has no
        /// siege cases and no per-troop-id lookup.
        /// </summary>
        private float getBonusDefenceForArmyTroop(int troopId, Dictionary<int, float> bonuses)
        {
            float resultBonus = 0f;
            resultBonus += getBonusIfExist(3,bonuses); // general
            switch (GameStateStatic.troopsDict[troopId].FType)
            {
                case 1:
                    resultBonus += getBonusIfExist(30,bonuses); //inf
                    break;
                case 2:
                    resultBonus += getBonusIfExist(31,bonuses); //cav
                    break;
                case 3:
                    resultBonus += getBonusIfExist(32,bonuses); //ran
                    break;
                case 11:
                    resultBonus += getBonusIfExist(366,bonuses); //mag
                    break;
            }
            if (Bonus.DEFENCE_TROOPS_BONUS_TYPES.ContainsKey(TroopHelper.getTroopTierById(troopId)))
                resultBonus += getBonusIfExist(Bonus.DEFENCE_TROOPS_BONUS_TYPES[TroopHelper.getTroopTierById(troopId)],bonuses); //t1..t4
            return resultBonus;
        }
        
        /// <summary>
        /// Returns 0 for a type no source supplied, so a missing bonus adds nothing.
        /// </summary>
        private float getBonusIfExist(int bonusType, Dictionary<int, float> bonuses)
        {
            if (bonuses.ContainsKey(bonusType))
                return bonuses[bonusType];
            return 0f;
        }
        
        /// <summary>
        /// Foreign armies below intelligence 13 show "???" in place of the troop total.
        /// </summary>
        private string getArmyCountLabelText(ManagedLabel mLabel)
        {
            if (intelligenceLevel < 13 && !_myArmy)
                return "???";
        
            return _armyCount.getFormattedNumber();
        }
        
        /// <summary>
        /// For reinforcements _attack holds summed defence, so the heading switches to match.
        /// </summary>
        private string getAttackLabelText(ManagedLabel mLabel)
        {
            if (_reinforcement)
                return Localization.Get("DEFENCE_COLON");
            
            return Localization.Get("ATTACK_COLON");
        }
        
        /// <summary>
        /// Below 13 a foreign army shows "???". Below 25, or for own armies or reinforcements, the
        /// exact total is shown rounded up. Otherwise 90% is shown: 1000.4 × 0.9 = 900.36, which
        /// shows as 901.
        /// </summary>
        private string getAttackCountLabelText(ManagedLabel mLabel)
        {
            if (intelligenceLevel < 13 && !_myArmy)
                return "???";
            
            if (intelligenceLevel < 25 || _myArmy || _reinforcement)
                return Mathf.CeilToInt(_attack).getFormattedNumber();
        
            return Mathf.CeilToInt(_attack * 0.9f).getFormattedNumber();
        }
        
    }
}
