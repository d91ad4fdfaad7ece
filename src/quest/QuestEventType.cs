/*
 * Defines the integer codes for quest event types and their subtypes, and converts them to and
 * from their text names. Subtype numbers restart at 1 for each type, so a subtype only has meaning
 * together with its type. Unknown input gives 0 or "Error!". The 0 subtype that handleEvent uses
 * as the any-subtype key has no constant and no name here.
 */
namespace dalbelix.quest
{
    public class QuestEventType
	{
		/// <summary>
		/// Event type ids run from 1 to 11, and every value is distinct.
		/// </summary>
		public const int EVENT_USER_TAP = 1;
		public const int EVENT_USER_ZOOM_MAP = 2;
		public const int EVENT_USER_SCROLL_MAP = 3;
		public const int EVENT_SCIENCE = 4;
		public const int EVENT_ARMY = 5;
		public const int EVENT_USER_WINDOW_ACTIONS = 6;
		public const int EVENT_MAIL = 7;
		public const int EVENT_BUILDING = 8;
		public const int EVENT_REPORT = 9;
		public const int EVENT_SYSTEM_ACTIVITY = 10;
		public const int EVENT_HERO = 11;

		/// <summary>
		/// Tap subtypes. USER_TAP_TO_UI_BY_SID is 11, not 4, so 4 to 10 are unused for taps.
		/// </summary>
		public const int USER_TAP_TO_SCENE = 1;
		public const int USER_TAP_TO_OBJECT = 2;
		public const int USER_TAP_TO_WORLD_OBJECT = 3;
		public const int USER_TAP_TO_UI_BY_SID = 11;

		/// <summary>
		/// Science subtypes 1 to 6. The same values are reused by other types, e.g.
		/// ARMY_START_HIRING_UNITS is also 1.
		/// </summary>
		public const int SCIENCE_START_RESEARCH = 1;
		public const int SCIENCE_END_RESEARCH = 2;
		public const int SCIENCE_ACCELERATE_RESEARCH = 3;
		public const int SCIENCE_START_UNIT_RESEARCH = 4;
		public const int SCIENCE_END_UNIT_RESEARCH = 5;
		public const int SCIENCE_ACCELERATE_UNIT_RESEARCH = 6;

		/// <summary>
		/// Army subtypes 1 to 8.
		/// </summary>
		public const int ARMY_START_HIRING_UNITS = 1;
		public const int ARMY_END_HIRING_UNIT = 2;
		public const int ARMY_ACCELERATE_HIRING_UNITS = 3;
		public const int ARMY_START_HIRING_MERCENARY = 4;
		public const int ARMY_START_MOVE = 5;
		public const int ARMY_FINISH_MOVE = 6;
		public const int ARMY_SEND_CHANGE_TROOP_COUNT = 7;
		public const int ARMY_CREATE_CLAN_ATTACK = 8;

		/// <summary>
		/// Window action subtypes 1 to 3.
		/// </summary>
		public const int USER_WINDOW_CLOSE = 1;
		public const int USER_WINDOW_SHOW = 2;
		public const int USER_WINDOW_HIDE_KEYBOARD = 3;

		/// <summary>
		/// Mail subtypes 1 to 3.
		/// </summary>
		public const int MAIL_SEND = 1;
		public const int MAIL_TAKE = 2;
		public const int MAIL_RECONNOITRE = 3;

		/// <summary>
		/// Building subtypes 1 to 4.
		/// </summary>
		public const int BUILDING_START_BUILD = 1;
		public const int BUILDING_END_BUILD = 2;
		public const int BUILDING_ACCELERATE_BUILD = 3;
		public const int BUILDING_DESTROY = 4;

		/// <summary>
		/// Report subtypes 1 to 3.
		/// </summary>
		public const int REPORT_ATTACK = 1;
		public const int REPORT_DEFENCE = 2;
		public const int REPORT_CAMPAIGN_POINT_TAKED_SUCCESS = 3;

		/// <summary>
		/// System activity subtypes. QuestEventHandler compares SYSTEM_NEEDED_GAME_STATE together
		/// with EVENT_SYSTEM_ACTIVITY, because 7 alone is also ARMY_SEND_CHANGE_TROOP_COUNT.
		/// </summary>
		public const int SYSTEM_GAME_CLOSE = 1;
		public const int SYSTEM_GAME_PAUSE = 2;
		public const int SYSTEM_GAME_START = 3;
		public const int SYSTEM_REQUIRE_SERVICE = 4;
		public const int SYSTEM_PUSH_RESPONSE = 5;
		public const int SYSTEM_SERVER_AWARD_STATUS = 6;
		public const int SYSTEM_NEEDED_GAME_STATE = 7;

		/// <summary>
		/// The hero type has a single subtype.
		/// </summary>
		public const int HERO_GET_LEVEL = 1;

		public static int getEventIdByAbbr(string abbr) {
			// Matching ignores case but not surrounding spaces, which only getSubEventIdByAbbr
			// trims. A null abbr throws on ToUpper.
			string localAbbr = abbr.ToUpper();
			if (localAbbr == "EVENT_USER_TAP") return EVENT_USER_TAP;
			if (localAbbr == "EVENT_USER_ZOOM_MAP") return EVENT_USER_ZOOM_MAP;
			if (localAbbr == "EVENT_USER_SCROLL_MAP") return EVENT_USER_SCROLL_MAP;
			if (localAbbr == "EVENT_SCIENCE") return EVENT_SCIENCE;
			if (localAbbr == "EVENT_ARMY") return EVENT_ARMY;
			if (localAbbr == "EVENT_USER_WINDOW_ACTIONS") return EVENT_USER_WINDOW_ACTIONS;
			if (localAbbr == "EVENT_MAIL") return EVENT_MAIL;
			if (localAbbr == "EVENT_BUILDING") return EVENT_BUILDING;
			if (localAbbr == "EVENT_REPORT") return EVENT_REPORT;
			if (localAbbr == "EVENT_SYSTEM_ACTIVITY") return EVENT_SYSTEM_ACTIVITY;
			if (localAbbr == "EVENT_HERO") return EVENT_HERO;
			// 0 means an unknown name; no event type uses it.
			return 0;
		}

		/// <summary>
		/// Reverse of getEventIdByAbbr for the eleven type ids.
		/// </summary>
		public static string getEventNameById(int id) {
			if (id == EVENT_USER_TAP) return "EVENT_USER_TAP";
			if (id == EVENT_USER_ZOOM_MAP) return "EVENT_USER_ZOOM_MAP";
			if (id == EVENT_USER_SCROLL_MAP) return "EVENT_USER_SCROLL_MAP";
			if (id == EVENT_SCIENCE) return "EVENT_SCIENCE";
			if (id == EVENT_ARMY) return "EVENT_ARMY";
			if (id == EVENT_USER_WINDOW_ACTIONS) return "EVENT_USER_WINDOW_ACTIONS";
			if (id == EVENT_MAIL) return "EVENT_MAIL";
			if (id == EVENT_BUILDING) return "EVENT_BUILDING";
			if (id == EVENT_REPORT) return "EVENT_REPORT";
			if (id == EVENT_SYSTEM_ACTIVITY) return "EVENT_SYSTEM_ACTIVITY";
			if (id == EVENT_HERO) return "EVENT_HERO";
			// Returned for any id with no constant, including 0.
			return "Error!";
		}

		public static int getSubEventIdByAbbr(string abbr) {
			// Upper-cases and then trims, so " army_start_move " resolves to 5.
			string localAbbr = abbr.ToUpper();
			localAbbr = localAbbr.Trim();
			// The name alone determines the subtype, without its event type, so the result is only
			// meaningful when paired with the type parsed alongside it.
			if (localAbbr == "USER_TAP_TO_SCENE") return USER_TAP_TO_SCENE;
			if (localAbbr == "USER_TAP_TO_OBJECT") return USER_TAP_TO_OBJECT;
			if (localAbbr == "USER_TAP_TO_WORLD_OBJECT") return USER_TAP_TO_WORLD_OBJECT;
			if (localAbbr == "USER_TAP_TO_UI_BY_SID") return USER_TAP_TO_UI_BY_SID;

			if (localAbbr == "SCIENCE_START_RESEARCH") return SCIENCE_START_RESEARCH;
			if (localAbbr == "SCIENCE_END_RESEARCH") return SCIENCE_END_RESEARCH;
			if (localAbbr == "SCIENCE_ACCELERATE_RESEARCH") return SCIENCE_ACCELERATE_RESEARCH;
			if (localAbbr == "SCIENCE_START_UNIT_RESEARCH") return SCIENCE_START_UNIT_RESEARCH;
			if (localAbbr == "SCIENCE_END_UNIT_RESEARCH") return SCIENCE_END_UNIT_RESEARCH;
			if (localAbbr == "SCIENCE_ACCELERATE_UNIT_RESEARCH") return SCIENCE_ACCELERATE_UNIT_RESEARCH;

			if (localAbbr == "ARMY_START_HIRING_UNITS") return ARMY_START_HIRING_UNITS;
			if (localAbbr == "ARMY_END_HIRING_UNIT") return ARMY_END_HIRING_UNIT;
			if (localAbbr == "ARMY_ACCELERATE_HIRING_UNITS") return ARMY_ACCELERATE_HIRING_UNITS;
			if (localAbbr == "ARMY_START_HIRING_MERCENARY") return ARMY_START_HIRING_MERCENARY;
			if (localAbbr == "ARMY_START_MOVE") return ARMY_START_MOVE;
			if (localAbbr == "ARMY_FINISH_MOVE") return ARMY_FINISH_MOVE;
			if (localAbbr == "ARMY_SEND_CHANGE_TROOP_COUNT") return ARMY_SEND_CHANGE_TROOP_COUNT;
			if (localAbbr == "ARMY_CREATE_CLAN_ATTACK") return ARMY_CREATE_CLAN_ATTACK;

			if (localAbbr == "USER_WINDOW_CLOSE") return USER_WINDOW_CLOSE;
			if (localAbbr == "USER_WINDOW_SHOW") return USER_WINDOW_SHOW;
			if (localAbbr == "USER_WINDOW_HIDE_KEYBOARD") return USER_WINDOW_HIDE_KEYBOARD;

			if (localAbbr == "MAIL_SEND") return MAIL_SEND;
			if (localAbbr == "MAIL_TAKE") return MAIL_TAKE;
			if (localAbbr == "MAIL_RECONNOITRE") return MAIL_RECONNOITRE;

			if (localAbbr == "BUILDING_START_BUILD") return BUILDING_START_BUILD;
			if (localAbbr == "BUILDING_END_BUILD") return BUILDING_END_BUILD;
			if (localAbbr == "BUILDING_ACCELERATE_BUILD") return BUILDING_ACCELERATE_BUILD;
			if (localAbbr == "BUILDING_DESTROY") return BUILDING_DESTROY;

			if (localAbbr == "REPORT_ATTACK") return REPORT_ATTACK;
			if (localAbbr == "REPORT_DEFENCE") return REPORT_DEFENCE;
            if (localAbbr == "REPORT_CAMPAIGN_POINT_TAKED_SUCCESS") return REPORT_CAMPAIGN_POINT_TAKED_SUCCESS;

            if (localAbbr == "SYSTEM_GAME_CLOSE") return SYSTEM_GAME_CLOSE;
			if (localAbbr == "SYSTEM_GAME_PAUSE") return SYSTEM_GAME_PAUSE;
			if (localAbbr == "SYSTEM_GAME_START") return SYSTEM_GAME_START;
			if (localAbbr == "SYSTEM_REQUIRE_SERVICE") return SYSTEM_REQUIRE_SERVICE;
            if (localAbbr == "SYSTEM_PUSH_RESPONSE") return SYSTEM_PUSH_RESPONSE;
            if (localAbbr == "SYSTEM_SERVER_AWARD_STATUS") return SYSTEM_SERVER_AWARD_STATUS;

            if (localAbbr == "SYSTEM_NEEDED_GAME_STATE") return SYSTEM_NEEDED_GAME_STATE;

            if (localAbbr == "HERO_GET_LEVEL") return HERO_GET_LEVEL;

			// 0 means an unknown name; no subtype constant uses it.
			return 0;
		}

		public static string getSubEventNameById(int typeId, int subTypeId) {
			// Combines type and subtype into one id; every subtype is below 1000, so pairs cannot
			// collide. Example: EVENT_ARMY (5) and ARMY_START_MOVE (5) give 5005, while
			// EVENT_BUILDING (8) and BUILDING_DESTROY (4) give 8004.
			int localId = typeId * 1000 + subTypeId;
			// Each check rebuilds the same type * 1000 + subtype form, so a subtype value is only
			// named under its own type.
			if (localId == EVENT_USER_TAP * 1000 + USER_TAP_TO_SCENE) return "USER_TAP_TO_SCENE";
			if (localId == EVENT_USER_TAP * 1000 + USER_TAP_TO_OBJECT) return "USER_TAP_TO_OBJECT";
			if (localId == EVENT_USER_TAP * 1000 + USER_TAP_TO_WORLD_OBJECT) return "USER_TAP_TO_WORLD_OBJECT";
			if (localId == EVENT_USER_TAP * 1000 + USER_TAP_TO_UI_BY_SID) return "USER_TAP_TO_UI_BY_SID";

			if (localId == EVENT_SCIENCE * 1000 + SCIENCE_START_RESEARCH) return "SCIENCE_START_RESEARCH";
			if (localId == EVENT_SCIENCE * 1000 + SCIENCE_END_RESEARCH) return "SCIENCE_END_RESEARCH";
			if (localId == EVENT_SCIENCE * 1000 + SCIENCE_ACCELERATE_RESEARCH) return "SCIENCE_ACCELERATE_RESEARCH";
			if (localId == EVENT_SCIENCE * 1000 + SCIENCE_START_UNIT_RESEARCH) return "SCIENCE_START_UNIT_RESEARCH";
			if (localId == EVENT_SCIENCE * 1000 + SCIENCE_END_UNIT_RESEARCH) return "SCIENCE_END_UNIT_RESEARCH";
			if (localId == EVENT_SCIENCE * 1000 + SCIENCE_ACCELERATE_UNIT_RESEARCH) return "SCIENCE_ACCELERATE_UNIT_RESEARCH";

			if (localId == EVENT_ARMY * 1000 + ARMY_START_HIRING_UNITS) return "ARMY_START_HIRING_UNITS";
			if (localId == EVENT_ARMY * 1000 + ARMY_END_HIRING_UNIT) return "ARMY_END_HIRING_UNIT";
			if (localId == EVENT_ARMY * 1000 + ARMY_ACCELERATE_HIRING_UNITS) return "ARMY_ACCELERATE_HIRING_UNITS";
			if (localId == EVENT_ARMY * 1000 + ARMY_START_HIRING_MERCENARY) return "ARMY_START_HIRING_MERCENARY";
			if (localId == EVENT_ARMY * 1000 + ARMY_START_MOVE) return "ARMY_START_MOVE";
			if (localId == EVENT_ARMY * 1000 + ARMY_FINISH_MOVE) return "ARMY_FINISH_MOVE";
			if (localId == EVENT_ARMY * 1000 + ARMY_SEND_CHANGE_TROOP_COUNT) return "ARMY_SEND_CHANGE_TROOP_COUNT";
			if (localId == EVENT_ARMY * 1000 + ARMY_CREATE_CLAN_ATTACK) return "ARMY_CREATE_CLAN_ATTACK";

			if (localId == EVENT_USER_WINDOW_ACTIONS * 1000 + USER_WINDOW_CLOSE) return "USER_WINDOW_CLOSE";
			if (localId == EVENT_USER_WINDOW_ACTIONS * 1000 + USER_WINDOW_SHOW) return "USER_WINDOW_SHOW";
			if (localId == EVENT_USER_WINDOW_ACTIONS * 1000 + USER_WINDOW_HIDE_KEYBOARD) return "USER_WINDOW_HIDE_KEYBOARD";

			if (localId == EVENT_MAIL * 1000 + MAIL_SEND) return "MAIL_SEND";
			if (localId == EVENT_MAIL * 1000 + MAIL_TAKE) return "MAIL_TAKE";
			if (localId == EVENT_MAIL * 1000 + MAIL_RECONNOITRE) return "MAIL_RECONNOITRE";

			if (localId == EVENT_BUILDING * 1000 + BUILDING_START_BUILD) return "BUILDING_START_BUILD";
			if (localId == EVENT_BUILDING * 1000 + BUILDING_END_BUILD) return "BUILDING_END_BUILD";
			if (localId == EVENT_BUILDING * 1000 + BUILDING_ACCELERATE_BUILD) return "BUILDING_ACCELERATE_BUILD";
			if (localId == EVENT_BUILDING * 1000 + BUILDING_DESTROY) return "BUILDING_DESTROY";

			if (localId == EVENT_REPORT * 1000 + REPORT_ATTACK) return "REPORT_ATTACK";
			if (localId == EVENT_REPORT * 1000 + REPORT_DEFENCE) return "REPORT_DEFENCE";
            if (localId == EVENT_REPORT * 1000 + REPORT_CAMPAIGN_POINT_TAKED_SUCCESS) return "REPORT_CAMPAIGN_POINT_TAKED_SUCCESS";

            if (localId == EVENT_SYSTEM_ACTIVITY * 1000 + SYSTEM_GAME_CLOSE) return "SYSTEM_GAME_CLOSE";
			if (localId == EVENT_SYSTEM_ACTIVITY * 1000 + SYSTEM_GAME_PAUSE) return "SYSTEM_GAME_PAUSE";
			if (localId == EVENT_SYSTEM_ACTIVITY * 1000 + SYSTEM_GAME_START) return "SYSTEM_GAME_START";
			if (localId == EVENT_SYSTEM_ACTIVITY * 1000 + SYSTEM_REQUIRE_SERVICE) return "SYSTEM_REQUIRE_SERVICE";
            if (localId == EVENT_SYSTEM_ACTIVITY * 1000 + SYSTEM_PUSH_RESPONSE) return "SYSTEM_PUSH_RESPONSE";
            if (localId == EVENT_SYSTEM_ACTIVITY * 1000 + SYSTEM_SERVER_AWARD_STATUS) return "SYSTEM_SERVER_AWARD_STATUS";

            if (localId == EVENT_SYSTEM_ACTIVITY * 1000 + SYSTEM_NEEDED_GAME_STATE) return "SYSTEM_NEEDED_GAME_STATE";

            if (localId == EVENT_HERO * 1000 + HERO_GET_LEVEL) return "HERO_GET_LEVEL";

			// Returned for any pair not listed above, including subtype 0 or a valid subtype under
			// the wrong type, e.g. (1, 5).
			return "Error!";
		}
	}
}
