namespace dalbelix.data.model
{
    /// <summary>
    /// Missions the army send screen offers, sent to the server as the mission of ARMY_SEND; callers
    /// also open the screen with the literals 1, 3, 5 and 6. Case labels of one switch, so distinct.
    /// </summary>
    public static class Missions
    {
        public const int MISSION_ATTACK = ArmyHelper.MISSION_TYPE_ATTACK;
        public const int MISSION_DEFEND = ArmyHelper.MISSION_TYPE_PLUNDER;
        public const int MISSION_REINFORCEMENT = ArmyHelper.MISSION_TYPE_DEFENCE;
        public const int MISSION_SCOUTS = ArmyHelper.MISSION_TYPE_SCOUTING;
        public const int MISSION_ZONE_ATTACK = ArmyHelper.MISSION_TYPE_ATTACK_FIELD;
        public const int MISSION_ESTABLISH_CAMP = ArmyHelper.MISSION_TYPE_REFOUND_CAMP;
        // The target of a new camp is a grid cell, not a city.
        public const int MISSION_ESTABLISH_CAMP_MARKER = ArmyHelper.MISSION_TYPE_FOUND_CAMP;
    }
}
