namespace dalbelix.data.model
{
    /// <summary>
    /// System constants.
    /// </summary>
    public static class DALBELIXSystemConst
    {
        public const int ZERO_COUNT = 0;
    }
}
