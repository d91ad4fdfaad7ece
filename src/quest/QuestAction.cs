namespace dalbelix.quest
{
    /// <summary>
    /// Quest event subtypes (QuestEventType); a subtype means something only with its type: START and
    /// BUILD go with IMPROVE, START and DONE with RESEARCH, RECRUIT and ATTACK with ARMY, LEVEL_UP with CREW.
    /// </summary>
    public static class QuestAction
    {
        public const int START = QuestEventType.BUILDING_START_BUILD;
        public const int BUILD = QuestEventType.BUILDING_END_BUILD;
        public const int DONE = QuestEventType.SCIENCE_END_RESEARCH;
        public const int RECRUIT = QuestEventType.ARMY_END_HIRING_UNIT;
        public const int ATTACK = QuestEventType.ARMY_FINISH_MOVE;
        public const int LEVEL_UP = QuestEventType.HERO_GET_LEVEL;
    }
}
