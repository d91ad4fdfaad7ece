namespace dalbelix.data.model
{
    /// <summary>
    /// AssistantSmallControl show types: 1 one close button, 2 close and go buttons.
    /// </summary>
    public static class AssistantStates
    {
        public const int NotificationMode = 1;
        public const int ERROR = 2;
    }
}
