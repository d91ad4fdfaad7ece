namespace dalbelix.data.model
{
    /// <summary>
    /// Values of City.State that the code names. State 1 is a player's city (MarksControl counts
    /// those as used slots), 2 a rebel clan's city, 5 a resource field, 11 a monster's lair
    /// (MonsterControl opens only for it).
    /// </summary>
    public partial struct City
    {
        public const int CityState = 1;
        public const int MitreRebelClan = 2;
        public const int FieldState = 5;
        public const int BlockpostDestroyedState = 8;
        public const int MonsterTerrorist = 11;
    }

    /// <summary>
    /// Values of Army.MissionType and Army.SendMissionType: ArmyHelper's MISSION_TYPE_* constants.
    /// </summary>
    public partial struct Army
    {
        public const int MissionAttack = ArmyHelper.MISSION_TYPE_ATTACK;
        public const int MissionDefence = ArmyHelper.MISSION_TYPE_DEFENCE;
        public const int MissionComeback = ArmyHelper.MISSION_TYPE_COMEBACK;
        public const int MissionReconnaissance = ArmyHelper.MISSION_TYPE_SCOUTING;
        public const int MissionCapture = ArmyHelper.MISSION_TYPE_ATTACK_FIELD;
        public const int MissionCamp = ArmyHelper.MISSION_TYPE_FOUND_CAMP;
        public const int MissionBarbarian = ArmyHelper.MISSION_TYPE_ATTACK_MONSTER;
        public const int MissionVisitRC = ArmyHelper.MISSION_TYPE_ATTACK_HYBRIDE;

        public static class Mission
        {
            public enum type
            {
                CAMP = MissionCamp
            }
        }
    }

    /// <summary>
    /// Vip.FType values: VipExt's VIP_TYPE_* constants.
    /// </summary>
    public partial struct Vip
    {
        public const int FTypeFor = VipExt.VIP_TYPE_SIMPLE;
        public const int FTypePrestige = VipExt.VIP_TYPE_PRESTIGE;
    }

    /// <summary>
    /// Bonus type ids the code names. VipFasterScience is the VIP bonus that widens the window
    /// before a research's end in which it can be finished for free (ScienceInfoWindow); the
    /// server's bonus type table must use the same id.
    /// </summary>
    public partial struct BonusType
    {
        public const int VipFasterScience = 163;
    }
}
