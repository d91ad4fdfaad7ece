namespace dalbelix.data.model
{
    /// <summary>
    /// Army.SendMissionType of an army on its way back.
    /// </summary>
    public static class ArmyOperation
    {
        public const int OPERATION_BACK = ArmyHelper.MISSION_TYPE_COMEBACK;
    }
}
