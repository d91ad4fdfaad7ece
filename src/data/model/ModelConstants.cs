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
    /// Values of Army.MissionType and Army.SendMissionType, the same numbers as ArmyHelper's
    /// MISSION_TYPE_* constants (ATTACK, DEFENCE, COMEBACK, SCOUTING, ATTACK_FIELD, FOUND_CAMP,
    /// ATTACK_MONSTER, ATTACK_HYBRIDE).
    /// </summary>
    public partial struct Army
    {
        public const int MissionAttack = 1;
        public const int MissionDefence = 3;
        public const int MissionComeback = 4;
        public const int MissionReconnaissance = 5;
        public const int MissionCapture = 6;
        public const int MissionCamp = 9;
        public const int MissionBarbarian = 10;
        public const int MissionVisitRC = 11;

        public static class Mission
        {
            public enum type
            {
                CAMP = MissionCamp
            }
        }
    }

    /// <summary>
    /// Vip.FType values, the same as VipExt's VIP_TYPE_* constants.
    /// </summary>
    public partial struct Vip
    {
        public const int FTypeFor = 1;
        public const int FTypePrestige = 2;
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
