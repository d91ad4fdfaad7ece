namespace dalbelix.data.model
{
    /// <summary>
    /// Treasury category of the army buffs.
    /// </summary>
    public static class PremiumItemCategory
    {
        public const int ATTACK = 4;
    }
}
