/*
 * Navigates troopUpgradesDict along a chain of levels that share a TroopId and UpgradeType. It
 * finds the highest level, the next level, the linked research and the bonus summed up to the
 * current level. Each call rescans the whole dictionary, and a missing entry returns a Defaults
 * object rather than null.
 */
using System.Collections.Generic;
using System.Linq;

namespace dalbelix.data.model
{
	public static class TroopUpgradeExt
	{
		public static bool IsLastUpgrade(this TroopUpgrade self)
		{
			if (self.UpgradeLevel >= self.GetMaxUpgradeLevel())
				return true;

			return false;
		}

		/// <summary>
		/// Returns the entry one level higher. Defaults.TroopUpgrade covers both the last level and
		/// a gap in level numbers.
		/// </summary>
		public static TroopUpgrade GetNextUpgrade(this TroopUpgrade self)
		{
			if (self.IsLastUpgrade())
				return Defaults.TroopUpgrade;

			foreach(TroopUpgrade upgrade in GameStateStatic.troopUpgradesDict.Values)
			{
				if (upgrade.TroopId == self.TroopId
				 && upgrade.UpgradeType == self.UpgradeType
				 && upgrade.UpgradeLevel == (self.UpgradeLevel + 1)
				   )
				{
					return upgrade;
				}
			}

			return Defaults.TroopUpgrade;
		}
		
		/// <summary>
		/// Returns the highest UpgradeLevel in the chain, or 0 when no entry matches.
		/// </summary>
		public static int GetMaxUpgradeLevel(this TroopUpgrade self)
		{
			int maxLevel = 0;
			
			if (maxLevel == 0)
			{
				foreach(TroopUpgrade upgrade in GameStateStatic.troopUpgradesDict.Values)
				{
					if (upgrade.TroopId == self.TroopId
					 && upgrade.UpgradeType == self.UpgradeType
					 && upgrade.UpgradeLevel > maxLevel
					   )
						maxLevel = upgrade.UpgradeLevel;
				}
			}
			
			return maxLevel;
		}

		public static Research GetUnitUpgradeResearch(this TroopUpgrade self)
		{
			foreach(Research research in GameStateStatic.researchsDict.Values)
			{
				// Matches a research with FType 2 whose Data holds this TroopUpgrade's Id.
				if (research.FType == 2 && research.Data == self.Id)
				{
					return research;
				}
			}

			return Defaults.Research;
		}

		public static float GetCurrentUpgradeBonus(this TroopUpgrade self)
		{
			// Sums Bonus over every level up to and including the current one. Example: with
			// levels 1 to 3 worth 0.05 each, level 2 gives 0.1.
			List<TroopUpgrade> troopUpgradesList = GameStateStatic.troopUpgradesDict.Values.Where(x => x.TroopId == self.TroopId
				&& x.UpgradeType == self.UpgradeType
				&& x.UpgradeLevel <= self.UpgradeLevel).ToList();
			float upgradeBonus = 0f;
			foreach (TroopUpgrade upgradeTemp in troopUpgradesList) {
				upgradeBonus += upgradeTemp.Bonus;
			}
			return upgradeBonus;
		}

	}
}
