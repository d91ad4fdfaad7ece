namespace dalbelix.data.model
{
    /// <summary>
    /// A city's main building: the castle of a capital, else the main building of a province.
    /// </summary>
    public static class BUILDING_TYPES
    {
        public const int CITY_HALL = CommonConstants.BuildingType.CASTLE;
        public const int ARSENAL = CommonConstants.BuildingType.MAIN_BUILDING;
    }
}
