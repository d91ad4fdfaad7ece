/*
 * Static game data shared through GameState: one list per model type, id-keyed lookup
 * dictionaries, bonus tables, map byte layers and the version numbers kept for those layers. The
 * coordinate getters turn a global tile position into a sector number plus an in-sector coordinate
 * and pass both to sector-based lookups. setMapVersion writes either to the fixed map_versions
 * array or, for the three per-sector change types, to per-sector arrays. Those per-sector arrays
 * stay null until setMapVersion first needs one or initSectorVersionArray runs, and they are sized
 * from getNumSectors at that moment, so sector counts must be known before the first per-sector
 * version is stored.
 */
using System.Collections.Generic;
using System.Text;
using synelix;
using dalbelix.data.model;
using UnityEngine;

namespace dalbelix.data {
	public 		partial class GameState	: MonoBehaviour {
		/// <summary>
		/// The three getters share one pattern: resolve the sector that holds (x, y), then the
		/// tile's coordinate inside it, and delegate to the sector-based variant, so any bounds
		/// handling lives in those helpers.
		/// </summary>
		public static int getObjectTypeByCoords( int x, int y ) { return getObjectTypeBySectorCoords( getSectorNumByCoords( x, y ), getTileCoordInSector( x, y ) ); }
		public static bool getCanBuildByCoords( int x, int y ) { return getCanBuildBySectorCoords( getSectorNumByCoords( x, y ), getTileCoordInSector( x, y ) ); }
		public static int getObjectIdByCoords( int x, int y ) { return getObjectIdBySectorCoords( getSectorNumByCoords( x, y ), getTileCoordInSector( x, y ) ); }

		/// <summary>
		/// Routes a version number by change type: the three map-layer types go to per-sector
		/// arrays indexed by sectorNum, and every other non-negative type indexes map_versions
		/// directly, where sectorNum is ignored. An index out of range in either case is dropped
		/// silently rather than throwing. Example: with 100 sectors, the first call for
		/// change_type_map_object_id with sectorNum 5 and newVersion 12 allocates 100 entries of -1
		/// and sets entry 5 to 12.
		/// </summary>
		public static void setMapVersion( int type, int newVersion, int sectorNum = 0 ) {
			// The three per-sector types are excluded here so they can never be written into
			// map_versions, even if their constant values fall within its 16 slots; the length
			// check guards other large type values.
			if( type >= 0 && type != change_type_map_can_build &&
				type != change_type_map_object_id &&
				type != change_type_map_object_type && map_versions.Length > type ) {
				map_versions[type] = newVersion;
			} else if( type == change_type_map_can_build ) {
				// Lazy allocation means a version can arrive before any explicit initialisation;
				// the array is then sized by the sector count known at this moment.
				if( map_can_build_versions == null ) { initSectorMCBVersions(); }
				if( sectorNum >= 0 && map_can_build_versions.Length > sectorNum ) { map_can_build_versions[sectorNum] = newVersion; }
			} else if( type == change_type_map_object_type ) {
				if( map_object_type_versions == null ) { initSectorOTVersions(); }
				if( sectorNum >= 0 && map_object_type_versions.Length > sectorNum ) { map_object_type_versions[sectorNum] = newVersion; }
			} else if( type == change_type_map_object_id ) {
				if( map_object_id_versions == null ) { initSectorOIVersions(); }
				if( sectorNum >= 0 && map_object_id_versions.Length > sectorNum ) { map_object_id_versions[sectorNum] = newVersion; }
			}
		}

		/// <summary>
		/// Rebuilds the can-build version array with one entry per sector, each starting at -1, the
		/// same starting value map_versions uses. Calling it again discards every stored sector
		/// version.
		/// </summary>
		private static void initSectorMCBVersions() {
			map_can_build_versions = new int[getNumSectors()];
			// getNumSectors is called on every iteration; the loop bound and the array length
			// agree only while the sector count stays unchanged during the loop.
			for( int i=0; i<getNumSectors(); i++ ) { map_can_build_versions[i] = -1; }
		}

		/// <summary>
		/// Same allocation as the can-build array, for object-type versions; any earlier array is
		/// replaced.
		/// </summary>
		private static void initSectorOTVersions() {
			map_object_type_versions = new int[getNumSectors()];
			for( int i=0; i<getNumSectors(); i++ ) { map_object_type_versions[i] = -1; }
		}

		/// <summary>
		/// Same allocation again, for object-id versions.
		/// </summary>
		private static void initSectorOIVersions() {
			map_object_id_versions = new int[getNumSectors()];
			for( int i=0; i<getNumSectors(); i++ ) { map_object_id_versions[i] = -1; }
		}

		/// <summary>
		/// Resets all three per-sector version arrays together, so they share one length taken from
		/// the current sector count.
		/// </summary>
		private static void initSectorVersionArray() {
			initSectorMCBVersions();
			initSectorOTVersions();
			initSectorOIVersions();
		}
		//global static data
		private static GameState _instance = null;
		public static Settings settings = null;
		private static StringBuilder _sb = null;

		/// <summary>
		/// Each model collection is declared with the base List type but created as a SaferList, so
		/// code elsewhere sees an ordinary List while the object behind it is the subclass. The
		/// fields are public and static, so every reader shares the same instances.
		/// </summary>
		public static List<Army> armysList = new SaferList<model.Army>();
		public static List<ArmyTroop> armyTroopsList = new SaferList<model.ArmyTroop>();
		public static List<ChatMessage> chatMessagesList = new SaferList< model.ChatMessage>();
		public static List<City> citysList = new SaferList< model.City>();
		public static List<CityBuilding> cityBuildingsList = new SaferList< model.CityBuilding>();
		public static List<CityBuildingQueueProduction> cityBuildingQueueProductionsList = new SaferList< model.CityBuildingQueueProduction>();
		public static List<CityProductivity> cityProductivitysList = new SaferList< model.CityProductivity>();
		public static List<CityQueueBuilding> cityQueueBuildingsList = new SaferList< model.CityQueueBuilding>();
		public static List<CityQueueBuildingDestroy> cityQueueBuildingDestroysList = new SaferList< model.CityQueueBuildingDestroy>();
		public static List<CityQueueMercenaries> cityQueueMercenariesList = new SaferList< model.CityQueueMercenaries>();
		public static List<CityQueueRoom> cityQueueRoomsList = new SaferList< model.CityQueueRoom>();
		public static List<CityQueueScience> cityQueueSciencesList = new SaferList< model.CityQueueScience>();
		public static List<CityResearch> cityResearchsList = new SaferList< model.CityResearch>();
		public static List<CityRoom> cityRoomsList = new SaferList< model.CityRoom>();
		public static List<CityRoomBonus> cityRoomBonusList = new SaferList< model.CityRoomBonus>();
		public static List<CityScience> citySciencesList = new SaferList< model.CityScience>();
		public static List<CityTroop> cityTroopsList = new SaferList< model.CityTroop>();
		public static List<Clan> clansList = new SaferList< model.Clan>();
		public static List<ClanAttack> clanAttacksList = new SaferList< model.ClanAttack>();
		public static List<ClanAttackArmy> clanAttackArmysList = new SaferList< model.ClanAttackArmy>();
		public static List<ClanCallResources> clanCallResourcesList = new SaferList< model.ClanCallResources>();
		public static List<ClanInvite> clanInvitesList = new SaferList< model.ClanInvite>();
		public static List<ClanMember> clanMembersList = new SaferList< model.ClanMember>();
		public static List<ClanNews> clanNewsList = new SaferList< model.ClanNews>();
		public static List<ClanPrizeUserPrizes> clanPrizeUserPrizesList = new SaferList< model.ClanPrizeUserPrizes>();
		public static List<ClanRelationship> clanRelationshipsList = new SaferList< model.ClanRelationship>();
		public static List<ClanRelationshipInvite> clanRelationshipInvitesList = new SaferList< model.ClanRelationshipInvite>();
		public static List<HeroUser> heroUsersList = new SaferList< model.HeroUser>();
		public static List<HeroUserAttackMonsters> heroUserAttackMonstersList = new SaferList< model.HeroUserAttackMonsters>();
		public static List<HeroUserCraftQueue> heroUserCraftQueuesList = new SaferList< model.HeroUserCraftQueue>();
		public static List<HeroUserItemRunes> heroUserItemRunesList = new SaferList< model.HeroUserItemRunes>();
		public static List<HeroUserItems> heroUserItemsList = new SaferList< model.HeroUserItems>();
		public static List<HeroUserMaterials> heroUserMaterialsList = new SaferList< model.HeroUserMaterials>();
		public static List<HeroUserSlots> heroUserSlotsList = new SaferList< model.HeroUserSlots>();
		public static List<HeroUserTalent> heroUserTalentsList = new SaferList< model.HeroUserTalent>();
		public static List<HospitalTroop> hospitalTroopsList = new SaferList< model.HospitalTroop>();
		public static List<Mail> mailsList = new SaferList< model.Mail>();
		/// <summary>
		/// One of the two model collections keyed by an int instead of held in a list; lookups go
		/// by key rather than by scanning.
		/// </summary>
		public static Dictionary<int, Relations> relationsDict = new SaferDictionary< int, model.Relations>();
		public static List<Settler> settlersList = new SaferList< model.Settler>();
		public static List<TradeCarriage> tradeCarriagesList = new SaferList< model.TradeCarriage>();
		public static List<TradeLot> tradeLotsList = new SaferList< model.TradeLot>();
		public static List<User> usersList = new SaferList< model.User>();
		public static List<UserBonus> userBonusList = new SaferList< model.UserBonus>();
		public static List<UserClanHelpCount> userClanHelpCountsList = new SaferList< model.UserClanHelpCount>();
		public static List<UserDailyBonus> userDailyBonusList = new SaferList< model.UserDailyBonus>();
		public static List<UserDailyQuest> userDailyQuestsList = new SaferList< model.UserDailyQuest>();


		public static List<UserDailyQuestLastUpdate> userDailyQuestLastUpdatesList = new SaferList< model.UserDailyQuestLastUpdate>();
		public static List<UserExploreCoordinate> userExploreCoordinatesList = new SaferList< model.UserExploreCoordinate>();
		public static List<UserMark> userMarksList = new SaferList< model.UserMark>();
		public static List<UserNews> userNewsList = new SaferList< model.UserNews>();
		public static List<UserOnlineBonus> userOnlineBonusList = new SaferList< model.UserOnlineBonus>();
		public static List<UserPremiumItems> userPremiumItemsList = new SaferList< model.UserPremiumItems>();
		public static List<UserQuest> userQuestsList = new SaferList< model.UserQuest>();
		public static List<UserQuestCondition> userQuestConditionsList = new SaferList< model.UserQuestCondition>();
		public static List<UserQuestDialogWindowState> userQuestDialogWindowStatesList = new SaferList< model.UserQuestDialogWindowState>();
		public static List<UserRespectContracts> userRespectContractsList = new SaferList< model.UserRespectContracts>();
		public static List<UserRunes> userRunesList = new SaferList< model.UserRunes>();
		public static List<UserRunesQueue> userRunesQueuesList = new SaferList< model.UserRunesQueue>();
		public static List<UserTournamentAwards> userTournamentAwardsList= new SaferList< model.UserTournamentAwards>();
		public static List<UserTournamentPersonalAwards> userTournamentPersonalAwardsList = new SaferList< model.UserTournamentPersonalAwards>();
		public static List<UserTournaments> userTournamentsList = new SaferList< model.UserTournaments>();
		public static List<UserVipInfo> userVipInfosList = new SaferList< model.UserVipInfo>();
		public static List<UserErrorReport> userErrorReportsList = new SaferList< model.UserErrorReport>();
		public static Dictionary<int, MapNpc> mapNpcsDict = new SaferDictionary< int, model.MapNpc>();
		public static List<ZombieDefencersCount> zombieDefencersCountsList = new SaferList< model.ZombieDefencersCount>();
		public static List<QuestChapterRestrictions> questChapterRestrictionsList = new SaferList< model.QuestChapterRestrictions>();
		public static List<UserQuestChapter> userQuestChaptersList = new SaferList< model.UserQuestChapter>();
		public static List<MailLast> mailLastsList = new SaferList< model.MailLast>();


		/// <summary>
		/// The bonus tables are plain Dictionary instances mapping an int key to a double amount;
		/// unlike the model collections above, they are not SaferDictionary objects, and all start
		/// empty.
		/// </summary>
		public static Dictionary<int, double> activeUserBonuses = new Dictionary<int, double>();
		public static Dictionary<int, double> heroDynamicBonuses = new Dictionary<int, double>();
		public static Dictionary<int, double> heroItemDynamicBonuses = new Dictionary<int, double>();
		public static Dictionary<int, double> heroItemStaticBonuses = new Dictionary<int, double>();
		public static Dictionary<int, double> heroStaticBonuses = new Dictionary<int, double>();
		public static Dictionary<int, double> roomBonuses = new Dictionary<int, double>();
		public static Dictionary<int, double> runesDynamicBonuses = new Dictionary<int, double>();
		public static Dictionary<int, double> runesStaticBonuses = new Dictionary<int, double>();
		public static Dictionary<int, double> scienceBonuses = new Dictionary<int, double>();
		public static Dictionary<int, double> vipBonuses = new Dictionary<int, double>();



		/// <summary>
		/// These three collections are plain List instances rather than SaferList.
		/// </summary>
		public static List<int> concealmentList = new List<int>();
		public static List<RedisChatMessage> redisChatMessages = new List<model.RedisChatMessage>();
		public static List<ClanMateHelpRecord> clanmateHelpRecords = new List<model.ClanMateHelpRecord>();
		
		public static components.custom.ObservedClass<RatingResponse> rating = new components.custom.ObservedClass<model.RatingResponse>();
		public static MessagesCounters messagesCounters = Defaults.MessagesCounters;
		
		
		/// <summary>
		/// Keyed by int and holding protobuf UserReportRecord messages; starts empty.
		/// </summary>
		public static Dictionary < int, com.synelix.proto.UserReportRecord > userReports = new Dictionary < int , com.synelix.proto.UserReportRecord >();

		/// <summary>
		/// Both counters start at 0 until assigned elsewhere.
		/// </summary>
		private static int sectorsXNum = 0, numSectors = 0;

		/// <summary>
		/// Single-bit masks for one byte: _bit_value[i] has only bit i set, and _bit_mask[i] is its
		/// 8-bit complement, for example index 2 gives 0x04 and 0xFB. OR-ing with the value sets
		/// the bit, and AND-ing with the mask clears it while keeping the other seven.
		/// </summary>
		private static readonly int[] _bit_value = new int[] { 0x01, 0x02, 0x04, 0x08, 0x10, 0x20, 0x40, 0x80 };
		private static readonly int[] _bit_mask = new int[] { 0xFE, 0xFD, 0xFB, 0xF7, 0xEF, 0xDF, 0xBF, 0x7F };

		/// <summary>
		/// Nibble masks paired by index: each _hex_value entry is the 8-bit complement of the
		/// _hex_mask entry at the same index, so index 0 pairs 0x0F with 0xF0 and index 1 pairs
		/// 0xF0 with 0x0F.
		/// </summary>
		private static readonly int[] _hex_mask = new int[] { 0x0F, 0xF0 };
		private static readonly int[] _hex_value = new int[] { 0xF0, 0x0F };

		/// <summary>
		/// A -1 means the dimension has not been assigned yet; code that divides by or loops over
		/// these sizes must run after they are set.
		/// </summary>
		public static int l0MapWidth = -1;
		public static int l0MapHeight = -1;
		public static int l0SectorWidth = -1;
		public static int l0SectorHeight = -1;

		/// <summary>
		/// Same -1 unset convention as the l0 group.
		/// </summary>
		public static int l1MapWidth = -1;
		public static int l1MapHeight = -1;
		public static int l1SectorWidth = -1;
		public static int l1SectorHeight = -1;

		/// <summary>
		/// These two sizes start with a fixed value, unlike the l0 and l1 sizes, which start at -1.
		/// </summary>
		public static int mapWidth = 801;
		public static int mapHeight = 801;

		/// <summary>
		/// Id-keyed caches of names and related ids, all starting empty; a missing key must be
		/// handled with TryGetValue or ContainsKey, since the indexer throws KeyNotFoundException.
		/// </summary>
		public static Dictionary < int , string > 		user_logins = new Dictionary < int , string >();
		public static Dictionary < int , int > 		    user_titles = new Dictionary < int , int >();
		public static Dictionary < int , int > 		    user_doms = new Dictionary < int , int >();
		public static Dictionary < int , string > 		clan_names = new Dictionary < int , string >();
		public static Dictionary < int , int > 		    clan_leaders = new Dictionary < int , int >();
		public static Dictionary < int , string > 		city_names = new Dictionary < int , string >();
		public static Dictionary < int , int > 		    city_attacks = new Dictionary < int , int >();
		public static Dictionary < int , int > 		    city_captures = new Dictionary < int , int >();
		public static Dictionary < int , int > 		    city_owners = new Dictionary < int , int >();
		public static Dictionary < int , int > 		    city_clans = new Dictionary < int , int >();
		public static Dictionary < int , int > 		    city_imgs = new Dictionary < int , int >();
		public static Dictionary < int , int > 		    tap_center = new Dictionary < int , int >();
		public static Dictionary < int , dalbelix.data.model.NpcCity > 		    npc_cities = new Dictionary < int , dalbelix.data.model.NpcCity >();
		/// <summary>
		/// Map layers stored as byte arrays under an int key. The per-sector version arrays below
		/// share their names and are updated through setMapVersion's three sector branches.
		/// </summary>
		public static Dictionary < int , byte[] > 	    map_can_build = new Dictionary < int , byte[] >();
		public static Dictionary < int , byte[] > 	    map_object_type  = new Dictionary < int , byte[] >();
		public static Dictionary < int , byte[] > 	    map_object_id = new Dictionary < int , byte[] >();
		/// <summary>
		/// Sixteen slots, each starting at -1; setMapVersion writes only indexes that fit this
		/// length.
		/// </summary>
		public static int[] map_versions = new int[] { -1 , -1 , -1 , -1 , -1 , -1 , -1 , -1 , -1 , -1 , -1 , -1 , -1 , -1 , -1 , -1 };
		/// <summary>
		/// These three stay null until setMapVersion or one of the init methods allocates them;
		/// readers must allow for null.
		/// </summary>
		public static int[] map_can_build_versions  = null;
		public static int[] map_object_type_versions = null;
		public static int[] map_object_id_versions = null;

		//map conveyor
		public static dalbelix.data.model.MapCellMP[] map_cells = null;
		public static Dictionary < int ,  dalbelix.data.model.MapSectorMP[] > map_sectors = null;
		public static bool GlobalMapReady = false;
		/// <summary>
		/// l0Ready and l1Ready are private bools, while l2Ready is a public int that starts at 0.
		/// </summary>
		private static bool l0Ready = false;
		private static bool l1Ready = false;
		public static int l2Ready = 0;
	}
}
