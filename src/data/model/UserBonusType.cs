namespace dalbelix.data.model
{
    /// <summary>
    /// Bonus type ids; 38 raises the march limit, as CityExt.GetMaxArmyCount adds it.
    /// </summary>
    public static class UserBonusType
    {
        public const int AMRY_INCREASE_LIMIT = 38;
    }
}
