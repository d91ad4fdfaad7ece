/*
 * Holds the game's shared numeric codes, resource and image name strings, lookup tables and a
 * Cyrillic-to-Latin letter table, grouped as flat fields on one static class and in nested
 * classes. Nothing here runs logic except the static dictionary initializers, which fill the
 * tables the first time their class is used. Most members are const, so their values are copied
 * into every compiled use; changing one means rebuilding the code that reads it. A few members are
 * static or static readonly fields instead, so they are read at run time. Codes from different
 * groups often share numbers, so a value means nothing without knowing which group it came from.
 */
using System.Collections.Generic;
using UnityEngine;


namespace dalbelix
{
    public static class CommonConstants
    {
        /// <summary>
        /// The four disposition codes run contiguously from 0 to 3, so they can index a
        /// four-element array directly.
        /// </summary>
        public const int TROOP_DISPOSITION_CITY = 0;
        public const int TROOP_DISPOSITION_SHELTER = 1;
        public const int TROOP_DISPOSITION_TRAPS = 2;
        public const int TROOP_DISPOSITION_ALL = 3;

        /// <summary>
        /// Upgrade codes start at 1, not 0, so a default int of 0 matches neither attack nor
        /// defence.
        /// </summary>
        public const int UNIT_UPGRADE_TYPE_ATTACK = 1;
        public const int UNIT_UPGRADE_TYPE_DEFENCE = 2;

        /// <summary>
        /// Restriction codes skip 6 and run up to 10, so they are not contiguous and cannot index
        /// an array sized by their count.
        /// </summary>
        public const int RESTRICTION_TYPE_BUILDING = 1;
        public const int RESTRICTION_TYPE_RESEARCH = 2;
        public const int RESTRICTION_TYPE_COUNT = 3;
        public const int RESTRICTION_TYPE_ROOM = 4;
        public const int RESTRICTION_TYPE_SCIENCE = 5;
        public const int RESTRICTION_TYPE_TALENT = 7;
        public const int RESTRICTION_TYPE_TALENT_LEVEL = 8;
        public const int RESTRICTION_TYPE_RESEARCH_BY_UNIT_LEVEL = 9;
        public const int RESTRICTION_TYPE_RESEARCH_BY_BUILDING_LEVEL = 10;


        /// <summary>
        /// Capital codes start at 1, so 0 matches none of the three.
        /// </summary>
        public const int BUILDING_CAPITAL_TYPE_FOR_ALL = 1;
        public const int BUILDING_CAPITAL_TYPE_FOR_CAPITAL = 2;
        public const int BUILDING_CAPITAL_TYPE_FOR_PROVINCE = 3;

        public const int DAILY_QUEST_CATEGORY_PRIVATE = 1;
        public const int DAILY_QUEST_CATEGORY_CLAN = 2;
        public const int DAILY_QUEST_CATEGORY_VIP = 3;

        /// <summary>
        /// The user rating requests occupy 0 to 3, in the order attack, defence, plunder, power.
        /// </summary>
        public const int REQUEST_RATING_USER_ATTACK = 0;
        public const int REQUEST_RATING_USER_DEFENCE = 1;
        public const int REQUEST_RATING_USER_PLUNDER = 2;
        public const int REQUEST_RATING_USER_POWER = 3;

        /// <summary>
        /// Each alliance code is the matching user code plus four, for example
        /// REQUEST_RATING_USER_PLUNDER 2 plus 4 gives REQUEST_RATING_ALLIANCE_PLUNDER 6.
        /// </summary>
        public const int REQUEST_RATING_ALLIANCE_ATTACK = 4;
        public const int REQUEST_RATING_ALLIANCE_DEFENCE = 5;
        public const int REQUEST_RATING_ALLIANCE_PLUNDER = 6;
        public const int REQUEST_RATING_ALLIANCE_POWER = 7;

		/// <summary>
		/// An int value whose unit is set by the code that reads it.
		/// </summary>
		public const int CARRIAGE_SPEED = 1000;

        /// <summary>
        /// The premium interface codes run from 1 to 25 without gaps or repeats, so each screen has
        /// its own number.
        /// </summary>
        public const int INTERFACE_PREMIUM_BUILDING_INFO = 1;
        public const int INTERFACE_PREMIUM_SCIENCE = 2;
        public const int INTERFACE_PREMIUM_TROOPS = 3;
        public const int INTERFACE_PREMIUM_ALL_TRAPS = 4;
        public const int INTERFACE_PREMIUM_ONE_UNIT = 5;
        public const int INTERFACE_PREMIUM_ONE_TRAP = 6;
        public const int INTERFACE_PREMIUM_RESOURSE_DETAIL_FOOD = 7;
        public const int INTERFACE_PREMIUM_RESOURSE_DETAIL_STONE = 8;
        public const int INTERFACE_PREMIUM_RESOURSE_DETAIL_IRON = 9;
        public const int INTERFACE_PREMIUM_RESOURSE_DETAIL_WOOD = 10;
        public const int INTERFACE_PREMIUM_RESOURSE_DETAIL_SILVER = 11;
        public const int INTERFACE_PREMIUM_ROOM_BUILD = 12;
        public const int INTERFACE_PREMIUM_WAR_ACADEMY = 13;

        public const int INTERFACE_PREMIUM_HERO_BAG_EXP = 14;
        public const int INTERFACE_PREMIUM_HERO_BAG_MATERIAL = 15;
        public const int INTERFACE_PREMIUM_HERO_CRAFT_SILVER = 16;
        public const int INTERFACE_PREMIUM_HERO_CRAFT_MATERIAL = 17;
        public const int INTERFACE_PREMIUM_STONE_CRAFT = 18;

        public const int INTERFACE_PREMIUM_SEND_ARMY_BONUS = 19;
        public const int INTERFACE_PREMIUM_RUNE_BLANKS = 20;
        public const int INTERFACE_PREMIUM_HERO_ENERGY = 21;
        public const int INTERFACE_PREMIUM_RUNES = 22;

        public const int INTERFACE_PREMIUM_VIP_POINTS = 23;
        public const int INTERFACE_PREMIUM_VIP_ACTIVATE = 24;

        public const int INTERFACE_PREMIUM_BUY_PRESTIGE = 25;

        /// <summary>
        /// Currency codes sit in the 2000 range, apart from the small resource ids in the Resources
        /// class, and skip from 2008 to 2016.
        /// </summary>
        public const int CURRENCY_SOFT_CURRENCY = 2001;
        public const int CURRENCY_WOOD_CURRENCY = 2002;
        public const int CURRENCY_STONE_CURRENCY = 2003;
        public const int CURRENCY_IRON_CURRENCY = 2004;
        public const int CURRENCY_FOOD_CURRENCY = 2005;
        public const int CURRENCY_ESSENCE_CURRENCY = 2006;
        /// <summary>
        /// RESOURCE_TIME shares the 2001 to 2008 range with the currencies, so code that checks
        /// that range also matches this value.
        /// </summary>
        public const int RESOURCE_TIME = 2007;
        public const int CURRENCY_SILVER_CURRENCY = 2008;

        public const int CURRENCY_GIVEN_ESSENCE = 2016;

        /// <summary>
        /// Zero is the none value, so an unset int field reads as no drop information.
        /// </summary>
        public const int MATERIAL_DROP_INFO_TYPE_NONE = 0;
        public const int MATERIAL_DROP_INFO_TYPE_EVIL = 1;
        public const int MATERIAL_DROP_INFO_TYPE_GOLEM = 2;

        /// <summary>
        /// Declared long and written as 30 times 60, which evaluates to 1800.
        /// </summary>
        public const long TIME_TO_CAMP_DISBAND = 30 * 60;
        /// <summary>
        /// Evaluates to 5 times 60, which is 300, in the same units as the camp disband time above.
        /// </summary>
        public const long TIME_FOR_FREE_ACCELERATION = 5 * 60;

        /// <summary>
        /// Report types start at 2 and, after 19, jump straight to 23, so 0, 1 and 20 to 22 match
        /// no report type here.
        /// </summary>
        public const int REPORT_TYPE_ATTACK = 2;

        public const int REPORT_TYPE_TRADE = 3;

        public const int REPORT_TYPE_CAPTURE = 4;

        public const int REPORT_TYPE_SETTLE = 5;

        public const int REPORT_TYPE_ARMY_CANCEL = 6;

        public const int REPORT_TYPE_CITY_DESTROY = 7;

        public const int REPORT_TYPE_SAVED = 8;

        public const int REPORT_TYPE_PLUNDER = 9;

        public const int REPORT_TYPE_DEFENCE = 10;

        public const int REPORT_TYPE_PROTECTION_BONUS = 11;

        public const int REPORT_TYPE_PROTECTION_RECONNAITRE = 12;

        public const int REPORT_TYPE_REINFORCE = 13;

        public const int REPORT_TYPE_TELEPORT_USER = 14;

        public const int REPORT_TYPE_PROTECTION_CITY = 15;

        public const int REPORT_TYPE_CANT_DEFENCE_STAY = 16;

        public const int REPORT_TYPE_RETURN_DEFENCE = 17;

        public const int REPORT_TYPE_FIELD = 18;

        public const int REPORT_TYPE_MONSTER = 19;

        public const int REPORT_TYPE_MONSTER_NOT_EXISTS = 23;

        public const int REPORT_TYPE_MONSTER_CLAN_NOT_EXISTS = 24;

        public const int REPORT_TYPE_MONSTER_KILLED_ANOTHER = 25;

        public const int REPORT_TYPE_RECONNAISSANCE = 26;

        public const int REPORT_TYPE_PROTECTION_ATTACK_FIELD = 27;

        /// <summary>
        /// These three are static fields, not const, so they are read at run time, cannot appear as
        /// switch case labels, and can be reassigned.
        /// </summary>
        public static int RELATIONSHIP_NORMAL = 0;
        public static int RELATIONSHIP_WAR = 1;
        public static int RELATIONSHIP_PEACE = 2;

        /// <summary>
        /// The acceleration codes start at 0 and are ordered differently from the Queue class, so
        /// they cannot be converted by adding one: Queue.ROOMS is 5 but ACCELERATE_ROOM_ACTION is
        /// 1.
        /// </summary>
        public const int ACCELERATE_BUILDING_ACTION = 0;
        public const int ACCELERATE_ROOM_ACTION = 1;
        public const int ACCELERATE_SCIENCE_ACTION = 2;
        public const int ACCELERATE_ARMY_MOVEMENT_ACTION = 3;
        public const int ACCELERATE_TROOP_PRODUCTION_ACTION = 4;
        public const int ACCELERATE_SETTLER_MOVEMENT_ACTION = 5;
        public const int ACCELERATE_BUILDING_DESTROY_ACTION = 6;
        public const int ACCELERATE_BUILDING_RESTORE_ACTION = 7;
        public const int ACCELERATE_DAILY_QUEST_ACTION = 8;
        public const int ACCELERATE_HERO_CRAFT_ACTION = 9;
        public const int ACCELERATE_CAMP_DESTROY = 10;
        public const int ACCELERATE_UNIT_UPGRADE = 11;
        public const int ACCELERATE_RUNE_CRAFT_ACTION = 12;
        public const int ACCELERATE_HERO_RESURRECTION_ACTION = 13;

        /// <summary>
        /// Invite kinds start at 1, so 0 is not an invite kind.
        /// </summary>
        public const int CLAN_INVITE_BY_CLAN_MEMBER = 1;
        public const int CLAN_INVITE_REQUEST = 2;
        public const int CLAN_INVITE_RELATIONSHIP = 3;

        public const int TRADE_USER_TYPE_SELLER = 1;
        public const int TRADE_USER_TYPE_BUYER = 2;

		/// <summary>
		/// These three hold the same numbers, 1664 to 1666, as HERO_QUEST_RELOAD, CLAN_QUEST_RELOAD
		/// and VIP_QUEST_RELOAD in PremiumItem, so code that uses either pair compares equal.
		/// </summary>
		public const int PREMIUM_ITEM_HERO_QUEST_RELOAD = 1664;
		public const int PREMIUM_ITEM_CLAN_QUEST_RELOAD = 1665;
		public const int PREMIUM_ITEM_VIP_QUEST_RELOAD = 1666;

        /// <summary>
        /// An int capacity figure whose unit is set by the code that reads it.
        /// </summary>
        public const int CARRIAGE_CAPACITY = 7500;

		/// <summary>
		/// The cooldown is an int while the quest restart time below is a float, so arithmetic that
		/// mixes them promotes the cooldown to float.
		/// </summary>
		public const int DEFAULT_COOLDOWN_TIME = 5;
		public const float QUEST_RESTART_TIME = 60.0f;
        public const int BEGINNER_CHEST_PREMIUM_ID = 1032;
		/// <summary>
		/// An int capacity used as a default value.
		/// </summary>
		public const int DEFAULT_CACHE_CAPACITY = 50000;

		public const int ACTIVATE_ROOM_BONUS_COST = 299;

        /// <summary>
        /// ASSISTANT_ONE_BUTTON and ASSISTANT_TWO_BUTTON equal their button counts and
        /// ASSISTANT_NONE_BUTTON is 0, while the disconnect variant uses -1 to stay distinct from
        /// all three.
        /// </summary>
        public const int ASSISTANT_NONE_BUTTON_DISCONNECT = -1;
        public const int ASSISTANT_NONE_BUTTON = 0;
        public const int ASSISTANT_ONE_BUTTON = 1;
        public const int ASSISTANT_TWO_BUTTON = 2;

        /// <summary>
        /// Both mail sender ids are negative and differ from each other, so a comparison against
        /// either picks out one sender.
        /// </summary>
        public const int MAIL_ADMIN_USER_ID = -1;

        public const int MAIL_FEUDAL_USER_ID = -2;

        /// <summary>
        /// These are const strings naming image assets, and a renamed asset has to be matched by
        /// changing the string here.
        /// </summary>
        public const string CHEST_MONSTER_ICON = "alliance_chest_terrorists";

        public const string jeepRebelsImage = "Ava terrorist";
        public const string jeepRuinsImage = "icon_npc_blockpost_destroyed";
        public const string terroristImage = "rebel_1";

        public const string freeTileImage = "icon_global_tile_empty_sm";
        public const string campImage = "icon_player_encampment_sm";

		/// <summary>
		/// Vector3 cannot be const, so this is static readonly; the two-argument constructor leaves
		/// z at 0.
		/// </summary>
		public static readonly Vector3 WALL_TILE_POSITION = new Vector3(101, 53);

        /// <summary>
        /// The language names are plain English words, so comparisons against them are exact and
        /// case-sensitive under default string equality.
        /// </summary>
        public const string LOCALIZATION_LANGUAGE_RUSSIAN = "Russian";
        public const string LOCALIZATION_LANGUAGE_ENGLISH = "English";
        public const string LOCALIZATION_LANGUAGE_GERMAN = "German";
        public const string LOCALIZATION_LANGUAGE_FRENCH = "French";
        public const string LOCALIZATION_LANGUAGE_PORTUGUESE = "Portuguese";
        public const string LOCALIZATION_LANGUAGE_SPANISH = "Spanish";
        public const string LOCALIZATION_LANGUAGE_PERSIAN = "Persian";

        /// <summary>
        /// Queue codes run from 1 to 14 without gaps, so 0 matches no queue.
        /// </summary>
        public class Queue
        {
            public const int BUILDING = 1;
            public const int SCIENCE = 2;
            public const int TROOPS = 3;
            public const int ARMY = 4;
            public const int ROOMS = 5;
            public const int BUILDING_DESTROY = 6;
            public const int BUILDING_RESTORE = 7;
            public const int SETTLERS = 8;
            public const int DAILY_QUESTS = 9;
            public const int HERO_CRAFT = 10;
            public const int CAMP_DESTROY = 11;
            public const int TROOP_UPGRADE = 12;
            public const int RUNE_CRAFT = 13;
            public const int HERO_RESURRECTION = 14;
        }

        public class Resources
        {
            /// <summary>
            /// The six resource ids run from 1 to 6 and key both dictionaries below.
            /// </summary>
            public const int MONEY = 1;
            public const int FUEL = 2;
            public const int ENERGY = 3;
            public const int METAL = 4;
            public const int PLASTIC = 5;
            public const int DIAMOND = 6;

            /// <summary>
            /// Lookups are case-sensitive with the default comparer, so "stone" yields FUEL (2),
            /// while "Stone" is absent and the indexer throws KeyNotFoundException.
            /// </summary>
            public static Dictionary<string, int> resourceByStaticNames = new Dictionary<string, int>()
            {
                { "silver", MONEY },
                { "stone", FUEL },
                { "food", ENERGY },
                { "iron", METAL },
                { "wood", PLASTIC },
                { "gold", DIAMOND }
            };

            /// <summary>
            /// Every id from MONEY to DIAMOND has exactly one icon entry, so an indexer lookup only
            /// fails for an id outside 1 to 6.
            /// </summary>
            public static Dictionary<int, string> resourceIcons = new Dictionary<int, string>()
            {
                { MONEY, "icon_resources_money_small_mob" },
                { FUEL, "icon_resources_oil_small_mob" },
                { ENERGY, "icon_resources_energy_small_mob" },
                { METAL, "icon_resources_metall_small_mob" },
                { PLASTIC, "icon_resources_plast_small_mob" },
                { DIAMOND, "icon_quests_res_diamonds_mob" }
            };

            /// <summary>
            /// Localization.Get runs once, when the Resources class is first initialized, so these
            /// names keep the language active then and do not follow a later language switch; if
            /// that call throws, the type initializer fails and every later use of Resources throws
            /// TypeInitializationException.
            /// </summary>
            public static Dictionary<int, string> resourceNames = new Dictionary<int, string>()
            {
                { MONEY, Localization.Get("MONEY") },
                { FUEL, Localization.Get("FUEL") },
                { ENERGY, Localization.Get("ENERGY") },
                { METAL, Localization.Get("METAL") },
                { PLASTIC, Localization.Get("PLASTIC") },
                { DIAMOND, Localization.Get("DIAMOND") }
            };
        }

        public class Equipment
        {
            /// <summary>
            /// Slot codes run from 1 to 6, so 0 matches no slot.
            /// </summary>
            public const int HELMET = 1;
            public const int BODY = 2;
            public const int DEVICE = 3;
            public const int BOOTS = 4;
            public const int WEAPON = 5;
            public const int GLOVES = 6;
        }

        public class DefaultCapacity
        {
            /// <summary>
            /// All five default caps share the same value, 5000.
            /// </summary>
            public const int MAX_WOOD = 5000;

            public const int MAX_STONE = 5000;

            public const int MAX_IRON = 5000;

            public const int MAX_FOOD = 5000;

            public const int MAX_SILVER = 5000;
        }

        public class ProductivityType
        {
            /// <summary>
            /// Productivity codes leave gaps, jumping from 7 to 21 and from 25 to 30, so they
            /// cannot be used as array indices.
            /// </summary>
            public const int WOOD = 1;
            public const int STONE = 2;
            public const int IRON = 3;
            public const int FOOD = 4;
            public const int BUILDING = 5;
            public const int RESEARCH = 6;
            public const int SCIENCE = 7;
            public const int INFANTRY = 21;
            public const int CAVALARY = 22;
            public const int MAGE = 23;
            public const int SIEGE = 24;
            public const int ARCHER = 25;
            public const int HERO = 30;
            public const int RELIGIOUS_HERO = 31;
            public const int COOLDOWN = 32;
            public const int UNIONSCIENCE = 33;
            public const int UNIONACTIVE = 34;
            public const int SILVER = 35;
            public const int TRAP = 36;
            public const int ESSENCE = 37;
            public const int SCOUT = 38;
            public const int SETTLER_DIPLOMAT = 39;
        }

        public class BuildingType
        {
            /// <summary>
            /// Building types run from 1 to 36 but skip 34, so a loop over 1 to 36 meets one id
            /// with no constant.
            /// </summary>
            public const int WOODCUTTER_HUT = 1;
            public const int FIELD = 2;
            public const int STONE_MINE = 3;
            public const int IRON_MINE = 4;
            public const int MAIN_BUILDING = 5;
            public const int WAREHOUSE = 6;
            public const int WALL = 7;
            public const int COLLECTION_POINT = 8;
            public const int BARRACKS = 9;
            public const int CACHE = 10;
            public const int MARKET = 11;
            public const int UNIVERSITY = 12;
            public const int BLACKSMITH = 13;
            public const int WORKSHOP = 14;
            public const int MILL = 15;
            public const int SAWMILL = 16;
            public const int STONECUTTER = 17;
            public const int SMELTERY = 18;
            public const int CASTLE = 19;
            public const int TEMPLE_FIRE = 20;
            public const int TEMPLE_ICE = 21;
            public const int TEMPLE_EMPTINESS = 22;
            public const int SHOOTING_RANGE = 23;
            public const int STABLE = 24;
            public const int MAGE_TOWER = 25;
            public const int BARN = 26;
            public const int WAR_ACADEMY = 27;
            public const int ARMORY = 28;
            public const int TAVERN = 29;
            public const int MINT = 30;
            public const int SHACK = 31;
            public const int HOSPITAL = 32;
            public const int ALTAR = 33;
            public const int CLANHALL = 35;
            public const int MINISTRY_OF_FINANCE = 36;
        }

        public class PremiumType
        {
            /// <summary>
            /// Premium types are sparse: after 7 they jump to 14, 26 and 39, so only the listed
            /// numbers are valid.
            /// </summary>
            public const int SUBSCRIPTION = 1;

            public const int RESOURCES = 2;

            public const int MERCENARIES = 3;

            public const int TIMER = 4;

            public const int TELEPORT = 5;

            public const int RENAME = 6;

            public const int GROUP = 7;

            public const int COIN = 14;

            public const int HERO_PACK = 15;

            public const int HERO_EXPIRIENCE = 16;

            public const int DROP_CD = 26;

            public const int DROP_CDCLAN = 27;

            public const int CLAN_ATTACK_SLOT = 28;

            public const int LEAVE_CLAN_ATTACK = 29;

            public const int DISBAND_CLAN_ATTACK = 30;

            public const int DROP_HERO_TALENTS = 31;

            public const int ADD_ITEM_SLOT = 32;

            public const int RUNES_PACK = 33;

            public const int RUNES = 34;

            public const int DUST = 35;

            public const int HERO_ITEM_PREMIUM_PACK = 36;

            public const int HERO_ENERGY = 39;

            public const int ARMY_CANCEL = 40;

            public const int DROP_CDVIP = 41;

            public const int ACTIVATE_PRESTIGE = 42;

            public const int VIP = 43;
        }

        public class PremiumItem
        {
            /// <summary>
            /// Premium item ids are not in numeric order; HERO_QUEST_RELOAD, CLAN_QUEST_RELOAD and
            /// VIP_QUEST_RELOAD repeat the values of the PREMIUM_ITEM fields above.
            /// </summary>
            public const int MARCH_CANCEL = 1628;
            public const int MARCH_COUNT = 1310;
            public const int PAT_FOR_CITY = 1668;
            public const int RESOLUTION_KING = 1669;
            public const int NEW_PERSON = 1667;
            public const int LOTTERY_COIN = 2198;
            public const int HERO_QUEST_RELOAD = 1664;
            public const int CLAN_QUEST_RELOAD = 1665;
            public const int VIP_QUEST_RELOAD = 1666;

			public const int TELEPORT_TYPE_EXACT = 1623;
			public const int TELEPORT_TYPE_RANDOM = 1624;
			public const int TELEPORT_TYPE_NOOB = 2761;

			public const int PROTECTION_NOOB = 4066;
        }

        public static class CyrilicTranslit
        {
            /// <summary>
            /// Each letter maps to a Latin string, so transliteration writes out each letter's
            /// string in order, for example "Юля" becomes "Julya". Hard and soft signs map to empty
            /// strings and vanish, while й and ж both give "j" and ш and щ both give "sh", so the
            /// output cannot be turned back into the original. Letters not in the table, such as
            /// Latin letters or digits, have no key: the indexer throws, and TryGetValue returns
            /// false.
            /// </summary>
            public static Dictionary<char, string> Chars = new Dictionary<char, string>()
            {
                {'а', "a"},
                {'б', "b"},
                {'в', "v"},
                {'г', "g"},
                {'д', "d"},
                {'е', "e"},
                {'ё', "yo"},
                {'ж', "j"},
                {'з', "z"},
                {'и', "i"},
                {'й', "j"},
                {'к', "k"},
                {'л', "l"},
                {'м', "m"},
                {'н', "n"},
                {'о', "o"},
                {'п', "p"},
                {'р', "r"},
                {'с', "s"},
                {'т', "t"},
                {'у', "u"},
                {'ф', "f"},
                {'х', "h"},
                {'ц', "c"},
                {'ч', "ch"},
                {'ш', "sh"},
                {'щ', "sh"},
                {'ъ', ""},
                {'ы', "i"},
                {'ь', ""},
                {'э', "e"},
                {'ю', "ju"},
                {'я', "ya"},
                {'А', "A"},
                {'Б', "B"},
                {'В', "V"},
                {'Г', "G"},
                {'Д', "D"},
                {'Е', "E"},
                {'Ё', "Yo"},
                {'Ж', "J"},
                {'З', "Z"},
                {'И', "I"},
                {'Й', "J"},
                {'К', "K"},
                {'Л', "L"},
                {'М', "M"},
                {'Н', "N"},
                {'О', "O"},
                {'П', "P"},
                {'Р', "R"},
                {'С', "S"},
                {'Т', "T"},
                {'У', "U"},
                {'Ф', "F"},
                {'Х', "H"},
                {'Ц', "C"},
                {'Ч', "Ch"},
                {'Ш', "Sh"},
                {'Щ', "Sh"},
                {'Ъ', ""},
                {'Ы', "I"},
                {'Ь', ""},
                {'Э', "E"},
                {'Ю', "Ju"},
                {'Я', "Ya"},
            };
        }

        public static class AvatarHero
        {
            /// <summary>
            /// These are static, not const, so they can be reassigned at run time and every reader
            /// sees the new value.
            /// </summary>
            public static string AVATAR_MALE = "attack_character_male";
            public static string AVATAR_MALE_EMPTY = "attack_character_male_empty";
            public static string AVATAR_FEMALE = "attack_character_female";
            public static string AVATAR_FEMALE_EMPTY = "attack_character_female_empty";
        }

        public static class CityStateTypes
        {
            /// <summary>
            /// City states run from 0 to 12 with 9 unused, so 9 matches no state.
            /// </summary>
            public const int CITY_STATE_EMPTY = 0;

            public const int CITY_STATE_CITY = 1;

            public const int CITY_STATE_ZOMBIE = 2;

            public const int CITY_STATE_RUINED = 3;

            public const int CITY_STATE_CITADEL = 4;

            public const int CITY_STATE_FIELD = 5;

            public const int CITY_STATE_INSTANCE = 6;

            public const int CITY_STATE_BOT = 7;

            public const int CITY_STATE_CAMP = 8;

            public const int CITY_STATE_SERVER_THRONE = 10;

            public const int CITY_STATE_MONSTER = 11;

            public const int CITY_STATE_MONSTER_RUINS = 12;

            /// <summary>
            /// Map object types start at 1 and overlap city state numbers 1 to 4, so the two scales
            /// are separate and a value from one must not be compared with the other.
            /// </summary>
            public const int MAP_OBJECT_TYPE_NONE = 1;

            public const int MAP_OBJECT_TYPE_CITY = 2;

            public const int MAP_OBJECT_TYPE_THRONE = 3;

            public const int MAP_OBJECT_TYPE_CITADEL = 4;
        }
    }
}
