namespace dalbelix.data.model
{
    /// <summary>
    /// Army.MissionType values by what the map and notifications do with them; the numbers are the
    /// server's mission numbers of ArmyHelper.MISSION_TYPE_*. All but BACK_FROM_DUNGEON are case labels
    /// of one switch, so distinct.
    /// </summary>
    public static class MissionType
    {
        public const int METROPOLIS_ATTACK = ArmyHelper.MISSION_TYPE_ATTACK;
        public const int RAID = ArmyHelper.MISSION_TYPE_PLUNDER;
        public const int REINFORCEMENT = ArmyHelper.MISSION_TYPE_DEFENCE;
        public const int UNLOADING = ArmyHelper.MISSION_TYPE_COMEBACK;
        public const int SCOUTING = ArmyHelper.MISSION_TYPE_SCOUTING;
        public const int OCCUPATION = ArmyHelper.MISSION_TYPE_ATTACK_FIELD;
        public const int SPONSORED_CONSTRUCTION = ArmyHelper.MISSION_TYPE_REFOUND_CAMP;
        public const int COLONIZE = ArmyHelper.MISSION_TYPE_FOUND_CAMP;
        public const int GARRISON = ArmyHelper.MISSION_TYPE_ATTACK_MONSTER;
        public const int SPONSORED_TRANSPORTATION = ArmyHelper.MISSION_TYPE_ATTACK_HYBRIDE;
        // The return of an army from a monster lair, as SELF_TROOP_RETURN reports it.
        public const int BACK_FROM_DUNGEON = ArmyHelper.MISSION_TYPE_ATTACK_MONSTER;
    }
}
