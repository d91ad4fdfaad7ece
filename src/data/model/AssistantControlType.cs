namespace dalbelix.data.model
{
    /// <summary>
    /// AssistantSmallControl show types: 1 one close button, 2 close and confirm buttons.
    /// </summary>
    public static class AssistantControlType
    {
        public const int INFO = 1;
        public const int CONFORMATION = 2;
    }
}
