namespace dalbelix.data.model
{
    /// <summary>
    /// AssistantSmallControl show type 2: close and go buttons.
    /// </summary>
    public static class CitizensTabType
    {
        public const int Scout = 2;
    }
}
