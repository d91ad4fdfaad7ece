namespace dalbelix.data.model
{
    /// <summary>
    /// Wrapper request ids by command name.
    /// </summary>
    public static class WrapperType
    {
        /// <summary>
        /// Clan invitations: 145 invites a user (clanId, userId), 159 withdraws an invite
        /// (inviteId, userId), as EquipItemCard and RatingControl send them.
        /// </summary>
        public static class CommandType
        {
            public const int SendClanInvitation = 145;
            public const int RevokeClanInvitation = 159;
        }
    }
}
