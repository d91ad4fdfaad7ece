/*
 * Holds the shared codes the quest code uses: quest categories, condition kinds, quest states,
 * arrow timings and UI ids, assistant function ids and quest event ids. All members are
 * compile-time constants except three static dictionaries, which are filled once when the class is
 * first initialized. The dictionaries chain together: questTypes turns an event id into a
 * category, and that category is the key of both questTitleImages and questTitleColors, so one
 * event id selects a title picture and a title color. QuestFunction repeats the FUNCTION_ numbers
 * as an enum and adds two more members.
 */
namespace dalbelix.quest {
	using System.Collections.Generic;
	using dalbelix.components;
	using UnityEngine;
	
	/// <summary>
	/// The const members are copied into calling code when that code is compiled, so callers in
	/// other assemblies keep an old value until they are rebuilt against a changed one.
	/// </summary>
	public static class QuestConstants {
		public const int TUTORIAL_QUEST_TO_TAKE_AWARD = 1261;
		
		/// <summary>
		/// Category ids serve as the values of questTypes and as the keys of questTitleImages and
		/// questTitleColors; a category outside 1 to 4 has no entry in those two maps, and reading
		/// one with the indexer would throw KeyNotFoundException.
		/// </summary>
		public const int QUEST_CATEGORY_BUILD = 1;
		public const int QUEST_CATEGORY_SCIENCE = 2;
		public const int QUEST_CATEGORY_RECRUIT = 3;
		public const int QUEST_CATEGORY_OTHER = 4;
		
		public const int TITLE_CHAPTER = 900;
		
		/* --------------------------------------------------------------------
		 * quest conditions
		 *
		 */ 
		public const int QUEST_CONDITION_TYPE_TRUE = 0;
		/// <summary>
		/// Condition kinds are plain ints numbered 0 to 4, not an enum, so they compare directly
		/// with other ints and a stored value is not checked against this range.
		/// </summary>
		public const int QUEST_CONDITION_TYPE_BY_EVENT = 1;
		public const int QUEST_CONDITION_TYPE_BY_CONDITION = 2;
		public const int QUEST_CONDITION_TYPE_BY_QUEST = 3;
		public const int QUEST_CONDITION_TYPE_BY_VARIABLE = 4;
		
		public const int QUEST_STATE_NON_ACTIVE = 0;
		public const int QUEST_STATE_ACTIVE = 1;
		public const int QUEST_STATE_FINISHED = 2;
		
		/* Arrow constants
		 * --------------------------------------------------------------------
		 * 
		 */
		public const int QUEST_ICON_ARROW_DURATION = 3000;
		/// <summary>
		/// The icon duration is an int while the three delays are floats, so code that compares or
		/// combines them must convert; the lens delay (2) is longer than the plain show delay
		/// (0.5), and the hide delay (5) is the longest.
		/// </summary>
		public const float QUEST_ARROW_SHOW_DELAY = 0.5f;
		public const float QUEST_ARROW_SHOW_LENS_DELAY = 2f;
		public const float QUEST_ARROW_HIDE_DELAY = 5f;
		
		/// <summary>
		/// Lens is a control name, and the strings after it are sids of UI controls. Ordinary
		/// string equality in C# is ordinal and case-sensitive, so "Attack" and "attack" count as
		/// different keys.
		/// </summary>
		public const string QUEST_ARROW_CONTROL_NAME_LENS = "Lens";
		public const string QUEST_ARROW_SID_LENS_BUTTON_ATTACK = "Attack";
		public const string QUEST_ARROW_SID_LENS_BUTTON_SCOUT = "Scout";
		public const string QUEST_ARROW_SID_BUILD_BUTTON = "BuildButton";
		public const string QUEST_ARROW_SID_RESEARCH_BUTTON = "ResearchButton";
		public const string QUEST_ARROW_SID_BUILD_DEPARTMENT_BUTTON = "BuildDepartmentButton";
		public const string QUEST_ARROW_SID_HIRE_BUTTON = "HireButton";
		
	    /* --------------------------------------------------------------------
		 * quests files
		 *
		 */ 		
		public const string QUESTS_FILE_NAME_MASK = "quests_mobile_";
		
		/* --------------------------------------------------------------------
		 * quests loader
		 *
		 */ 		
		public const bool SHOULD_LOAD_QUEST = true;
		/// <summary>
		/// Both loader switches are const true, so any check on either one always takes the true
		/// path; changing the result means editing these lines and rebuilding.
		/// </summary>
		public const bool LOAD_QUESTS_FROM_FILE = true;
		
		/* --------------------------------------------------------------------
		 * characters
		 *
		 */ 		
		public const string QUEST_DEFAULT_QUESTGIVER_IMAGE = "none.png";
		
		/* --------------------------------------------------------------------
		 * some text properties
		 *
		 */ 
		public const string EMPTY_STRING = "";
		/// <summary>
		/// The separator is six characters long, so splitting text on it needs a string overload of
		/// string.Split; a char overload would cut at every single '-' or '+'.
		/// </summary>
		public const string DELIMITER_STRING = "--++--";
		
		/* --------------------------------------------------------------------
		 * some functions coefficients
		 * !!! this constants are synchronized with ASSISTAN_FUNCTIONS constants from php part of project !!!
		 *
		 */
		public const int FUNCTION_NONE = 1;
		/// <summary>
		/// Each assistant function gets its own number, from 1 to 59 with no gaps. QuestFunction
		/// uses the same numbers, so a FUNCTION_ value cast to QuestFunction gives the matching
		/// member; for example, FUNCTION_OPEN_WINDOW_BY_NAME (24) casts to
		/// QuestFunction.OpenWindowByName.
		/// </summary>
		public const int FUNCTION_SET_TUTORIAL_FINISHED = 2;
		public const int FUNCTION_MOVE_VIEWPORT_TO_OBJECT_BY_NAME = 3;
		public const int FUNCTION_MOVE_VIEWPORT_TO_LOCATION = 4;
		public const int FUNCTION_MOVE_VIEWPORT_TO_TILE = 5;
		public const int FUNCTION_MOVE_VIEWPORT_TO_RANDOM_CITY = 6;
		public const int FUNCTION_MOVE_WORLD_VIEWPORT_TO_RANDOM_TILE = 7;
		public const int FUNCTION_OPEN_ASSISTANT_BIG_WINDOW = 8;
		public const int FUNCTION_ADD_ARROW_TO_OBJECT_BY_NAME = 9;
		public const int FUNCTION_ADD_ARROW_TO_LOCATION = 10;
		public const int FUNCTION_ADD_ARROW_TO_TILE = 11;
		public const int FUNCTION_ADD_ARROW_TO_CURRENT_TILE = 12;
		public const int FUNCTION_ADD_ARROW_TO_CURRENT_WORLD_TILE = 13;
		public const int FUNCTION_ADD_ARROW_TO_UI_OBJECT_BY_SID = 14;
		public const int FUNCTION_DELETE_ARROW_FROM_OBJECT_BY_NAME = 15;
		public const int FUNCTION_DELETE_ARROW_FROM_LOCATION = 16;
		public const int FUNCTION_DELETE_ARROW_FROM_TILE = 17;
		public const int FUNCTION_DELETE_ARROW_FROM_CURRENT_TILE = 18;
		public const int FUNCTION_DELETE_ALL_OBJECT_ARROWS = 19;
		public const int FUNCTION_DELETE_ALL_LOCATION_ARROWS = 20;
		public const int FUNCTION_DELETE_ALL_TILE_ARROWS = 21;
		public const int FUNCTION_DELETE_ARROW_FROM_CURRENT_WORLD_TILE = 22;
		public const int FUNCTION_DELETE_ALL_WORLD_TILE_ARROWS = 23;
		public const int FUNCTION_OPEN_WINDOW_BY_NAME = 24;
		public const int FUNCTION_CLOSE_WINDOW_BY_NAME = 25;
		public const int FUNCTION_ADD_MAIL_MESSAGE_TO_CURRENT_USER = 26;
		public const int FUNCTION_TAKE_SERVER_QUEST_AWARD = 27;
		public const int FUNCTION_SET_CURRENT_OBJECT_IN_SLIDER = 28;
		public const int FUNCTION_BLOCK_MAP_OBJECT_BY_NAME = 29;
		public const int FUNCTION_BLOCK_CONTROL_BY_SID = 30;
		public const int FUNCTION_BLOCK_ALL_MAP_OBJECTS = 31;
		public const int FUNCTION_BLOCK_ALL_CONTROLS = 32;
		public const int FUNCTION_BLOCK_CURRENT_WORLD_TILE = 33;
		public const int FUNCTION_BLOCK_OUT_CITY_TILE = 34;
		public const int FUNCTION_BLOCK_ALL_WORLD_TILES = 35;
		public const int FUNCTION_UNBLOCK_MAP_OBJECT_BY_NAME = 36;
		public const int FUNCTION_UNBLOCK_CONTROL_BY_SID = 37;
		public const int FUNCTION_UNBLOCK_ALL_MAP_OBJECTS = 38;
		public const int FUNCTION_UNBLOCK_ALL_CONTROLS = 39;
		public const int FUNCTION_UNBLOCK_CURRENT_WORLD_TILE = 40;		
		public const int FUNCTION_UNBLOCK_OUR_CITY_TILE = 41;
		public const int FUNCTION_UNBLOCK_ALL_WORLD_TILES = 42;
		public const int FUNCTION_SET_SCALE_COEFF = 43;		
		public const int FUNCTION_DELETE_ARROW_FROM_UI_OBJECT_BY_SID = 44;
		public const int FUNCTION_DELETE_ALL_ARROWS_FROM_UI_OBJECTS = 45;
		public const int FUNCTION_GET_SERVER_QUEST_AWARD_STATUS = 46;
		public const int FUNCTION_ADD_ARROW_TO_UI_OBJECT_OF_SCROLL = 47;
		public const int FUNCTION_DELETE_ARROW_FROM_UI_OBJECT_OF_SCROLL = 48;
		public const int FUNCTION_BLOCK_SCROLL_BOX = 49;
		public const int FUNCTION_UNBLOCK_SCROLL_BOX = 50;
		public const int FUNCTION_DELETE_ALL_CONTROL_ARROWS = 51;
		public const int FUNCTION_OPEN_CAMPAIGN_DIALOG_WINDOW = 52;
		public const int FUNCTION_MOVE_VIEWPORT_TO_TUTORIAL_FIELD = 53;
		// add blocker to fold before all events
		public const int FUNCTION_START_SUSTAINED_BLOCK = 54;
		public const int FUNCTION_STOP_SUSTAINED_BLOCK = 55;
		public const int FUNCTION_SAVE_QUEST_STATE = 56;
		public const int FUNCTION_OPEN_ASSISTANT_BIG_WINDOW_ON_TOP = 57;
		public const int FUNCTION_GET_NEEDEED_GAME_STATE = 58;
		public const int FUNCTION_CLOSE_VISIBLE_STACK = 59;		

		//!!! when you add/remove/change in links for pictures, you need to edit in quiest-default.php

		/* --------------------------------------------------------------------
		 * quest types (event_id)
		 *
		 */
		public const int QUEST_ATTACK_UNIQUE_USERS = 1;
		/// <summary>
		/// Event ids are the keys of questTypes. Near the end they do not follow line order:
		/// QUEST_KILL_ID_UNITS_COUNT_WITHOUT_HERO is 56 and QUEST_GET_RESOURCES_IN_PLUNDER is 54,
		/// while 55 and 57 to 59 are unused. A new id must not repeat one of these, because
		/// questTypes would then get a duplicate key.
		/// </summary>
		public const int QUEST_ATTACK_ANY_USERS_MY_TITLE = 2;
		public const int QUEST_ATTACK_UNIQUE_USERS_MY_TITLE = 3;
		public const int QUEST_WIN_ANY_USERS = 4;
		public const int QUEST_WIN_UNIQUE_USERS = 5;
		public const int QUEST_WIN_ANY_USERS_MY_TITLE = 6;
		public const int QUEST_WIN_UNIQUE_USERS_MY_TITLE = 7;
		public const int QUEST_ATTACK_INSTANCE_POINT = 8;
		public const int QUEST_WIN_INSTANE_POINT = 9;
		public const int QUEST_RECONNOITRE_ANY_USERS = 10;
		public const int QUEST_RECONNOITRE_UNIQUE_USERS = 11;
		public const int QUEST_RECONNOITRE_ANY_USERS_MY_TITLE = 12;
		public const int QUEST_RECONNOITRE_UNIQUE_USERS_MY_TITLE = 13;
		public const int QUEST_CATCH_ANY_FIELD = 14;
		public const int QUEST_CATCH_FIELD_BY_TYPE = 15;
		public const int QUEST_GET_ANY_RESPECT_CONTRACT = 16;
		public const int QUEST_GET_RESPECT_CONTRACT_BY_TYPE = 17;
		public const int QUEST_GET_RESPECT_POINTS = 18;
		public const int QUEST_GET_RESOURCE_FULL_WAREHOUSE = 19;
		public const int QUEST_GET_RESOURCE_COUNT_IN_PLUNDER = 20;
		public const int QUEST_GET_RESOURCE_COUNT_IN_FIELD = 21;
		public const int QUEST_SALE_RESOURCE_COUNT_IN_MARKET = 22;
		public const int QUEST_HELP_CLANMATES_BY_ACCELERATE = 23;
		public const int QUEST_ENTER_INTO_CLAN = 24;
		public const int QUEST_SEND_RESOURCES_COUNT_FOR_CLANMATE = 25;
		public const int QUEST_SEND_REINFORCE_FOR_CLANMATE = 26;
		public const int QUEST_GET_CLAN_RANG = 27;
		public const int QUEST_KILL_ANY_UNITS_COUNT = 28;
		public const int QUEST_KILL_ANY_UNITS_COUNT_MY_TITLE = 29;
		public const int QUEST_LOSE_MY_ANY_UNITS_COUNT = 30;
		public const int QUEST_RECRUIT_UNITS = 31;
		public const int QUEST_UPGRADE_UNIT_LEVEL = 32;
		public const int QUEST_GET_ARMY_COUNT = 33;
		public const int QUEST_GET_ONLINE_BONUS = 34;
		public const int QUEST_HEAL_UNITS_IN_HOSPITAL = 35;
		public const int QUEST_GIVE_ALTAR_ESSENCE = 36;
		public const int QUEST_BUILD_BUILDING = 37;
		public const int QUEST_START_BUILD_BUILDING = 38;
		public const int QUEST_BUILD_ROOM = 39; //new
		public const int QUEST_START_BUILD_ROOM = 40; //new
		public const int QUEST_BUILD_SCIENCE = 41;
		public const int QUEST_START_BUILD_SCIENCE = 42;
		public const int QUEST_GET_PREMIUM_ITEM = 43;
		public const int QUEST_GET_ACHIVEMENT = 44;
		public const int QUEST_FINISH_COMPANY_POINT = 45;
		public const int QUEST_GET_TITLE_POINTS = 46;
		public const int QUEST_GET_RESOURCE_COUNT = 47;
		public const int QUEST_GET_TOURNAMENT_FLAGS = 48;
		public const int QUEST_GET_TOURNAMENT_FIELDS = 49;
		public const int QUEST_TOURNAMENT_CROSS_SERVER = 50;
		public const int QUEST_COLLECT_ANY_RESOURCES_FROM_FIELDS = 51;
		public const int QUEST_KILL_TIER_UNITS_COUNT = 52; 
		public const int QUEST_KILL_ID_UNITS_COUNT = 53;
		public const int QUEST_KILL_ID_UNITS_COUNT_WITHOUT_HERO = 56;
		public const int QUEST_GET_RESOURCES_IN_PLUNDER = 54;

		/// <summary>
		/// QUEST_TYPE_RESOURCE_FIELD_NPC (60) sits after the gap and also has an entry in
		/// questTypes.
		/// </summary>
		public const int QUEST_TYPE_RESOURCE_FIELD_NPC = 60;
		
		/// <summary>
		/// Maps every event id above to a category. Most entries use the literal 4, which equals
		/// QUEST_CATEGORY_OTHER, and QUEST_RECRUIT_UNITS uses 3, which equals
		/// QUEST_CATEGORY_RECRUIT; only the build and science quests name the category constant.
		/// For example, QUEST_START_BUILD_SCIENCE (42) maps to 2, and 2 picks quest_title_normal.
		/// Use TryGetValue for an id that may be missing, since the indexer throws
		/// KeyNotFoundException. A duplicate key in this initializer makes Add throw, and the class
		/// would then fail to initialize.
		/// </summary>
		public static Dictionary<int, int> questTypes = new Dictionary<int, int>() {
			{ QUEST_ATTACK_UNIQUE_USERS, 4 },
			{ QUEST_ATTACK_ANY_USERS_MY_TITLE, 4 },
			{ QUEST_ATTACK_UNIQUE_USERS_MY_TITLE, 4 },
			{ QUEST_WIN_ANY_USERS, 4 },
			{ QUEST_WIN_UNIQUE_USERS, 4 },
			{ QUEST_WIN_ANY_USERS_MY_TITLE, 4 },
			{ QUEST_WIN_UNIQUE_USERS_MY_TITLE, 4 },
			{ QUEST_ATTACK_INSTANCE_POINT, 4 },
			{ QUEST_WIN_INSTANE_POINT, 4 },
			{ QUEST_RECONNOITRE_ANY_USERS, 4 },
			{ QUEST_RECONNOITRE_UNIQUE_USERS, 4 },
			{ QUEST_RECONNOITRE_ANY_USERS_MY_TITLE, 4 },
			{ QUEST_RECONNOITRE_UNIQUE_USERS_MY_TITLE, 4 },
			{ QUEST_CATCH_ANY_FIELD, 4 },
			{ QUEST_CATCH_FIELD_BY_TYPE, 4 },
			{ QUEST_GET_ANY_RESPECT_CONTRACT, 4 },
			{ QUEST_GET_RESPECT_CONTRACT_BY_TYPE, 4 },
			{ QUEST_GET_RESPECT_POINTS, 4 },
			{ QUEST_GET_RESOURCE_FULL_WAREHOUSE, 4 },
			{ QUEST_GET_RESOURCE_COUNT_IN_PLUNDER, 4 },
			{ QUEST_GET_RESOURCE_COUNT_IN_FIELD, 4 },
			{ QUEST_SALE_RESOURCE_COUNT_IN_MARKET, 4 }, 
			{ QUEST_HELP_CLANMATES_BY_ACCELERATE, 4 },
			{ QUEST_ENTER_INTO_CLAN, 4 },
			{ QUEST_SEND_RESOURCES_COUNT_FOR_CLANMATE, 4 },
			{ QUEST_SEND_REINFORCE_FOR_CLANMATE, 4 },
			{ QUEST_GET_CLAN_RANG, 4 },
			{ QUEST_KILL_ANY_UNITS_COUNT, 4 },
			{ QUEST_KILL_ANY_UNITS_COUNT_MY_TITLE, 4 },
			{ QUEST_LOSE_MY_ANY_UNITS_COUNT, 4 },
			{ QUEST_RECRUIT_UNITS, 3 },
			{ QUEST_UPGRADE_UNIT_LEVEL, 4 },
			{ QUEST_GET_ARMY_COUNT, 4 },
			{ QUEST_GET_ONLINE_BONUS, 4 },
			{ QUEST_HEAL_UNITS_IN_HOSPITAL, 4 },
			{ QUEST_GIVE_ALTAR_ESSENCE, 4 },
			{ QUEST_BUILD_BUILDING, QUEST_CATEGORY_BUILD },
			{ QUEST_START_BUILD_BUILDING, QUEST_CATEGORY_BUILD },
			{ QUEST_BUILD_ROOM, QUEST_CATEGORY_BUILD },
			{ QUEST_START_BUILD_ROOM, QUEST_CATEGORY_BUILD },
			{ QUEST_BUILD_SCIENCE, QUEST_CATEGORY_SCIENCE },
			{ QUEST_START_BUILD_SCIENCE, QUEST_CATEGORY_SCIENCE },
			{ QUEST_GET_PREMIUM_ITEM, 4 },
			{ QUEST_GET_ACHIVEMENT, 4 },
			{ QUEST_FINISH_COMPANY_POINT, 4 },
			{ QUEST_GET_TITLE_POINTS, 4 },
			{ QUEST_GET_RESOURCE_COUNT, 4 },
			{ QUEST_GET_TOURNAMENT_FLAGS, 4 },
			{ QUEST_GET_TOURNAMENT_FIELDS, 4 },
 			{ QUEST_TOURNAMENT_CROSS_SERVER, 4 },
			{ QUEST_COLLECT_ANY_RESOURCES_FROM_FIELDS, 4 },
			{ QUEST_KILL_TIER_UNITS_COUNT, 4 },
			{ QUEST_KILL_ID_UNITS_COUNT, 4 }, 
			{ QUEST_KILL_ID_UNITS_COUNT_WITHOUT_HERO, 4 }, 
			{ QUEST_GET_RESOURCES_IN_PLUNDER, 4 },
			{ QUEST_TYPE_RESOURCE_FIELD_NPC, 4 },
		}; 

		/*
		 * please, add pictures lust below quest types
		 */
		public static Dictionary<int, string> questTitleImages = new Dictionary<int, string>() {
			{ QUEST_CATEGORY_BUILD, "quest_title_rare" },
			{ QUEST_CATEGORY_SCIENCE, "quest_title_normal" },
			{ QUEST_CATEGORY_RECRUIT, "quest_title_uncommon" },
			{ QUEST_CATEGORY_OTHER, "quest_title_legendary" },
		};

		/// <summary>
		/// Gives one color per category, each built from four numbers passed to
		/// KHAWUIHelper.SetColor in the same order. Category 3, for example, gets SetColor(46, 37,
		/// 117, 255) together with quest_title_uncommon from questTitleImages. These calls run
		/// inside the static initializer, so an exception in one of them would surface as
		/// TypeInitializationException when a static field of the class is first read.
		/// </summary>
		public static Dictionary<int, Color> questTitleColors = new Dictionary<int, Color>() {
			{ QUEST_CATEGORY_BUILD, KHAWUIHelper.SetColor(68f, 41f, 112f, 255f) },
			{ QUEST_CATEGORY_SCIENCE, KHAWUIHelper.SetColor(20f, 74f, 27f, 255f) },
			{ QUEST_CATEGORY_RECRUIT, KHAWUIHelper.SetColor(46f, 37f, 117f, 255f) },
			{ QUEST_CATEGORY_OTHER, KHAWUIHelper.SetColor(120f, 68f, 13f, 255f) },
		};

		/// <summary>
		/// The enum's base type is int, so (int)QuestFunction.SaveQuestState is 56 and
		/// (QuestFunction)56 is SaveQuestState. Values 1 to 59 match the FUNCTION_ constants one
		/// for one. ResetScrollPositionToBottom (60) and ResetScrollPositionToTop (61) have no
		/// FUNCTION_ constant. Casting a number that has no member, such as 62, does not throw;
		/// Enum.IsDefined tells whether such a member exists.
		/// </summary>
		public enum QuestFunction : int {
			None = 1,
			SetTutorialFinished = 2,
			MoveViewportToObjectByName = 3,
			MoveViewportToLocation = 4,
			MoveViewportToTile = 5,
			MoveWorldViewportToRandomCity = 6,
			MoveWorldViewportToTandomTile = 7,
			OpenAssistantBigWindow = 8,
			AddArrowToObjectByName = 9,
			AddArrowToLocation = 10,
			AddArrowToTile = 11,
			AddArrowToCurrentTile = 12,
			AddArrowToCurrentWorldTile = 13,
			AddArrowToUIObjectBySid = 14,
			DeleteArrowFromObjectByName = 15,
			DeleteArrowFromLocation = 16,
			DeleteArrowFromTile = 17,
			DeleteArrowFromCurrentTile = 18,
			DeleteAllObjectArrows = 19,
			DeleteAllLocationArrows = 20,
			DeleteAllTileArrows = 21,
			DeleteArrowFromCurrentWorldTile = 22,
			DeleteAllWorldTileArrows = 23,
			OpenWindowByName = 24,
			CloseWindowByName = 25,
			AddMailMessageToCurrentUser = 26,
			TakeServerQuestAward = 27,
			SetCurrentObjectInSlider = 28,
			BlockMapObjectByName = 29,
			BlockControlBySid = 30,
			BlockAllMapObjects = 31,
			BlockAllControls = 32,
			BlockCurrentWorldTile = 33,
			BlockOurCityTile = 34,
			BlockAllworldTiles = 35,
			UnblockMapObjectByName = 36,
			UnblockControlBySID = 37,
			UnblockAllMapObjects = 38,
			UnblockAllControls = 39,
			UnblockCurrentWorldTile = 40,
			UnblockOurCityTile = 41,
			UnblockAllWorldTiles = 42,
			SetScaleCoeff = 43,
			DeleteArrowFromUIObjectBySID = 44,
			DeleteAllArrowsFromUIObjects = 45,
			GetServerQuestAwardStatus = 46,
			AddArrowToUIObjectOfScroll = 47,
			DeleteArrowFromUIObjectOfScroll = 48,
			BlockScrollBox = 49,
			UnblockScrollBox = 50,
			DeleteAllControlArrows = 51,
			OpenCampaignDialogWindow = 52,
			MoveViewportToTutorialField = 53,
			StartSustainedBlock = 54,
			StopSustainedBlock = 55,
			SaveQuestState = 56,
			OpenAssistantBigWindowOnTop = 57,
			GetNeedGameState = 58,
			CloseVisibleStackControls = 59,
			ResetScrollPositionToBottom = 60,
			ResetScrollPositionToTop = 61,
		}
	}
}
