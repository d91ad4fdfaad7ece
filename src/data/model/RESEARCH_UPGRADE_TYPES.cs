namespace dalbelix.data.model
{
    /// <summary>
    /// Unit upgrade kinds; see CommonConstants.UNIT_UPGRADE_TYPE_*.
    /// </summary>
    public static class RESEARCH_UPGRADE_TYPES
    {
        public const int ACCURACY = CommonConstants.UNIT_UPGRADE_TYPE_ATTACK;
        public const int DEFENCE = CommonConstants.UNIT_UPGRADE_TYPE_DEFENCE;
    }
}
