namespace dalbelix.data.model
{
    /// <summary>
    /// Values of the report records.
    /// </summary>
    public static class RecordInfo
    {
        /// <summary>
        /// CityState of a report side; see CommonConstants.CityStateTypes.
        /// </summary>
        public static class CityState
        {
            public const int NPC_CITADEL = CommonConstants.CityStateTypes.CITY_STATE_CITADEL;
            public const int NPC_CITY = CommonConstants.CityStateTypes.CITY_STATE_BOT;
        }
    }
}
