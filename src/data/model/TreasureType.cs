namespace dalbelix.data.model
{
    /// <summary>
    /// Treasury categories; 2 is offered when resources for a science run short (ScienceControl).
    /// </summary>
    public static class TreasureType
    {
        public const int Special = 2;
    }
}
