namespace dalbelix.data.model
{
    /// <summary>
    /// Troop.FType values (TroopHelper.TYPE_*). Types 1 and 4 are trained, the rest produced; siege
    /// (4 and 5) is grouped as one kind when sending an army.
    /// </summary>
    public static class TroopType
    {
        public const int ARMY = TroopHelper.TYPE_INFANTRY;
        public const int RESEARCH = TroopHelper.TYPE_BATTERING_RAM;
        public const int TRAP = TroopHelper.TYPE_DEFENCES;
        public const int FTYPE_SCOUTS = TroopHelper.TYPE_SCOUTS;
        public const int FTYPE_SUPERTROOPS = TroopHelper.TYPE_BATTERING_RAM;
        public const int FTYPE_HEROES = TroopHelper.TYPE_BALLISTA;
    }
}
