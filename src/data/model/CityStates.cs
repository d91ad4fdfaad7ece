namespace dalbelix.data.model
{
    /// <summary>
    /// TileInfo.state values (CommonConstants.CityStateTypes) as the map indicator colours them: owned
    /// places by owner, the others black. Case labels of one switch, so distinct.
    /// </summary>
    public static class CityStates
    {
        public const int NORMAL = CommonConstants.CityStateTypes.CITY_STATE_CITY;
        public const int WAR = CommonConstants.CityStateTypes.CITY_STATE_CAMP;
        public const int SIEGE = CommonConstants.CityStateTypes.CITY_STATE_FIELD;
        public const int OCCUPIED = CommonConstants.CityStateTypes.CITY_STATE_CITADEL;
        public const int PEACE = CommonConstants.CityStateTypes.CITY_STATE_SERVER_THRONE;
        public const int VIPPEACE = CommonConstants.CityStateTypes.CITY_STATE_ZOMBIE;
        public const int ANTIARMY = CommonConstants.CityStateTypes.CITY_STATE_MONSTER;
        public const int PROTECT = CommonConstants.CityStateTypes.CITY_STATE_RUINED;
    }
}
