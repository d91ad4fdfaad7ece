namespace dalbelix.data.model
{
    /// <summary>
    /// Tabs of ArmyMovingControl: 1 the own armies, 2 the others.
    /// </summary>
    public static class ArmyMovingTab
    {
        public const int FROM_CITY = 1;
    }
}
