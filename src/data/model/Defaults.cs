/*
 * Builds one FlatBuffers buffer holding a single table with no fields, then hands out typed views
 * of it, one static field per table struct. Static initialization runs top to bottom: the buffer
 * is built, the root table's position is resolved, and each empty<T>() call points a new struct at
 * that same position and buffer.
 */
using Google.FlatBuffers;

namespace dalbelix.data.model
{
    /// <summary>
    /// The value each table falls back to when nothing is found or selected: a view of one real
    /// empty table, so every field reads as its default (0, null, no nested table, empty vector).
    /// </summary>
    public static class Defaults
    {
        /// <summary>
        /// Every field below shares this one ByteBuffer, so writing into it would change what each
        /// of the defaults reads.
        /// </summary>
        private static readonly ByteBuffer _emptyBuffer = buildEmptyTable();
        /// <summary>
        /// The int stored at Position is relative to Position, so a stored 4 at Position 8 gives
        /// table position 12. C# runs static initializers in textual order, so this line must stay
        /// below _emptyBuffer and above every empty&lt;T&gt;() field; otherwise those fields would
        /// be set up with position 0 or a null buffer.
        /// </summary>
        private static readonly int _emptyTable = _emptyBuffer.GetInt(_emptyBuffer.Position) + _emptyBuffer.Position;

        /// <summary>
        /// Each default is a separate struct copy, but all of them read the same bytes. Any
        /// accessor on Army returns its coded default because the empty table's vtable lists no
        /// fields.
        /// </summary>
        public static readonly Army Army = empty<Army>();
        public static readonly BonusType BonusType = empty<BonusType>();
        public static readonly Building Building = empty<Building>();
        public static readonly City City = empty<City>();
        public static readonly CityBuilding CityBuilding = empty<CityBuilding>();
        public static readonly CityBuildingQueueProduction CityBuildingQueueProduction = empty<CityBuildingQueueProduction>();
        public static readonly CityQueueBuilding CityQueueBuilding = empty<CityQueueBuilding>();
        public static readonly CityQueueBuildingDestroy CityQueueBuildingDestroy = empty<CityQueueBuildingDestroy>();
        public static readonly CityQueueRoom CityQueueRoom = empty<CityQueueRoom>();
        public static readonly CityQueueScience CityQueueScience = empty<CityQueueScience>();
        public static readonly CityRoom CityRoom = empty<CityRoom>();
        public static readonly CityScience CityScience = empty<CityScience>();
        public static readonly CityTroop CityTroop = empty<CityTroop>();
        public static readonly Clan Clan = empty<Clan>();
        public static readonly ClanAttack ClanAttack = empty<ClanAttack>();
        public static readonly ClanAttackArmy ClanAttackArmy = empty<ClanAttackArmy>();
        public static readonly ClanInvite ClanInvite = empty<ClanInvite>();
        public static readonly ClanMember ClanMember = empty<ClanMember>();
        public static readonly ClanNews ClanNews = empty<ClanNews>();
        public static readonly ClanPrizeChests ClanPrizeChests = empty<ClanPrizeChests>();
        public static readonly ClanRelationship ClanRelationship = empty<ClanRelationship>();
        public static readonly DailyQuest DailyQuest = empty<DailyQuest>();
        public static readonly DarkLegionCityNames DarkLegionCityNames = empty<DarkLegionCityNames>();
        public static readonly DynamicData DynamicData = empty<DynamicData>();
        public static readonly HeroComplectStatic HeroComplectStatic = empty<HeroComplectStatic>();
        public static readonly HeroItemQuest HeroItemQuest = empty<HeroItemQuest>();
        public static readonly HeroItemsStatic HeroItemsStatic = empty<HeroItemsStatic>();
        public static readonly HeroMaterialsStatic HeroMaterialsStatic = empty<HeroMaterialsStatic>();
        public static readonly HeroTalentBonus HeroTalentBonus = empty<HeroTalentBonus>();
        public static readonly HeroTalentStatic HeroTalentStatic = empty<HeroTalentStatic>();
        public static readonly HeroUser HeroUser = empty<HeroUser>();
        public static readonly HeroUserCraftQueue HeroUserCraftQueue = empty<HeroUserCraftQueue>();
        public static readonly MessagesCounters MessagesCounters = empty<MessagesCounters>();
        public static readonly Monsters Monsters = empty<Monsters>();
        public static readonly PremiumAwards PremiumAwards = empty<PremiumAwards>();
        public static readonly PremiumItems PremiumItems = empty<PremiumItems>();
        public static readonly Quest Quest = empty<Quest>();
        public static readonly QuestCondition QuestCondition = empty<QuestCondition>();
        public static readonly RedisChatMessage RedisChatMessage = empty<RedisChatMessage>();
        public static readonly Research Research = empty<Research>();
        public static readonly ResourcePoints ResourcePoints = empty<ResourcePoints>();
        public static readonly ResourcesAward ResourcesAward = empty<ResourcesAward>();
        public static readonly Room Room = empty<Room>();
        public static readonly Runes Runes = empty<Runes>();
        public static readonly Science Science = empty<Science>();
        public static readonly ScienceBonus ScienceBonus = empty<ScienceBonus>();
        public static readonly StaticDataVersions StaticDataVersions = empty<StaticDataVersions>();
        public static readonly Timers Timers = empty<Timers>();
        public static readonly TradeCarriage TradeCarriage = empty<TradeCarriage>();
        public static readonly TradeLot TradeLot = empty<TradeLot>();
        public static readonly Troop Troop = empty<Troop>();
        public static readonly TroopUpgrade TroopUpgrade = empty<TroopUpgrade>();
        public static readonly TroopUpgradeCost TroopUpgradeCost = empty<TroopUpgradeCost>();
        public static readonly User User = empty<User>();
        public static readonly UserDailyQuest UserDailyQuest = empty<UserDailyQuest>();
        public static readonly UserMark UserMark = empty<UserMark>();
        public static readonly UserOnlineBonus UserOnlineBonus = empty<UserOnlineBonus>();
        public static readonly UserPremiumItems UserPremiumItems = empty<UserPremiumItems>();
        public static readonly UserQuest UserQuest = empty<UserQuest>();
        public static readonly UserQuestCondition UserQuestCondition = empty<UserQuestCondition>();
        public static readonly UserRunesQueue UserRunesQueue = empty<UserRunesQueue>();
        public static readonly UserVipInfo UserVipInfo = empty<UserVipInfo>();
        public static readonly Vip Vip = empty<Vip>();

        /// <summary>
        /// A zero-field table still gets a vtable holding only its own size and the table size, so
        /// Table.__offset reports 0 for every slot and each accessor takes its absent branch.
        /// </summary>
        private static ByteBuffer buildEmptyTable()
        {
            // 16 is only the starting capacity; the builder grows its buffer when it needs more
            // room.
            FlatBufferBuilder builder = new FlatBufferBuilder(16);
            builder.StartTable(0);
            // Finish writes the root uoffset in front of the table and leaves DataBuffer.Position
            // pointing at it, which the _emptyTable initializer then reads.
            builder.Finish(builder.EndTable());
            return builder.DataBuffer;
        }

        /// <summary>
        /// The struct, IFlatbufferObject constraint lets __init run on the local T without boxing,
        /// so the position set here stays on the value that is returned.
        /// </summary>
        private static T empty<T>() where T : struct, IFlatbufferObject
        {
            T table = new T();
            table.__init(_emptyTable, _emptyBuffer);
            return table;
        }
    }
}
