namespace dalbelix.data.model
{
    /// <summary>
    /// Bonus type ids. After leaving a clan attack the city view opens while this bonus is above 0;
    /// it takes the number of the leave item's premium type (CommonConstants.PremiumType.LEAVE_CLAN_ATTACK).
    /// </summary>
    public static class BonusOperation
    {
        public const int ResultDelayReduce = CommonConstants.PremiumType.LEAVE_CLAN_ATTACK;
    }
}
