namespace dalbelix.data.model
{
    /// <summary>
    /// Keys of City.productivity() for the five stores, as CityExt.getProductivityByResId maps them.
    /// </summary>
    public static class CResourcesTypes
    {
        public const int CITY_RESOURCES_MONEY_TYPE = CommonConstants.ProductivityType.SILVER;
        public const int CITY_RESOURCES_FUEL_TYPE = CommonConstants.ProductivityType.STONE;
        public const int CITY_RESOURCES_ENERGY_TYPE = CommonConstants.ProductivityType.FOOD;
        public const int CITY_RESOURCES_METAL_TYPE = CommonConstants.ProductivityType.IRON;
        public const int CITY_RESOURCES_PLASTICS_TYPE = CommonConstants.ProductivityType.WOOD;
    }
}
