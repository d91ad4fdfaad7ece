namespace dalbelix.quest
{
    /// <summary>
    /// Quest event types (QuestEventType.EVENT_*) by the names the notifications use.
    /// </summary>
    public static class QuestType
    {
        public const int RESEARCH = QuestEventType.EVENT_SCIENCE;
        public const int ARMY = QuestEventType.EVENT_ARMY;
        public const int Global = QuestEventType.EVENT_ARMY;
        public const int IMPROVE = QuestEventType.EVENT_BUILDING;
        public const int CREW = QuestEventType.EVENT_HERO;
    }
}
