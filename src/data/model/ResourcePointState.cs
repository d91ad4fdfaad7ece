namespace dalbelix.data.model
{
    /// <summary>
    /// City.State of an army target; see CommonConstants.CityStateTypes.
    /// </summary>
    public static class ResourcePointState
    {
        public const int STATE_ZOMBIE = CommonConstants.CityStateTypes.CITY_STATE_ZOMBIE;
        public const int STATE_RESOURCE = CommonConstants.CityStateTypes.CITY_STATE_FIELD;
        public const int STATE_CAMP = CommonConstants.CityStateTypes.CITY_STATE_CAMP;
    }
}
