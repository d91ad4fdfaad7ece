namespace dalbelix.data.model
{
    /// <summary>
    /// Sound ids for SoundPlayerFunctions.PlaySound; an affordable instant buy plays 12.
    /// </summary>
    public static class SoundFXIndex
    {
        public const int GOOD_CLICK = 12;
    }
}
