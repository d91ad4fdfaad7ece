namespace dalbelix.data.model
{
    /// <summary>
    /// Vip.FType: 1 VIP, 2 prestige.
    /// </summary>
    public static class VIP_F_TYPE
    {
        public const int MONEY = 1;
        public const int PRESTIGE = 2;
    }
}
