namespace dalbelix.data.model
{
    /// <summary>
    /// Tabs of CityArmyControl: 1 troops, 2 traps, 3 reinforcements.
    /// </summary>
    public static class CityArmyControlTab
    {
        public const int MY_ARMY = 1;
    }
}
