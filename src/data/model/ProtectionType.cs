namespace dalbelix.data.model
{
    /// <summary>
    /// User protection levels; above 2 the player is warned before attacking (as the map does).
    /// </summary>
    public static class ProtectionType
    {
        public const int VC = 2;
    }
}
