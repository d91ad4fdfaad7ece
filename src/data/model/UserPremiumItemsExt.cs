/*
 * Resolves a user's premium item, and its nullable Name, from premiumItemsDict by ItemId. ItemId
 * must be present because the indexer is used directly.
 */
using com.synelix.json;

using dalbelix;
using dalbelix.communication;
using dalbelix.data.model;
using dalbelix.components;

namespace dalbelix.data.model
{
	public static class UserPremiumItemsExt
	{
		public static PremiumItems getPremiumItem (this UserPremiumItems self)
		{
			return GameStateStatic.premiumItemsDict [self.ItemId];
		}

		public static ServerLocalizedString? getPremiumItemName (this UserPremiumItems self)
		{
			return GameStateStatic.premiumItemsDict [self.ItemId].Name;
		}
	}
}
