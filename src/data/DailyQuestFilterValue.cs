namespace dalbelix.data
{
    /// <summary>
    /// Daily quest categories; see CommonConstants.DAILY_QUEST_CATEGORY_*.
    /// </summary>
    public static class DailyQuestFilterValue
    {
        public const int Alliance = CommonConstants.DAILY_QUEST_CATEGORY_CLAN;
    }
}
