namespace dalbelix.data.model
{
    /// <summary>
    /// Currency ids a market lot offers (DALBELIXHelper.makeLot); the stores map as CommonConstants.Resources
    /// .resourceByStaticNames does (stone is fuel, food energy, iron metal, wood plastic).
    /// </summary>
    public static class EResource
    {
        public const int Fuel = CommonConstants.CURRENCY_STONE_CURRENCY;
        public const int Energy = CommonConstants.CURRENCY_FOOD_CURRENCY;
        public const int Metal = CommonConstants.CURRENCY_IRON_CURRENCY;
        public const int Plastic = CommonConstants.CURRENCY_WOOD_CURRENCY;
    }
}
