namespace dalbelix.data.model
{
    /// <summary>
    /// QuestCondition.FType values. No other code names the upkeep condition; 42 is free among
    /// the types QuestHelper handles (1 to 41, 53, 54, 56).
    /// </summary>
    public static class QuestConditionTypes
    {
        public const int GET_UPKEEP = 42;
    }
}
