/*
 * Display helpers for a prize chest that read the static chest record by the chest's own Id.
 */
using UnityEngine;

namespace dalbelix.data.model
{
	public static class ClanPrizeChestsExt
	{
		public static string GetChestName(this ClanPrizeChests self)
		{
			// An unknown chest id returns an empty string, but a known record without a Name logs
			// an error and returns null.
			if (GameStateStatic.clanPrizeChestsDict.ContainsKey(self.Id))
			{
				if (!GameStateStatic.clanPrizeChestsDict[self.Id].Name.HasValue)
				{
					Debug.LogError("Для сундука-подарка ID=" + self.Id + " не назначено Name");
					return null;
				}

				return LocalizationExt.Get(GameStateStatic.clanPrizeChestsDict[self.Id].Name.GetValueOrDefault().Id.ToString());
			}
			
			return string.Empty;
		}
		
		public static string GetChestIcon(this ClanPrizeChests self)
		{
			// FType 0 always uses the monster chest icon. Otherwise the static record's Image is
			// used, or an empty string when the id is unknown.
			return self.FType == 0 ? CommonConstants.CHEST_MONSTER_ICON : GameStateStatic.clanPrizeChestsDict.ContainsKey(self.Id) ? GameStateStatic.clanPrizeChestsDict[self.Id].Image : string.Empty;
		}
	}
}
