namespace dalbelix.data.model
{
    /// <summary>
    /// The market, whose Specific2 is the trade tax (as AllianceSendResourceControl reads type 11).
    /// </summary>
    public static class EBuildingType
    {
        public const int Storage = CommonConstants.BuildingType.MARKET;
    }
}
