/*
 * Names the acceleration screen's queue types. Each name equals one CommonConstants.Queue value,
 * so a queue type can be compared against either set of names.
 */
namespace dalbelix.data.model
{
    /// <summary>
    /// Queue types of the acceleration screen (CommonConstants.Queue, as AccelerationControl switches).
    /// </summary>
    public static class AccelerationType
    {
        public const int TYPE_BUILDING = CommonConstants.Queue.BUILDING;
        public const int TYPE_SCIENCE = CommonConstants.Queue.SCIENCE;
        public const int TYPE_TROOP_QUEUE = CommonConstants.Queue.TROOPS;
        public const int TYPE_ARMY = CommonConstants.Queue.ARMY;
        public const int TYPE_ROOM = CommonConstants.Queue.ROOMS;
        public const int TYPE_BUILDING_DESTROY = CommonConstants.Queue.BUILDING_DESTROY;
        public const int TYPE_BUILDING_RESTORE = CommonConstants.Queue.BUILDING_RESTORE;
        public const int TYPE_DAILY_QUEST = CommonConstants.Queue.DAILY_QUESTS;
        public const int TYPE_HERO_CRAFT = CommonConstants.Queue.HERO_CRAFT;
        /// <summary>
        /// TYPE_ARMY_DROP_CAMP is the camp destroy queue.
        /// </summary>
        public const int TYPE_ARMY_DROP_CAMP = CommonConstants.Queue.CAMP_DESTROY;
        /// <summary>
        /// TYPE_RESEARCH takes the troop upgrade queue; the science queue is TYPE_SCIENCE.
        /// </summary>
        public const int TYPE_RESEARCH = CommonConstants.Queue.TROOP_UPGRADE;
        public const int TYPE_CRAFT_RUNE = CommonConstants.Queue.RUNE_CRAFT;
        public const int TYPE_HERO_RESURRECTION = CommonConstants.Queue.HERO_RESURRECTION;
    }
}
