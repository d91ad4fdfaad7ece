namespace dalbelix.data.model
{
    /// <summary>
    /// Army.SendMissionType values. A stationed army (MissionType 0) sent with 3 stands in another
    /// city, the same test the progress cards make with the literal 3.
    /// </summary>
    public static class ArmySendType
    {
        public const int Scouts = ArmyHelper.MISSION_TYPE_DEFENCE;
    }
}
