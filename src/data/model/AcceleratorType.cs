namespace dalbelix.data.model
{
    /// <summary>
    /// Queue type of troop production on the acceleration screen.
    /// </summary>
    public static class AcceleratorType
    {
        public const int TROOP_PRODUCTION = CommonConstants.Queue.TROOPS;
    }
}
