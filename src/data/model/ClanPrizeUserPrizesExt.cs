/*
 * Reads award details from a user clan prize's PremiumItems JSON string. Each method parses the
 * string anew and looks only at the first array element. An empty array, a null first element or a
 * missing key falls back to a Defaults value or 0. Expiry is derived from GivenTimestamp compared
 * with the server time.
 */
using com.synelix.json;

namespace dalbelix.data.model
{
	public static class ClanPrizeUserPrizesExt
	{
		public static PremiumItems GetAwardPremiumItem(this ClanPrizeUserPrizes self)
		{
			// Only the first element's premium_item_id is used; later elements are ignored.
			JSONArray premiumItemsArray = JSONArray.FromString(self.PremiumItems);
			
			if (premiumItemsArray.length() > 0)
			{
				JSONObject premiumItemData = premiumItemsArray.getObject(0);
				
				if (premiumItemData != null && premiumItemData.has("premium_item_id"))
				{
					int premiumItemId = premiumItemData.getInt("premium_item_id");
					return PremiumItemHelper.getPremiumItemById(premiumItemId);
				}
			}
			
			return Defaults.PremiumItems;
		}
		
		public static int GetAwardLevel(this ClanPrizeUserPrizes self)
		{
			int level = 0;
			JSONArray premiumItemsArray = JSONArray.FromString(self.PremiumItems);
			
			if (premiumItemsArray.length() > 0)
			{
				JSONObject premiumItemData = premiumItemsArray.getObject(0);
				
				if (premiumItemData != null && premiumItemData.has("level"))
				{
					level = premiumItemData.getInt("level");
					return level;
				}
			}
			
			return level;
		}
		
		public static ClanPrizeChests GetClanPrizeChest(this ClanPrizeUserPrizes self)
		{
			JSONArray premiumItemsArray = JSONArray.FromString(self.PremiumItems);
			
			if (premiumItemsArray.length() > 0)
			{
				JSONObject premiumItemData = premiumItemsArray.getObject(0);
				
				if (premiumItemData != null && premiumItemData.has("chest_id"))
				{
					int chestId = premiumItemData.getInt("chest_id");
					
					return GameStateStatic.clanPrizeChestsDict.ContainsKey(chestId) 
						? GameStateStatic.clanPrizeChestsDict[chestId]
						: Defaults.ClanPrizeChests;
				}
			}
			
			return Defaults.ClanPrizeChests;
		}
		
		public static bool IsGiftExpired(this ClanPrizeUserPrizes self)
		{
			// A gift counts as expired at the exact finish time, not only after it.
			return self.GetFinishTime() <= GameState.currentServerTime ? true : false;
		}
		
		public static int GetFinishTime(this ClanPrizeUserPrizes self)
		{
			// Adds 60 * 60 * 24 = 86400 to GivenTimestamp. Example: GivenTimestamp 1000 gives a
			// finish time of 87400.
			return self.GivenTimestamp + 60 * 60 * 24;
		}
	}
}
