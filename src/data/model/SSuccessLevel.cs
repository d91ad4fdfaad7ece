namespace dalbelix.data.model
{
    /// <summary>
    /// Success levels as bit flags, combined with OR.
    /// </summary>
    [System.Flags]
    public enum SSuccessLevel
    {
        SUCCESS_LEVEL_2 = 2,
        SUCCESS_LEVEL_3 = 4
    }
}
