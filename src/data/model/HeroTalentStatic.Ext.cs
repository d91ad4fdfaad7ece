/*
 * Answers queries about hero talents held in GameStateStatic.heroTalentStaticsDict, where the
 * levels of one talent line share an FType and differ by Level. The lookups for next, previous,
 * maximum and by-level scan the whole dictionary and return Defaults.HeroTalentStatic instead of
 * null when nothing matches. The studied check and the restriction count compare against the
 * current hero's learned talents from GameState.selfHero.Talents(). Name and description come from
 * LocalizationExt, and the description takes at most one raw substitution.
 */
using System.Collections.Generic;
using System.Linq;
using dalbelix.data.model;
using dalbelix;
using UnityEngine;

namespace dalbelix.data.model
{
	public static class HeroTalentExt
	{
		public static Vector2 GetPosition(this HeroTalentStatic self)
		{
			// PositionInTree packs both coordinates into one number, so 3005 gives x = 5 and y =
			// 3. Columns of 1000 or more would spill into y.
			return new Vector2 { x = self.PositionInTree %  1000, y = self.PositionInTree / 1000};
		}

        public static int GetMaxLevel(this HeroTalentStatic self)
        {
            // The search starts from the talent's own level, so the result is never lower than it.
            // It then keeps the highest Level among all entries with the same FType.
            int maxLevel = self.Level;
            foreach (HeroTalentStatic talent in GameStateStatic.heroTalentStaticsDict.Values)
            {
                if (talent.FType == self.FType)
                {
                    if (talent.Level > maxLevel)
                        maxLevel = talent.Level;
                }
            }
            return maxLevel;
        }

		public static int Level(this HeroUserTalent self)
		{
			// Finds the static talent whose Id equals this user talent's HeroTalentId.
			return GameStateStatic.heroTalentStaticsDict.Values.FirstOrDefault(x => x.Id == self.HeroTalentId).Level;
		}

		public static HeroTalentStatic NextLevel(this HeroTalentStatic self)
		{
			foreach(HeroTalentStatic talent in GameStateStatic.heroTalentStaticsDict.Values)
			{
				if (talent.FType == self.FType && talent.Level == self.Level + 1)
					return talent;
			}

			// When no entry sits one level higher, this talent is the top of its line, and callers
			// get the default object.
			return Defaults.HeroTalentStatic;
		}

		public static HeroTalentStatic PreviousLevel(this HeroTalentStatic self)
		{
			// Level 1 has no predecessor, so the scan is skipped.
			if (self.Level - 1 < 1)
				return Defaults.HeroTalentStatic;

			foreach(HeroTalentStatic talent in GameStateStatic.heroTalentStaticsDict.Values)
			{
				if (talent.FType == self.FType && talent.Level == self.Level - 1)
					return talent;
			}

			return Defaults.HeroTalentStatic;
		}

		public static bool IsStudied(this HeroTalentStatic self)
		{
			// Talents() is keyed by talent type, so learning any level of this line counts as
			// studied.
			return (GameState.selfHero.Talents()).ContainsKey(self.FType);
		}

        public static int GetNeededTalantRestrictionsCount(this HeroTalentStatic self)
        {
            // Ids below 1, such as a default object, have no prerequisites.
            if (self.Id < 1)
                return 0;
			
			List<HeroTalentRestriction> neededTalants = new List<HeroTalentRestriction>();

			// Type restrictions attach to this talent's FType, so they apply to every level. Level
			// restrictions attach to this talent's Id, so they apply to this level only.
			List<HeroTalentRestriction> talantRestrictions = GameStateStatic.heroTalentRestrictionsList.Where(restriction => (restriction.FType == CommonConstants.RESTRICTION_TYPE_TALENT && restriction.HeroTalentType == self.FType) || (restriction.FType == CommonConstants.RESTRICTION_TYPE_TALENT_LEVEL && restriction.HeroTalentType == self.Id)).ToList();

			foreach (HeroTalentRestriction talantRestriction in talantRestrictions)
			{
				bool valid = false;

				switch (talantRestriction.FType)
				{
				case CommonConstants.RESTRICTION_TYPE_TALENT:
					if (GameState.selfHero.Talents().Any(talent => talent.Value.FType == talantRestriction.Value))
						valid = true;
					break;
				case CommonConstants.RESTRICTION_TYPE_TALENT_LEVEL:
					// Value packs the required type and level as type*100+level. For example, 1203
					// requires a learned talent of type 12 at level 3 or higher.
					int needTalentType = talantRestriction.Value / 100;
					int needTalentLevel = talantRestriction.Value % 100;

					if (GameState.selfHero.Talents().Any(talent => talent.Value.FType == needTalentType && talent.Value.Level >= needTalentLevel))
						valid = true;
					break;
				}

                // Unmet restrictions are collected, so a result of 0 means every prerequisite is
                // satisfied.
                if (!valid)
					neededTalants.Add(talantRestriction);
			}

            return neededTalants.Count;
        }


		public static List<HeroTalentRestriction> GetTalantRestriction(this HeroTalentStatic self)
		{
			// Returns null rather than an empty list for Ids below 1. The filter is the same one
			// GetNeededTalantRestrictionsCount uses.
			if (self.Id < 1)
				return null;

			return GameStateStatic.heroTalentRestrictionsList.Where(restriction => (restriction.FType == CommonConstants.RESTRICTION_TYPE_TALENT && restriction.HeroTalentType == self.FType) || (restriction.FType == CommonConstants.RESTRICTION_TYPE_TALENT_LEVEL && restriction.HeroTalentType == self.Id)).ToList();
		}


		public static HeroTalentStatic GetTalentByLevelAndType(int level, int type)
		{
			foreach (HeroTalentStatic talent in GameStateStatic.heroTalentStaticsDict.Values)
			{
				if (talent.Level == level && talent.FType == type)
					return talent;
			}

			return Defaults.HeroTalentStatic;
		}

		public static string GetName(this HeroTalentStatic self)
		{
			if(!self.Name.HasValue)
			{
				Debug.LogError("Для таланта ID=" + self.Id + " не назначено Name");
				return null;
			}
			return LocalizationExt.Get(self.Name.Value.Id.ToString());
		}

		public static string GetDescription(this HeroTalentStatic self)
		{
			if(!self.Description.HasValue)
			{
				Debug.LogError("Для таланта ID=" + self.Id + " не назначено Description");
				return null;
			}
			string result = LocalizationExt.Get(self.Description.Value.Id.ToString());
			List<string> substitutions = new List<string>();

			// Only the first parameter is used. It is inserted as raw text, without the number
			// formatting that names get.
			if(self.Description.Value.SubstLength > 0)
			{
				substitutions.Add(self.Description.Value.Subst(0));
			}
			string l_result = null;
			if(result != null && substitutions != null && substitutions.Count > 0)
			{
				l_result =  string.Format(result, substitutions.ToArray());
			}
			else
			{
				l_result =  result;
			}
			if (l_result != null && substitutions.Count > 0)
			{
				l_result = string.Format(result, substitutions.ToArray());
			}
			return l_result;
		}
	}
}
