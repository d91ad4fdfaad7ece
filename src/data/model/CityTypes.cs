namespace dalbelix.data.model
{
    /// <summary>
    /// City.State values of the player's city list (state 8 is a camp, 1 a city).
    /// </summary>
    public static class CityTypes
    {
        public const int P_STATE_PLAYER = CommonConstants.CityStateTypes.CITY_STATE_CITY;
        public const int P_STATE_CAMP = CommonConstants.CityStateTypes.CITY_STATE_CAMP;
    }
}
