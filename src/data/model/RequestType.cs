namespace dalbelix.data.model
{
    /// <summary>
    /// Wrapper requests; 2195 reloads the clan help list for a clan id (AllianceHelpControl).
    /// </summary>
    public static class RequestType
    {
        public const int GET_CLAN_INFO = 2195;
    }
}
