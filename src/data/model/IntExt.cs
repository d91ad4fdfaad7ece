/*
 * Lets callers write lookups as extension calls on an int, for example
 * 3.getBuildingByLevelAndType(type). Every method passes its receiver unchanged as the first
 * argument to a helper and returns that helper's result directly. It adds no checks or caching of
 * its own.
 */
namespace dalbelix.data.model
{
    /// <summary>
    /// The static-data lookups by id, type or level, called on the int itself.
    /// </summary>
    public static class IntExt
    {
        /// <summary>
        /// The receiver is the level and the second argument is the type, and they are passed on in
        /// that same order.
        /// </summary>
        public static Building getBuildingByLevelAndType(this int level, int type)
        {
            return BuildingHelper.getBuildingByLevelAndType(level, type);
        }

        public static bool isResourceBuilding(this int type)
        {
            return BuildingHelper.isResourceBuilding(type);
        }

        public static Science GetScienceByLevelAndType(this int level, int type)
        {
            return ScienceHelper.GetScienceByLevelAndType(level, type);
        }

        /// <summary>
        /// The receiver here is the bonus type, not a level. The float amount is passed through as
        /// given.
        /// </summary>
        public static Science getScienceByBonusTypeAndAmount(this int type, float amount)
        {
            return ScienceHelper.getScienceByBonusTypeAndAmount(type, amount);
        }

        public static PremiumItems getPremiumItemById(this int id)
        {
            return PremiumItemHelper.getPremiumItemById(id);
        }

        public static int getTroopTierById(this int troopId)
        {
            return TroopHelper.getTroopTierById(troopId);
        }

        public static string getTroopCategoryByType(this int troopType)
        {
            return TroopHelper.getTroopCategoryByType(troopType);
        }

        /// <summary>
        /// Forwards to KHAWUIHelper in the components namespace, unlike the others, which call
        /// data-layer helpers.
        /// </summary>
        public static string getUserAvatar(this int id)
        {
            return dalbelix.components.KHAWUIHelper.getUserAvatar(id);
        }
    }
}
