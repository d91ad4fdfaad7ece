/*
 * Rank-based queries for a clan member: the help limit and battle-point thresholds come from
 * static tables keyed by rank, and the rights checks compare the rank against the ClanHelper
 * thresholds.
 */
using System.Linq;

namespace dalbelix.data.model
{
	public static class ClanMemberExt
	{
		public static int getMaxClanHelpCount(this ClanMember self)
		{
			// Ranks absent from clanRangHelpersDict get 0 helps.
			return GameStateStatic.clanRangHelpersDict.ContainsKey(self.Rang) 
				? GameStateStatic.clanRangHelpersDict[self.Rang].HelpCount 
				: 0;
		}
		
		public static int getNeededBattlePoints(this ClanMember self)
		{
			int battlePoints = 0;
			
			// Returns the largest BattlePoints among the entries for this rank, or 0 when the rank
			// has none.
			if (GameStateStatic.clanBattlePointsBonusDict.Values.ToList().Exists(x => x.Rang == self.Rang))
			{
				foreach (ClanBattlePointsBonus it in GameStateStatic.clanBattlePointsBonusDict.Values.ToList().FindAll(x => x.Rang == self.Rang))
				{
					if (it.BattlePoints > battlePoints) battlePoints = it.BattlePoints;
				}
			}
			
			return battlePoints;
		}
		
		public static int getCurrentClanBonus(this ClanMember self)
		{
			int battlePoints = 0;
			
			if (GameStateStatic.clanBattlePointsBonusDict.Values.ToList().Exists(x => x.Rang == self.Rang))
			{
				foreach (ClanBattlePointsBonus it in GameStateStatic.clanBattlePointsBonusDict.Values.ToList().FindAll(x => x.Rang == self.Rang))
				{
					// Keeps the smallest BattlePoints for this rank, using 0 as the unset marker,
					// so an entry of 0 is replaced by any later nonzero one. Example: entries 300,
					// 100, 200 give 100.
					if (it.BattlePoints < battlePoints || battlePoints == 0) battlePoints = it.BattlePoints;
				}
			}
			
			return battlePoints;
		}
		
		public static bool hasOfficerRights(this ClanMember self)
		{
			// A member with Id 0 or less has no rights whatever its rank. Any rank at or above a
			// threshold passes, so a leader also passes the officer and lieutenant checks.
			return self.Id > 0 && self.Rang >= ClanHelper.RANG_TYPE_OFFICER ? true : false;
		}
		
		public static bool isClanLeader(this ClanMember self)
		{
			return self.Id > 0 && self.Rang >= ClanHelper.RANG_TYPE_LEADER ? true : false;
		}
		
		public static bool hasLieutenantRights(this ClanMember self)
		{
			return self.Id > 0 && self.Rang >= ClanHelper.RANG_TYPE_LIEUTENANT ? true : false;
		}
	}
}
