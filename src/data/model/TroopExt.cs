/*
 * Extension methods on Troop that work out gameplay values for a unit. They combine the unit's own
 * fields with bonus totals from Bonus, research levels from ResearchHelper, tiers from TroopHelper
 * and the current city from GameState.selfCity. Production time and resource costs multiply a base
 * value by a factor that starts at 1 and has bonus amounts subtracted from it. Attack, defence,
 * speed, capacity and upkeep bonuses start at 0 and add amounts chosen by the troop's FType, Id or
 * tier. GetCountUnitForHire runs the per-resource cost methods against the city's stores to cap a
 * requested count, and getTroopDefence builds its totals from the getDefBonusFrom* methods, which
 * rest on getMainDefBonus and getBonusIfExist.
 */
using alvavex.ga.model;
using dalbelix.game.model;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace dalbelix.data.model
{
    /// <summary>
    /// The class keeps no state of its own, so the methods that read bonuses, research or the city
    /// return values that follow whatever that shared state holds at the moment of the call.
    /// </summary>
    public static class TroopExt
    {
        /*
         * Возвращает время производства юнита с учетом бонусов постоянных и
                динамических(опционально)
            count - количество юнитов
        */

        public static int GetProductionTime(this Troop self, int count = 1, bool withDynamic = true)
        {
            // The factor starts at 1 and each matching bonus is subtracted from it; total bonuses
            // of 0.25 leave 0.75, so the time drops to three quarters of the base.
            float decreaseProductTime = 1f;
            // Bonus type 17 applies to every troop whatever its FType, and withDynamic is passed
            // through so a caller can leave dynamic bonuses out of the result.
            decreaseProductTime -= Bonus.getBonusAmountByType(17, withDynamic);
			// At most one FType-specific bonus is subtracted; FTypes 4 and 5 share type 102, and
			// any FType not listed gets only the general reduction.
			switch (self.FType)
			{
				case 1:
                    decreaseProductTime -= Bonus.getBonusAmountByType(99, withDynamic);
					break;
				case 2:
                    decreaseProductTime -= Bonus.getBonusAmountByType(100, withDynamic);
					break;
				case 3:
                    decreaseProductTime -= Bonus.getBonusAmountByType(101, withDynamic);
					break;
                case 11:
                    decreaseProductTime -= Bonus.getBonusAmountByType(472, withDynamic);
					break;
                case 4:
                case 5:
                    decreaseProductTime -= Bonus.getBonusAmountByType(102, withDynamic);
					break;
                case 10:
                    decreaseProductTime -= Bonus.getBonusAmountByType(104, withDynamic);
                    break;

            }

            // The productivity map is keyed by productivity type; the indexer below throws
            // KeyNotFoundException if the troop's ProductivityType has no entry.
            Dictionary<int, int> productivityDictionary = GameState.selfCity.productivity();
            // Productivity is held as a float so the divisions below are done in floating point
            // rather than integer arithmetic.
            float unitProductivity = productivityDictionary[self.ProductivityType];
            // Dividing the hourly rate by 3600 gives a per-second rate, so the quotient is in
            // seconds: ProductivityAmount 100, count 2 and productivity 7200 per hour give 200 / 2
            // = 100 seconds.
            int maxSourcePerCity =(int) Math.Round(self.ProductivityAmount * count / (unitProductivity / 3600f));
            // The bonus factor is applied after the base time is rounded, and Ceiling makes any
            // fractional second count as a whole one: 101 × 0.75 = 75.75 becomes 76.
            maxSourcePerCity = (int) Math.Ceiling(maxSourcePerCity * decreaseProductTime);
            
            return maxSourcePerCity;
        }


        /// <summary>
        /// Returns the building-type and science-type restrictions recorded for this troop's Id, or
        /// an empty list when none exist.
        /// </summary>
        public static List<TroopRestriction> GetTroopRestriction(this Troop self)
        {
            // Sorting by restriction Id gives callers the same order on every call, whatever the
            // order of the static list.
            return GameStateStatic.troopRestrictionsList
                .Where(x => x.TroopId == self.Id && (x.FType == CommonConstants.RESTRICTION_TYPE_BUILDING || x.FType == CommonConstants.RESTRICTION_TYPE_SCIENCE))
                .OrderBy(x => x.Id)
                .ToList();
        }
        
        /*
             * Возвращает количество требуемого топлива для активации юнита с учетом бонусов 
             * unitCount - количество юнитов
            */
        public static long GetCostFuel(this Troop self, int unitCount)
        {
            // The base cost is widened to long before it is multiplied by the count, then scaled
            // by the shared bonus factor and rounded to the nearest whole number, with ties going
            // to the even neighbour; CostStone 50, three units and a factor of 0.9 give 135. The
            // fuel cost is read from CostStone.
            long costStone = (long)Math.Round((long)self.CostStone * unitCount * self.GetBonusCost());
            return costStone;
        }
        /*
             * Возвращает количество требуемой энергии для активации юнита с учетом бонусов 
             * unitCount - количество юнитов
             */
        public static long GetCostEnergy(this Troop self,  int unitCount)
        {
            // Same rule as the fuel cost, with the energy amount read from CostFood.
            long costFood = (long)Math.Round((long)self.CostFood * unitCount * self.GetBonusCost());
            return costFood;
        }
        /*
             * Возвращает количество требуемого метала для активации юнита с учетом бонусов 
             * unitCount - количество юнитов
             */
        public static long GetCostMetal(this Troop self,  int unitCount)
        {
            // Same rule as the fuel cost, with the metal amount read from CostIron.
            long costIron = (long)Math.Round((long)self.CostIron * unitCount * self.GetBonusCost());
            return costIron;
        }
        /*
             * Возвращает количество требуемых денег для активации юнита с учетом бонусов 
             * unitCount - количество юнитов
             */
        public static long GetCostMoney(this Troop self,  int unitCount)
        {
            // Same rule as the fuel cost, with the money amount read from CostSilver.
            long costSilver = (long)Math.Round((long)self.CostSilver * unitCount * self.GetBonusCost());
            return costSilver;
        }
        /*
             * Возвращает количество требуемого пластика для активации юнита с учетом бонусов 
             * unitCount - количество юнитов
             */
        public static long GetCostPlastic(this Troop self, int unitCount)
        {
            // Same rule as the fuel cost, with the plastic amount read from CostWood.
            long costWood = (long)Math.Round((long)self.CostWood * unitCount * self.GetBonusCost());
            return costWood;
        }
        /*
             * Возвращает коэффициент бонуса, который применяется к ресурсам с учетом бонусов 
             */
        private static float GetBonusCost(this Troop self)
        {
            // The one factor built here scales all five resource costs. It starts at 1, general
            // bonus 13 is subtracted for every troop, and then at most one Id-specific and at most
            // one FType-specific bonus follow, each always counting dynamic bonuses.
            float decreaseCost = 1f;
            decreaseCost -= Bonus.getBonusAmountByType(13, true);
            // Each troop Id from 1 to 19 has its own cost-reduction bonus type; any other Id gets
            // no Id-specific reduction.
            switch (self.Id)
            {
				case 3:
                    decreaseCost -= Bonus.getBonusAmountByType(142, true);
					break;
                case 7:
					decreaseCost -= Bonus.getBonusAmountByType(143, true);
					break;
                case 14:
                    decreaseCost -= Bonus.getBonusAmountByType(144, true);
                    break;
				case 11:
                    decreaseCost -= Bonus.getBonusAmountByType(145, true);
					break;
                case 16:
                    decreaseCost -= Bonus.getBonusAmountByType(147, true);
                    break;
				case 1:
                    decreaseCost -= Bonus.getBonusAmountByType(148, true);
					break;
                case 5:
                    decreaseCost -= Bonus.getBonusAmountByType(149, true);
					break;
				case 9:
                    decreaseCost -= Bonus.getBonusAmountByType(150, true);
					break;
                case 18:
                    decreaseCost -= Bonus.getBonusAmountByType(152, true);
                    break;
                case 19:
                    decreaseCost -= Bonus.getBonusAmountByType(159, true);
                    break;
                case 17:
                    decreaseCost -= Bonus.getBonusAmountByType(135, true);
                    break;
				case 2:
                    decreaseCost -= Bonus.getBonusAmountByType(153, true);
					break;
				case 6:
                    decreaseCost -= Bonus.getBonusAmountByType(155, true);
					break;
                case 10:
                    decreaseCost -= Bonus.getBonusAmountByType(157, true);
					break;
                case 13:
                    decreaseCost -= Bonus.getBonusAmountByType(158, true);
					break;
				case 4:                     
					decreaseCost -= Bonus.getBonusAmountByType(208, true);
					break;
				case 8:
                    decreaseCost -= Bonus.getBonusAmountByType(209, true);
					break;
                case 12:                  
					decreaseCost -= Bonus.getBonusAmountByType(210, true);
					break;
                case 15:                         
					decreaseCost -= Bonus.getBonusAmountByType(207, true);
					break;

            }

            
            // This second reduction stacks with the Id-based one: general 0.1, Id 0.05 and FType
            // 0.05 give a factor of 0.8. FTypes other than 1, 2, 3, 10 and 11 add nothing here.
            switch (self.FType)
            {
                case 1:
                    decreaseCost -= Bonus.getBonusAmountByType(173, true);
                    break;
                case 2:
                    decreaseCost -= Bonus.getBonusAmountByType(171, true);
                    break;
                case 3:
                    decreaseCost -= Bonus.getBonusAmountByType(172, true);
                    break;
                case 10:
                    decreaseCost -= Bonus.getBonusAmountByType(105, true);
                    break;
				case 11:
                    decreaseCost -= Bonus.getBonusAmountByType(471, true);
					break;
            }
            
            // If the bonuses add up to 1 or more, the factor is 0 or negative, so the cost methods
            // return 0 or less and GetCountUnitForHire then skips those resources because their
            // unit cost is not above 0.
            return decreaseCost;
        }

        /*
            Возвращает максимальное количество юнитов, которое можно время производства юнита с учетом бонусов постоянных и
                динамических(опционально)
            maxCount - максимальное количество юнитов
        */
public static long GetCountUnitForHire(this Troop self, long maxCount)
{
              // count starts at the requested maximum, and each resource block below can only
              // lower it. The result is the largest count that every needed resource store can pay
              // for.
              var count = maxCount;

              // A resource whose one-unit cost rounds to 0 or less is skipped entirely, so it
              // never limits the count.
              if (self.GetCostFuel(1) > 0)
              {
                  // The store is read from the current city at call time.
                  var storeFuel = GameState.selfCity.getStoreFuel();
                  // If any resource that is actually needed has an empty store, nothing can be
                  // hired, so the method returns 0 at once without checking the remaining
                  // resources.
                  if (storeFuel <= 0)
                  {
                      return 0;
                  }

                  // First estimate: store divided by one-unit cost, floored and capped at the
                  // current count; a store of 1000 and a unit cost of 30 give 33.
                  count = (int)Math.Min(count, Math.Floor(storeFuel / (float)self.GetCostFuel(1)));
                  
                  // A rounded total cost is not always the rounded one-unit cost times the count.
                  // With CostStone 3 and factor 0.8 the unit cost rounds to 2, so a store of 10
                  // estimates 5 units, but 5 units cost 12. The loop steps down to 4 units, which
                  // cost round(9.6) = 10 and fit.
                  while (self.GetCostFuel((int)count) > storeFuel)
                  {
                      count--;
                  }
                  // It then steps up while one more unit still fits, never past maxCount. In the
                  // example 5 units cost 12 > 10, so the count stays at 4.
                  while (count < maxCount && self.GetCostFuel((int)count + 1) <= storeFuel)
                  {
                      count++;
                  }

                  // maxCount is lowered to this resource's limit so that the upward step in later
                  // blocks cannot go above what an earlier resource allows.
                  maxCount = count;
              }
              if (self.GetCostEnergy(1) > 0) 
              {
                  var storeEnergy = GameState.selfCity.getStoreEnergy();
                  if (storeEnergy <= 0)
                  {
                      return 0;
                  }
                        
                  // The energy estimate starts from the count already limited by fuel, so the
                  // minimum across resources carries forward.
                  count = (int)Math.Min(count, Math.Floor(storeEnergy / (float)self.GetCostEnergy(1)));
                  
                  while (self.GetCostEnergy((int)count) > storeEnergy)
                  {
                      count--;
                  }
                  while (count < maxCount && self.GetCostEnergy((int)count + 1) <= storeEnergy)
                  {
                      count++;
                  }

                  // The upward search for the next resources is capped at the limit set here.
                  maxCount = count;
              }
              if (self.GetCostMetal(1) > 0) 
              {
                  var storeMetal = GameState.selfCity.getStoreMetal();
                  if (storeMetal <= 0)
                  {
                      return 0;
                  }
                        
                  // The metal check uses the same down-then-up adjustment around a floored
                  // estimate.
                  count = (int)Math.Min(count, Math.Floor(storeMetal / (float)self.GetCostMetal(1)));
                  
                  while (self.GetCostMetal((int)count) > storeMetal)
                  {
                      count--;
                  }
                  while (count < maxCount && self.GetCostMetal((int)count + 1) <= storeMetal)
                  {
                      count++;
                  }

                  // The cap is lowered again before the money check.
                  maxCount = count;

                  
              }
              if (self.GetCostMoney(1) > 0) 
              {
                  var storeMoney = GameState.selfCity.getStoreMoney();
                  if (storeMoney <= 0)
                  {
                      return 0;
                  }

                  // The money check repeats the pattern with the money store and cost.
                  count = (int)Math.Min(count, Math.Floor(storeMoney / (float)self.GetCostMoney(1)));
                  
                  while (self.GetCostMoney((int)count) > storeMoney)
                  {
                      count--;
                  }
                  while (count < maxCount && self.GetCostMoney((int)count + 1) <= storeMoney)
                  {
                      count++;
                  }
                  
                  maxCount = count;
              }
              if (self.GetCostPlastic(1) > 0) 
              {
                  var storePlastic = GameState.selfCity.getStorePlastic();
                  if (storePlastic <= 0)
                  {
                      return 0;
                  }
                  
                  // Plastic is the last resource checked, so its adjusted count is the final
                  // result.
                  count = (int)Math.Min(count, Math.Floor(storePlastic / (float)self.GetCostPlastic(1)));
                  
                  while (self.GetCostPlastic((int)count) > storePlastic)
                  {
                      count--;
                  }
                  while (count < maxCount && self.GetCostPlastic((int)count + 1) <= storePlastic)
                  {
                      count++;
                  }
              }

              // If none of the resources has a positive unit cost, the requested maxCount comes
              // back unchanged.
              return count;
        }


        /// <summary>
        /// Counts the restrictions on the troop's next research level that are not yet met; 0 means
        /// nothing blocks it.
        /// </summary>
        public static int GetNeededResearchRestrictionByUnitAndBuildingLevelCount(this Troop self)
        {
            var researchRestrictionArray = new List<ResearchRestriction>();
            // The troop's current research level decides which research entry is checked next.
            var unitLevel = ResearchHelper.GetUnitLevel(self.Id);
            // Research ids pack the troop Id and a level as Id × 100 + level, so troop 7 at level
            // 2 looks up research 703 for level 3.
            var pressResearchId = self.Id * 100 + unitLevel + 1;

            // First pass: restrictions that require another unit to have reached a given research
            // level.
            var researchRestrictionList = GameStateStatic.researchRestrictionsList.Where(x => x.ResearchId == pressResearchId && x.FType == CommonConstants.RESTRICTION_TYPE_RESEARCH_BY_UNIT_LEVEL).ToList();
            foreach (var researchRestriction in researchRestrictionList)
            {
                // The restriction Value packs a unit id and a level the same way as research ids:
                // 1205 means unit 12 at level 5.
                var researchUnitValue = researchRestriction.Value / 100;
                var researchUnitLevel = researchRestriction.Value % 100;
                
                var currentUnitLevel = ResearchHelper.GetUnitLevel(researchUnitValue);
                // The restriction counts as unmet only while that unit's current level is below
                // the required one.
                if (currentUnitLevel < researchUnitLevel)
	            {
                    researchRestrictionArray.Add(researchRestriction);
	            }
            }
            // Second pass: restrictions that require a city building at a given level.
            researchRestrictionList = GameStateStatic.researchRestrictionsList.Where(x => x.ResearchId == pressResearchId && x.FType == CommonConstants.RESTRICTION_TYPE_RESEARCH_BY_BUILDING_LEVEL).ToList();
            foreach (var researchRestriction in researchRestrictionList)
            {
                // The building Value uses the same packing: 1203 means building type 12 at level
                // 3.
                var researchBuildingType = researchRestriction.Value / 100;
                var researchBuildingLevel = researchRestriction.Value % 100;

                // checkCityBuildingByLevel takes the level first and the type second; a false
                // result marks the restriction as unmet.
                if (GameState.selfCity.checkCityBuildingByLevel(researchBuildingLevel,researchBuildingType) == false)
	            {
                    researchRestrictionArray.Add(researchRestriction);
	            }
            }
            return researchRestrictionArray.Count;
        }

        /// <summary>
        /// Returns every unit-level and building-level restriction on the troop's next research
        /// level, whether met or not, unit-level ones first. The next level is found with the same
        /// Id × 100 + level + 1 key as in the counting method.
        /// </summary>
        public static List<ResearchRestriction> CheckResearchRestrictionByUnitAndBuildingLevel(this Troop self)
        {
            var researchRestrictionArray = new List<ResearchRestriction>();
            var unitLevel = ResearchHelper.GetUnitLevel(self.Id);
            var pressResearchId = self.Id * 100 + unitLevel + 1;

            var researchRestrictionList = GameStateStatic.researchRestrictionsList.Where(x => x.ResearchId == pressResearchId && x.FType == CommonConstants.RESTRICTION_TYPE_RESEARCH_BY_UNIT_LEVEL).ToList();
            foreach (var researchRestriction in researchRestrictionList)
            {
                // The entries are copied in filter order, with no check against the current city
                // or research state.
                researchRestrictionArray.Add(researchRestriction);
            }
            researchRestrictionList = GameStateStatic.researchRestrictionsList.Where(x => x.ResearchId == pressResearchId && x.FType == CommonConstants.RESTRICTION_TYPE_RESEARCH_BY_BUILDING_LEVEL).ToList();
            foreach (var researchRestriction in researchRestrictionList)
            {
                researchRestrictionArray.Add(researchRestriction);
            }
            return researchRestrictionArray;
        }

        public static string GetName(this Troop self)
        {
            // A troop without a Name logs an error that includes its Id and returns null, so
            // callers must handle a null name.
            if (self.Name == null)
            {
                Debug.LogError("Для юнита ID="+self.Id+" не назначено Name");
                return null;
            }
            // The lookup key is the decimal string of Name.Value.Id, passed to the Get extension.
            return self.Name.Value.Id.ToString().Get();
        }



        /// <summary>
        /// Card image names add a suffix to Image: "tank" gives "tank_sm".
        /// </summary>
        public static string GetImageCard(this Troop self)
        {
            return self.Image + "_sm";
        }

        
        /// <summary>
        /// Icon names wrap Image with a prefix and a suffix: "tank" gives "icon_tank_miniature".
        /// </summary>
        public static string GetImageIcon(this Troop self)
        {
            return "icon_" + self.Image + "_miniature";
        }

        
        /// <summary>
        /// The large and small variant names append "_big" or "_small" to Image.
        /// </summary>
        public static string GetTrapImageBig(this Troop self)
        {
            return self.Image + "_big";
        }
        public static string GetTrapImageSmall(this Troop self)
        {
            return self.Image + "_small";
        }
        /*
             * Возвращает бонус атаки для юнита с учетом бонусов, которые нвходятся в БД 
             */
        public static float getAttackBonus(this Troop self)
        {
            // The attack bonus is additive from 0. It sums the research upgrade bonus of kind 1
            // for this Id, general bonus 2, the building bonus 13, a tier bonus when the tier has
            // an entry in the attack map, and at most one FType bonus.
            float bonusRes = 0f;

            bonusRes += ResearchHelper.GetUnitUpgradeBonusAmountByType(self.Id, 1);
		    bonusRes += Bonus.getBonusAmountByType(2, true);
			bonusRes += Bonus.getBonusFromBuilding(13);
            // The tier is looked up by Id, and the bonus is added only when
            // ATTACK_TROOPS_BONUS_TYPES has a key for it, so the indexer on the next line never
            // meets a missing key.
            if (Bonus.ATTACK_TROOPS_BONUS_TYPES.ContainsKey(TroopHelper.getTroopTierById(self.Id)))
			{
				bonusRes += Bonus.getBonusAmountByType(Bonus.ATTACK_TROOPS_BONUS_TYPES[TroopHelper.getTroopTierById(self.Id)], true);	
			}
            // Only FTypes 1, 2, 3, 6 and 11 add a type-specific attack bonus.
            switch (self.FType)
            {
                case 1:
                    bonusRes += Bonus.getBonusAmountByType(27, true);
                    break;
                case 2:
                    bonusRes += Bonus.getBonusAmountByType(28, true);
                    break;
                case 3:
                    bonusRes += Bonus.getBonusAmountByType(29, true);
                    break;
                case 11:
                    bonusRes += Bonus.getBonusAmountByType(365, true);
                    break;
                case 6:
                    bonusRes += Bonus.getBonusAmountByType(94, true);
                    break;
            }
            return bonusRes;
        }

        /*
             * Возвращает бонус бонус разрушения зданий юнита с учетом бонусов, которые нвходятся в БД 
             */
        public static float getDestructionBonus(this Troop self)
        {
            // Only FTypes 4 and 5 get a destruction bonus. Both add bonus 154, each adds its own
            // second bonus, and every other FType returns 0.
            float bonusRes = 0f;
            switch (self.FType)
            {
                case 5:
                    bonusRes += Bonus.getBonusAmountByType(154,true);
                    bonusRes += Bonus.getBonusAmountByType(92, true);
                    break;
                case 4:
                    bonusRes += Bonus.getBonusAmountByType(154, true);
                    bonusRes += Bonus.getBonusAmountByType(90, true);
                    break;
            }
            return bonusRes;
        }
        
          /*
             * Возвращает бонус защита для юнита с учетом бонусов, которые нвходятся в БД 
             */
        public static float getDefenceBonus(this Troop self)
        {
            // Defence follows the same additive pattern as attack, but with research upgrade kind
            // 2, general bonus 3 and the defence tier map, and without a building bonus.
            float bonusRes = 0f;
            bonusRes += ResearchHelper.GetUnitUpgradeBonusAmountByType(self.Id, 2);
			
			bonusRes += Bonus.getBonusAmountByType(3, true);
			
			if (Bonus.DEFENCE_TROOPS_BONUS_TYPES.ContainsKey(TroopHelper.getTroopTierById(self.Id)))
			{
				bonusRes += Bonus.getBonusAmountByType(Bonus.DEFENCE_TROOPS_BONUS_TYPES[TroopHelper.getTroopTierById(self.Id)], true);	
			}
			
			// FType 10 has a defence bonus here but no attack bonus, and FTypes 4 and 5 get none.
			switch (self.FType)
            {
                case 1:
                    bonusRes += Bonus.getBonusAmountByType(30, true);
                    break;
                case 2:
                    bonusRes += Bonus.getBonusAmountByType(31, true);
                    break;
                case 3:
                    bonusRes += Bonus.getBonusAmountByType(32, true);
                    break;
                case 11:
                    bonusRes += Bonus.getBonusAmountByType(366, true);
                    break;
                case 10:
                    bonusRes += Bonus.getBonusAmountByType(103, true);
                    break;
                case 6:
                    bonusRes += Bonus.getBonusAmountByType(95, true);
                    break;
            }
            return bonusRes;
        }


        /*
             * Возвращает бонус скорости для юнита с учетом бонусов, которые нвходятся в БД 
             */
        public static float getSpeedBonus(this Troop self)
        {
            // Speed adds general bonus 165, a tier bonus when the speed tier map has the troop's
            // tier, and one FType bonus.
            float bonusRes = 0f;
            bonusRes += Bonus.getBonusAmountByType(165, true);
			if (Bonus.SPEED_TROOPS_BONUS_TYPES.ContainsKey(TroopHelper.getTroopTierById(self.Id)))
			{
				bonusRes += Bonus.getBonusAmountByType(Bonus.SPEED_TROOPS_BONUS_TYPES[TroopHelper.getTroopTierById(self.Id)], true);	
			}
            // FTypes 4 and 5 use bonus types 91 and 93 here; getTroopSpeedupBonus uses the same
            // two types for troop Ids 18 and 19.
            switch (self.FType)
            {
                case 1:
                    bonusRes += Bonus.getBonusAmountByType(140, true);
                    break;
                case 2:
                    bonusRes += Bonus.getBonusAmountByType(156, true);
                    break;
                case 3:
                    bonusRes += Bonus.getBonusAmountByType(141, true);
                    break;
                case 11:
                    bonusRes += Bonus.getBonusAmountByType(465, true);
                    break;
                case 5:
                    bonusRes += Bonus.getBonusAmountByType(93, true);
                    break;
                case 4:
                    bonusRes += Bonus.getBonusAmountByType(91, true);
                    break;
            }         
            return bonusRes;
        }
        
        /*
             * Возвращает бонус переносимости для юнита с учетом бонусов, которые нвходятся в БД 
             */
        public static float getCapacityBonus(this Troop self)
        {
            // Capacity adds general bonus 14 plus one FType bonus for FTypes 1, 2, 3 and 11; other
            // FTypes get only the general part.
            float bonusRes = 0f;
            bonusRes += Bonus.getBonusAmountByType(14, true);

            switch (self.FType)
            {
                case 1:
                    bonusRes += Bonus.getBonusAmountByType(151, true);
                    break;
                case 2:
                    bonusRes += Bonus.getBonusAmountByType(164, true);
                    break;
                case 3:
                    bonusRes += Bonus.getBonusAmountByType(160, true);
                    break;
                case 11:
                    bonusRes += Bonus.getBonusAmountByType(368, true);
                    break;
            }

            return bonusRes;
        }

        public static float getUpkeepBonus(this Troop self)
        {
            // Upkeep reduction has no general part and starts at 0; each listed FType adds its own
            // amount.
            float bonusRes = 0f;

            switch (self.FType)
            {
                // FTypes 1, 2, 3 and 11 also add a tier bonus, each from its own tier map, and
                // only when that map has the troop's tier. FTypes 4 to 7 add one fixed bonus, and
                // any other FType returns 0.
                case 1:
                    bonusRes += Bonus.getBonusAmountByType(131, true);
					if (Bonus.REDUCTION_INFANTRY_UPKEEP_TIER_BONUS_TYPES.ContainsKey(TroopHelper.getTroopTierById(self.Id)))
					{
						bonusRes += Bonus.getBonusAmountByType(Bonus.REDUCTION_INFANTRY_UPKEEP_TIER_BONUS_TYPES[TroopHelper.getTroopTierById(self.Id)], true);	
					}
					break;
                case 2:
                    bonusRes += Bonus.getBonusAmountByType(132, true);
					if (Bonus.REDUCTION_CAVALRY_UPKEEP_TIER_BONUS_TYPES.ContainsKey(TroopHelper.getTroopTierById(self.Id)))
					{
						bonusRes += Bonus.getBonusAmountByType(Bonus.REDUCTION_CAVALRY_UPKEEP_TIER_BONUS_TYPES[TroopHelper.getTroopTierById(self.Id)], true);	
					}
					break;
                case 3:
                    bonusRes += Bonus.getBonusAmountByType(133, true);
					if (Bonus.REDUCTION_RANGE_UPKEEP_TIER_BONUS_TYPES.ContainsKey(TroopHelper.getTroopTierById(self.Id)))
					{
						bonusRes += Bonus.getBonusAmountByType(Bonus.REDUCTION_RANGE_UPKEEP_TIER_BONUS_TYPES[TroopHelper.getTroopTierById(self.Id)], true);	
					}
					break;
                case 11:
                    bonusRes += Bonus.getBonusAmountByType(459, true);
					if (Bonus.REDUCTION_MAGIC_UPKEEP_TIER_BONUS_TYPES.ContainsKey(TroopHelper.getTroopTierById(self.Id)))
					{
						bonusRes += Bonus.getBonusAmountByType(Bonus.REDUCTION_MAGIC_UPKEEP_TIER_BONUS_TYPES[TroopHelper.getTroopTierById(self.Id)], true);	
					}
					break;
                case 4:
                    bonusRes += Bonus.getBonusAmountByType(349, true);
                    break;
                case 5:
                    bonusRes += Bonus.getBonusAmountByType(350, true);
                    break;
                case 6:
                    bonusRes += Bonus.getBonusAmountByType(351, true);
                    break;
                case 7:
                    bonusRes += Bonus.getBonusAmountByType(352, true);
                    break;
            }

            return bonusRes;
        }

        //общая логика расчета Защит для юнита с учетом аргументов
        public static int getTroopDefence(this Troop troop, Dictionary<int, float> bonuses = null)
        {
            // Bonuses come only from the supplied dictionary, never from Bonus. Each of the four
            // defence stats is scaled by 1 plus its own bonus and truncated to int before the four
            // are summed: DefenceInf 100 with 0.155 gives 115.
            if (bonuses != null && bonuses.Count > 0)
            {
                int defenceInf = (int)(troop.DefenceInf * (1 + getDefBonusFromInfantry(troop, bonuses))); //выйграет за счет всех типов бонусов
                int defenceCav = (int)(troop.DefenceCav * (1 + getDefBonusFromCavalry(troop, bonuses))); //выйграет за счет всех типов бонусов
                int defenceRan = (int)(troop.DefenceRan * (1 + getDefBonusFromRange(troop, bonuses))); //выйграет за счет всех типов бонусов
                int defenceMag = (int)(troop.DefenceMag * (1 + getDefBonusFromMagic(troop, bonuses))); //выйграет за счет всех типов бонусов

                return (defenceInf + defenceCav + defenceRan + defenceMag);
            }

            // With a null or empty dictionary the four base defence values are summed unchanged.
            return troop.DefenceInf + troop.DefenceCav + troop.DefenceRan + troop.DefenceMag; //без бонусов базовый вариант
        }

        /// <summary>
        /// This is a plain static helper, not an extension. The multiplier starts at 1 and adds one
        /// FType bonus and one Id bonus, passing hasHero as the second argument of
        /// getBonusAmountByType. Capacity 50 with bonuses of 0.1 and 0.2 gives 65.
        /// </summary>
        public static float getTroopCapacity(Troop troop, bool hasHero = false)
        {
            float bonus = 1f;
            switch (troop.FType)
            {
                case 1:
                    bonus += Bonus.getBonusAmountByType(151, hasHero);
                    break;
                case 2:
                    bonus += Bonus.getBonusAmountByType(164, hasHero);
                    break;
                case 3:
                    bonus += Bonus.getBonusAmountByType(160, hasHero);
                    break;
                case 11:
                    bonus += Bonus.getBonusAmountByType(368, hasHero);
                    break;
            }

            // Ids 1 to 16 each have their own capacity bonus type; Ids 17 to 19 and any others add
            // nothing.
            switch (troop.Id)
            {
                case 3:
                    bonus += Bonus.getBonusAmountByType(186, hasHero);
                    break;
                case 7:
                    bonus += Bonus.getBonusAmountByType(187, hasHero);
                    break;
                case 14:
                    bonus += Bonus.getBonusAmountByType(190, hasHero);
                    break;
                case 11:
                    bonus += Bonus.getBonusAmountByType(188, hasHero);
                    break;
                case 16:
                    bonus += Bonus.getBonusAmountByType(445, hasHero);
                    break;
                case 1:
                    bonus += Bonus.getBonusAmountByType(59, hasHero);
                    break;
                case 5:
                    bonus += Bonus.getBonusAmountByType(71, hasHero);
                    break;
                case 9:
                    bonus += Bonus.getBonusAmountByType(438, hasHero);
                    break;
                case 2:
                    bonus += Bonus.getBonusAmountByType(65, hasHero);
                    break;
                case 6:
                    bonus += Bonus.getBonusAmountByType(77, hasHero);
                    break;
                case 10:
                    bonus += Bonus.getBonusAmountByType(83, hasHero);
                    break;
                case 13:
                    bonus += Bonus.getBonusAmountByType(89, hasHero);
                    break;
                case 4:
                    bonus += Bonus.getBonusAmountByType(189, hasHero);
                    break;
                case 8:
                    bonus += Bonus.getBonusAmountByType(435, hasHero);
                    break;
                case 12:
                    bonus += Bonus.getBonusAmountByType(191, hasHero);
                    break;
                case 15:
                    bonus += Bonus.getBonusAmountByType(192, hasHero);
                    break;
            }
            // The product stays a float; rounding, if any, is left to callers.
            return (troop.Capacity * bonus);
        }

        /// <summary>
        /// The bonus against infantry is the shared getMainDefBonus part plus an Id-specific
        /// amount; only Ids 1, 2, 5, 6, 10 and 13 have one.
        /// </summary>
        public static float getDefBonusFromInfantry(Troop troop, Dictionary<int, float> bonuses)
        {
            float bonusValue = getMainDefBonus(troop, bonuses);
            switch (troop.Id)
            {
                case 1:
                    bonusValue += getBonusIfExist(55, bonuses);
                    break;
                case 2:
                    bonusValue += getBonusIfExist(61, bonuses);
                    break;
                case 5:
                    bonusValue += getBonusIfExist(67, bonuses);
                    break;
                case 6:
                    bonusValue += getBonusIfExist(73, bonuses);
                    break;
                case 10:
                    bonusValue += getBonusIfExist(79, bonuses);
                    break;
                case 13:
                    bonusValue += getBonusIfExist(85, bonuses);
                    break;
            }
            return bonusValue;
        }

        /// <summary>
        /// The bonus against cavalry has the same structure as the infantry one, with its own bonus
        /// type per Id.
        /// </summary>
        public static float getDefBonusFromCavalry(Troop troop, Dictionary<int, float> bonuses)
        {
            float bonusValue = getMainDefBonus(troop, bonuses);
            switch (troop.Id)
            {
                case 1:
                    bonusValue += getBonusIfExist(56, bonuses);
                    break;
                case 2:
                    bonusValue += getBonusIfExist(62, bonuses);
                    break;
                case 5:
                    bonusValue += getBonusIfExist(68, bonuses);
                    break;
                case 6:
                    bonusValue += getBonusIfExist(74, bonuses);
                    break;
                case 10:
                    bonusValue += getBonusIfExist(80, bonuses);
                    break;
                case 13:
                    bonusValue += getBonusIfExist(86, bonuses);
                    break;
            }
            return bonusValue;
        }

        /// <summary>
        /// The bonus against ranged troops has the same structure, with its own bonus type per Id.
        /// </summary>
        public static float getDefBonusFromRange(Troop troop, Dictionary<int, float> bonuses)
        {
            float bonusValue = getMainDefBonus(troop, bonuses);
            switch (troop.Id)
            {
                case 1:
                    bonusValue += getBonusIfExist(57, bonuses);
                    break;
                case 2:
                    bonusValue += getBonusIfExist(63, bonuses);
                    break;
                case 5:
                    bonusValue += getBonusIfExist(69, bonuses);
                    break;
                case 6:
                    bonusValue += getBonusIfExist(75, bonuses);
                    break;
                case 10:
                    bonusValue += getBonusIfExist(81, bonuses);
                    break;
                case 13:
                    bonusValue += getBonusIfExist(87, bonuses);
                    break;
            }
            return bonusValue;
        }

        /// <summary>
        /// The bonus against magic has the same structure, with its own bonus type per Id.
        /// </summary>
        public static float getDefBonusFromMagic(Troop troop, Dictionary<int, float> bonuses)
        {
            float bonusValue = getMainDefBonus(troop, bonuses);
            switch (troop.Id)
            {
                case 1:
                    bonusValue += getBonusIfExist(369, bonuses);
                    break;
                case 2:
                    bonusValue += getBonusIfExist(370, bonuses);
                    break;
                case 5:
                    bonusValue += getBonusIfExist(371, bonuses);
                    break;
                case 6:
                    bonusValue += getBonusIfExist(372, bonuses);
                    break;
                case 10:
                    bonusValue += getBonusIfExist(373, bonuses);
                    break;
                case 13:
                    bonusValue += getBonusIfExist(374, bonuses);
                    break;
            }
            return bonusValue;
        }

        /// <summary>
        /// This shared part is added to each of the four per-attacker bonuses, so in
        /// getTroopDefence it raises all four defence stats. It uses the same tier map and FType
        /// ids 30, 31, 32 and 366 as getDefenceBonus, but reads the amounts from the dictionary
        /// instead of Bonus.
        /// </summary>
        public static float getMainDefBonus(Troop troop, Dictionary<int, float> bonuses)
        {
            float bonusValue = 0;
			// The tier is checked against the defence map before its bonus type is used as a
			// dictionary key.
			if (Bonus.DEFENCE_TROOPS_BONUS_TYPES.ContainsKey(TroopHelper.getTroopTierById(troop.Id)))
			{
				bonusValue += getBonusIfExist(Bonus.DEFENCE_TROOPS_BONUS_TYPES[TroopHelper.getTroopTierById(troop.Id)] ,bonuses);	
			}
            switch (troop.FType)
            {
                case 1:
                    bonusValue += getBonusIfExist(30, bonuses);
                    break;
                case 2:
                    bonusValue += getBonusIfExist(31, bonuses);
                    break;
                case 3:
                    bonusValue += getBonusIfExist(32, bonuses);
                    break;
                case 11:
                    bonusValue += getBonusIfExist(366, bonuses);
                    break;
            }
            return bonusValue;
        }

        /// <summary>
        /// A missing key contributes 0, so a dictionary may hold only some bonus types. The
        /// dictionary itself must not be null, because ContainsKey is called on it; getTroopDefence
        /// checks for null before it gets here.
        /// </summary>
        private static float getBonusIfExist(int bonusType, Dictionary<int, float> bonuses)
        {
            if (bonuses.ContainsKey(bonusType))
                return bonuses[bonusType];

            return 0;
        }

        public static string getTypeName(this Troop self)
        {
            // FType is mapped to a localization key. FTypes 4 and 5 share the same text, while 7,
            // 10 and any unknown value fall back to the number as a string.
            switch (self.FType)
            {
                 case 1:             
                    return Localization.Get("INFANTRY_TEXT");
                case 2:
                    return Localization.Get("LIGHT_TECHNICS");
                case 3:
                    return Localization.Get("HEAVY_TECHNICS");
                case 4:
                    return Localization.Get("MECHANIC_TEXT");
                case 5:
                    return Localization.Get("MECHANIC_TEXT");
                case 6:
                    return Localization.Get("SCOUTS");
                case 7:
                    return "" + self.FType;
                case 10:
                    return "" + self.FType;
                case 11:
                    return Localization.Get("AVIATION");
                default:
                    return "" + self.FType;
            }
        }
        /// <summary>
        /// The same mapping works on a raw type number, for callers that hold only the FType value.
        /// </summary>
        public static string getTroopTypeName(this int self)
        {
            switch (self)
            {

                case 1:
                    return Localization.Get("INFANTRY_TEXT");
                case 2:
                    return Localization.Get("LIGHT_TECHNICS");
                case 3:
                    return Localization.Get("HEAVY_TECHNICS");
                case 4:
                    return Localization.Get("MECHANIC_TEXT");
                case 5:
                    return Localization.Get("MECHANIC_TEXT");
                case 6:
                    return Localization.Get("SCOUTS");
                case 7:
                    return "" + self;
                case 10:
                    return "" + self;
                case 11:
                    return Localization.Get("AVIATION");
                default:
                    return "" + self;
            }
        }

       public static double getTroopSpeedupBonus(this Troop self, bool withDynamic = true)
       {
           // The result is a double sum: one Id-specific bonus for Ids 1 to 19, one FType bonus
           // for 1, 2, 3 and 11, and a tier bonus when the speed tier map has the tier.
           double bonusValue = 0;
                switch (self.Id)
                {
                    case 1:
                        bonusValue += Bonus.getBonusAmountByType(58, withDynamic);
                        break;
                    case 2:
                        bonusValue += Bonus.getBonusAmountByType(64, withDynamic);
                        break;
                    case 3:
                        bonusValue += Bonus.getBonusAmountByType(200, withDynamic);
                        break;
                    case 4:
                        bonusValue += Bonus.getBonusAmountByType(203, withDynamic);
                        break;
                    case 5:
                        bonusValue += Bonus.getBonusAmountByType(70, withDynamic);
                        break;
                    case 6:
                        bonusValue += Bonus.getBonusAmountByType(76, withDynamic);
                        break;
                    case 7:
                        bonusValue += Bonus.getBonusAmountByType(201, withDynamic);
                        break;
                    case 8:
                        bonusValue += Bonus.getBonusAmountByType(257, withDynamic);
                        break;
                    case 9:
                        bonusValue += Bonus.getBonusAmountByType(466, withDynamic);
                        break;
                    case 10:
                        bonusValue += Bonus.getBonusAmountByType(82, withDynamic);
                        break;
                    case 11:
                        bonusValue += Bonus.getBonusAmountByType(202, withDynamic);
                        break;
                    case 12:
                        bonusValue += Bonus.getBonusAmountByType(205, withDynamic);
                        break;
                    case 13:
                        bonusValue += Bonus.getBonusAmountByType(88, withDynamic);
                        break;
                    case 14:
                        bonusValue += Bonus.getBonusAmountByType(204, withDynamic);
                        break;
                    case 15:
                        bonusValue += Bonus.getBonusAmountByType(206, withDynamic);
                        break;
                    case 16:
                        bonusValue += Bonus.getBonusAmountByType(256, withDynamic);
                        break;
                    case 18:
                        bonusValue += Bonus.getBonusAmountByType(91, withDynamic);
                        break;
                    case 19:
                        bonusValue += Bonus.getBonusAmountByType(93, withDynamic);
                        break;
                    case 17:
                        bonusValue += Bonus.getBonusAmountByType(170, withDynamic);
                        break;
                    default:
                        break;
                }

                switch (self.FType)
                {
                    case 1:
                        bonusValue += Bonus.getBonusAmountByType(140, withDynamic);
                        break;
                    case 2:
                        bonusValue += Bonus.getBonusAmountByType(156, withDynamic);
                        break;
                    case 3:
                        bonusValue += Bonus.getBonusAmountByType(141, withDynamic);
                        break;
                    case 11:
                        bonusValue += Bonus.getBonusAmountByType(465, withDynamic);
                        break;
                    default:
                        break;
                }
                if (Bonus.SPEED_TROOPS_BONUS_TYPES.ContainsKey(self.getTier()))
                {
                    // The tier bonus is requested with false as the second argument, whatever the
                    // value of withDynamic.
                    bonusValue += Bonus.getBonusAmountByType(Bonus.SPEED_TROOPS_BONUS_TYPES[self.getTier()], false);
                }

                return bonusValue;
            }

            public static float getTroopCapacityBonus(this Troop self, bool withDynamic = true)
            {
                // These are the same Id and FType bonus types as getTroopCapacity, but only the
                // bonus sum is returned, starting at 0. getTroopCapacity therefore equals Capacity
                // × (1 + this sum), up to float rounding from the different order of addition.
                float bonusResult = 0;
                switch (self.Id)
                {
                    case 1:
                        bonusResult += Bonus.getBonusAmountByType(59, withDynamic);
                        break;
                    case 2:
                        bonusResult += Bonus.getBonusAmountByType(65, withDynamic);
                        break;
                    case 3:
                        bonusResult += Bonus.getBonusAmountByType(186, withDynamic);
                        break;
                    case 4:
                        bonusResult += Bonus.getBonusAmountByType(189, withDynamic);
                        break;
                    case 5:
                        bonusResult += Bonus.getBonusAmountByType(71, withDynamic);
                        break;
                    case 6:
                        bonusResult += Bonus.getBonusAmountByType(77, withDynamic);
                        break;
                    case 7:
                        bonusResult += Bonus.getBonusAmountByType(187, withDynamic);
                        break;
                    case 8:
                        bonusResult += Bonus.getBonusAmountByType(435, withDynamic);
                        break;
                    case 9:
                        bonusResult += Bonus.getBonusAmountByType(438, withDynamic);
                        break;
                    case 10:
                        bonusResult += Bonus.getBonusAmountByType(83, withDynamic);
                        break;
                    case 11:
                        bonusResult += Bonus.getBonusAmountByType(188, withDynamic);
                        break;
                    case 12:
                        bonusResult += Bonus.getBonusAmountByType(191, withDynamic);
                        break;
                    case 13:
                        bonusResult += Bonus.getBonusAmountByType(89, withDynamic);
                        break;
                    case 14:
                        bonusResult += Bonus.getBonusAmountByType(190, withDynamic);
                        break;
                    case 15:
                        bonusResult += Bonus.getBonusAmountByType(192, withDynamic);
                        break;
                    case 16:
                        bonusResult += Bonus.getBonusAmountByType(445, withDynamic);
                        break;
                    // Ids 17, 18 and 19 are listed explicitly but add nothing, the same as any
                    // unlisted Id.
                    case 18:
                        break;
                    case 19:
                        break;
                    case 17:
                        break;
                    default:
                        break;
                }
                switch (self.FType)
                {
                    case 1:
                        bonusResult += Bonus.getBonusAmountByType(151, withDynamic);
                        break;
                    case 2:
                        bonusResult += Bonus.getBonusAmountByType(164, withDynamic);
                        break;
                    case 3:
                        bonusResult += Bonus.getBonusAmountByType(160, withDynamic);
                        break;
                    case 11:
                        bonusResult += Bonus.getBonusAmountByType(368, withDynamic);
                        break;
                }
                return bonusResult;
            }

			//поправочный вариант вычисления тира, тк нужно быть уверенным, что в классах юнитов все поля проставлены правильно
			public static int getTier(this Troop self)
			{
				// The tier is always taken from TroopHelper by Id, not from a field on the troop.
				return TroopHelper.getTroopTierById(self.Id);
			}
			}

}
