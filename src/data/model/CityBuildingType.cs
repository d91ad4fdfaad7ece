namespace dalbelix.data.model
{
    /// <summary>
    /// Building.FType values of the city screens; see CommonConstants.BuildingType.
    /// </summary>
    public static class CityBuildingType
    {
        public const int CITY_HALL = CommonConstants.BuildingType.CASTLE;
        public const int HOME = CommonConstants.BuildingType.MAIN_BUILDING;
        public const int MARKET = CommonConstants.BuildingType.MARKET;
        public const int WARFABRIC = CommonConstants.BuildingType.BLACKSMITH;
    }
}
