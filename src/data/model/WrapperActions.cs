namespace dalbelix.data.model
{
    /// <summary>
    /// Wrapper request ids. The clan requests take 140 to 168 (146 adds a news item); 162 is free among them.
    /// </summary>
    public static class WrapperActions
    {
        public const int CLAN_DELETE_NEWS = 162;
    }
}
