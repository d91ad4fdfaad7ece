/*
 * Army rules computed from the shared GameState and GameStateStatic tables: march times paced by
 * the slowest troop's bonused speed, how far an army reaches around the player's city, carrying
 * capacity, and which armies and trade carriages the player may see. The list builders first
 * narrow GameState.armysList to armies tied to the player's cities. They then drop foreign armies
 * whose owner is concealed or that the city's intelligence level (zero or less) hides, and append
 * incoming alliance attacks reduced to one army per group. The two diff methods compare a fresh
 * list with a snapshot keyed by army id.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace dalbelix.data.model
{
    public class ArmyHelper
    {
        /// <summary>
        /// Codes compared with Army.MissionType throughout this class; no constant here has the
        /// value 7.
        /// </summary>
        public const int MISSION_TYPE_ATTACK = 1;
        public const int MISSION_TYPE_PLUNDER = 2;
        public const int MISSION_TYPE_DEFENCE = 3;
        public const int MISSION_TYPE_COMEBACK = 4;
        public const int MISSION_TYPE_SCOUTING = 5;
        public const int MISSION_TYPE_ATTACK_FIELD = 6;
        public const int MISSION_TYPE_REFOUND_CAMP = 8;
        public const int MISSION_TYPE_FOUND_CAMP = 9;
        public const int MISSION_TYPE_ATTACK_MONSTER = 10;
        public const int MISSION_TYPE_ATTACK_HYBRIDE = 11;

        /// <summary>
        /// Base reach, in the same units as the x and y decoded from CellCoordinates, before
        /// getMaxArmyMovingDistance adds its bonus.
        /// </summary>
        public const int ARMY_MOVEMENT_DISTANCE_DEFAULT = 200;

        /// <summary>
        /// The hero's speed comes from heroStaticsDict for the hero's current level and is
        /// multiplied by 1 plus bonus 218: a base of 10 with a bonus of 0.5 passes 15 to
        /// walkTimeBetweenCoords.
        /// </summary>
        public static int getHeroTimeToWalk(int srcCoords, int destCoords)
        {
            double heroSpeedupBonus = 1 + Bonus.getBonusAmountByType(218, true);
            double heroSpeed = GameStateStatic.heroStaticsDict[GameState.selfHero.Level].HeroSpeed * heroSpeedupBonus;
            int time = DALBELIXHelper.walkTimeBetweenCoords(srcCoords, destCoords, heroSpeed);
            return time;
        }

        public static int getTimeToWalk(List<int> troops, int srcCoords, int destCoords, bool hero = false, bool clanAttack = false)
        {
            double speed = getArmiesMinSpeed(troops, hero, clanAttack);
            int time = DALBELIXHelper.walkTimeBetweenCoords(srcCoords, destCoords, speed);
            return time;
        }


        /// <summary>
        /// Returns the lowest per-troop speed after bonuses. An empty troopsIds returns -1, because
        /// the sentinel is never replaced.
        /// </summary>
        public static double getArmiesMinSpeed(List<int> troopsIds, bool hero = false, bool clanAttack = false)
        {
            double minSpeed = -1;
            double armySpeed = 0;

            // One multiplier is shared by every troop: 1 plus bonus 165, plus the dynamic bonuses
            // of that type when hero is true, plus bonus 298 for a clan attack.
            double bonusSpeed = 1 + Bonus.getBonusAmountByType(165, false);
            if (hero)
            {
                bonusSpeed += Bonus.getDynamicBonusesByType(165);
            }
            if (clanAttack)
            {
                bonusSpeed += Bonus.getBonusAmountByType(298, false);
            }
            foreach (int troopId in troopsIds)
            {
                // Each id must be present in troopsDict. Speed 10 with a shared multiplier of 1.2
                // and a troop speedup of 0.1 gives 10 * 1.3 = 13.
                Troop troop = GameStateStatic.troopsDict[troopId];
                armySpeed = troop.Speed * (bonusSpeed + troop.getTroopSpeedupBonus(hero));
                if (minSpeed == -1 || armySpeed < minSpeed)
                {
                    minSpeed = armySpeed;
                }
            }
            return minSpeed;
        }

        public static int getMaxArmyMovingDistance()
        {
            int maxDistance = ARMY_MOVEMENT_DISTANCE_DEFAULT;
            // The bonus is truncated to int: 25.7 gives a reach of 225.
            maxDistance += (int)Bonus.getBonusAmountByType(36, true);
            return maxDistance;
        }

        public static bool canArmyAttackOnDistance(Vector3 targetCoord)
        {
            // Decodes x = value % 10000 and y = value / 10000, so 1230456 gives (456, 123); the
            // two-argument Vector3 leaves z at 0.
            Vector3 selfCoord = new Vector3(GameState.selfCity.CellCoordinates % 10000, GameState.selfCity.CellCoordinates / 10000);
            int maxDistance = getMaxArmyMovingDistance();

            // The test is a square, not a circle. With the city at (100, 100) and a reach of 200,
            // any target with x and y both between -100 and 300 inclusive passes, corners
            // included.
            if ((int)targetCoord.x > (int)selfCoord.x + maxDistance || (int)targetCoord.x < (int)selfCoord.x - maxDistance ||
                (int)targetCoord.y > (int)selfCoord.y + maxDistance || (int)targetCoord.y < (int)selfCoord.y - maxDistance)
            {
                return false;
            }
            return true;
        }

        public static List<TradeCarriage> getTradeCarriagesList()
        {
            List<TradeCarriage> tradeCarriages = new List<TradeCarriage>();
            int intelligenceLivel = GameState.selfCity.GetIntelligenceLevel();
            // Own carriages are always kept. A foreign one is dropped when its home and
            // destination city are the same, or when intelligence is zero or less. The list order
            // is kept.
            foreach (TradeCarriage tradeCarriage in GameState.tradeCarriagesList)
            {
                if (tradeCarriage.HomeCityId != GameState.selfCityId && tradeCarriage.HomeCityId == tradeCarriage.DestCityId)
                {
                    continue;
                }
                if (tradeCarriage.HomeCityId != GameState.selfCityId && intelligenceLivel <= 0)
                {
                    continue;
                }
                tradeCarriages.Add(tradeCarriage);
            }
            return tradeCarriages;
        }

        public static List<Army> getAllArmyList()
        {
            List<Army> resList = new List<Army>();

            // The Where below keeps armies whose home, last or stationed city belongs to the
            // player, or whose destination does when it is not a clan attack. The loop then
            // removes what the player should not see.
            List<int> myCitiesId = CityHelper.getCitiesListByUserId(GameState.selfUserId).Select(city => city.Id).ToList();
            //Выбираем всех с одной из моих городов
            List<Army> armiesList = GameState.armysList.Where(x => myCitiesId.Contains(x.HomeCityId) || (myCitiesId.Contains(x.DestCityId) && x.ClanAttack == 0) || myCitiesId.Contains(x.LastCityId) || myCitiesId.Contains(x.StationedCityId)).ToList();
            int intelligenceLevel = GameState.selfCity.GetIntelligenceLevel();
            foreach (Army army in armiesList)
            {
                //если не наши армии - проверяем на наличие маркировки
                if (army.UserId != GameState.selfUserId)
                {
                    if (isArmyUnderConcealment(army) || intelligenceLevel <= 0)
                    {
                        continue;
                    }
                }
                // The checks that follow test the home city, not UserId. An army whose home is not
                // one of the player's cities is hidden while returning, scouting or founding a
                // camp, and during the field and camp missions while MoveFinish > 0 and MoveStart
                // == 0.
                if (army.MissionType == MISSION_TYPE_COMEBACK && !myCitiesId.Contains(army.HomeCityId))
                {
                    continue;
                }

                if (army.MissionType == MISSION_TYPE_ATTACK_FIELD && !myCitiesId.Contains(army.HomeCityId) && army.MoveFinish > 0 && army.MoveStart == 0)
                {
                    continue;        // на стадии добычи на поле, кроме собственных армий
                }
                if (army.MissionType == MISSION_TYPE_REFOUND_CAMP && !myCitiesId.Contains(army.HomeCityId) && army.MoveFinish > 0 && army.MoveStart == 0)
                {
                    continue;        // на стадии разворота, кроме собственных армий
                }

                //свернувшийся в лагерь, кроме собственных армий
                if (army.MissionType == MISSION_TYPE_FOUND_CAMP && !myCitiesId.Contains(army.HomeCityId))
                {
                    continue;
                }

                // This test goes by UserId, so the player's own member armies stay.
                if ( army.ClanAttack == 1 &&  army.UserId!= GameState.selfUserId && army.InitiatorArmyId> 0 )
                {
                    continue;    // членские - только основные (кроме собственных армий)
                }

                if (army.MissionType == MISSION_TYPE_SCOUTING && !myCitiesId.Contains(army.HomeCityId))
                {
                    continue;
                }
                resList.Add(army);
            }
            // The appended alliance attacks skip the intelligence check above; they only have to
            // be unconcealed.
            resList.AddRange(getIncomingAllianceAttacks(myCitiesId));
            return resList;
        }


        /// <summary>
        /// Has no UserId, intelligence or mission-type filter, unlike getAllArmyList. It only needs
        /// a destination among the player's cities, different home and destination, no clan attack
        /// and no concealment.
        /// </summary>
        public static List<Army> getOtherArmiesList()
        {
            List<int> myCities = CityHelper.getCitiesListByUserId(GameState.selfUserId).Select(city => city.Id).ToList();
            List<Army> resList = GameState.armysList.Where(x => ( (x.HomeCityId != x.DestCityId) && (x.DestCityId == GameState.selfCityId || myCities.Contains(x.DestCityId)) && x.ClanAttack == 0 && !isArmyUnderConcealment(x))).ToList();
            resList.AddRange(getIncomingAllianceAttacks(myCities));
            return resList;
        }

        /// <summary>
        /// Groups incoming clan-attack armies from outside the player's cities by InitiatorArmyId,
        /// or by their own Id when that is 0. The initiator's army takes the slot whenever it
        /// appears; otherwise the first member seen keeps it.
        /// </summary>
        public static List<Army> getIncomingAllianceAttacks(List<int> myCitiesId)
        {
            Dictionary<int, Army> allianceAttackDict = new Dictionary<int, Army>();

            List<Army> allianceAttacks = GameState.armysList.Where(x => (myCitiesId.Contains(x.DestCityId) && !myCitiesId.Contains(x.HomeCityId) && x.ClanAttack == 1 && !isArmyUnderConcealment(x))).ToList();
            //Не вытаскиваем армии с сбора с членскими,  главная армия была с сбора, второстепенные в поиске
            foreach (Army army in allianceAttacks)
            {
                // Member 7 with initiator 5 is stored under key 5; army 5 itself, with
                // InitiatorArmyId 0, replaces it later. Without army 5, member 7 stands for the
                // group.
                int clanArmyId = army.InitiatorArmyId > 0 ? army.InitiatorArmyId : army.Id;
                if (allianceAttackDict.ContainsKey(clanArmyId) && army.InitiatorArmyId == 0)
                {
                    allianceAttackDict[clanArmyId] = army;
                }
                else if (!allianceAttackDict.ContainsKey(clanArmyId))
                {
                    allianceAttackDict.Add(clanArmyId, army);
                }
            }
            return allianceAttackDict.Values.ToList();
        }

        /// <summary>
        /// Keeps clan attacks in which the player has at least one army in clanAttackArmysList.
        /// </summary>
        public static List<ClanAttack> getAllianceAttackList()
        {
            List<ClanAttack> resList = new List<ClanAttack>();
            foreach (ClanAttack attack in GameState.clanAttacksList)
            {
                if (GameState.clanAttackArmysList.Exists(x => x.ClanAttackId == attack.Id && x.UserId == GameState.selfUserId))
                {
                    resList.Add(attack);
                }
            }

            return resList;
        }


        /// <summary>
        /// Concealment is per owner: every army of a user listed in concealmentList counts as
        /// concealed.
        /// </summary>
        public static bool isArmyUnderConcealment(Army army)
        {
            return GameState.concealmentList.Contains(army.UserId);
        }

        public static bool isArmyStayingOnResourceField(Army army)
        {
            // Unlike the field test in getAllArmyList, a DestCityId of 0 also counts.
            return army.MissionType == MISSION_TYPE_ATTACK_FIELD && army.MoveFinish > 0 && (army.MoveStart == 0 || army.DestCityId == 0);
        }

        /// <summary>
        /// Each troop type adds Ceiling(Capacity * TroopCount * (shared bonus + its own bonus)), so
        /// rounding up happens per type. Capacity 40, 5 troops and a factor of 1.25 give 250. An
        /// empty list gives 0, and the total is never below 0.
        /// </summary>
        public static int getArmyCapacity(List<ArmyTroop> troops, bool hero)
        {
            int capacity = 0;

            float capacityBonus = 1f + Bonus.getBonusAmountByType(14, hero);

            foreach (ArmyTroop troop in troops)
            {
                Troop troopData = GameStateStatic.troopsDict[troop.TroopId];
                capacity += (int)System.Math.Ceiling(troopData.Capacity * troop.TroopCount * (capacityBonus + troopData.getTroopCapacityBonus(hero)));
            }
            return System.Math.Max(0, capacity);
        }



        /// <summary>
        /// Counts armies of other users aimed at one of the player's cities on refound camp, field
        /// attack, attack, ATTACK_HYBRIDE or plunder missions. Defence, comeback, scouting, camp
        /// founding and monster missions are never counted.
        /// </summary>
        public static int getIncomingAttacksCount(List<Army> armies)
        {
            int count = 0;
            List<int> myCityIds = CityHelper.getCitiesListByUserId(GameState.selfUserId).Select(c => c.Id).ToList();
            foreach (Army army in armies)
            {
                if (army.MissionType == MISSION_TYPE_REFOUND_CAMP || army.MissionType == MISSION_TYPE_ATTACK_FIELD || army.MissionType == MISSION_TYPE_ATTACK
                || army.MissionType == MISSION_TYPE_ATTACK_HYBRIDE || army.MissionType == MISSION_TYPE_PLUNDER)
                {
                    if (army.UserId != GameState.selfUserId && myCityIds.Contains(army.DestCityId))
                    {
                        count++;
                    }
                }
            }
            return count;
        }

        /// <summary>
        /// Returns true at the first new army whose id is missing from oldArmies, or whose
        /// MissionType, LastCoordinates, DestCoordinates or StationedCityId changed. MoveStart and
        /// MoveFinish are ignored here. After the loop, any entry left in unmatchedOldArmies makes
        /// the result true.
        /// </summary>
        public static bool armiesListsDiffer(Dictionary<int, Army> oldArmies, List<Army> newArmies)
        {
            List<Army> unmatchedOldArmies = oldArmies.Values.ToList();
            foreach (Army army in newArmies)
            {
                //проверяем что нового говна не появилось
                if (!oldArmies.ContainsKey(army.Id))
                {
                    return true;
                }

                Army oldArmy = oldArmies[army.Id];

                //проверяем что параметры ключевые не изменились
                if (oldArmy.MissionType != army.MissionType ||
                    oldArmy.LastCoordinates != army.LastCoordinates ||
                    oldArmy.DestCoordinates != army.DestCoordinates ||
                    oldArmy.StationedCityId != army.StationedCityId)
                {
                    return true;
                }
                unmatchedOldArmies.Remove(army);

            }
            // Two empty inputs give false.
            return unmatchedOldArmies.Count > 0;
        }

        /// <summary>
        /// Same check as armiesListsDiffer, but a change in MoveStart or MoveFinish also counts,
        /// so a retimed march is reported.
        /// </summary>
        public static bool armiesListsDifferForWarBlock(Dictionary<int, Army> oldArmies, List<Army> newArmies)
        {
            List<Army> unmatchedOldArmies = oldArmies.Values.ToList();
            foreach (Army army in newArmies)
            {
                //проверяем что нового говна не появилось
                if (!oldArmies.ContainsKey(army.Id))
                {
                    return true;
                }

                Army oldArmy = oldArmies[army.Id];

                //проверяем что параметры ключевые не изменились
                if (oldArmy.MissionType != army.MissionType ||
                    oldArmy.LastCoordinates != army.LastCoordinates ||
                    oldArmy.DestCoordinates != army.DestCoordinates ||
                    oldArmy.StationedCityId != army.StationedCityId ||
                    oldArmy.MoveStart != army.MoveStart ||
                    oldArmy.MoveFinish != army.MoveFinish)
                {
                    return true;
                }
                unmatchedOldArmies.Remove(army);

            }
            return unmatchedOldArmies.Count > 0;
        }

        public static int getCapturedResourcesForFild(Army army)
        {
            // The five Store amounts added together and cast to int.
            return (int)(army.StoreFood + army.StoreIron + army.StoreSilver + army.StoreStone + army.StoreWood);
        }
    }
}
