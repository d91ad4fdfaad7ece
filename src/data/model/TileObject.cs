namespace dalbelix.data.model
{
    /// <summary>
    /// TileInfo.state values (GlobalMapController sets them; CommonConstants.CityStateTypes) by what
    /// the mark icon shows. Case labels of one switch, so distinct.
    /// </summary>
    public static class TileObject
    {
        public const int CITY_PLAYER = CommonConstants.CityStateTypes.CITY_STATE_CITY;
        public const int CITY_NPC = CommonConstants.CityStateTypes.CITY_STATE_ZOMBIE;
        public const int CITY_NPC_DESTROYED = CommonConstants.CityStateTypes.CITY_STATE_RUINED;
        public const int CITY_NPC_MINE = CommonConstants.CityStateTypes.CITY_STATE_CITADEL;
        public const int MANUF = CommonConstants.CityStateTypes.CITY_STATE_FIELD;
        public const int CITY_RAID = CommonConstants.CityStateTypes.CITY_STATE_CAMP;
        public const int BLOCKPOST = CommonConstants.CityStateTypes.CITY_STATE_MONSTER;
        public const int BLOCKPOST_DESTROYED = CommonConstants.CityStateTypes.CITY_STATE_MONSTER_RUINS;
    }
}
