namespace dalbelix
{
    /// <summary>
    /// Named track ids of the sounds list (Resources/sounds) that the army and building actions play.
    /// A finished construction plays the same track as a finished research or unit (5).
    /// </summary>
    public static class hexSounds
    {
        public const int Any_constructionComplete = 5;
        public const int Any_constructionStart = 38;
        public const int Any_marchOut = 9;
        public const int Any_attackArmyMarchOut = 11;
    }
}
