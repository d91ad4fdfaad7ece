/*
 * Looks up Science entries from GameStateStatic's dictionaries by level and type, by bonus, or at
 * random, and returns Defaults.Science when a search finds nothing. Per-university row counts are
 * computed lazily into a private static cache.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace dalbelix.data.model
{

	public static class ScienceHelper
	{

		public static Science GetScienceByLevelAndType(int level, int type)
		{

			// This is a linear scan that returns the first match in the dictionary's enumeration
			// order.
			foreach (Science item in GameStateStatic.sciencesDict.Values)
			{
				if (item.Level == level && item.FType == type)
				{
					return item;
				}
			}
			return Defaults.Science;
		}

		public static Science GetRandomScience()
		{
			// Unity's integer Range excludes its upper bound, so this draws keys 1 to 1199. The
			// loop keeps drawing until it hits a key that exists, so at least one key in that
			// range must be present.
			int key = UnityEngine.Random.Range(1, 1200);
			while (!GameStateStatic.sciencesDict.ContainsKey(key))
			{
				key = UnityEngine.Random.Range(1, 1200);
			}
			return GameStateStatic.sciencesDict[key];
		}

		public static Science getScienceByBonusTypeAndAmount(int type, float amount)
		{
			foreach (ScienceBonus bonus in GameStateStatic.scienceBonusDict.Values)
			{
				// Amounts are compared with exact float equality.
				if (bonus.BonusType == type && bonus.Amount == amount)
				{
					return GameStateStatic.sciencesDict[bonus.ScienceId];
				}

			}
			return Defaults.Science;
		}

		private static Dictionary<int, Dictionary<int, int>> MaxPositionByUnivercityTypeAndLevel = new Dictionary<int, Dictionary<int, int>>();

		public static int GetMaxPositionByUnivercityLevel(int level, int type)
		{
			if (!MaxPositionByUnivercityTypeAndLevel.ContainsKey(type))
			{
				MaxPositionByUnivercityTypeAndLevel.Add(type, new Dictionary<int, int>());
			}
			if (!MaxPositionByUnivercityTypeAndLevel[type].ContainsKey(level))
			{
				// This counts the distinct y positions among matching sciences. For example, y
				// values 0, 0 and 2 form 2 groups.
				int value = GameStateStatic.sciencesDict.Values.Where((Science x) => x.UniversityLevel == level && x.GroupType == type).GroupBy((Science x) => x.GetPosition().y).Count();
				MaxPositionByUnivercityTypeAndLevel[type].Add(level, value);
			}
			// A count of 0 or 1 gives 0, and 2 or more gives 1.
			return (MaxPositionByUnivercityTypeAndLevel[type][level] <= 1) ? 0 : 1;
		}

		public static List<Science> GetAllSciencesInUnivercityLevelAndGroupType(int level, int type)
		{
			return GameStateStatic.sciencesDict.Values.Where((Science x) => x.UniversityLevel == level && x.GroupType == type).ToList();
		}
	}
}
