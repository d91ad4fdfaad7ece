namespace dalbelix.data.model
{
    /// <summary>
    /// Tabs of ArmyMovingControl, as SetTab indexes its tab list: 0 the own armies, 1 the others
    /// (tab ids 1 and 2, the toggles "Tab_1" and "Tab_2").
    /// </summary>
    public static class ArmyMovingTab
    {
        public const int FROM_CITY = 0;
    }
}
