namespace dalbelix.data.model
{
    /// <summary>
    /// TradeRecord.FromMarket: a market buy or sell (CommonConstants.TRADE_USER_TYPE_*); any other
    /// value is a delivery.
    /// </summary>
    public static class FromMarket
    {
        public const int RESAOURCE_MARKET_SELL = CommonConstants.TRADE_USER_TYPE_SELLER;
        public const int RESAOURCE_MARKET_BUY = CommonConstants.TRADE_USER_TYPE_BUYER;
    }
}
