namespace dalbelix.data.model
{
    /// <summary>
    /// Army mission ids filtered out of the alliance help counts; a returning army needs no help.
    /// </summary>
    public static class ArmyMissionTypes
    {
        public const int Relocation = ArmyHelper.MISSION_TYPE_COMEBACK;
    }
}
