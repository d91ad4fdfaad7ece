/*
 * Extension methods on Research that resolve its troop upgrade and list the unmet prerequisites of
 * a research for the player's own city. CheckRestrictions reads restriction rows from static game
 * data and checks each one against GameState.selfCity.
 */
using System.Collections.Generic;
using System.Linq;

namespace dalbelix.data.model
{
	public static class ResearchExt
	{
		/// <summary>
		/// Looks the upgrade up by the research's Data value and falls back to the shared
		/// Defaults.TroopUpgrade; callers in ResearchHelper check upgrade.Id &gt; 0 before using
		/// it.
		/// </summary>
		public static TroopUpgrade GetUpgrade(this Research self)
		{
			if (GameStateStatic.troopUpgradesDict.ContainsKey(self.Data))
				return GameStateStatic.troopUpgradesDict[self.Data];

			return Defaults.TroopUpgrade;
		}
		
		public static List<ResearchRestriction> CheckRestrictions (this Research self)
		{
			List<ResearchRestriction> researchRestrictions = new List<ResearchRestriction>();
			List<ResearchRestriction> researchRestrictionsError = new List<ResearchRestriction>();
			// The returned errors keep this FType order, and the list is empty when every
			// restriction is met or none exist.
			researchRestrictions = GameStateStatic.researchRestrictionsList.Where(x => x.ResearchId == self.Id).OrderBy(x => x.FType).ToList ();
			
			foreach(ResearchRestriction researchRestriction in researchRestrictions)
			{
				if(researchRestriction.FType == CommonConstants.RESTRICTION_TYPE_RESEARCH)
				{
					// The required research id is taken from Value; an id missing from
					// researchsDict throws KeyNotFoundException.
					Research research = GameStateStatic.researchsDict[researchRestriction.Value];
					List<int> cityResearch = GameState.selfCity.cityResearch();
					if(research.Id > 0 && !cityResearch.Contains(research.Id))
					{
						researchRestrictionsError.Add(researchRestriction);
					}
				}
				else if(researchRestriction.FType == CommonConstants.RESTRICTION_TYPE_BUILDING)
				{
					// Value packs two numbers: Value % 100 is passed first and Value / 100 second,
					// so 1203 gives 3 and 12.
					if(!GameState.selfCity.checkCityBuildingByLevel(researchRestriction.Value % 100, researchRestriction.Value / 100)
					   && !researchRestrictionsError.Contains(researchRestriction))
					{
						researchRestrictionsError.Add(researchRestriction);
					}
				}
				else if(researchRestriction.FType == CommonConstants.RESTRICTION_TYPE_SCIENCE)
				{
					if(!GameState.selfCity.checkCityScienceByLevel(researchRestriction.Value % 100, researchRestriction.Value / 100))
						researchRestrictionsError.Add(researchRestriction);
				}
			}
			return researchRestrictionsError;
		}
	}
}
