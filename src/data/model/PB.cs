namespace dalbelix.data.model
{
    /// <summary>
    /// Wrapper request ids of the player profile.
    /// </summary>
    public static class PB
    {
        /// <summary>
        /// The user requests take 20 to 34 (20 saves the profile, 27 renames); 21 is free among
        /// them. Parameter: avatarId.
        /// </summary>
        public static class command
        {
            public const int changeAvatar = 21;
        }
    }
}
