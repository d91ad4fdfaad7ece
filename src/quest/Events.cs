namespace dalbelix.quest
{
    /// <summary>
    /// Quest event types of the city map; a tap on the scene is subtype 1, on an object 2.
    /// </summary>
    public static class Events
    {
        public const int Click = QuestEventType.EVENT_USER_TAP;
    }
}
