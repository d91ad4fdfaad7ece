namespace dalbelix.data.model
{
    /// <summary>
    /// Tabs of CityArmyControl, as SetTab indexes its tab list: 0 troops, 1 traps, 2 reinforcements
    /// (the toggles "Tab_1" to "Tab_3").
    /// </summary>
    public static class CityArmyControlTab
    {
        public const int MY_ARMY = 0;
    }
}
