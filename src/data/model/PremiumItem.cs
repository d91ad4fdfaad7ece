namespace dalbelix.data.model
{
    /// <summary>
    /// Premium item type of an army or carriage withdrawal (CommonConstants.PremiumType) and the
    /// action ids BuyOrUsePremiumItemControl takes for it.
    /// </summary>
    public static class PremiumItem
    {
        public const int WithdrawArmy = CommonConstants.PremiumType.ARMY_CANCEL;
        public const int UID_TYPE_ARMY = dalbelix.ui.popups.BuyOrUsePremiumItemControl.ACTION_TYPE_CANCEL_ARMY_MOVEMENT;
        public const int UID_TYPE_CARRIAGE = dalbelix.ui.popups.BuyOrUsePremiumItemControl.ACTION_TYPE_CANCEL_TRADE_CARRIAGES;
    }
}
