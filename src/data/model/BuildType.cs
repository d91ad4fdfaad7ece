namespace dalbelix.data.model
{
    /// <summary>
    /// The building whose id starts a science (ScienceControl passes type 12).
    /// </summary>
    public static class BuildType
    {
        public const int Laboratory = CommonConstants.BuildingType.UNIVERSITY;
    }
}
