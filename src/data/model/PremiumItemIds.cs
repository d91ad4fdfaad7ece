namespace dalbelix.data.model
{
    /// <summary>
    /// Premium item ids; see CommonConstants.PremiumItem. The rename items run 1667 (user),
    /// 1668 (city), 1669 (alliance).
    /// </summary>
    public static class PremiumItemIds
    {
        public const int PISTAPHILAK = CommonConstants.PremiumItem.TELEPORT_TYPE_EXACT;
        public const int PHIALIA = CommonConstants.PremiumItem.TELEPORT_TYPE_NOOB;
        public const int COIN_AUTOCOLLECTING = CommonConstants.PremiumItem.LOTTERY_COIN;
        public const int CHANGE_ALLIANCE_NAME = CommonConstants.PremiumItem.RESOLUTION_KING;
    }
}
