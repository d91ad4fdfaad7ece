namespace dalbelix.data.model
{
    /// <summary>
    /// City.State and report CityState values; see CommonConstants.CityStateTypes.
    /// </summary>
    public static class CityState
    {
        public const int ON_LINE = CommonConstants.CityStateTypes.CITY_STATE_CITY;
        public const int CAPITOL = CommonConstants.CityStateTypes.CITY_STATE_SERVER_THRONE;
    }
}
