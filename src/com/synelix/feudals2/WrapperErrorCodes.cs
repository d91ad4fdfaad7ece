/*
 * Integer status codes held as compile-time constants. OK is 1, -1 and -2000 stand apart as
 * negatives, and the positive codes are grouped into numeric blocks by name prefix. Several blocks
 * continue in longer numbers that begin with the block's own digits, so a group is not contiguous:
 * for example, login codes 10–17 continue at 160–162. Every value in the class is distinct, and no
 * constant uses 0. Because these are const, each value is copied into calling assemblies when they
 * compile, so changing one means rebuilding every user.
 */
namespace com.synelix.feudals2
{
	/// <summary>
	/// Static holder with no members other than int constants.
	/// </summary>
	public static class WrapperErrorCodes {
		/// <summary>
		/// These two negative codes lie below OK and outside every positive block.
		/// </summary>
		public const int ERROR_VERY_BAD_REQUEST = -1;
		public const int ERROR_DISCONNECT = -2000;
		/// <summary>
		/// This is the one success value; every other constant names an error or failure, so test
		/// results against OK, since 0 has no meaning here.
		/// </summary>
		public const int OK						= 1;
		public const int ERROR_BAD_REQUEST		= 2;
		public const int ERROR_BAD_USER_ID		= 3;
		public const int ERROR_BAD_TOKEN		= 4;
		public const int ERROR_BAD_ID			= 5;
		public const int ERROR_BAD_SIGNATURE	= 6;
		public const int ERROR_SERVER_IS_DOWN	= 7;
		public const int ERROR_NOT_ENOUTH_MONEY	= 8;
		public const int ERROR_NOT_ENOUTH_RESOURCES	= 9;
	    /// <summary>
	    /// Codes 100–106 continue the general block 2–9 rather than forming a block of their own.
	    /// </summary>
	    public const int ERROR_NOT_ENOUTH_CARRIAGES = 100;
		public const int ERROR_BONUS_NOT_FOUND	    = 101;
		public const int ERROR_WRONG_RESOURCES		= 102;
		public const int ERROR_HERO_NOT_IN_CITY		= 103;
		public const int ERROR_NOT_ENOUTH_ESSENCE		= 104;
		public const int ERROR_WRONG_TROOPS		= 105;
		public const int ERROR_EMPTY_ANSWER		= 106;
		
	    /// <summary>
	    /// Login and account codes 10–17 continue at 160–162, which are declared in the middle of
	    /// the block, out of numeric order.
	    /// </summary>
	    public const int ERROR_LOGIN_EXISTS		= 10;
		public const int ERROR_LOGIN_INCORRECT	= 11;
		public const int ERROR_PASSWORD_INCORRECT = 12;
		public const int ERROR_BAD_LOGIN_PASS	= 13;
		public const int ERROR_EMAIL_INCORRECT	= 14;
		public const int ERROR_BAD_VALUE		= 15;
		public const int ERROR_LOGIN_SMALL		= 16;
		public const int ERROR_LOGIN_BIG		= 160;
		public const int ERROR_USER_BANNED      = 161;
        public const int ERROR_USER_BANNED_REFUND = 162;
		public const int ERROR_CREATE_EVENT_FAIL = 17;

		/// <summary>
		/// City ownership and state codes occupy 20–23.
		/// </summary>
		public const int ERROR_CITY_NOT_FOUND	= 20;
		public const int ERROR_CITY_DOESNT_BELONG = 21;
		public const int ERROR_CITY_WRONG_OWNER	= 22;
		public const int ERROR_CITY_WRONG_STATE	= 23;

		/// <summary>
		/// Building codes 30–39 continue at 301–312. Several CITY_-prefixed names live in this
		/// block rather than in the city block above.
		/// </summary>
		public const int ERROR_BUILDING_QUEUE	= 30;
		public const int ERROR_BUILDING_INCORRECT_LEVEL_IN_EMPTY_PLACE = 31;
		public const int ERROR_BUILDING_INCORRECT_PLACE = 32;
		public const int ERROR_BUILDING_EXISTS		= 33;
		public const int ERROR_BUILDING_BAD_LOCATION = 34;
		public const int ERROR_BUILDING_NOT_EXIST		=	35;
		public const int ERROR_NO_RESTRICTIONS_TO_CHECK =	36;
		public const int ERROR_CITY_DOESNT_HAVE_BUILDING_TYPE_AT_LEVEL	= 37;	
		public const int ERROR_CITY_DOESNT_HAVE_CITY_ROOM_TYPE_AT_LEVEL	= 38;	
		public const int ERROR_CITY_DOESNT_HAVE_RESEARCH	= 39;	
		public const int ERROR_CITY_BUILDING_NOT_EXISTS	= 301;	
		public const int ERROR_BUILDING_CAN_NOT_BUILD_FOR_GOLD	= 302;	
		public const int ERROR_CITY_DOESNT_HAVE_SCIENCE	= 303;	
		public const int ERROR_CITY_DOESNT_HAVE_SCIENCE_TYPE_AT_LEVEL	= 304;	
		public const int ERROR_CITY_IS_NOT_CAPITAL		=	305;
		public const int ERROR_CITY_ROOM_QUEUE_IS_FULL =	306;
		public const int ERROR_CITY_ROOM_EXISTS		   =	307;
		public const int ERROR_BUILDING_NOT_ENOUTH_UPKEEP		= 308;
		public const int ERROR_BUILDING_ALREADY_MAX_COUNT = 309;
		public const int ERROR_CITY_BUILDING_OWNER_WRONG = 310;
		public const int ERROR_BUILDING_QUEUE_NOT_EXISTS = 311;
		public const int ERROR_BUILDING_PRODUCING_UNITS = 312;

	    /// <summary>
	    /// Unit and hero codes occupy 40–48.
	    /// </summary>
	    public const int ERROR_UNIT_COUNT_IS_NULL		= 40;
	    public const int ERROR_UNIT_INVALID_TYPE		= 41;
		public const int ERROR_UNIT_INVALID_ID			= 42;
		public const int ERROR_UNIT_INVALID_BUILDING	= 43;
		public const int ERROR_UNIT_INVALID_RESTRICTION	= 44;
		public const int ERROR_CANT_BUILD_MORE_RELIGIOUS_HERO = 45;
		public const int ERROR_CANT_BUILD_RELIGIOUS_HERO_FOR_THIS_RELIGION = 46;
		public const int ERROR_CITY_DOESNT_HAVE_TEMPLE	= 47;
		public const int ERROR_NOT_ENOUTH_MERCENARIES = 48;

	    /// <summary>
	    /// Army and mission codes run 50–64, with 501 declared right after 59 as that decade's
	    /// continuation.
	    /// </summary>
	    public const int ERROR_MISSION_TYPE_UNKNOWN		= 50;
	    public const int ERROR_SEND_ARMY_TO_THE_SAME_CITY	= 51;
	    public const int ERROR_NO_TROOPS_WERE_SPECIFIED			= 52;
	    public const int ERROR_ARMY_NOT_FOUND					= 53;
		public const int ERROR_NOT_USER_CITY					= 54;
        public const int ERROR_MAX_ARMY_COUNT					= 55;
        public const int ERROR_NOT_USER_ARMY = 56;
		public const int ERROR_SETTLERS_NOT_FOUND				= 57;
        public const int ERROR_TROOPS_IN_ARMY = 58;
        public const int ERROR_CANT_SKIP_COMPANY_POINT_TIME = 59;
        public const int ERROR_CANT_SKIP_COMPANY_POINT_NO_POINT = 501;
		public const int ERROR_CANT_DEFENCE_ZOMBIE_CITY = 60;
		public const int ERROR_DEFENCER_IS_NOOB = 61;
		public const int ERROR_DEFENCER_IN_HOLIDAY = 62;
		public const int ERROR_LOW_MAIN_BUILDING_LEVEL = 63;
		public const int ERROR_ARMY_DISTANCE = 64;

	    /// <summary>
	    /// Research, science and room codes occupy 70–74.
	    /// </summary>
	    public const int ERROR_CITY_RESEARCH_NOT_EXISTS		= 70;
		public const int ERROR_CITY_SCIENCE_NOT_EXISTS		= 71;
		public const int ERROR_CITY_SCIENCE_ALREADY_EXIST	= 72;
		public const int ERROR_CITY_SCIENCE_ALREADY_IN_PROGRESS = 73;
		public const int ERROR_CITY_ROOM_NOT_EXISTS			=74;

		/// <summary>
		/// Message and report codes occupy 80–82.
		/// </summary>
		public const int ERROR_MESSAGE_NOT_FOUND	= 80;
		public const int ERROR_REPORT_IS_ALREADY_SAVED	= 81;
		public const int ERROR_REPORT_NOT_FOUND	 = 82;

	    /// <summary>
	    /// Clan codes 90–99 continue at 901–914. That range also holds ERROR_PROCESSING,
	    /// ERROR_SEARCH_LENGTH and ERROR_UNIONSCIENCE_NOT_EXISTS, which carry no CLAN_ prefix.
	    /// </summary>
	    public const int ERROR_CLAN_USER_ALLREADY_IN_CLAN = 90;
		public const int ERROR_CLAN_TOO_LONG_NAME = 91;
		public const int ERROR_CLAN_INVALID_NAME = 92;
		public const int ERROR_CLAN_NAME_IS_EXISTS = 93;
		public const int ERROR_CLAN_USER_IS_NOT_LEADER = 94;
		public const int ERROR_CLAN_WRONG_CLAN = 95;
		public const int ERROR_CLAN_USER_IS_NOT_IN_CLAN = 96;
		public const int ERROR_CLAN_NOT_FOUND = 97;
		public const int ERROR_CLAN_IS_OPPONENTS = 98;
		public const int ERROR_CLAN_LOW_RANG = 99;
		public const int ERROR_CLAN_WRONG_RANG = 901;
		public const int ERROR_CLAN_INVALID_USER_ID = 902;
		public const int ERROR_CLAN_IS_FULL = 903;
		public const int ERROR_CLAN_INVITE_NOT_FOUND = 904;
		public const int ERROR_CLAN_INVITE_ALLREADY_CREATE = 905;
		public const int ERROR_CLAN_INVALID_MASTER = 906;
        public const int ERROR_CLAN_USERS_IN_DIFFER_CLANS = 907;
        public const int ERROR_CLAN_NOT_ENOUGH_PRIVILEGES = 908;
        public const int ERROR_CLAN_RELATIONSHIP_NOT_FOUND = 909;
        public const int ERROR_CLAN_WRONG_CLAN_MESSAGE_TYPE = 910;
        public const int ERROR_PROCESSING = 911;
        public const int ERROR_CLAN_WRONG_BATTLE_ROLE = 912;
        public const int ERROR_SEARCH_LENGTH = 913;
        public const int ERROR_UNIONSCIENCE_NOT_EXISTS = 914;

		/// <summary>
		/// From 1000 up the blocks are small: 1000–1002 here, 1010 for fields, 1020–1023 for clan
		/// science, then 1040 and 1041.
		/// </summary>
		public const int ERROR_NOT_USER_MARKER = 1000;
		public const int ERROR_DOESNT_HAVE_BARRACKS_AND_RALLY = 1001;
		public const int ERROR_CAPITAL_TYPE = 1002;

		public const int ERROR_FIELD_NOT_FOUND = 1010;

		public const int ERROR_CLAN_SCIENCE_NOT_EXISTS		= 1020;
		public const int ERROR_CLAN_UNIONSCIENCE_ALREADY_EXIST	= 1021;
		public const int ERROR_CLAN_UNIONSCIENCE_ALREADY_IN_PROGRESS = 1022;
		public const int ERROR_CLAN_DOESNT_HAVE_UNIONSCIENCE_AT_LEVEL = 1023;

		public const int ERROR_QUEST_NOT_FOUND = 1040;

		public const int ERROR_USER_IS_NOT_ON_THIS_SERVER = 1041;

		/// <summary>
		/// Codes 2001 and 2002 are the highest positive values in the class.
		/// </summary>
		public const int ERROR_TOO_OLD_APK_VERSION = 2001;
		public const int ERROR_CANT_DO_THIS_ACTION = 2002;

		/// <summary>
		/// Code 199 sits just below the pack block 200–203 and is declared beside it.
		/// </summary>
		public const int ERROR_CANT_REGISTER_PAYMENT = 199;
		
		public const int ERROR_TRY_LATER			= 200;
		public const int ERROR_PACK_REJECTED		= 201;
		public const int ERROR_PACK_PROCESS_FAILED	= 202;
		public const int ERROR_PACK_PROCESS_FINISHED= 203;
	}
}
