/*
 * Forms the root table of the static game data: 59 fields, each a vector of offsets to tables of
 * one type (Avatar, Building, Quest, Troop and so on). Reading is lazy: once __init or __assign
 * places the Table view, each indexed accessor finds its vtable slot, follows the j-th element to
 * a child table and returns a struct view over the same ByteBuffer, and the matching Length
 * property gives the count. Writing runs in one order on one FlatBufferBuilder: finish the child
 * tables, turn each array of their offsets into a vector, then call StartStaticData, the Add
 * methods and EndStaticData.
 */
namespace dalbelix.data.model
{
    using global::System;
    using global::Google.FlatBuffers;

    /// <summary>
    /// A struct holding nothing but the Table view, so copying a StaticData value gives a second
    /// view of the same buffer position, not a second copy of the data.
    /// </summary>
    public struct StaticData : IFlatbufferObject
    {
        /// <summary>
        /// Pairs the table's absolute start (bb_pos) with the buffer, and every accessor measures
        /// from bb_pos. A default StaticData has no buffer here, so it must go through __init or
        /// __assign before any accessor is called.
        /// </summary>
        private Table __p;
        /// <summary>
        /// Exposes the underlying buffer, the same one every child view returned below reads from.
        /// </summary>
        public ByteBuffer ByteBuffer { get { return __p.bb; } }
        /// <summary>
        /// _i must be the absolute position of the table itself, the value a root-offset lookup or
        /// __indirect yields. A vtable or vector position here makes every field read land on
        /// unrelated bytes.
        /// </summary>
        public void __init(int _i, ByteBuffer _bb) { __p = new Table(_i, _bb); }
        /// <summary>
        /// Returning this after initialising lets each reader below build and position a child view
        /// in one expression, (new X()).__assign(...).
        /// </summary>
        public StaticData __assign(int _i, ByteBuffer _bb) { __init(_i, _bb); return this; }

        /// <summary>
        /// Slot 0 sits at vtable offset 4. When present, __vector(o) gives the first element's
        /// position; the j-th element is a 4-byte relative offset at that position + j × 4, and
        /// __indirect adds it to its own location to reach the Avatar table. Null comes back only
        /// when the whole vector is absent. j is not compared with AvatarLength, so an index past
        /// the end reads whatever bytes lie there.
        /// </summary>
        public Avatar? Avatar(int j) { int o = __p.__offset(4); return o != 0 ? (Avatar?)(new Avatar()).__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
        /// <summary>
        /// Returns 0 both for an absent vector and for an empty one that was written. Looping j
        /// from 0 to AvatarLength − 1 visits the elements without touching out-of-range positions.
        /// </summary>
        public int AvatarLength { get { int o = __p.__offset(4); return o != 0 ? __p.__vector_len(o) : 0; } }
        /// <summary>
        /// Vtable offset and builder slot follow offset = 4 + 2 × slot: here 6 = 4 + 2 × 1,
        /// matching slot 1 in AddBonusType. If a reader's offset and its Add method's slot fall out
        /// of step, the reader returns another field's vector.
        /// </summary>
        public BonusType? BonusType(int j) { int o = __p.__offset(6); return o != 0 ? (BonusType?)(new BonusType()).__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
        /// <summary>
        /// Reads the same vtable slot as BonusType(j), so the count and the accessor always agree
        /// on whether the field exists.
        /// </summary>
        public int BonusTypeLength { get { int o = __p.__offset(6); return o != 0 ? __p.__vector_len(o) : 0; } }
        /// <summary>
        /// Worked index: Building(3) reads the relative offset stored at vector start + 12 and
        /// follows it, while Building(0) reads the one at the start itself.
        /// </summary>
        public Building? Building(int j) { int o = __p.__offset(8); return o != 0 ? (Building?)(new Building()).__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
        public int BuildingLength { get { int o = __p.__offset(8); return o != 0 ? __p.__vector_len(o) : 0; } }
        /// <summary>
        /// Each call repeats the vtable lookup and vector location from scratch. Nothing is cached
        /// in the struct, so a caller looping over many elements pays that lookup once per element.
        /// </summary>
        public BuildingProductivity? BuildingProductivity(int j) { int o = __p.__offset(10); return o != 0 ? (BuildingProductivity?)(new BuildingProductivity()).__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
        public int BuildingProductivityLength { get { int o = __p.__offset(10); return o != 0 ? __p.__vector_len(o) : 0; } }
        /// <summary>
        /// The returned BuildingRestriction is a view positioned in this buffer, not a copy of its
        /// fields, so its values reflect the buffer's bytes at the time they are read.
        /// </summary>
        public BuildingRestriction? BuildingRestriction(int j) { int o = __p.__offset(12); return o != 0 ? (BuildingRestriction?)(new BuildingRestriction()).__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
        public int BuildingRestrictionLength { get { int o = __p.__offset(12); return o != 0 ? __p.__vector_len(o) : 0; } }
        /// <summary>
        /// Slot 5, offset 14 = 4 + 2 × 5. As with every reader here, the null case of the nullable
        /// result means the field is missing, not the element.
        /// </summary>
        public ClanBattlePointsBonus? ClanBattlePointsBonus(int j) { int o = __p.__offset(14); return o != 0 ? (ClanBattlePointsBonus?)(new ClanBattlePointsBonus()).__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
        public int ClanBattlePointsBonusLength { get { int o = __p.__offset(14); return o != 0 ? __p.__vector_len(o) : 0; } }
        /// <summary>
        /// Slot 6 at offset 16, matching AddClanLevel. Elements keep the order of the array passed
        /// to CreateClanLevelVector.
        /// </summary>
        public ClanLevel? ClanLevel(int j) { int o = __p.__offset(16); return o != 0 ? (ClanLevel?)(new ClanLevel()).__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
        public int ClanLevelLength { get { int o = __p.__offset(16); return o != 0 ? __p.__vector_len(o) : 0; } }
        /// <summary>
        /// ClanPrizeChests sits at slot 7. In a buffer whose vtable was written with fewer slots,
        /// __offset returns 0 for it, so this reader yields null and ClanPrizeChestsLength yields 0
        /// instead of failing.
        /// </summary>
        public ClanPrizeChests? ClanPrizeChests(int j) { int o = __p.__offset(18); return o != 0 ? (ClanPrizeChests?)(new ClanPrizeChests()).__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
        public int ClanPrizeChestsLength { get { int o = __p.__offset(18); return o != 0 ? __p.__vector_len(o) : 0; } }
        /// <summary>
        /// Slot 8 at offset 20 = 4 + 2 × 8, written by AddClanPrizeLevelPoints with slot 8.
        /// </summary>
        public ClanPrizeLevelPoints? ClanPrizeLevelPoints(int j) { int o = __p.__offset(20); return o != 0 ? (ClanPrizeLevelPoints?)(new ClanPrizeLevelPoints()).__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
        public int ClanPrizeLevelPointsLength { get { int o = __p.__offset(20); return o != 0 ? __p.__vector_len(o) : 0; } }
        /// <summary>
        /// Slot 9 at offset 22. Every element read uses a stride of 4 bytes, because the vector
        /// holds offsets rather than the tables themselves, whatever size the ClanRangHelper tables
        /// have.
        /// </summary>
        public ClanRangHelper? ClanRangHelper(int j) { int o = __p.__offset(22); return o != 0 ? (ClanRangHelper?)(new ClanRangHelper()).__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
        public int ClanRangHelperLength { get { int o = __p.__offset(22); return o != 0 ? __p.__vector_len(o) : 0; } }
        /// <summary>
        /// DailyQuest is at slot 10, offset 24. Because elements are reached through offsets, two
        /// positions in this vector can point at one DailyQuest table if the writer passed the same
        /// Offset twice.
        /// </summary>
        public DailyQuest? DailyQuest(int j) { int o = __p.__offset(24); return o != 0 ? (DailyQuest?)(new DailyQuest()).__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
        public int DailyQuestLength { get { int o = __p.__offset(24); return o != 0 ? __p.__vector_len(o) : 0; } }
        /// <summary>
        /// Slot 11 at offset 26. DarkLegionLeaders uses slot 12 at offset 28, two bytes further on,
        /// since each vtable entry is a 16-bit value.
        /// </summary>
        public DarkLegionCityNames? DarkLegionCityNames(int j) { int o = __p.__offset(26); return o != 0 ? (DarkLegionCityNames?)(new DarkLegionCityNames()).__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
        public int DarkLegionCityNamesLength { get { int o = __p.__offset(26); return o != 0 ? __p.__vector_len(o) : 0; } }
        public DarkLegionLeaders? DarkLegionLeaders(int j) { int o = __p.__offset(28); return o != 0 ? (DarkLegionLeaders?)(new DarkLegionLeaders()).__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
        public int DarkLegionLeadersLength { get { int o = __p.__offset(28); return o != 0 ? __p.__vector_len(o) : 0; } }
        /// <summary>
        /// Slot 13 at offset 30 = 4 + 2 × 13, paired with AddHeroAttackStatic using slot 13.
        /// </summary>
        public HeroAttackStatic? HeroAttackStatic(int j) { int o = __p.__offset(30); return o != 0 ? (HeroAttackStatic?)(new HeroAttackStatic()).__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
        public int HeroAttackStaticLength { get { int o = __p.__offset(30); return o != 0 ? __p.__vector_len(o) : 0; } }
        /// <summary>
        /// Slot 14 at offset 32. HeroCityMaterialProbStatic elements are reached exactly like
        /// Avatar elements, through one relative offset per index.
        /// </summary>
        public HeroCityMaterialProbStatic? HeroCityMaterialProbStatic(int j) { int o = __p.__offset(32); return o != 0 ? (HeroCityMaterialProbStatic?)(new HeroCityMaterialProbStatic()).__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
        public int HeroCityMaterialProbStaticLength { get { int o = __p.__offset(32); return o != 0 ? __p.__vector_len(o) : 0; } }
        /// <summary>
        /// Slot 15, offset 34. The child view shares this table's ByteBuffer and reads from it on
        /// each property access.
        /// </summary>
        public HeroComplectBonusStatic? HeroComplectBonusStatic(int j) { int o = __p.__offset(34); return o != 0 ? (HeroComplectBonusStatic?)(new HeroComplectBonusStatic()).__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
        public int HeroComplectBonusStaticLength { get { int o = __p.__offset(34); return o != 0 ? __p.__vector_len(o) : 0; } }
        public HeroComplectStatic? HeroComplectStatic(int j) { int o = __p.__offset(36); return o != 0 ? (HeroComplectStatic?)(new HeroComplectStatic()).__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
        public int HeroComplectStaticLength { get { int o = __p.__offset(36); return o != 0 ? __p.__vector_len(o) : 0; } }
        /// <summary>
        /// Slot 17 at offset 38, paired with AddHeroItemCraftStatic and
        /// CreateHeroItemCraftStaticVector.
        /// </summary>
        public HeroItemCraftStatic? HeroItemCraftStatic(int j) { int o = __p.__offset(38); return o != 0 ? (HeroItemCraftStatic?)(new HeroItemCraftStatic()).__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
        public int HeroItemCraftStaticLength { get { int o = __p.__offset(38); return o != 0 ? __p.__vector_len(o) : 0; } }
        public HeroItemQuest? HeroItemQuest(int j) { int o = __p.__offset(40); return o != 0 ? (HeroItemQuest?)(new HeroItemQuest()).__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
        public int HeroItemQuestLength { get { int o = __p.__offset(40); return o != 0 ? __p.__vector_len(o) : 0; } }
        /// <summary>
        /// Slot 19 at offset 42. A present but empty vector gives HeroItemsBonusLength 0, yet this
        /// reader still returns a non-null view for any j, so the Length check matters even when
        /// the field exists.
        /// </summary>
        public HeroItemsBonus? HeroItemsBonus(int j) { int o = __p.__offset(42); return o != 0 ? (HeroItemsBonus?)(new HeroItemsBonus()).__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
        public int HeroItemsBonusLength { get { int o = __p.__offset(42); return o != 0 ? __p.__vector_len(o) : 0; } }
        /// <summary>
        /// Slot 20 at offset 44.
        /// </summary>
        public HeroItemsStatic? HeroItemsStatic(int j) { int o = __p.__offset(44); return o != 0 ? (HeroItemsStatic?)(new HeroItemsStatic()).__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
        public int HeroItemsStaticLength { get { int o = __p.__offset(44); return o != 0 ? __p.__vector_len(o) : 0; } }
        public HeroMaterialCraftStatic? HeroMaterialCraftStatic(int j) { int o = __p.__offset(46); return o != 0 ? (HeroMaterialCraftStatic?)(new HeroMaterialCraftStatic()).__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
        public int HeroMaterialCraftStaticLength { get { int o = __p.__offset(46); return o != 0 ? __p.__vector_len(o) : 0; } }
        /// <summary>
        /// Slot 22 at offset 48. HeroMaterialCraftStatic at slot 21, just before it, is a separate
        /// vector with its own length.
        /// </summary>
        public HeroMaterialsStatic? HeroMaterialsStatic(int j) { int o = __p.__offset(48); return o != 0 ? (HeroMaterialsStatic?)(new HeroMaterialsStatic()).__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
        public int HeroMaterialsStaticLength { get { int o = __p.__offset(48); return o != 0 ? __p.__vector_len(o) : 0; } }
        public HeroPremiumPackMaterialTypeImage? HeroPremiumPackMaterialTypeImage(int j) { int o = __p.__offset(50); return o != 0 ? (HeroPremiumPackMaterialTypeImage?)(new HeroPremiumPackMaterialTypeImage()).__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
        public int HeroPremiumPackMaterialTypeImageLength { get { int o = __p.__offset(50); return o != 0 ? __p.__vector_len(o) : 0; } }
        /// <summary>
        /// Slot 24: 4 + 2 × 24 = 52, the vtable offset read here and the slot number used in
        /// AddHeroStatic.
        /// </summary>
        public HeroStatic? HeroStatic(int j) { int o = __p.__offset(52); return o != 0 ? (HeroStatic?)(new HeroStatic()).__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
        public int HeroStaticLength { get { int o = __p.__offset(52); return o != 0 ? __p.__vector_len(o) : 0; } }
        public HeroTalentBonus? HeroTalentBonus(int j) { int o = __p.__offset(54); return o != 0 ? (HeroTalentBonus?)(new HeroTalentBonus()).__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
        public int HeroTalentBonusLength { get { int o = __p.__offset(54); return o != 0 ? __p.__vector_len(o) : 0; } }
        /// <summary>
        /// Slot 26 at offset 56, between HeroTalentBonus at slot 25 and HeroTalentStatic at slot
        /// 27.
        /// </summary>
        public HeroTalentRestriction? HeroTalentRestriction(int j) { int o = __p.__offset(56); return o != 0 ? (HeroTalentRestriction?)(new HeroTalentRestriction()).__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
        public int HeroTalentRestrictionLength { get { int o = __p.__offset(56); return o != 0 ? __p.__vector_len(o) : 0; } }
        public HeroTalentStatic? HeroTalentStatic(int j) { int o = __p.__offset(58); return o != 0 ? (HeroTalentStatic?)(new HeroTalentStatic()).__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
        public int HeroTalentStaticLength { get { int o = __p.__offset(58); return o != 0 ? __p.__vector_len(o) : 0; } }
        /// <summary>
        /// Slot 28 at offset 60.
        /// </summary>
        public Mercenaries? Mercenaries(int j) { int o = __p.__offset(60); return o != 0 ? (Mercenaries?)(new Mercenaries()).__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
        public int MercenariesLength { get { int o = __p.__offset(60); return o != 0 ? __p.__vector_len(o) : 0; } }
        /// <summary>
        /// Slot 29 at offset 62. The reader tests only whether the field is present, so each
        /// element's validity depends on the buffer having been written by the matching
        /// CreateMonstersVector.
        /// </summary>
        public Monsters? Monsters(int j) { int o = __p.__offset(62); return o != 0 ? (Monsters?)(new Monsters()).__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
        public int MonstersLength { get { int o = __p.__offset(62); return o != 0 ? __p.__vector_len(o) : 0; } }
        /// <summary>
        /// Slot 30 at offset 64. NpcUserNames follows at slot 31.
        /// </summary>
        public NpcCityNames? NpcCityNames(int j) { int o = __p.__offset(64); return o != 0 ? (NpcCityNames?)(new NpcCityNames()).__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
        public int NpcCityNamesLength { get { int o = __p.__offset(64); return o != 0 ? __p.__vector_len(o) : 0; } }
        public NpcUserNames? NpcUserNames(int j) { int o = __p.__offset(66); return o != 0 ? (NpcUserNames?)(new NpcUserNames()).__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
        public int NpcUserNamesLength { get { int o = __p.__offset(66); return o != 0 ? __p.__vector_len(o) : 0; } }
        /// <summary>
        /// Slot 32, offset 68 = 4 + 2 × 32. Its indexes run from 0 to OnlineBonusTimeLength − 1, in
        /// the order of the writer's array.
        /// </summary>
        public OnlineBonusTime? OnlineBonusTime(int j) { int o = __p.__offset(68); return o != 0 ? (OnlineBonusTime?)(new OnlineBonusTime()).__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
        public int OnlineBonusTimeLength { get { int o = __p.__offset(68); return o != 0 ? __p.__vector_len(o) : 0; } }
        /// <summary>
        /// Slot 33 at offset 70.
        /// </summary>
        public PremiumItemRestriction? PremiumItemRestriction(int j) { int o = __p.__offset(70); return o != 0 ? (PremiumItemRestriction?)(new PremiumItemRestriction()).__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
        public int PremiumItemRestrictionLength { get { int o = __p.__offset(70); return o != 0 ? __p.__vector_len(o) : 0; } }
        public PremiumItems? PremiumItems(int j) { int o = __p.__offset(72); return o != 0 ? (PremiumItems?)(new PremiumItems()).__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
        public int PremiumItemsLength { get { int o = __p.__offset(72); return o != 0 ? __p.__vector_len(o) : 0; } }
        /// <summary>
        /// Slot 35 at offset 74.
        /// </summary>
        public PurchasePositions? PurchasePositions(int j) { int o = __p.__offset(74); return o != 0 ? (PurchasePositions?)(new PurchasePositions()).__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
        public int PurchasePositionsLength { get { int o = __p.__offset(74); return o != 0 ? __p.__vector_len(o) : 0; } }
        /// <summary>
        /// Slot 36 at offset 76, matching AddQuest with slot 36. Element j is the table whose
        /// Offset was data[j] in the array handed to CreateQuestVector.
        /// </summary>
        public Quest? Quest(int j) { int o = __p.__offset(76); return o != 0 ? (Quest?)(new Quest()).__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
        public int QuestLength { get { int o = __p.__offset(76); return o != 0 ? __p.__vector_len(o) : 0; } }
        public QuestCondition? QuestCondition(int j) { int o = __p.__offset(78); return o != 0 ? (QuestCondition?)(new QuestCondition()).__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
        public int QuestConditionLength { get { int o = __p.__offset(78); return o != 0 ? __p.__vector_len(o) : 0; } }
        /// <summary>
        /// Slot 38 at offset 80. Research and ResearchRestriction at slot 39 are read
        /// independently.
        /// </summary>
        public Research? Research(int j) { int o = __p.__offset(80); return o != 0 ? (Research?)(new Research()).__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
        public int ResearchLength { get { int o = __p.__offset(80); return o != 0 ? __p.__vector_len(o) : 0; } }
        public ResearchRestriction? ResearchRestriction(int j) { int o = __p.__offset(82); return o != 0 ? (ResearchRestriction?)(new ResearchRestriction()).__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
        public int ResearchRestrictionLength { get { int o = __p.__offset(82); return o != 0 ? __p.__vector_len(o) : 0; } }
        /// <summary>
        /// Slot 40 at offset 84.
        /// </summary>
        public ResourcePoints? ResourcePoints(int j) { int o = __p.__offset(84); return o != 0 ? (ResourcePoints?)(new ResourcePoints()).__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
        public int ResourcePointsLength { get { int o = __p.__offset(84); return o != 0 ? __p.__vector_len(o) : 0; } }
        /// <summary>
        /// Room is at slot 41, offset 86. RoomBonus and RoomRestriction follow in slots 42 and 43,
        /// each a separate vector with its own length.
        /// </summary>
        public Room? Room(int j) { int o = __p.__offset(86); return o != 0 ? (Room?)(new Room()).__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
        public int RoomLength { get { int o = __p.__offset(86); return o != 0 ? __p.__vector_len(o) : 0; } }
        public RoomBonus? RoomBonus(int j) { int o = __p.__offset(88); return o != 0 ? (RoomBonus?)(new RoomBonus()).__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
        public int RoomBonusLength { get { int o = __p.__offset(88); return o != 0 ? __p.__vector_len(o) : 0; } }
        /// <summary>
        /// Slot 43 at offset 90.
        /// </summary>
        public RoomRestriction? RoomRestriction(int j) { int o = __p.__offset(90); return o != 0 ? (RoomRestriction?)(new RoomRestriction()).__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
        public int RoomRestrictionLength { get { int o = __p.__offset(90); return o != 0 ? __p.__vector_len(o) : 0; } }
        public Runes? Runes(int j) { int o = __p.__offset(92); return o != 0 ? (Runes?)(new Runes()).__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
        public int RunesLength { get { int o = __p.__offset(92); return o != 0 ? __p.__vector_len(o) : 0; } }
        /// <summary>
        /// Slot 45 at offset 94. Science, ScienceBonus and ScienceRestriction are three independent
        /// vectors, and nothing here ties an element of one to an element of another.
        /// </summary>
        public Science? Science(int j) { int o = __p.__offset(94); return o != 0 ? (Science?)(new Science()).__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
        public int ScienceLength { get { int o = __p.__offset(94); return o != 0 ? __p.__vector_len(o) : 0; } }
        public ScienceBonus? ScienceBonus(int j) { int o = __p.__offset(96); return o != 0 ? (ScienceBonus?)(new ScienceBonus()).__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
        public int ScienceBonusLength { get { int o = __p.__offset(96); return o != 0 ? __p.__vector_len(o) : 0; } }
        /// <summary>
        /// Slot 47 at offset 98. Each element is a ScienceRestriction view whose Id, FType,
        /// ScienceId and Value read 0 for any field its own table omitted.
        /// </summary>
        public ScienceRestriction? ScienceRestriction(int j) { int o = __p.__offset(98); return o != 0 ? (ScienceRestriction?)(new ScienceRestriction()).__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
        /// <summary>
        /// Reads the length word stored just before the vector's elements, the count that
        /// StartVector received in CreateScienceRestrictionVector.
        /// </summary>
        public int ScienceRestrictionLength { get { int o = __p.__offset(98); return o != 0 ? __p.__vector_len(o) : 0; } }
        /// <summary>
        /// Slot 48 at offset 100. SubscriptionBonus follows at slot 49, offset 102.
        /// </summary>
        public Subscription? Subscription(int j) { int o = __p.__offset(100); return o != 0 ? (Subscription?)(new Subscription()).__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
        public int SubscriptionLength { get { int o = __p.__offset(100); return o != 0 ? __p.__vector_len(o) : 0; } }
        public SubscriptionBonus? SubscriptionBonus(int j) { int o = __p.__offset(102); return o != 0 ? (SubscriptionBonus?)(new SubscriptionBonus()).__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
        public int SubscriptionBonusLength { get { int o = __p.__offset(102); return o != 0 ? __p.__vector_len(o) : 0; } }
        /// <summary>
        /// Slot 50 at offset 104 = 4 + 2 × 50.
        /// </summary>
        public Timers? Timers(int j) { int o = __p.__offset(104); return o != 0 ? (Timers?)(new Timers()).__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
        public int TimersLength { get { int o = __p.__offset(104); return o != 0 ? __p.__vector_len(o) : 0; } }
        /// <summary>
        /// Slot 51 at offset 106. The Troop readers fill slots 51 to 54, offsets 106 to 112.
        /// </summary>
        public Troop? Troop(int j) { int o = __p.__offset(106); return o != 0 ? (Troop?)(new Troop()).__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
        public int TroopLength { get { int o = __p.__offset(106); return o != 0 ? __p.__vector_len(o) : 0; } }
        public TroopRestriction? TroopRestriction(int j) { int o = __p.__offset(108); return o != 0 ? (TroopRestriction?)(new TroopRestriction()).__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
        public int TroopRestrictionLength { get { int o = __p.__offset(108); return o != 0 ? __p.__vector_len(o) : 0; } }
        public TroopUpgrade? TroopUpgrade(int j) { int o = __p.__offset(110); return o != 0 ? (TroopUpgrade?)(new TroopUpgrade()).__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
        public int TroopUpgradeLength { get { int o = __p.__offset(110); return o != 0 ? __p.__vector_len(o) : 0; } }
        public TroopUpgradeCost? TroopUpgradeCost(int j) { int o = __p.__offset(112); return o != 0 ? (TroopUpgradeCost?)(new TroopUpgradeCost()).__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
        public int TroopUpgradeCostLength { get { int o = __p.__offset(112); return o != 0 ? __p.__vector_len(o) : 0; } }
        /// <summary>
        /// Slot 55 at offset 114.
        /// </summary>
        public UserTitle? UserTitle(int j) { int o = __p.__offset(114); return o != 0 ? (UserTitle?)(new UserTitle()).__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
        public int UserTitleLength { get { int o = __p.__offset(114); return o != 0 ? __p.__vector_len(o) : 0; } }
        /// <summary>
        /// Slot 56 at offset 116. Vip, VipBonus and VipDailyPoints occupy the last three slots, 56
        /// to 58.
        /// </summary>
        public Vip? Vip(int j) { int o = __p.__offset(116); return o != 0 ? (Vip?)(new Vip()).__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
        public int VipLength { get { int o = __p.__offset(116); return o != 0 ? __p.__vector_len(o) : 0; } }
        public VipBonus? VipBonus(int j) { int o = __p.__offset(118); return o != 0 ? (VipBonus?)(new VipBonus()).__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
        public int VipBonusLength { get { int o = __p.__offset(118); return o != 0 ? __p.__vector_len(o) : 0; } }
        /// <summary>
        /// The last field: slot 58 at offset 120 = 4 + 2 × 58, the highest slot that the 59 in
        /// StartStaticData allows.
        /// </summary>
        public VipDailyPoints? VipDailyPoints(int j) { int o = __p.__offset(120); return o != 0 ? (VipDailyPoints?)(new VipDailyPoints()).__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
        /// <summary>
        /// Like every Length property here, returns 0 rather than throwing when the vtable has no
        /// entry for this slot.
        /// </summary>
        public int VipDailyPointsLength { get { int o = __p.__offset(120); return o != 0 ? __p.__vector_len(o) : 0; } }

        /// <summary>
        /// 59 is the slot count, 0 to 58, and must be at least one more than the highest slot any
        /// Add method uses. Every vector must already exist before this call, because the builder
        /// refuses to start a vector, string or other table while this one is open.
        /// </summary>
        public static void StartStaticData(FlatBufferBuilder builder) { builder.StartTable(59); }
        /// <summary>
        /// Records the vector's offset for slot 0; the vtable entry pointing at it is written only
        /// at EndStaticData. Add methods may be skipped or called in any order between start and
        /// end, and a skipped slot reads back as null with length 0.
        /// </summary>
        public static void AddAvatar(FlatBufferBuilder builder, VectorOffset avatarOffset) { builder.AddOffset(0, avatarOffset.Value, 0); }
        /// <summary>
        /// StartVector(4, n, 4) reserves n 4-byte elements with 4-byte alignment. The loop pushes
        /// them from last to first because the builder grows its buffer backwards: with data = {a,
        /// b, c} it pushes c, b, a, so Avatar(0) later reads a. A null array throws at data.Length,
        /// and an empty array yields a present vector of length 0.
        /// </summary>
        public static VectorOffset CreateAvatarVector(FlatBufferBuilder builder, Offset<Avatar>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
        /// <summary>
        /// Slot 1. The VectorOffset should come from CreateBonusTypeVector on this same builder,
        /// since an offset only has meaning within the buffer it was made in.
        /// </summary>
        public static void AddBonusType(FlatBufferBuilder builder, VectorOffset bonusTypeOffset) { builder.AddOffset(1, bonusTypeOffset.Value, 0); }
        /// <summary>
        /// Nothing is deduplicated or sorted: the array's order and repeats are kept exactly. Each
        /// element offset must refer to a BonusType table already finished on this builder.
        /// </summary>
        public static VectorOffset CreateBonusTypeVector(FlatBufferBuilder builder, Offset<BonusType>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
        public static void AddBuilding(FlatBufferBuilder builder, VectorOffset buildingOffset) { builder.AddOffset(2, buildingOffset.Value, 0); }
        /// <summary>
        /// Child tables cannot be built while this vector is open, so every Building table has to
        /// be ended before this method is called.
        /// </summary>
        public static VectorOffset CreateBuildingVector(FlatBufferBuilder builder, Offset<Building>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
        public static void AddBuildingProductivity(FlatBufferBuilder builder, VectorOffset buildingProductivityOffset) { builder.AddOffset(3, buildingProductivityOffset.Value, 0); }
        /// <summary>
        /// Vectors can be created in any order relative to each other, as long as each one finishes
        /// before the next begins. EndVector closes this one and returns its offset.
        /// </summary>
        public static VectorOffset CreateBuildingProductivityVector(FlatBufferBuilder builder, Offset<BuildingProductivity>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
        public static void AddBuildingRestriction(FlatBufferBuilder builder, VectorOffset buildingRestrictionOffset) { builder.AddOffset(4, buildingRestrictionOffset.Value, 0); }
        /// <summary>
        /// A vector built here but never passed to AddBuildingRestriction still takes space in the
        /// buffer, but nothing in StaticData points to it.
        /// </summary>
        public static VectorOffset CreateBuildingRestrictionVector(FlatBufferBuilder builder, Offset<BuildingRestriction>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
        /// <summary>
        /// Slot 5, read back at offset 14 by ClanBattlePointsBonus(j).
        /// </summary>
        public static void AddClanBattlePointsBonus(FlatBufferBuilder builder, VectorOffset clanBattlePointsBonusOffset) { builder.AddOffset(5, clanBattlePointsBonusOffset.Value, 0); }
        public static VectorOffset CreateClanBattlePointsBonusVector(FlatBufferBuilder builder, Offset<ClanBattlePointsBonus>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
        public static void AddClanLevel(FlatBufferBuilder builder, VectorOffset clanLevelOffset) { builder.AddOffset(6, clanLevelOffset.Value, 0); }
        public static VectorOffset CreateClanLevelVector(FlatBufferBuilder builder, Offset<ClanLevel>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
        public static void AddClanPrizeChests(FlatBufferBuilder builder, VectorOffset clanPrizeChestsOffset) { builder.AddOffset(7, clanPrizeChestsOffset.Value, 0); }
        public static VectorOffset CreateClanPrizeChestsVector(FlatBufferBuilder builder, Offset<ClanPrizeChests>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
        public static void AddClanPrizeLevelPoints(FlatBufferBuilder builder, VectorOffset clanPrizeLevelPointsOffset) { builder.AddOffset(8, clanPrizeLevelPointsOffset.Value, 0); }
        public static VectorOffset CreateClanPrizeLevelPointsVector(FlatBufferBuilder builder, Offset<ClanPrizeLevelPoints>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
        public static void AddClanRangHelper(FlatBufferBuilder builder, VectorOffset clanRangHelperOffset) { builder.AddOffset(9, clanRangHelperOffset.Value, 0); }
        public static VectorOffset CreateClanRangHelperVector(FlatBufferBuilder builder, Offset<ClanRangHelper>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
        /// <summary>
        /// Slot 10, read back at offset 24 by DailyQuest(j).
        /// </summary>
        public static void AddDailyQuest(FlatBufferBuilder builder, VectorOffset dailyQuestOffset) { builder.AddOffset(10, dailyQuestOffset.Value, 0); }
        public static VectorOffset CreateDailyQuestVector(FlatBufferBuilder builder, Offset<DailyQuest>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
        public static void AddDarkLegionCityNames(FlatBufferBuilder builder, VectorOffset darkLegionCityNamesOffset) { builder.AddOffset(11, darkLegionCityNamesOffset.Value, 0); }
        public static VectorOffset CreateDarkLegionCityNamesVector(FlatBufferBuilder builder, Offset<DarkLegionCityNames>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
        public static void AddDarkLegionLeaders(FlatBufferBuilder builder, VectorOffset darkLegionLeadersOffset) { builder.AddOffset(12, darkLegionLeadersOffset.Value, 0); }
        public static VectorOffset CreateDarkLegionLeadersVector(FlatBufferBuilder builder, Offset<DarkLegionLeaders>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
        /// <summary>
        /// Slot 13 pairs with vtable offset 30 in HeroAttackStatic(j). Changing one without the
        /// other breaks reading of buffers written by this code.
        /// </summary>
        public static void AddHeroAttackStatic(FlatBufferBuilder builder, VectorOffset heroAttackStaticOffset) { builder.AddOffset(13, heroAttackStaticOffset.Value, 0); }
        /// <summary>
        /// The element type only fixes the Offset&lt;HeroAttackStatic&gt; generic. At the byte
        /// level, the vector is the same list of 4-byte offsets as every other vector here.
        /// </summary>
        public static VectorOffset CreateHeroAttackStaticVector(FlatBufferBuilder builder, Offset<HeroAttackStatic>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
        public static void AddHeroCityMaterialProbStatic(FlatBufferBuilder builder, VectorOffset heroCityMaterialProbStaticOffset) { builder.AddOffset(14, heroCityMaterialProbStaticOffset.Value, 0); }
        public static VectorOffset CreateHeroCityMaterialProbStaticVector(FlatBufferBuilder builder, Offset<HeroCityMaterialProbStatic>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
        public static void AddHeroComplectBonusStatic(FlatBufferBuilder builder, VectorOffset heroComplectBonusStaticOffset) { builder.AddOffset(15, heroComplectBonusStaticOffset.Value, 0); }
        public static VectorOffset CreateHeroComplectBonusStaticVector(FlatBufferBuilder builder, Offset<HeroComplectBonusStatic>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
        public static void AddHeroComplectStatic(FlatBufferBuilder builder, VectorOffset heroComplectStaticOffset) { builder.AddOffset(16, heroComplectStaticOffset.Value, 0); }
        public static VectorOffset CreateHeroComplectStaticVector(FlatBufferBuilder builder, Offset<HeroComplectStatic>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
        public static void AddHeroItemCraftStatic(FlatBufferBuilder builder, VectorOffset heroItemCraftStaticOffset) { builder.AddOffset(17, heroItemCraftStaticOffset.Value, 0); }
        public static VectorOffset CreateHeroItemCraftStaticVector(FlatBufferBuilder builder, Offset<HeroItemCraftStatic>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
        public static void AddHeroItemQuest(FlatBufferBuilder builder, VectorOffset heroItemQuestOffset) { builder.AddOffset(18, heroItemQuestOffset.Value, 0); }
        public static VectorOffset CreateHeroItemQuestVector(FlatBufferBuilder builder, Offset<HeroItemQuest>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
        public static void AddHeroItemsBonus(FlatBufferBuilder builder, VectorOffset heroItemsBonusOffset) { builder.AddOffset(19, heroItemsBonusOffset.Value, 0); }
        public static VectorOffset CreateHeroItemsBonusVector(FlatBufferBuilder builder, Offset<HeroItemsBonus>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
        /// <summary>
        /// Slot 20, read back at offset 44 by HeroItemsStatic(j).
        /// </summary>
        public static void AddHeroItemsStatic(FlatBufferBuilder builder, VectorOffset heroItemsStaticOffset) { builder.AddOffset(20, heroItemsStaticOffset.Value, 0); }
        public static VectorOffset CreateHeroItemsStaticVector(FlatBufferBuilder builder, Offset<HeroItemsStatic>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
        public static void AddHeroMaterialCraftStatic(FlatBufferBuilder builder, VectorOffset heroMaterialCraftStaticOffset) { builder.AddOffset(21, heroMaterialCraftStaticOffset.Value, 0); }
        public static VectorOffset CreateHeroMaterialCraftStaticVector(FlatBufferBuilder builder, Offset<HeroMaterialCraftStatic>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
        public static void AddHeroMaterialsStatic(FlatBufferBuilder builder, VectorOffset heroMaterialsStaticOffset) { builder.AddOffset(22, heroMaterialsStaticOffset.Value, 0); }
        public static VectorOffset CreateHeroMaterialsStaticVector(FlatBufferBuilder builder, Offset<HeroMaterialsStatic>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
        public static void AddHeroPremiumPackMaterialTypeImage(FlatBufferBuilder builder, VectorOffset heroPremiumPackMaterialTypeImageOffset) { builder.AddOffset(23, heroPremiumPackMaterialTypeImageOffset.Value, 0); }
        public static VectorOffset CreateHeroPremiumPackMaterialTypeImageVector(FlatBufferBuilder builder, Offset<HeroPremiumPackMaterialTypeImage>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
        /// <summary>
        /// Slot 24, read back at vtable offset 52 by HeroStatic(j).
        /// </summary>
        public static void AddHeroStatic(FlatBufferBuilder builder, VectorOffset heroStaticOffset) { builder.AddOffset(24, heroStaticOffset.Value, 0); }
        public static VectorOffset CreateHeroStaticVector(FlatBufferBuilder builder, Offset<HeroStatic>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
        public static void AddHeroTalentBonus(FlatBufferBuilder builder, VectorOffset heroTalentBonusOffset) { builder.AddOffset(25, heroTalentBonusOffset.Value, 0); }
        public static VectorOffset CreateHeroTalentBonusVector(FlatBufferBuilder builder, Offset<HeroTalentBonus>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
        public static void AddHeroTalentRestriction(FlatBufferBuilder builder, VectorOffset heroTalentRestrictionOffset) { builder.AddOffset(26, heroTalentRestrictionOffset.Value, 0); }
        public static VectorOffset CreateHeroTalentRestrictionVector(FlatBufferBuilder builder, Offset<HeroTalentRestriction>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
        public static void AddHeroTalentStatic(FlatBufferBuilder builder, VectorOffset heroTalentStaticOffset) { builder.AddOffset(27, heroTalentStaticOffset.Value, 0); }
        public static VectorOffset CreateHeroTalentStaticVector(FlatBufferBuilder builder, Offset<HeroTalentStatic>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
        /// <summary>
        /// Slot 28, read back at offset 60 by Mercenaries(j).
        /// </summary>
        public static void AddMercenaries(FlatBufferBuilder builder, VectorOffset mercenariesOffset) { builder.AddOffset(28, mercenariesOffset.Value, 0); }
        public static VectorOffset CreateMercenariesVector(FlatBufferBuilder builder, Offset<Mercenaries>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
        public static void AddMonsters(FlatBufferBuilder builder, VectorOffset monstersOffset) { builder.AddOffset(29, monstersOffset.Value, 0); }
        public static VectorOffset CreateMonstersVector(FlatBufferBuilder builder, Offset<Monsters>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
        public static void AddNpcCityNames(FlatBufferBuilder builder, VectorOffset npcCityNamesOffset) { builder.AddOffset(30, npcCityNamesOffset.Value, 0); }
        public static VectorOffset CreateNpcCityNamesVector(FlatBufferBuilder builder, Offset<NpcCityNames>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
        /// <summary>
        /// Slot 31 pairs with offset 66 in NpcUserNames(j).
        /// </summary>
        public static void AddNpcUserNames(FlatBufferBuilder builder, VectorOffset npcUserNamesOffset) { builder.AddOffset(31, npcUserNamesOffset.Value, 0); }
        public static VectorOffset CreateNpcUserNamesVector(FlatBufferBuilder builder, Offset<NpcUserNames>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
        public static void AddOnlineBonusTime(FlatBufferBuilder builder, VectorOffset onlineBonusTimeOffset) { builder.AddOffset(32, onlineBonusTimeOffset.Value, 0); }
        public static VectorOffset CreateOnlineBonusTimeVector(FlatBufferBuilder builder, Offset<OnlineBonusTime>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
        public static void AddPremiumItemRestriction(FlatBufferBuilder builder, VectorOffset premiumItemRestrictionOffset) { builder.AddOffset(33, premiumItemRestrictionOffset.Value, 0); }
        public static VectorOffset CreatePremiumItemRestrictionVector(FlatBufferBuilder builder, Offset<PremiumItemRestriction>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
        public static void AddPremiumItems(FlatBufferBuilder builder, VectorOffset premiumItemsOffset) { builder.AddOffset(34, premiumItemsOffset.Value, 0); }
        public static VectorOffset CreatePremiumItemsVector(FlatBufferBuilder builder, Offset<PremiumItems>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
        public static void AddPurchasePositions(FlatBufferBuilder builder, VectorOffset purchasePositionsOffset) { builder.AddOffset(35, purchasePositionsOffset.Value, 0); }
        public static VectorOffset CreatePurchasePositionsVector(FlatBufferBuilder builder, Offset<PurchasePositions>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
        /// <summary>
        /// Slot 36 pairs with offset 76 in Quest(j). The slot, not the order of the Add calls,
        /// decides where the field is found.
        /// </summary>
        public static void AddQuest(FlatBufferBuilder builder, VectorOffset questOffset) { builder.AddOffset(36, questOffset.Value, 0); }
        /// <summary>
        /// Reversal example with two quests: data = {q0, q1} pushes q1 then q0, so Quest(0) returns
        /// q0 and QuestLength is 2.
        /// </summary>
        public static VectorOffset CreateQuestVector(FlatBufferBuilder builder, Offset<Quest>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
        public static void AddQuestCondition(FlatBufferBuilder builder, VectorOffset questConditionOffset) { builder.AddOffset(37, questConditionOffset.Value, 0); }
        public static VectorOffset CreateQuestConditionVector(FlatBufferBuilder builder, Offset<QuestCondition>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
        public static void AddResearch(FlatBufferBuilder builder, VectorOffset researchOffset) { builder.AddOffset(38, researchOffset.Value, 0); }
        public static VectorOffset CreateResearchVector(FlatBufferBuilder builder, Offset<Research>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
        public static void AddResearchRestriction(FlatBufferBuilder builder, VectorOffset researchRestrictionOffset) { builder.AddOffset(39, researchRestrictionOffset.Value, 0); }
        public static VectorOffset CreateResearchRestrictionVector(FlatBufferBuilder builder, Offset<ResearchRestriction>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
        public static void AddResourcePoints(FlatBufferBuilder builder, VectorOffset resourcePointsOffset) { builder.AddOffset(40, resourcePointsOffset.Value, 0); }
        public static VectorOffset CreateResourcePointsVector(FlatBufferBuilder builder, Offset<ResourcePoints>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
        /// <summary>
        /// Slot 41, read back at offset 86 by Room(j).
        /// </summary>
        public static void AddRoom(FlatBufferBuilder builder, VectorOffset roomOffset) { builder.AddOffset(41, roomOffset.Value, 0); }
        public static VectorOffset CreateRoomVector(FlatBufferBuilder builder, Offset<Room>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
        public static void AddRoomBonus(FlatBufferBuilder builder, VectorOffset roomBonusOffset) { builder.AddOffset(42, roomBonusOffset.Value, 0); }
        public static VectorOffset CreateRoomBonusVector(FlatBufferBuilder builder, Offset<RoomBonus>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
        public static void AddRoomRestriction(FlatBufferBuilder builder, VectorOffset roomRestrictionOffset) { builder.AddOffset(43, roomRestrictionOffset.Value, 0); }
        public static VectorOffset CreateRoomRestrictionVector(FlatBufferBuilder builder, Offset<RoomRestriction>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
        public static void AddRunes(FlatBufferBuilder builder, VectorOffset runesOffset) { builder.AddOffset(44, runesOffset.Value, 0); }
        public static VectorOffset CreateRunesVector(FlatBufferBuilder builder, Offset<Runes>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
        public static void AddScience(FlatBufferBuilder builder, VectorOffset scienceOffset) { builder.AddOffset(45, scienceOffset.Value, 0); }
        public static VectorOffset CreateScienceVector(FlatBufferBuilder builder, Offset<Science>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
        public static void AddScienceBonus(FlatBufferBuilder builder, VectorOffset scienceBonusOffset) { builder.AddOffset(46, scienceBonusOffset.Value, 0); }
        public static VectorOffset CreateScienceBonusVector(FlatBufferBuilder builder, Offset<ScienceBonus>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
        /// <summary>
        /// Slot 47, read back at offset 98 by ScienceRestriction(j).
        /// </summary>
        public static void AddScienceRestriction(FlatBufferBuilder builder, VectorOffset scienceRestrictionOffset) { builder.AddOffset(47, scienceRestrictionOffset.Value, 0); }
        /// <summary>
        /// Elements come from ScienceRestriction's StartScienceRestriction to EndScienceRestriction
        /// sequence on this builder. All of those tables must be ended before this vector starts.
        /// </summary>
        public static VectorOffset CreateScienceRestrictionVector(FlatBufferBuilder builder, Offset<ScienceRestriction>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
        public static void AddSubscription(FlatBufferBuilder builder, VectorOffset subscriptionOffset) { builder.AddOffset(48, subscriptionOffset.Value, 0); }
        public static VectorOffset CreateSubscriptionVector(FlatBufferBuilder builder, Offset<Subscription>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
        public static void AddSubscriptionBonus(FlatBufferBuilder builder, VectorOffset subscriptionBonusOffset) { builder.AddOffset(49, subscriptionBonusOffset.Value, 0); }
        public static VectorOffset CreateSubscriptionBonusVector(FlatBufferBuilder builder, Offset<SubscriptionBonus>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
        /// <summary>
        /// Slot 50, read back at offset 104 by Timers(j).
        /// </summary>
        public static void AddTimers(FlatBufferBuilder builder, VectorOffset timersOffset) { builder.AddOffset(50, timersOffset.Value, 0); }
        public static VectorOffset CreateTimersVector(FlatBufferBuilder builder, Offset<Timers>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
        public static void AddTroop(FlatBufferBuilder builder, VectorOffset troopOffset) { builder.AddOffset(51, troopOffset.Value, 0); }
        public static VectorOffset CreateTroopVector(FlatBufferBuilder builder, Offset<Troop>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
        public static void AddTroopRestriction(FlatBufferBuilder builder, VectorOffset troopRestrictionOffset) { builder.AddOffset(52, troopRestrictionOffset.Value, 0); }
        public static VectorOffset CreateTroopRestrictionVector(FlatBufferBuilder builder, Offset<TroopRestriction>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
        public static void AddTroopUpgrade(FlatBufferBuilder builder, VectorOffset troopUpgradeOffset) { builder.AddOffset(53, troopUpgradeOffset.Value, 0); }
        public static VectorOffset CreateTroopUpgradeVector(FlatBufferBuilder builder, Offset<TroopUpgrade>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
        /// <summary>
        /// Slot 54, read back at offset 112 by TroopUpgradeCost(j).
        /// </summary>
        public static void AddTroopUpgradeCost(FlatBufferBuilder builder, VectorOffset troopUpgradeCostOffset) { builder.AddOffset(54, troopUpgradeCostOffset.Value, 0); }
        public static VectorOffset CreateTroopUpgradeCostVector(FlatBufferBuilder builder, Offset<TroopUpgradeCost>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
        public static void AddUserTitle(FlatBufferBuilder builder, VectorOffset userTitleOffset) { builder.AddOffset(55, userTitleOffset.Value, 0); }
        public static VectorOffset CreateUserTitleVector(FlatBufferBuilder builder, Offset<UserTitle>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
        /// <summary>
        /// Slot 56, read back at offset 116 by Vip(j).
        /// </summary>
        public static void AddVip(FlatBufferBuilder builder, VectorOffset vipOffset) { builder.AddOffset(56, vipOffset.Value, 0); }
        public static VectorOffset CreateVipVector(FlatBufferBuilder builder, Offset<Vip>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
        public static void AddVipBonus(FlatBufferBuilder builder, VectorOffset vipBonusOffset) { builder.AddOffset(57, vipBonusOffset.Value, 0); }
        public static VectorOffset CreateVipBonusVector(FlatBufferBuilder builder, Offset<VipBonus>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
        /// <summary>
        /// Slot 58, the last one StartTable(59) provides, read back at offset 120 by
        /// VipDailyPoints(j).
        /// </summary>
        public static void AddVipDailyPoints(FlatBufferBuilder builder, VectorOffset vipDailyPointsOffset) { builder.AddOffset(58, vipDailyPointsOffset.Value, 0); }
        /// <summary>
        /// Last of the vector builders. Like the others, it has to run before StartStaticData, not
        /// between it and EndStaticData.
        /// </summary>
        public static VectorOffset CreateVipDailyPointsVector(FlatBufferBuilder builder, Offset<VipDailyPoints>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
        /// <summary>
        /// EndTable writes the vtable from the slots recorded since StartStaticData and returns the
        /// table's position. To read this table back as the buffer's root, the returned offset
        /// still has to be passed to the builder's Finish.
        /// </summary>
        public static Offset<StaticData> EndStaticData(FlatBufferBuilder builder) { int o = builder.EndTable(); return new Offset<StaticData>(o); }
    }
}
