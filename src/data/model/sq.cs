namespace dalbelix.data.model
{
    /// <summary>
    /// Queue types of the acceleration screen; see CommonConstants.Queue.
    /// </summary>
    public static class sq
    {
        public const int QTYPE_SCIENCE = CommonConstants.Queue.SCIENCE;
    }
}
