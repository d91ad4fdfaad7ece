namespace dalbelix.data.model
{
    /// <summary>
    /// AssistantSmallControl show type 2: a close button and one that opens the help offered.
    /// </summary>
    public static class AssistantCloud
    {
        public const int HELP = 2;
    }
}
