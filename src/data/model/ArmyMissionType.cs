namespace dalbelix.data.model
{
    /// <summary>
    /// Army mission ids as the progress list reads Army.MissionType; the values are the server's
    /// mission numbers of ArmyHelper.MISSION_TYPE_*. Attack must stay the lowest, because the
    /// progress list treats any mission below it as a stationed army.
    /// </summary>
    public static class ArmyMissionType
    {
        public const int Attack = ArmyHelper.MISSION_TYPE_ATTACK;
        public const int Pillage = ArmyHelper.MISSION_TYPE_PLUNDER;
        public const int Reinforcement = ArmyHelper.MISSION_TYPE_DEFENCE;
        public const int Returning = ArmyHelper.MISSION_TYPE_COMEBACK;
        public const int Moving = ArmyHelper.MISSION_TYPE_ATTACK_FIELD;
        public const int Trade = ArmyHelper.MISSION_TYPE_REFOUND_CAMP;
        public const int ClanAttackReturning = ArmyHelper.MISSION_TYPE_ATTACK_MONSTER;
        public const int LostVillage = ArmyHelper.MISSION_TYPE_ATTACK_HYBRIDE;
    }
}
