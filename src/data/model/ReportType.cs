namespace dalbelix.data.model
{
    /// <summary>
    /// Report types (CommonConstants.REPORT_TYPE_*) by the names the report screens use.
    /// Case labels of one switch, so distinct within each screen.
    /// </summary>
    public static class ReportType
    {
        public const int R_ATTACK = CommonConstants.REPORT_TYPE_ATTACK;
        public const int R_TRADE = CommonConstants.REPORT_TYPE_TRADE;
        public const int R_NPC_ATTACK = CommonConstants.REPORT_TYPE_PLUNDER;
        public const int R_DEFENCE = CommonConstants.REPORT_TYPE_DEFENCE;
        public const int R_RECONNAITRE = CommonConstants.REPORT_TYPE_PROTECTION_RECONNAITRE;
        public const int R_REINFORCE = CommonConstants.REPORT_TYPE_REINFORCE;
        public const int R_SELF_REINFORCE_ATTACK = CommonConstants.REPORT_TYPE_PROTECTION_CITY;
        public const int R_FIELD = CommonConstants.REPORT_TYPE_FIELD;
        public const int R_MONSTER_ATTACK = CommonConstants.REPORT_TYPE_MONSTER;
        public const int R_SCOUT = CommonConstants.REPORT_TYPE_RECONNAISSANCE;
        public const int R_RESOURCE_ATTACK = CommonConstants.REPORT_TYPE_PROTECTION_ATTACK_FIELD;
        // An attack on a monster that was gone: the troops come back with a fail report.
        public const int R_DUNGEONS_STATUS = CommonConstants.REPORT_TYPE_MONSTER_NOT_EXISTS;
        public const int R_DUNGEONS_ATTACK = CommonConstants.REPORT_TYPE_MONSTER_CLAN_NOT_EXISTS;
        public const int R_DUNGEONS_COMPLETE = CommonConstants.REPORT_TYPE_MONSTER_KILLED_ANOTHER;
        public const int BARBARIANS = CommonConstants.REPORT_TYPE_MONSTER_NOT_EXISTS;
        public const int BARBARIANS_CAPTURE = CommonConstants.REPORT_TYPE_MONSTER_CLAN_NOT_EXISTS;
        public const int BARBARIANS_FORTRESSES = CommonConstants.REPORT_TYPE_MONSTER_KILLED_ANOTHER;
    }
}
