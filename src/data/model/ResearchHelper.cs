/*
 * Finds the research that carries a troop's upgrade of a given type, and the bonus and level that
 * follow from it. Research ids known to a city are scanned for the matching upgrade with the
 * highest level, while the level-specific lookup searches all static research data instead.
 * Defaults.Research means no match, and callers test Id > 0 before using it.
 */
using System.Collections.Generic;
using System.Linq;

namespace dalbelix.data.model
{
	public static class ResearchHelper
	{
		public static float GetUnitUpgradeBonusAmountByType(int troopId, int upgradeType)
		{
			Research research = GetUnitUpgradeResearch(troopId, upgradeType);
			if(research.Id > 0)
				return TroopUpgradeExt.GetCurrentUpgradeBonus(research.GetUpgrade());
			
			return 0f;
		}

		/// <summary>
		/// Unlike GetUnitUpgradeBonusAmountByType, the research is found among all static
		/// researches by exact level, whether or not the city has it.
		/// </summary>
		public static float GetUnitUpgradeBonusAmountByTypeAndLevel(int troopId, int upgradeType, int level)
		{
			Research research = GetUnitUpgradeResearch(troopId, upgradeType, level);
			if(research.Id > 0)
				return TroopUpgradeExt.GetCurrentUpgradeBonus(research.GetUpgrade());
			
			return 0f;
		}
		
		public static Research GetUnitUpgradeResearch(int troopId, int upgradeType)
		{
			Research research = Defaults.Research;
			// Starting at -1 lets a level-0 upgrade be picked. The strict > keeps the first
			// research seen when two share the highest level, e.g. levels 1, 3, 3 pick the first
			// level-3 entry.
			int upgradeLevel = -1;
			List<int> cityResearch = GameState.selfCity.cityResearch();

			foreach(int researchId in cityResearch)
			{
				// Every id in the city list must exist in researchsDict, otherwise the indexer
				// throws KeyNotFoundException.
				TroopUpgrade upgrade = GameStateStatic.researchsDict[researchId].GetUpgrade();
				if(upgrade.Id > 0 && upgrade.TroopId == troopId && upgrade.UpgradeType == upgradeType && upgrade.UpgradeLevel > upgradeLevel)
				{
					upgradeLevel = upgrade.UpgradeLevel;
					research = GameStateStatic.researchsDict [researchId];
				}
			}
			
			return research;
		}

		public static Research GetUnitUpgradeResearch(int troopId, int upgradeType, int upgradeLevel)
		{
			foreach(Research research in GameStateStatic.researchsDict.Values)
			{
				TroopUpgrade upgrade = research.GetUpgrade();
				if(upgrade.Id > 0 && upgrade.TroopId == troopId && upgrade.UpgradeType == upgradeType && upgrade.UpgradeLevel == upgradeLevel)
				{
					return research;
				}
			}

			return Defaults.Research;
		}
		
		public static Research GetUnitUpgradeResearchInCity(int troopId, int upgradeType, int cityId)
		{
			Research research = Defaults.Research;
			int upgradeLevel = -1;
			List<int> cityResearch;

			// An unknown or non-positive cityId falls back to the player's own city.
			if(cityId > 0 && GameState.citysList.Any(x => x.Id == cityId))
			{
				int cityIndex = GameState.citysList.FindIndex(x => x.Id == cityId);
				cityResearch = GameState.citysList[cityIndex].cityResearch();
			}
			else
				cityResearch = GameState.selfCity.cityResearch();
			
			foreach(int researchId in cityResearch)
			{
				TroopUpgrade upgrade = GameStateStatic.researchsDict[researchId].GetUpgrade();
				if(upgrade.Id > 0 && upgrade.TroopId == troopId && upgrade.UpgradeType == upgradeType && upgrade.UpgradeLevel > upgradeLevel)
				{
					upgradeLevel = upgrade.UpgradeLevel;
					research = GameStateStatic.researchsDict [researchId];
				}
			}
			
			return research;
		}
		
		/// <summary>
		/// Sums the highest attack and defence upgrade levels, e.g. attack 3 and defence 2 give 5;
		/// a type with no research adds 0.
		/// </summary>
		public static int GetUnitLevel(int troopId)
		{
			int result = 0;
			Research attackResearch = GetUnitUpgradeResearch(troopId, CommonConstants.UNIT_UPGRADE_TYPE_ATTACK);
			if(attackResearch.Id > 0)
			{
				TroopUpgrade upgrade = attackResearch.GetUpgrade();
				result += upgrade.UpgradeLevel;
			}
			Research defenceResearch = GetUnitUpgradeResearch(troopId, CommonConstants.UNIT_UPGRADE_TYPE_DEFENCE);
			if(defenceResearch.Id > 0)
			{
				TroopUpgrade upgrade = defenceResearch.GetUpgrade();
				result += upgrade.UpgradeLevel;
			}
			
			return result;
		}
	}
}
