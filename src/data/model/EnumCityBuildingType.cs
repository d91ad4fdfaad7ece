namespace dalbelix.data.model
{
    /// <summary>
    /// The hero craft building (BuildingInfoControl shows its craft tabs for type 13).
    /// </summary>
    public static class EnumCityBuildingType
    {
        public const int WAR_FABRIC = CommonConstants.BuildingType.BLACKSMITH;
    }
}
