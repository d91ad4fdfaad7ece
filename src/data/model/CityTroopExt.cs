/*
 * Computes a city troop's attack, destruction and carrying capacity from its static record in
 * GameStateStatic.troopsDict, scaled by summed bonus fractions. getAttack and getDestruction
 * multiply the base value by one plus the sum from getAttackBonus or getDestructionBonus, and
 * getCapacity applies its own sum the same way. The hero flag is passed unchanged to every
 * Bonus.getBonusAmountByType call. TroopId must exist in troopsDict, because every method indexes
 * it directly.
 */
using System.Linq;
using UnityEngine;

namespace dalbelix.data.model
{
	public static class CityTroopExt
	{
		public static double getUpgradeBonusByType(this CityTroop self, int type)
		{
			return ResearchHelper.GetUnitUpgradeBonusAmountByType(self.TroopId, type);
		}
		
		public static double getAttack(this CityTroop self, int defCityId, bool hero)
		{
			var troop = GameStateStatic.troopsDict[self.TroopId];
			// Example: base Attack 100 with a summed bonus of 0.25 gives 100 * 1.25 = 125.
			return troop.Attack * (1 + getAttackBonus(self, defCityId, hero));
		}
		
		public static double getDestruction(this CityTroop self, bool hero)
		{
			var troop = GameStateStatic.troopsDict[self.TroopId];
			return troop.Destruction * (1 + getDestructionBonus(self, hero));
		}
		
		public static double getAttackBonus(this CityTroop self, int defCityId, bool hero)
		{
			var troop = GameStateStatic.troopsDict[self.TroopId];
			var city = GameState.citysList.Find(x => x.Id == self.CityId);
			
			CityBuilding cityBuilding = city.getCityBuildingByType(CommonConstants.BuildingType.BLACKSMITH);
			// When the city has no blacksmith, building keeps this value, and the per-type
			// blacksmith percentage in the switch below is added only when building.Id > 0.
			Building building = Defaults.Building;
			
			if (cityBuilding.Id > 0)
				building = GameStateStatic.buildingsDict[CityBuildingExt.BuildingId(cityBuilding)];
			
			double attackBonus = 0;
			
			// Bonuses accumulate as fractions: first the research upgrade for the attack type,
			// then bonus type 2.
			attackBonus += self.getUpgradeBonusByType(CommonConstants.UNIT_UPGRADE_TYPE_ATTACK);
			attackBonus += Bonus.getBonusAmountByType(2, hero);
			
			CityBuilding cityBuildingClanLab = city.getCityBuildingByType(CommonConstants.BuildingType.ARMORY);
			
			if (cityBuildingClanLab.Id > 0)
			{
				int clanLabBldLevel = GameStateStatic.buildingsDict[CityBuildingExt.BuildingId(cityBuildingClanLab)].Level;
				
				// At armory level 24 or higher, any stored report against defCityId with WonSide 1
				// adds a flat 0.10. Further matching reports add nothing more.
				if (clanLabBldLevel >= 24)
				{
					var index = GameState.userReports.Values
						.ToList()
						.FindIndex(x => x.DefenderInfo.CityId == defCityId && x.WonSide == 1);
					
					if (index >= 0) attackBonus += 10 / 100.0;
				}
			}
			
			// Extra bonus types are picked from lookup tables keyed by tier and by troop id. A
			// troop missing from TROOPS_ATTACK_BONUS only logs a warning and contributes nothing.
			if (Bonus.ATTACK_TROOPS_BONUS_TYPES.ContainsKey(troop.getTier()))
				attackBonus += Bonus.getBonusAmountByType(Bonus.ATTACK_TROOPS_BONUS_TYPES[troop.getTier()], hero);
			
			if (Bonus.TROOPS_ATTACK_BONUS.ContainsKey(troop.Id))
				attackBonus += Bonus.getBonusAmountByType(Bonus.TROOPS_ATTACK_BONUS[troop.Id], hero);
			else
				Debug.LogWarning(string.Format("Troop Id {0} is not found in Bonus.TROOPS_ATTACK_BONUS", troop.Id));
			
			// FTypes 1, 2, 3 and 11 each add one bonus type plus a blacksmith percentage from
			// Specific, Specific2 or Specific3 divided by 100; FType 11 reuses Specific3 like
			// FType 3. Other FTypes add neither. Example: a blacksmith with Specific2 = 15 adds
			// 0.15 for FType 2.
			switch (troop.FType)
			{
				case 1:
					attackBonus += Bonus.getBonusAmountByType(27, hero);
					attackBonus += building.Id > 0 ? building.Specific / 100f : 0;
					break;
					
				case 2:
					attackBonus += Bonus.getBonusAmountByType(28, hero);
					attackBonus += building.Id > 0 ? building.Specific2 / 100f : 0;
					break;
					
				case 3:
					attackBonus += Bonus.getBonusAmountByType(29, hero);
					attackBonus += building.Id > 0 ? building.Specific3 / 100f : 0;
					break;
					
				case 11:
					attackBonus += Bonus.getBonusAmountByType(365, hero);
					attackBonus += building.Id > 0 ? building.Specific3 / 100f : 0;
					break;
			}
			
			return attackBonus;
		}
		
		public static double getDestructionBonus(this CityTroop self, bool hero)
		{
			var troop = GameStateStatic.troopsDict[self.TroopId];
			double destructionBonus = 0;
			
			// Only FTypes 4 and 5 get destruction bonuses, each adding its own type plus the
			// shared type 154. Every other FType returns 0, which leaves getDestruction at the
			// base value.
			switch (troop.FType)
			{
				case 5:
					destructionBonus += Bonus.getBonusAmountByType(92, hero);
					destructionBonus += Bonus.getBonusAmountByType(154, hero);
					break;
					
				case 4:
					destructionBonus += Bonus.getBonusAmountByType(90, hero);
					destructionBonus += Bonus.getBonusAmountByType(154, hero);
					break;
			}
			
			return destructionBonus;
		}
		
		public static double getCapacity(this CityTroop self, bool hero)
		{
			var troop = GameStateStatic.troopsDict[self.TroopId];
			// Starts at 1, so the result is Capacity times one plus the summed bonuses. Example:
			// Capacity 50 with bonuses 0.1 and 0.2 gives 50 * 1.3 = 65.
			double troopCapacity = 1;
			
			troopCapacity += Bonus.getBonusAmountByType(14, hero);
			switch (troop.FType)
			{
				case 1:
					troopCapacity += Bonus.getBonusAmountByType(151, hero);
					break;
					
				case 2:
					troopCapacity += Bonus.getBonusAmountByType(164, hero);
					break;
					
				case 3:
					troopCapacity += Bonus.getBonusAmountByType(160, hero);
					break;
					
				case 11:
					troopCapacity += Bonus.getBonusAmountByType(368, hero);
					break;
			}

			return troop.Capacity * troopCapacity;
		}
	}
}
