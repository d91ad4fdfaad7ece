namespace dalbelix.data.model
{
    /// <summary>
    /// Avatar.FType of the avatars the player cannot pick.
    /// </summary>
    public static class TypeAvatar
    {
        public const int SUPER_HERO = 2;
    }
}
