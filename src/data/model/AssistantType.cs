namespace dalbelix.data.model
{
    /// <summary>
    /// AssistantSmallControl show type: 1 is one OK button.
    /// </summary>
    public static class AssistantType
    {
        public const int Pvp = 1;
    }
}
