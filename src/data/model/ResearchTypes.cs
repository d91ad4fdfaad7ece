namespace dalbelix.data.model
{
    /// <summary>
    /// Payment flag of SCIENCE_START: 0 for resources, 1 for crystals (ScienceControl).
    /// </summary>
    public static class ResearchTypes
    {
        public const int Resources = 0;
        public const int Crystals = 1;
    }
}
