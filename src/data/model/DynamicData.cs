/*
 * Exposes one root FlatBuffers table with 84 fields: an int vector, a single nested
 * MessagesCounters table, and vectors of nested tables of many kinds, several of them DynamicBonus
 * lists. Readers start from GetRootAsDynamicData on a finished ByteBuffer. Each accessor then
 * looks up its field in the table's vtable at call time and returns a struct view into the same
 * buffer, or null or 0 when the field is absent. Writers work bottom-up: nested tables and
 * Create*Vector results first, then StartDynamicData, the Add* calls, EndDynamicData and
 * FinishDynamicDataBuffer. Reader slot s and builder field index i correspond as s = 4 + 2i.
 */
namespace dalbelix.data.model
{
    using global::System;
    using global::Google.FlatBuffers;

    /// <summary>
    /// This is a value type that holds only a position and a buffer reference. Copying it copies no
    /// data, so every copy reads the same bytes and sees any later write to that buffer.
    /// </summary>
    public struct DynamicData : IFlatbufferObject
    {
        /// <summary>
        /// A default-constructed DynamicData has no buffer in __p, so every accessor fails until
        /// GetRootAsDynamicData, __init or __assign has set one.
        /// </summary>
        private Table __p;
        /// <summary>
        /// Returns the buffer being read, not a copy; for a root obtained from a builder this is
        /// the builder's DataBuffer.
        /// </summary>
        public ByteBuffer ByteBuffer { get { return __p.bb; } }
        /// <summary>
        /// Starts from a fresh cursor. _bb must be a finished buffer whose Position sits at the
        /// root offset, as FinishDynamicDataBuffer leaves it.
        /// </summary>
        public static DynamicData GetRootAsDynamicData(ByteBuffer _bb) { return GetRootAsDynamicData(_bb, new DynamicData()); }
        /// <summary>
        /// The root offset is relative to where it is stored, so Position 8 holding 12 puts the
        /// table at 20. obj is passed by value, so only the returned copy is re-pointed and callers
        /// must use the result.
        /// </summary>
        public static DynamicData GetRootAsDynamicData(ByteBuffer _bb, DynamicData obj) { return (obj.__assign(_bb.GetInt(_bb.Position) + _bb.Position, _bb)); }
        /// <summary>
        /// Nothing is checked here: _i must be the absolute position of a DynamicData table inside
        /// _bb, or every accessor decodes unrelated bytes.
        /// </summary>
        public void __init(int _i, ByteBuffer _bb) { __p = new Table(_i, _bb); }
        /// <summary>
        /// Returning this lets a fresh struct be aimed and used in one expression, the pattern each
        /// nested accessor below follows with new T().__assign(...).
        /// </summary>
        public DynamicData __assign(int _i, ByteBuffer _bb) { __init(_i, _bb); return this; }

        /// <summary>
        /// This is the only scalar vector. Element j sits inline at __vector(o) + 4j and is read
        /// directly, without __indirect, so j = 2 reads the int 8 bytes past the first. An absent
        /// field returns 0, which cannot be told apart from a stored 0. j is not range-checked, so
        /// callers must keep 0 &lt;= j &lt; IndexLength.
        /// </summary>
        public int Index(int j) { int o = __p.__offset(4); return o != 0 ? __p.bb.GetInt(__p.__vector(o) + j * 4) : (int)0; }
        /// <summary>
        /// __vector_len reads the 32-bit count stored just before the first element. An absent
        /// field and an empty vector both give 0.
        /// </summary>
        public int IndexLength { get { int o = __p.__offset(4); return o != 0 ? __p.__vector_len(o) : 0; } }
        /// <summary>
        /// Slot 6 is field 1. __vector(o) resolves the field's uoffset and skips the count: with
        /// bb_pos 200, o 16 and a stored 24, the count sits at 240 and element 0 at 244. Each
        /// element is itself a uoffset, which __indirect adds to its own position to reach the
        /// CmdInfo table.
        /// </summary>
        public CmdInfo? CmdInfo(int j) { int o = __p.__offset(6); return o != 0 ? (CmdInfo?)(new CmdInfo()).__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
        /// <summary>
        /// Each Length getter repeats the vtable lookup, so a loop can read the length once before
        /// iterating.
        /// </summary>
        public int CmdInfoLength { get { int o = __p.__offset(6); return o != 0 ? __p.__vector_len(o) : 0; } }
        /// <summary>
        /// Slot 8 is field 2, the only single nested table here. Its uoffset is stored in the table
        /// itself at o + bb_pos, so there is no __vector step and no index argument.
        /// </summary>
        public MessagesCounters? MessageCounters { get { int o = __p.__offset(8); return o != 0 ? (MessagesCounters?)(new MessagesCounters()).__assign(__p.__indirect(o + __p.bb_pos), __p.bb) : null; } }
        /// <summary>
        /// Slot 10 is field 3. DynamicBonus elements also fill slots 72, 74, 76, 78, 108, 110, 112,
        /// 114 and 168; the element type is the same, so only the slot says which list is being
        /// read.
        /// </summary>
        public DynamicBonus? ActiveUserBonuses(int j) { int o = __p.__offset(10); return o != 0 ? (DynamicBonus?)(new DynamicBonus()).__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
        public int ActiveUserBonusesLength { get { int o = __p.__offset(10); return o != 0 ? __p.__vector_len(o) : 0; } }
        /// <summary>
        /// Slot 12 is field (12 - 4) / 2 = 4, the index AddArmy writes. For j = 3 the element's
        /// uoffset is read at __vector(o) + 12.
        /// </summary>
        public Army? Army(int j) { int o = __p.__offset(12); return o != 0 ? (Army?)(new Army()).__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
        public int ArmyLength { get { int o = __p.__offset(12); return o != 0 ? __p.__vector_len(o) : 0; } }
        /// <summary>
        /// Slot 14 is field 5. This returns null only when the ArmyTroop vector is missing
        /// entirely; once it is present, any j yields a non-null view, so emptiness must be judged
        /// by ArmyTroopLength.
        /// </summary>
        public ArmyTroop? ArmyTroop(int j) { int o = __p.__offset(14); return o != 0 ? (ArmyTroop?)(new ArmyTroop()).__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
        public int ArmyTroopLength { get { int o = __p.__offset(14); return o != 0 ? __p.__vector_len(o) : 0; } }
        /// <summary>
        /// Slot 16 is field 6. The view returned for an element decodes nothing yet:
        /// BinaryUserReport fields are read only when its own accessors run, against the same
        /// buffer.
        /// </summary>
        public BinaryUserReport? BinaryUserReport(int j) { int o = __p.__offset(16); return o != 0 ? (BinaryUserReport?)(new BinaryUserReport()).__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
        public int BinaryUserReportLength { get { int o = __p.__offset(16); return o != 0 ? __p.__vector_len(o) : 0; } }
        /// <summary>
        /// Slot 18 maps to field 7, AddChatMessage's index. The two must stay in step, or writers
        /// and readers would address different vtable entries.
        /// </summary>
        public ChatMessage? ChatMessage(int j) { int o = __p.__offset(18); return o != 0 ? (ChatMessage?)(new ChatMessage()).__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
        public int ChatMessageLength { get { int o = __p.__offset(18); return o != 0 ? __p.__vector_len(o) : 0; } }
        /// <summary>
        /// Slot 20 is field 8. The element type is RedisChatMessage, and
        /// CreateChatMessageRedisVector takes Offset&lt;RedisChatMessage&gt;[] to match, so other
        /// element kinds cannot be put into this list.
        /// </summary>
        public RedisChatMessage? ChatMessageRedis(int j) { int o = __p.__offset(20); return o != 0 ? (RedisChatMessage?)(new RedisChatMessage()).__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
        public int ChatMessageRedisLength { get { int o = __p.__offset(20); return o != 0 ? __p.__vector_len(o) : 0; } }
        /// <summary>
        /// Slot 22 is field 9. A buffer written with a shorter vtable that lists fewer fields makes
        /// __offset return 0 here, so City reads as absent rather than failing.
        /// </summary>
        public City? City(int j) { int o = __p.__offset(22); return o != 0 ? (City?)(new City()).__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
        public int CityLength { get { int o = __p.__offset(22); return o != 0 ? __p.__vector_len(o) : 0; } }
        /// <summary>
        /// Slot 24 is field 10. Elements are 4-byte uoffsets, so element j's entry lies 4j bytes
        /// into the vector, however large each CityBuilding table is.
        /// </summary>
        public CityBuilding? CityBuilding(int j) { int o = __p.__offset(24); return o != 0 ? (CityBuilding?)(new CityBuilding()).__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
        public int CityBuildingLength { get { int o = __p.__offset(24); return o != 0 ? __p.__vector_len(o) : 0; } }
        /// <summary>
        /// Slot 26 is field 11. The lookup runs through the same __offset, __vector and __indirect
        /// sequence as the other table vectors, and each call builds a new
        /// CityBuildingQueueProduction view.
        /// </summary>
        public CityBuildingQueueProduction? CityBuildingQueueProduction(int j) { int o = __p.__offset(26); return o != 0 ? (CityBuildingQueueProduction?)(new CityBuildingQueueProduction()).__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
        public int CityBuildingQueueProductionLength { get { int o = __p.__offset(26); return o != 0 ? __p.__vector_len(o) : 0; } }
        /// <summary>
        /// Slot 28 is field 12. Like the other element accessors, this creates no heap object,
        /// because both the struct and its Nullable wrapper are values.
        /// </summary>
        public CityProductivity? CityProductivity(int j) { int o = __p.__offset(28); return o != 0 ? (CityProductivity?)(new CityProductivity()).__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
        public int CityProductivityLength { get { int o = __p.__offset(28); return o != 0 ? __p.__vector_len(o) : 0; } }
        /// <summary>
        /// Slot 30 is field 13, paired with AddCityQueueBuilding. A null result means the writer
        /// never added this vector.
        /// </summary>
        public CityQueueBuilding? CityQueueBuilding(int j) { int o = __p.__offset(30); return o != 0 ? (CityQueueBuilding?)(new CityQueueBuilding()).__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
        public int CityQueueBuildingLength { get { int o = __p.__offset(30); return o != 0 ? __p.__vector_len(o) : 0; } }
        /// <summary>
        /// Slot 32 is field 14. If element 1's uoffset sits at position 300 and holds 52,
        /// __indirect returns 352 as the CityQueueBuildingDestroy table's position.
        /// </summary>
        public CityQueueBuildingDestroy? CityQueueBuildingDestroy(int j) { int o = __p.__offset(32); return o != 0 ? (CityQueueBuildingDestroy?)(new CityQueueBuildingDestroy()).__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
        public int CityQueueBuildingDestroyLength { get { int o = __p.__offset(32); return o != 0 ? __p.__vector_len(o) : 0; } }
        /// <summary>
        /// Slot 34 is field 15, written by AddCityQueueMercenaries.
        /// </summary>
        public CityQueueMercenaries? CityQueueMercenaries(int j) { int o = __p.__offset(34); return o != 0 ? (CityQueueMercenaries?)(new CityQueueMercenaries()).__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
        public int CityQueueMercenariesLength { get { int o = __p.__offset(34); return o != 0 ? __p.__vector_len(o) : 0; } }
        /// <summary>
        /// Slot 36 is field 16. For j = 0 the uoffset is read exactly at __vector(o), with no
        /// stride added.
        /// </summary>
        public CityQueueRoom? CityQueueRoom(int j) { int o = __p.__offset(36); return o != 0 ? (CityQueueRoom?)(new CityQueueRoom()).__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
        public int CityQueueRoomLength { get { int o = __p.__offset(36); return o != 0 ? __p.__vector_len(o) : 0; } }
        /// <summary>
        /// Slot 38 is field 17. The view holds a position, not the CityQueueScience data, so its
        /// reads are only meaningful while the buffer's bytes stay unchanged.
        /// </summary>
        public CityQueueScience? CityQueueScience(int j) { int o = __p.__offset(38); return o != 0 ? (CityQueueScience?)(new CityQueueScience()).__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
        public int CityQueueScienceLength { get { int o = __p.__offset(38); return o != 0 ? __p.__vector_len(o) : 0; } }
        /// <summary>
        /// Slot 40 is field 18, AddCityResearch's index.
        /// </summary>
        public CityResearch? CityResearch(int j) { int o = __p.__offset(40); return o != 0 ? (CityResearch?)(new CityResearch()).__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
        public int CityResearchLength { get { int o = __p.__offset(40); return o != 0 ? __p.__vector_len(o) : 0; } }
        /// <summary>
        /// Slot 42 is field 19. As with the other lists, the result is null when the vector is
        /// missing and a view for any j once it is present.
        /// </summary>
        public CityRoom? CityRoom(int j) { int o = __p.__offset(42); return o != 0 ? (CityRoom?)(new CityRoom()).__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
        public int CityRoomLength { get { int o = __p.__offset(42); return o != 0 ? __p.__vector_len(o) : 0; } }
        /// <summary>
        /// Slot 44 is field 20. CityRoomBonus and the DynamicBonus list at slot 108 are separate
        /// fields with separate element types.
        /// </summary>
        public CityRoomBonus? CityRoomBonus(int j) { int o = __p.__offset(44); return o != 0 ? (CityRoomBonus?)(new CityRoomBonus()).__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
        public int CityRoomBonusLength { get { int o = __p.__offset(44); return o != 0 ? __p.__vector_len(o) : 0; } }
        /// <summary>
        /// Slot 46 is field 21, written by AddCityScience.
        /// </summary>
        public CityScience? CityScience(int j) { int o = __p.__offset(46); return o != 0 ? (CityScience?)(new CityScience()).__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
        public int CityScienceLength { get { int o = __p.__offset(46); return o != 0 ? __p.__vector_len(o) : 0; } }
        /// <summary>
        /// Slot 48 is field 22. Each call repeats the vtable lookup and the __vector arithmetic, so
        /// code that reads many fields of one CityTroop can keep the returned struct instead of
        /// calling this again.
        /// </summary>
        public CityTroop? CityTroop(int j) { int o = __p.__offset(48); return o != 0 ? (CityTroop?)(new CityTroop()).__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
        public int CityTroopLength { get { int o = __p.__offset(48); return o != 0 ? __p.__vector_len(o) : 0; } }
        /// <summary>
        /// Slot 50 is field 23, AddClan's index. For j = 5 the element's uoffset lies 20 bytes into
        /// the vector.
        /// </summary>
        public Clan? Clan(int j) { int o = __p.__offset(50); return o != 0 ? (Clan?)(new Clan()).__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
        public int ClanLength { get { int o = __p.__offset(50); return o != 0 ? __p.__vector_len(o) : 0; } }
        /// <summary>
        /// Slot 52 is field 24. A present but empty ClanAttack vector gives ClanAttackLength 0
        /// while ClanAttack(j) still returns a view, so the length check must come first.
        /// </summary>
        public ClanAttack? ClanAttack(int j) { int o = __p.__offset(52); return o != 0 ? (ClanAttack?)(new ClanAttack()).__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
        public int ClanAttackLength { get { int o = __p.__offset(52); return o != 0 ? __p.__vector_len(o) : 0; } }
        /// <summary>
        /// Slot 54 is field 25, matching AddClanAttackArmy. One __indirect hop leads from the
        /// vector entry to the element table.
        /// </summary>
        public ClanAttackArmy? ClanAttackArmy(int j) { int o = __p.__offset(54); return o != 0 ? (ClanAttackArmy?)(new ClanAttackArmy()).__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
        public int ClanAttackArmyLength { get { int o = __p.__offset(54); return o != 0 ? __p.__vector_len(o) : 0; } }
        /// <summary>
        /// Slot 56 is field 26, written by AddClanCallResources.
        /// </summary>
        public ClanCallResources? ClanCallResources(int j) { int o = __p.__offset(56); return o != 0 ? (ClanCallResources?)(new ClanCallResources()).__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
        public int ClanCallResourcesLength { get { int o = __p.__offset(56); return o != 0 ? __p.__vector_len(o) : 0; } }
        /// <summary>
        /// Slot 58 is field 27. A null result means the writer left this field out.
        /// </summary>
        public ClanInvite? ClanInvite(int j) { int o = __p.__offset(58); return o != 0 ? (ClanInvite?)(new ClanInvite()).__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
        public int ClanInviteLength { get { int o = __p.__offset(58); return o != 0 ? __p.__vector_len(o) : 0; } }
        /// <summary>
        /// Slot 60 is field 28. ClanMember(10) reads its uoffset 40 bytes past the vector's first
        /// element.
        /// </summary>
        public ClanMember? ClanMember(int j) { int o = __p.__offset(60); return o != 0 ? (ClanMember?)(new ClanMember()).__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
        public int ClanMemberLength { get { int o = __p.__offset(60); return o != 0 ? __p.__vector_len(o) : 0; } }
        /// <summary>
        /// Slot 62 is field 29, AddClanNews's index.
        /// </summary>
        public ClanNews? ClanNews(int j) { int o = __p.__offset(62); return o != 0 ? (ClanNews?)(new ClanNews()).__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
        public int ClanNewsLength { get { int o = __p.__offset(62); return o != 0 ? __p.__vector_len(o) : 0; } }
        /// <summary>
        /// Slot 64 is field 30, written by AddClanPrizeUserPrizes.
        /// </summary>
        public ClanPrizeUserPrizes? ClanPrizeUserPrizes(int j) { int o = __p.__offset(64); return o != 0 ? (ClanPrizeUserPrizes?)(new ClanPrizeUserPrizes()).__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
        public int ClanPrizeUserPrizesLength { get { int o = __p.__offset(64); return o != 0 ? __p.__vector_len(o) : 0; } }
        /// <summary>
        /// Slot 66 is field 31. ClanRelationship and the ClanRelationshipInvite list at slot 68 are
        /// separate fields with separate element types.
        /// </summary>
        public ClanRelationship? ClanRelationship(int j) { int o = __p.__offset(66); return o != 0 ? (ClanRelationship?)(new ClanRelationship()).__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
        public int ClanRelationshipLength { get { int o = __p.__offset(66); return o != 0 ? __p.__vector_len(o) : 0; } }
        public ClanRelationshipInvite? ClanRelationshipInvite(int j) { int o = __p.__offset(68); return o != 0 ? (ClanRelationshipInvite?)(new ClanRelationshipInvite()).__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
        public int ClanRelationshipInviteLength { get { int o = __p.__offset(68); return o != 0 ? __p.__vector_len(o) : 0; } }
        /// <summary>
        /// Slot 70 is field 33, the last table vector before the run of DynamicBonus lists at slots
        /// 72 through 78.
        /// </summary>
        public Concealment? Concealment(int j) { int o = __p.__offset(70); return o != 0 ? (Concealment?)(new Concealment()).__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
        public int ConcealmentLength { get { int o = __p.__offset(70); return o != 0 ? __p.__vector_len(o) : 0; } }
        /// <summary>
        /// Slot 72 is field 34. Four DynamicBonus lists sit in adjacent slots from here to 78, so a
        /// mistyped slot number would quietly read another list of the same type.
        /// </summary>
        public DynamicBonus? HeroDynamicBonuses(int j) { int o = __p.__offset(72); return o != 0 ? (DynamicBonus?)(new DynamicBonus()).__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
        public int HeroDynamicBonusesLength { get { int o = __p.__offset(72); return o != 0 ? __p.__vector_len(o) : 0; } }
        /// <summary>
        /// Slot 74 is field 35, paired with AddHeroItemDynamicBonuses.
        /// </summary>
        public DynamicBonus? HeroItemDynamicBonuses(int j) { int o = __p.__offset(74); return o != 0 ? (DynamicBonus?)(new DynamicBonus()).__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
        public int HeroItemDynamicBonusesLength { get { int o = __p.__offset(74); return o != 0 ? __p.__vector_len(o) : 0; } }
        /// <summary>
        /// Slot 76 is field 36. Each element is reached through __indirect and decodes as a
        /// DynamicBonus with its own BonusType and BonusAmount.
        /// </summary>
        public DynamicBonus? HeroItemStaticBonuses(int j) { int o = __p.__offset(76); return o != 0 ? (DynamicBonus?)(new DynamicBonus()).__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
        public int HeroItemStaticBonusesLength { get { int o = __p.__offset(76); return o != 0 ? __p.__vector_len(o) : 0; } }
        /// <summary>
        /// Slot 78 is field 37, the last of the four adjacent DynamicBonus lists.
        /// </summary>
        public DynamicBonus? HeroStaticBonuses(int j) { int o = __p.__offset(78); return o != 0 ? (DynamicBonus?)(new DynamicBonus()).__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
        public int HeroStaticBonusesLength { get { int o = __p.__offset(78); return o != 0 ? __p.__vector_len(o) : 0; } }
        /// <summary>
        /// Slot 80 is field 38. HeroUserLength 3 means the valid j are 0, 1 and 2; j = 3 is not
        /// refused and reads past the vector.
        /// </summary>
        public HeroUser? HeroUser(int j) { int o = __p.__offset(80); return o != 0 ? (HeroUser?)(new HeroUser()).__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
        public int HeroUserLength { get { int o = __p.__offset(80); return o != 0 ? __p.__vector_len(o) : 0; } }
        /// <summary>
        /// Slot 82 is field 39, written by AddHeroUserAttackMonsters.
        /// </summary>
        public HeroUserAttackMonsters? HeroUserAttackMonsters(int j) { int o = __p.__offset(82); return o != 0 ? (HeroUserAttackMonsters?)(new HeroUserAttackMonsters()).__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
        public int HeroUserAttackMonstersLength { get { int o = __p.__offset(82); return o != 0 ? __p.__vector_len(o) : 0; } }
        /// <summary>
        /// Slot 84 is field 40, AddHeroUserCraftQueue's index.
        /// </summary>
        public HeroUserCraftQueue? HeroUserCraftQueue(int j) { int o = __p.__offset(84); return o != 0 ? (HeroUserCraftQueue?)(new HeroUserCraftQueue()).__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
        public int HeroUserCraftQueueLength { get { int o = __p.__offset(84); return o != 0 ? __p.__vector_len(o) : 0; } }
        public HeroUserItemRunes? HeroUserItemRunes(int j) { int o = __p.__offset(86); return o != 0 ? (HeroUserItemRunes?)(new HeroUserItemRunes()).__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
        public int HeroUserItemRunesLength { get { int o = __p.__offset(86); return o != 0 ? __p.__vector_len(o) : 0; } }
        /// <summary>
        /// Slot 88 is field 42. The HeroUser* lists at slots 82 to 94 are independent vectors, and
        /// nothing in this table links their elements to one another or to HeroUser at slot 80.
        /// </summary>
        public HeroUserItems? HeroUserItems(int j) { int o = __p.__offset(88); return o != 0 ? (HeroUserItems?)(new HeroUserItems()).__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
        public int HeroUserItemsLength { get { int o = __p.__offset(88); return o != 0 ? __p.__vector_len(o) : 0; } }
        public HeroUserMaterials? HeroUserMaterials(int j) { int o = __p.__offset(90); return o != 0 ? (HeroUserMaterials?)(new HeroUserMaterials()).__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
        public int HeroUserMaterialsLength { get { int o = __p.__offset(90); return o != 0 ? __p.__vector_len(o) : 0; } }
        /// <summary>
        /// Slot 92 is field 44, written by AddHeroUserSlots.
        /// </summary>
        public HeroUserSlots? HeroUserSlots(int j) { int o = __p.__offset(92); return o != 0 ? (HeroUserSlots?)(new HeroUserSlots()).__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
        public int HeroUserSlotsLength { get { int o = __p.__offset(92); return o != 0 ? __p.__vector_len(o) : 0; } }
        public HeroUserTalent? HeroUserTalent(int j) { int o = __p.__offset(94); return o != 0 ? (HeroUserTalent?)(new HeroUserTalent()).__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
        public int HeroUserTalentLength { get { int o = __p.__offset(94); return o != 0 ? __p.__vector_len(o) : 0; } }
        /// <summary>
        /// Slot 96 is field 46, AddHospitalTroop's index.
        /// </summary>
        public HospitalTroop? HospitalTroop(int j) { int o = __p.__offset(96); return o != 0 ? (HospitalTroop?)(new HospitalTroop()).__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
        public int HospitalTroopLength { get { int o = __p.__offset(96); return o != 0 ? __p.__vector_len(o) : 0; } }
        /// <summary>
        /// Slot 98 is field 47. Mail and MailLast at slot 100 are separate vectors of separate
        /// element types.
        /// </summary>
        public Mail? Mail(int j) { int o = __p.__offset(98); return o != 0 ? (Mail?)(new Mail()).__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
        public int MailLength { get { int o = __p.__offset(98); return o != 0 ? __p.__vector_len(o) : 0; } }
        public MailLast? MailLast(int j) { int o = __p.__offset(100); return o != 0 ? (MailLast?)(new MailLast()).__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
        public int MailLastLength { get { int o = __p.__offset(100); return o != 0 ? __p.__vector_len(o) : 0; } }
        /// <summary>
        /// Slot 102 is field 49, written by AddMapNpc.
        /// </summary>
        public MapNpc? MapNpc(int j) { int o = __p.__offset(102); return o != 0 ? (MapNpc?)(new MapNpc()).__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
        public int MapNpcLength { get { int o = __p.__offset(102); return o != 0 ? __p.__vector_len(o) : 0; } }
        /// <summary>
        /// Slot 104 is field 50, AddQuestChapterRestrictions's index.
        /// </summary>
        public QuestChapterRestrictions? QuestChapterRestrictions(int j) { int o = __p.__offset(104); return o != 0 ? (QuestChapterRestrictions?)(new QuestChapterRestrictions()).__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
        public int QuestChapterRestrictionsLength { get { int o = __p.__offset(104); return o != 0 ? __p.__vector_len(o) : 0; } }
        /// <summary>
        /// Slot 106 is field 51, written by AddRelations.
        /// </summary>
        public Relations? Relations(int j) { int o = __p.__offset(106); return o != 0 ? (Relations?)(new Relations()).__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
        public int RelationsLength { get { int o = __p.__offset(106); return o != 0 ? __p.__vector_len(o) : 0; } }
        /// <summary>
        /// Slot 108 is field 52, another DynamicBonus list, which writers supply through
        /// CreateRoomBonusesVector and AddRoomBonuses.
        /// </summary>
        public DynamicBonus? RoomBonuses(int j) { int o = __p.__offset(108); return o != 0 ? (DynamicBonus?)(new DynamicBonus()).__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
        public int RoomBonusesLength { get { int o = __p.__offset(108); return o != 0 ? __p.__vector_len(o) : 0; } }
        /// <summary>
        /// Slot 110 is field 53. This list and the one at slot 112 are adjacent DynamicBonus lists.
        /// </summary>
        public DynamicBonus? RunesDynamicBonuses(int j) { int o = __p.__offset(110); return o != 0 ? (DynamicBonus?)(new DynamicBonus()).__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
        public int RunesDynamicBonusesLength { get { int o = __p.__offset(110); return o != 0 ? __p.__vector_len(o) : 0; } }
        public DynamicBonus? RunesStaticBonuses(int j) { int o = __p.__offset(112); return o != 0 ? (DynamicBonus?)(new DynamicBonus()).__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
        public int RunesStaticBonusesLength { get { int o = __p.__offset(112); return o != 0 ? __p.__vector_len(o) : 0; } }
        /// <summary>
        /// Slot 114 is field 55, the last DynamicBonus list before VipBonuses at slot 168.
        /// </summary>
        public DynamicBonus? ScienceBonuses(int j) { int o = __p.__offset(114); return o != 0 ? (DynamicBonus?)(new DynamicBonus()).__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
        public int ScienceBonusesLength { get { int o = __p.__offset(114); return o != 0 ? __p.__vector_len(o) : 0; } }
        /// <summary>
        /// Slot 116 is field 56, written by AddSettler.
        /// </summary>
        public Settler? Settler(int j) { int o = __p.__offset(116); return o != 0 ? (Settler?)(new Settler()).__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
        public int SettlerLength { get { int o = __p.__offset(116); return o != 0 ? __p.__vector_len(o) : 0; } }
        /// <summary>
        /// Slot 118 is field 57, AddTradeCarriage's index.
        /// </summary>
        public TradeCarriage? TradeCarriage(int j) { int o = __p.__offset(118); return o != 0 ? (TradeCarriage?)(new TradeCarriage()).__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
        public int TradeCarriageLength { get { int o = __p.__offset(118); return o != 0 ? __p.__vector_len(o) : 0; } }
        public TradeLot? TradeLot(int j) { int o = __p.__offset(120); return o != 0 ? (TradeLot?)(new TradeLot()).__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
        public int TradeLotLength { get { int o = __p.__offset(120); return o != 0 ? __p.__vector_len(o) : 0; } }
        /// <summary>
        /// Slot 122 is field 59. With o = 12 from the vtable, bb_pos 400 and a stored uoffset of
        /// 60, the User vector's count sits at 472, element 0 at 476, and User(2) reads its uoffset
        /// at 484.
        /// </summary>
        public User? User(int j) { int o = __p.__offset(122); return o != 0 ? (User?)(new User()).__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
        public int UserLength { get { int o = __p.__offset(122); return o != 0 ? __p.__vector_len(o) : 0; } }
        /// <summary>
        /// Slot 124 is field 60, written by AddUserBonus.
        /// </summary>
        public UserBonus? UserBonus(int j) { int o = __p.__offset(124); return o != 0 ? (UserBonus?)(new UserBonus()).__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
        public int UserBonusLength { get { int o = __p.__offset(124); return o != 0 ? __p.__vector_len(o) : 0; } }
        public UserClanHelpCount? UserClanHelpCount(int j) { int o = __p.__offset(126); return o != 0 ? (UserClanHelpCount?)(new UserClanHelpCount()).__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
        public int UserClanHelpCountLength { get { int o = __p.__offset(126); return o != 0 ? __p.__vector_len(o) : 0; } }
        /// <summary>
        /// Slot 128 is field 62. UserDailyBonus, UserDailyQuest and UserDailyQuestLastUpdate occupy
        /// slots 128, 130 and 132 as three independent vectors.
        /// </summary>
        public UserDailyBonus? UserDailyBonus(int j) { int o = __p.__offset(128); return o != 0 ? (UserDailyBonus?)(new UserDailyBonus()).__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
        public int UserDailyBonusLength { get { int o = __p.__offset(128); return o != 0 ? __p.__vector_len(o) : 0; } }
        public UserDailyQuest? UserDailyQuest(int j) { int o = __p.__offset(130); return o != 0 ? (UserDailyQuest?)(new UserDailyQuest()).__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
        public int UserDailyQuestLength { get { int o = __p.__offset(130); return o != 0 ? __p.__vector_len(o) : 0; } }
        public UserDailyQuestLastUpdate? UserDailyQuestLastUpdate(int j) { int o = __p.__offset(132); return o != 0 ? (UserDailyQuestLastUpdate?)(new UserDailyQuestLastUpdate()).__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
        public int UserDailyQuestLastUpdateLength { get { int o = __p.__offset(132); return o != 0 ? __p.__vector_len(o) : 0; } }
        /// <summary>
        /// Slot 134 is field 65, AddUserErrorReport's index.
        /// </summary>
        public UserErrorReport? UserErrorReport(int j) { int o = __p.__offset(134); return o != 0 ? (UserErrorReport?)(new UserErrorReport()).__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
        public int UserErrorReportLength { get { int o = __p.__offset(134); return o != 0 ? __p.__vector_len(o) : 0; } }
        public UserExploreCoordinate? UserExploreCoordinate(int j) { int o = __p.__offset(136); return o != 0 ? (UserExploreCoordinate?)(new UserExploreCoordinate()).__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
        public int UserExploreCoordinateLength { get { int o = __p.__offset(136); return o != 0 ? __p.__vector_len(o) : 0; } }
        /// <summary>
        /// Slot 138 is field 67, written by AddUserMark.
        /// </summary>
        public UserMark? UserMark(int j) { int o = __p.__offset(138); return o != 0 ? (UserMark?)(new UserMark()).__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
        public int UserMarkLength { get { int o = __p.__offset(138); return o != 0 ? __p.__vector_len(o) : 0; } }
        public UserNews? UserNews(int j) { int o = __p.__offset(140); return o != 0 ? (UserNews?)(new UserNews()).__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
        public int UserNewsLength { get { int o = __p.__offset(140); return o != 0 ? __p.__vector_len(o) : 0; } }
        /// <summary>
        /// Slot 142 is field 69, AddUserOnlineBonus's index.
        /// </summary>
        public UserOnlineBonus? UserOnlineBonus(int j) { int o = __p.__offset(142); return o != 0 ? (UserOnlineBonus?)(new UserOnlineBonus()).__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
        public int UserOnlineBonusLength { get { int o = __p.__offset(142); return o != 0 ? __p.__vector_len(o) : 0; } }
        public UserPremiumItems? UserPremiumItems(int j) { int o = __p.__offset(144); return o != 0 ? (UserPremiumItems?)(new UserPremiumItems()).__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
        public int UserPremiumItemsLength { get { int o = __p.__offset(144); return o != 0 ? __p.__vector_len(o) : 0; } }
        /// <summary>
        /// Slot 146 is field 71. The UserQuest* lists continue in separate slots through 152.
        /// </summary>
        public UserQuest? UserQuest(int j) { int o = __p.__offset(146); return o != 0 ? (UserQuest?)(new UserQuest()).__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
        public int UserQuestLength { get { int o = __p.__offset(146); return o != 0 ? __p.__vector_len(o) : 0; } }
        public UserQuestChapter? UserQuestChapter(int j) { int o = __p.__offset(148); return o != 0 ? (UserQuestChapter?)(new UserQuestChapter()).__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
        public int UserQuestChapterLength { get { int o = __p.__offset(148); return o != 0 ? __p.__vector_len(o) : 0; } }
        /// <summary>
        /// Slot 150 is field 73, written by AddUserQuestCondition.
        /// </summary>
        public UserQuestCondition? UserQuestCondition(int j) { int o = __p.__offset(150); return o != 0 ? (UserQuestCondition?)(new UserQuestCondition()).__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
        public int UserQuestConditionLength { get { int o = __p.__offset(150); return o != 0 ? __p.__vector_len(o) : 0; } }
        public UserQuestDialogWindowState? UserQuestDialogWindowState(int j) { int o = __p.__offset(152); return o != 0 ? (UserQuestDialogWindowState?)(new UserQuestDialogWindowState()).__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
        public int UserQuestDialogWindowStateLength { get { int o = __p.__offset(152); return o != 0 ? __p.__vector_len(o) : 0; } }
        /// <summary>
        /// Slot 154 is field 75, AddUserRespectContracts's index.
        /// </summary>
        public UserRespectContracts? UserRespectContracts(int j) { int o = __p.__offset(154); return o != 0 ? (UserRespectContracts?)(new UserRespectContracts()).__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
        public int UserRespectContractsLength { get { int o = __p.__offset(154); return o != 0 ? __p.__vector_len(o) : 0; } }
        /// <summary>
        /// Slot 156 is field 76. UserRunes and UserRunesQueue at slot 158 are separate lists.
        /// </summary>
        public UserRunes? UserRunes(int j) { int o = __p.__offset(156); return o != 0 ? (UserRunes?)(new UserRunes()).__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
        public int UserRunesLength { get { int o = __p.__offset(156); return o != 0 ? __p.__vector_len(o) : 0; } }
        public UserRunesQueue? UserRunesQueue(int j) { int o = __p.__offset(158); return o != 0 ? (UserRunesQueue?)(new UserRunesQueue()).__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
        public int UserRunesQueueLength { get { int o = __p.__offset(158); return o != 0 ? __p.__vector_len(o) : 0; } }
        /// <summary>
        /// Slot 160 is field 78. The three UserTournament* lists fill slots 160 to 164.
        /// </summary>
        public UserTournamentAwards? UserTournamentAwards(int j) { int o = __p.__offset(160); return o != 0 ? (UserTournamentAwards?)(new UserTournamentAwards()).__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
        public int UserTournamentAwardsLength { get { int o = __p.__offset(160); return o != 0 ? __p.__vector_len(o) : 0; } }
        public UserTournamentPersonalAwards? UserTournamentPersonalAwards(int j) { int o = __p.__offset(162); return o != 0 ? (UserTournamentPersonalAwards?)(new UserTournamentPersonalAwards()).__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
        public int UserTournamentPersonalAwardsLength { get { int o = __p.__offset(162); return o != 0 ? __p.__vector_len(o) : 0; } }
        public UserTournaments? UserTournaments(int j) { int o = __p.__offset(164); return o != 0 ? (UserTournaments?)(new UserTournaments()).__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
        public int UserTournamentsLength { get { int o = __p.__offset(164); return o != 0 ? __p.__vector_len(o) : 0; } }
        /// <summary>
        /// Slot 166 is field 81, written by AddUserVipInfo.
        /// </summary>
        public UserVipInfo? UserVipInfo(int j) { int o = __p.__offset(166); return o != 0 ? (UserVipInfo?)(new UserVipInfo()).__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
        public int UserVipInfoLength { get { int o = __p.__offset(166); return o != 0 ? __p.__vector_len(o) : 0; } }
        /// <summary>
        /// Slot 168 is field 82, the last of the DynamicBonus lists.
        /// </summary>
        public DynamicBonus? VipBonuses(int j) { int o = __p.__offset(168); return o != 0 ? (DynamicBonus?)(new DynamicBonus()).__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
        public int VipBonusesLength { get { int o = __p.__offset(168); return o != 0 ? __p.__vector_len(o) : 0; } }
        /// <summary>
        /// Slot 170 is field 83, the highest index StartDynamicData reserves. A buffer whose vtable
        /// ends before this slot reads the field as absent.
        /// </summary>
        public ZombieDefencersCount? ZombieDefencersCount(int j) { int o = __p.__offset(170); return o != 0 ? (ZombieDefencersCount?)(new ZombieDefencersCount()).__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
        /// <summary>
        /// Like the other Length getters, this returns 0 both for an absent field and for an empty
        /// vector.
        /// </summary>
        public int ZombieDefencersCountLength { get { int o = __p.__offset(170); return o != 0 ? __p.__vector_len(o) : 0; } }

        /// <summary>
        /// StartTable(84) opens the table with room for field indices 0 to 83, and Add indices
        /// outside that range do not fit. Every nested table, vector and string must be finished
        /// first, because the builder cannot build another object while this table is open.
        /// </summary>
        public static void StartDynamicData(FlatBufferBuilder builder) { builder.StartTable(84); }
        /// <summary>
        /// This writes field 0, which readers get from slot 4. AddOffset skips a value equal to its
        /// default of 0, so a VectorOffset with Value 0 leaves Index absent.
        /// </summary>
        public static void AddIndex(FlatBufferBuilder builder, VectorOffset indexOffset) { builder.AddOffset(0, indexOffset.Value, 0); }
        /// <summary>
        /// The builder writes from its buffer's end toward its start, so elements are pushed
        /// last-first: data [7, 8, 9] is added as 9, 8, 7, and 7 ends up at index 0. StartVector(4,
        /// n, 4) reserves n four-byte elements at 4-byte alignment, and EndVector writes the count.
        /// An empty array gives a present vector of length 0.
        /// </summary>
        public static VectorOffset CreateIndexVector(FlatBufferBuilder builder, int[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddInt(data[i]); return builder.EndVector(); }
        /// <summary>
        /// Field 1 pairs with slot 6.
        /// </summary>
        public static void AddCmdInfo(FlatBufferBuilder builder, VectorOffset cmdInfoOffset) { builder.AddOffset(1, cmdInfoOffset.Value, 0); }
        /// <summary>
        /// Each Offset&lt;CmdInfo&gt; must come from this same builder and be finished before
        /// StartDynamicData. AddOffset turns each one into the relative uoffset that __indirect
        /// follows on read.
        /// </summary>
        public static VectorOffset CreateCmdInfoVector(FlatBufferBuilder builder, Offset<CmdInfo>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
        /// <summary>
        /// This takes a table offset rather than a VectorOffset, because field 2 is a single
        /// MessagesCounters.
        /// </summary>
        public static void AddMessageCounters(FlatBufferBuilder builder, Offset<MessagesCounters> messageCountersOffset) { builder.AddOffset(2, messageCountersOffset.Value, 0); }
        /// <summary>
        /// Field 3 is read at slot 10. Adding a field twice leaves the later offset in the vtable,
        /// and the earlier bytes stay in the buffer unused.
        /// </summary>
        public static void AddActiveUserBonuses(FlatBufferBuilder builder, VectorOffset activeUserBonusesOffset) { builder.AddOffset(3, activeUserBonusesOffset.Value, 0); }
        /// <summary>
        /// This builds the same kind of vector as the other DynamicBonus helpers; the result gets
        /// its meaning only from the Add call that receives it.
        /// </summary>
        public static VectorOffset CreateActiveUserBonusesVector(FlatBufferBuilder builder, Offset<DynamicBonus>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
        /// <summary>
        /// Field 4 is read back through slot 12 by Army(j).
        /// </summary>
        public static void AddArmy(FlatBufferBuilder builder, VectorOffset armyOffset) { builder.AddOffset(4, armyOffset.Value, 0); }
        /// <summary>
        /// The reverse loop keeps the caller's order, so data[0] comes back as Army(0).
        /// </summary>
        public static VectorOffset CreateArmyVector(FlatBufferBuilder builder, Offset<Army>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
        /// <summary>
        /// Field 5 is read from slot 14.
        /// </summary>
        public static void AddArmyTroop(FlatBufferBuilder builder, VectorOffset armyTroopOffset) { builder.AddOffset(5, armyTroopOffset.Value, 0); }
        public static VectorOffset CreateArmyTroopVector(FlatBufferBuilder builder, Offset<ArmyTroop>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
        /// <summary>
        /// Field 6 is read from slot 16. Add calls between StartDynamicData and EndDynamicData may
        /// come in any order, since each records its own vtable entry.
        /// </summary>
        public static void AddBinaryUserReport(FlatBufferBuilder builder, VectorOffset binaryUserReportOffset) { builder.AddOffset(6, binaryUserReportOffset.Value, 0); }
        public static VectorOffset CreateBinaryUserReportVector(FlatBufferBuilder builder, Offset<BinaryUserReport>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
        /// <summary>
        /// Field 7 is read from slot 18.
        /// </summary>
        public static void AddChatMessage(FlatBufferBuilder builder, VectorOffset chatMessageOffset) { builder.AddOffset(7, chatMessageOffset.Value, 0); }
        public static VectorOffset CreateChatMessageVector(FlatBufferBuilder builder, Offset<ChatMessage>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
        /// <summary>
        /// Field 8 is read from slot 20 by ChatMessageRedis(j).
        /// </summary>
        public static void AddChatMessageRedis(FlatBufferBuilder builder, VectorOffset chatMessageRedisOffset) { builder.AddOffset(8, chatMessageRedisOffset.Value, 0); }
        /// <summary>
        /// An empty data array yields a present zero-length vector. It reads as length 0, but the
        /// element accessor then returns a view instead of null.
        /// </summary>
        public static VectorOffset CreateChatMessageRedisVector(FlatBufferBuilder builder, Offset<RedisChatMessage>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
        /// <summary>
        /// Field 9 is read from slot 22.
        /// </summary>
        public static void AddCity(FlatBufferBuilder builder, VectorOffset cityOffset) { builder.AddOffset(9, cityOffset.Value, 0); }
        public static VectorOffset CreateCityVector(FlatBufferBuilder builder, Offset<City>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
        /// <summary>
        /// Field 10 is read from slot 24.
        /// </summary>
        public static void AddCityBuilding(FlatBufferBuilder builder, VectorOffset cityBuildingOffset) { builder.AddOffset(10, cityBuildingOffset.Value, 0); }
        public static VectorOffset CreateCityBuildingVector(FlatBufferBuilder builder, Offset<CityBuilding>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
        /// <summary>
        /// Field 11 is read from slot 26.
        /// </summary>
        public static void AddCityBuildingQueueProduction(FlatBufferBuilder builder, VectorOffset cityBuildingQueueProductionOffset) { builder.AddOffset(11, cityBuildingQueueProductionOffset.Value, 0); }
        public static VectorOffset CreateCityBuildingQueueProductionVector(FlatBufferBuilder builder, Offset<CityBuildingQueueProduction>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
        /// <summary>
        /// Field 12 is read from slot 28.
        /// </summary>
        public static void AddCityProductivity(FlatBufferBuilder builder, VectorOffset cityProductivityOffset) { builder.AddOffset(12, cityProductivityOffset.Value, 0); }
        public static VectorOffset CreateCityProductivityVector(FlatBufferBuilder builder, Offset<CityProductivity>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
        public static void AddCityQueueBuilding(FlatBufferBuilder builder, VectorOffset cityQueueBuildingOffset) { builder.AddOffset(13, cityQueueBuildingOffset.Value, 0); }
        public static VectorOffset CreateCityQueueBuildingVector(FlatBufferBuilder builder, Offset<CityQueueBuilding>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
        public static void AddCityQueueBuildingDestroy(FlatBufferBuilder builder, VectorOffset cityQueueBuildingDestroyOffset) { builder.AddOffset(14, cityQueueBuildingDestroyOffset.Value, 0); }
        /// <summary>
        /// StartVector's first argument is the element size and its third the alignment. Both are 4
        /// because each element is a 32-bit uoffset, whatever the size of the referenced table.
        /// </summary>
        public static VectorOffset CreateCityQueueBuildingDestroyVector(FlatBufferBuilder builder, Offset<CityQueueBuildingDestroy>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
        public static void AddCityQueueMercenaries(FlatBufferBuilder builder, VectorOffset cityQueueMercenariesOffset) { builder.AddOffset(15, cityQueueMercenariesOffset.Value, 0); }
        public static VectorOffset CreateCityQueueMercenariesVector(FlatBufferBuilder builder, Offset<CityQueueMercenaries>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
        /// <summary>
        /// Field 16 is read from slot 36.
        /// </summary>
        public static void AddCityQueueRoom(FlatBufferBuilder builder, VectorOffset cityQueueRoomOffset) { builder.AddOffset(16, cityQueueRoomOffset.Value, 0); }
        public static VectorOffset CreateCityQueueRoomVector(FlatBufferBuilder builder, Offset<CityQueueRoom>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
        public static void AddCityQueueScience(FlatBufferBuilder builder, VectorOffset cityQueueScienceOffset) { builder.AddOffset(17, cityQueueScienceOffset.Value, 0); }
        /// <summary>
        /// One VectorOffset may be passed to more than one Add call, and each of those fields then
        /// reads the same elements.
        /// </summary>
        public static VectorOffset CreateCityQueueScienceVector(FlatBufferBuilder builder, Offset<CityQueueScience>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
        public static void AddCityResearch(FlatBufferBuilder builder, VectorOffset cityResearchOffset) { builder.AddOffset(18, cityResearchOffset.Value, 0); }
        public static VectorOffset CreateCityResearchVector(FlatBufferBuilder builder, Offset<CityResearch>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
        /// <summary>
        /// Field 19 is read from slot 42.
        /// </summary>
        public static void AddCityRoom(FlatBufferBuilder builder, VectorOffset cityRoomOffset) { builder.AddOffset(19, cityRoomOffset.Value, 0); }
        public static VectorOffset CreateCityRoomVector(FlatBufferBuilder builder, Offset<CityRoom>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
        public static void AddCityRoomBonus(FlatBufferBuilder builder, VectorOffset cityRoomBonusOffset) { builder.AddOffset(20, cityRoomBonusOffset.Value, 0); }
        public static VectorOffset CreateCityRoomBonusVector(FlatBufferBuilder builder, Offset<CityRoomBonus>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
        /// <summary>
        /// Field 21 is read from slot 46.
        /// </summary>
        public static void AddCityScience(FlatBufferBuilder builder, VectorOffset cityScienceOffset) { builder.AddOffset(21, cityScienceOffset.Value, 0); }
        public static VectorOffset CreateCityScienceVector(FlatBufferBuilder builder, Offset<CityScience>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
        public static void AddCityTroop(FlatBufferBuilder builder, VectorOffset cityTroopOffset) { builder.AddOffset(22, cityTroopOffset.Value, 0); }
        public static VectorOffset CreateCityTroopVector(FlatBufferBuilder builder, Offset<CityTroop>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
        /// <summary>
        /// Field 23 is read from slot 50.
        /// </summary>
        public static void AddClan(FlatBufferBuilder builder, VectorOffset clanOffset) { builder.AddOffset(23, clanOffset.Value, 0); }
        /// <summary>
        /// data.Length fixes the vector's count up front, and the loop then adds exactly that many
        /// offsets by walking the whole array.
        /// </summary>
        public static VectorOffset CreateClanVector(FlatBufferBuilder builder, Offset<Clan>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
        public static void AddClanAttack(FlatBufferBuilder builder, VectorOffset clanAttackOffset) { builder.AddOffset(24, clanAttackOffset.Value, 0); }
        public static VectorOffset CreateClanAttackVector(FlatBufferBuilder builder, Offset<ClanAttack>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
        /// <summary>
        /// Field 25 is read from slot 54.
        /// </summary>
        public static void AddClanAttackArmy(FlatBufferBuilder builder, VectorOffset clanAttackArmyOffset) { builder.AddOffset(25, clanAttackArmyOffset.Value, 0); }
        public static VectorOffset CreateClanAttackArmyVector(FlatBufferBuilder builder, Offset<ClanAttackArmy>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
        public static void AddClanCallResources(FlatBufferBuilder builder, VectorOffset clanCallResourcesOffset) { builder.AddOffset(26, clanCallResourcesOffset.Value, 0); }
        public static VectorOffset CreateClanCallResourcesVector(FlatBufferBuilder builder, Offset<ClanCallResources>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
        /// <summary>
        /// Field 27 is read from slot 58.
        /// </summary>
        public static void AddClanInvite(FlatBufferBuilder builder, VectorOffset clanInviteOffset) { builder.AddOffset(27, clanInviteOffset.Value, 0); }
        public static VectorOffset CreateClanInviteVector(FlatBufferBuilder builder, Offset<ClanInvite>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
        public static void AddClanMember(FlatBufferBuilder builder, VectorOffset clanMemberOffset) { builder.AddOffset(28, clanMemberOffset.Value, 0); }
        public static VectorOffset CreateClanMemberVector(FlatBufferBuilder builder, Offset<ClanMember>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
        /// <summary>
        /// Field 29 is read from slot 62.
        /// </summary>
        public static void AddClanNews(FlatBufferBuilder builder, VectorOffset clanNewsOffset) { builder.AddOffset(29, clanNewsOffset.Value, 0); }
        public static VectorOffset CreateClanNewsVector(FlatBufferBuilder builder, Offset<ClanNews>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
        public static void AddClanPrizeUserPrizes(FlatBufferBuilder builder, VectorOffset clanPrizeUserPrizesOffset) { builder.AddOffset(30, clanPrizeUserPrizesOffset.Value, 0); }
        public static VectorOffset CreateClanPrizeUserPrizesVector(FlatBufferBuilder builder, Offset<ClanPrizeUserPrizes>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
        /// <summary>
        /// Field 31 is read from slot 66.
        /// </summary>
        public static void AddClanRelationship(FlatBufferBuilder builder, VectorOffset clanRelationshipOffset) { builder.AddOffset(31, clanRelationshipOffset.Value, 0); }
        public static VectorOffset CreateClanRelationshipVector(FlatBufferBuilder builder, Offset<ClanRelationship>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
        public static void AddClanRelationshipInvite(FlatBufferBuilder builder, VectorOffset clanRelationshipInviteOffset) { builder.AddOffset(32, clanRelationshipInviteOffset.Value, 0); }
        public static VectorOffset CreateClanRelationshipInviteVector(FlatBufferBuilder builder, Offset<ClanRelationshipInvite>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
        /// <summary>
        /// Field 33 is read from slot 70.
        /// </summary>
        public static void AddConcealment(FlatBufferBuilder builder, VectorOffset concealmentOffset) { builder.AddOffset(33, concealmentOffset.Value, 0); }
        public static VectorOffset CreateConcealmentVector(FlatBufferBuilder builder, Offset<Concealment>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
        /// <summary>
        /// Field 34 is read from slot 72 and is the first of four adjacent DynamicBonus fields.
        /// Passing a VectorOffset to the wrong one of these Add calls still compiles and reads back
        /// under the other name.
        /// </summary>
        public static void AddHeroDynamicBonuses(FlatBufferBuilder builder, VectorOffset heroDynamicBonusesOffset) { builder.AddOffset(34, heroDynamicBonusesOffset.Value, 0); }
        public static VectorOffset CreateHeroDynamicBonusesVector(FlatBufferBuilder builder, Offset<DynamicBonus>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
        /// <summary>
        /// Field 35 is read from slot 74.
        /// </summary>
        public static void AddHeroItemDynamicBonuses(FlatBufferBuilder builder, VectorOffset heroItemDynamicBonusesOffset) { builder.AddOffset(35, heroItemDynamicBonusesOffset.Value, 0); }
        public static VectorOffset CreateHeroItemDynamicBonusesVector(FlatBufferBuilder builder, Offset<DynamicBonus>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
        /// <summary>
        /// Field 36 is read from slot 76.
        /// </summary>
        public static void AddHeroItemStaticBonuses(FlatBufferBuilder builder, VectorOffset heroItemStaticBonusesOffset) { builder.AddOffset(36, heroItemStaticBonusesOffset.Value, 0); }
        public static VectorOffset CreateHeroItemStaticBonusesVector(FlatBufferBuilder builder, Offset<DynamicBonus>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
        /// <summary>
        /// Field 37 is read from slot 78.
        /// </summary>
        public static void AddHeroStaticBonuses(FlatBufferBuilder builder, VectorOffset heroStaticBonusesOffset) { builder.AddOffset(37, heroStaticBonusesOffset.Value, 0); }
        public static VectorOffset CreateHeroStaticBonusesVector(FlatBufferBuilder builder, Offset<DynamicBonus>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
        /// <summary>
        /// Field 38 is read from slot 80.
        /// </summary>
        public static void AddHeroUser(FlatBufferBuilder builder, VectorOffset heroUserOffset) { builder.AddOffset(38, heroUserOffset.Value, 0); }
        public static VectorOffset CreateHeroUserVector(FlatBufferBuilder builder, Offset<HeroUser>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
        public static void AddHeroUserAttackMonsters(FlatBufferBuilder builder, VectorOffset heroUserAttackMonstersOffset) { builder.AddOffset(39, heroUserAttackMonstersOffset.Value, 0); }
        public static VectorOffset CreateHeroUserAttackMonstersVector(FlatBufferBuilder builder, Offset<HeroUserAttackMonsters>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
        public static void AddHeroUserCraftQueue(FlatBufferBuilder builder, VectorOffset heroUserCraftQueueOffset) { builder.AddOffset(40, heroUserCraftQueueOffset.Value, 0); }
        /// <summary>
        /// The offsets in data must point at finished HeroUserCraftQueue tables, and the vector
        /// stores each one as a relative uoffset computed when it is added.
        /// </summary>
        public static VectorOffset CreateHeroUserCraftQueueVector(FlatBufferBuilder builder, Offset<HeroUserCraftQueue>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
        public static void AddHeroUserItemRunes(FlatBufferBuilder builder, VectorOffset heroUserItemRunesOffset) { builder.AddOffset(41, heroUserItemRunesOffset.Value, 0); }
        public static VectorOffset CreateHeroUserItemRunesVector(FlatBufferBuilder builder, Offset<HeroUserItemRunes>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
        /// <summary>
        /// Field 42 is read from slot 88.
        /// </summary>
        public static void AddHeroUserItems(FlatBufferBuilder builder, VectorOffset heroUserItemsOffset) { builder.AddOffset(42, heroUserItemsOffset.Value, 0); }
        public static VectorOffset CreateHeroUserItemsVector(FlatBufferBuilder builder, Offset<HeroUserItems>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
        public static void AddHeroUserMaterials(FlatBufferBuilder builder, VectorOffset heroUserMaterialsOffset) { builder.AddOffset(43, heroUserMaterialsOffset.Value, 0); }
        public static VectorOffset CreateHeroUserMaterialsVector(FlatBufferBuilder builder, Offset<HeroUserMaterials>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
        /// <summary>
        /// Field 44 is read from slot 92.
        /// </summary>
        public static void AddHeroUserSlots(FlatBufferBuilder builder, VectorOffset heroUserSlotsOffset) { builder.AddOffset(44, heroUserSlotsOffset.Value, 0); }
        public static VectorOffset CreateHeroUserSlotsVector(FlatBufferBuilder builder, Offset<HeroUserSlots>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
        public static void AddHeroUserTalent(FlatBufferBuilder builder, VectorOffset heroUserTalentOffset) { builder.AddOffset(45, heroUserTalentOffset.Value, 0); }
        public static VectorOffset CreateHeroUserTalentVector(FlatBufferBuilder builder, Offset<HeroUserTalent>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
        /// <summary>
        /// Field 46 is read from slot 96.
        /// </summary>
        public static void AddHospitalTroop(FlatBufferBuilder builder, VectorOffset hospitalTroopOffset) { builder.AddOffset(46, hospitalTroopOffset.Value, 0); }
        public static VectorOffset CreateHospitalTroopVector(FlatBufferBuilder builder, Offset<HospitalTroop>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
        /// <summary>
        /// Field 47 is read from slot 98.
        /// </summary>
        public static void AddMail(FlatBufferBuilder builder, VectorOffset mailOffset) { builder.AddOffset(47, mailOffset.Value, 0); }
        public static VectorOffset CreateMailVector(FlatBufferBuilder builder, Offset<Mail>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
        public static void AddMailLast(FlatBufferBuilder builder, VectorOffset mailLastOffset) { builder.AddOffset(48, mailLastOffset.Value, 0); }
        public static VectorOffset CreateMailLastVector(FlatBufferBuilder builder, Offset<MailLast>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
        /// <summary>
        /// Field 49 is read from slot 102.
        /// </summary>
        public static void AddMapNpc(FlatBufferBuilder builder, VectorOffset mapNpcOffset) { builder.AddOffset(49, mapNpcOffset.Value, 0); }
        public static VectorOffset CreateMapNpcVector(FlatBufferBuilder builder, Offset<MapNpc>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
        public static void AddQuestChapterRestrictions(FlatBufferBuilder builder, VectorOffset questChapterRestrictionsOffset) { builder.AddOffset(50, questChapterRestrictionsOffset.Value, 0); }
        public static VectorOffset CreateQuestChapterRestrictionsVector(FlatBufferBuilder builder, Offset<QuestChapterRestrictions>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
        /// <summary>
        /// Field 51 is read from slot 106.
        /// </summary>
        public static void AddRelations(FlatBufferBuilder builder, VectorOffset relationsOffset) { builder.AddOffset(51, relationsOffset.Value, 0); }
        public static VectorOffset CreateRelationsVector(FlatBufferBuilder builder, Offset<Relations>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
        /// <summary>
        /// Field 52 is read from slot 108.
        /// </summary>
        public static void AddRoomBonuses(FlatBufferBuilder builder, VectorOffset roomBonusesOffset) { builder.AddOffset(52, roomBonusesOffset.Value, 0); }
        public static VectorOffset CreateRoomBonusesVector(FlatBufferBuilder builder, Offset<DynamicBonus>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
        public static void AddRunesDynamicBonuses(FlatBufferBuilder builder, VectorOffset runesDynamicBonusesOffset) { builder.AddOffset(53, runesDynamicBonusesOffset.Value, 0); }
        public static VectorOffset CreateRunesDynamicBonusesVector(FlatBufferBuilder builder, Offset<DynamicBonus>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
        /// <summary>
        /// Field 54 is read from slot 112.
        /// </summary>
        public static void AddRunesStaticBonuses(FlatBufferBuilder builder, VectorOffset runesStaticBonusesOffset) { builder.AddOffset(54, runesStaticBonusesOffset.Value, 0); }
        public static VectorOffset CreateRunesStaticBonusesVector(FlatBufferBuilder builder, Offset<DynamicBonus>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
        /// <summary>
        /// Field 55 is read from slot 114.
        /// </summary>
        public static void AddScienceBonuses(FlatBufferBuilder builder, VectorOffset scienceBonusesOffset) { builder.AddOffset(55, scienceBonusesOffset.Value, 0); }
        public static VectorOffset CreateScienceBonusesVector(FlatBufferBuilder builder, Offset<DynamicBonus>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
        public static void AddSettler(FlatBufferBuilder builder, VectorOffset settlerOffset) { builder.AddOffset(56, settlerOffset.Value, 0); }
        public static VectorOffset CreateSettlerVector(FlatBufferBuilder builder, Offset<Settler>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
        /// <summary>
        /// Field 57 is read from slot 118.
        /// </summary>
        public static void AddTradeCarriage(FlatBufferBuilder builder, VectorOffset tradeCarriageOffset) { builder.AddOffset(57, tradeCarriageOffset.Value, 0); }
        public static VectorOffset CreateTradeCarriageVector(FlatBufferBuilder builder, Offset<TradeCarriage>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
        public static void AddTradeLot(FlatBufferBuilder builder, VectorOffset tradeLotOffset) { builder.AddOffset(58, tradeLotOffset.Value, 0); }
        public static VectorOffset CreateTradeLotVector(FlatBufferBuilder builder, Offset<TradeLot>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
        /// <summary>
        /// Field 59 is read from slot 122. If it is left out, User(j) returns null and UserLength
        /// returns 0 for readers.
        /// </summary>
        public static void AddUser(FlatBufferBuilder builder, VectorOffset userOffset) { builder.AddOffset(59, userOffset.Value, 0); }
        public static VectorOffset CreateUserVector(FlatBufferBuilder builder, Offset<User>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
        public static void AddUserBonus(FlatBufferBuilder builder, VectorOffset userBonusOffset) { builder.AddOffset(60, userBonusOffset.Value, 0); }
        /// <summary>
        /// Each element is 4 bytes, so a UserBonus vector of n entries takes 4n bytes plus its
        /// 4-byte count and any alignment padding.
        /// </summary>
        public static VectorOffset CreateUserBonusVector(FlatBufferBuilder builder, Offset<UserBonus>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
        public static void AddUserClanHelpCount(FlatBufferBuilder builder, VectorOffset userClanHelpCountOffset) { builder.AddOffset(61, userClanHelpCountOffset.Value, 0); }
        public static VectorOffset CreateUserClanHelpCountVector(FlatBufferBuilder builder, Offset<UserClanHelpCount>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
        /// <summary>
        /// Field 62 is read from slot 128.
        /// </summary>
        public static void AddUserDailyBonus(FlatBufferBuilder builder, VectorOffset userDailyBonusOffset) { builder.AddOffset(62, userDailyBonusOffset.Value, 0); }
        public static VectorOffset CreateUserDailyBonusVector(FlatBufferBuilder builder, Offset<UserDailyBonus>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
        public static void AddUserDailyQuest(FlatBufferBuilder builder, VectorOffset userDailyQuestOffset) { builder.AddOffset(63, userDailyQuestOffset.Value, 0); }
        public static VectorOffset CreateUserDailyQuestVector(FlatBufferBuilder builder, Offset<UserDailyQuest>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
        /// <summary>
        /// Field 64 is read from slot 132.
        /// </summary>
        public static void AddUserDailyQuestLastUpdate(FlatBufferBuilder builder, VectorOffset userDailyQuestLastUpdateOffset) { builder.AddOffset(64, userDailyQuestLastUpdateOffset.Value, 0); }
        public static VectorOffset CreateUserDailyQuestLastUpdateVector(FlatBufferBuilder builder, Offset<UserDailyQuestLastUpdate>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
        public static void AddUserErrorReport(FlatBufferBuilder builder, VectorOffset userErrorReportOffset) { builder.AddOffset(65, userErrorReportOffset.Value, 0); }
        public static VectorOffset CreateUserErrorReportVector(FlatBufferBuilder builder, Offset<UserErrorReport>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
        /// <summary>
        /// Field 66 is read from slot 136.
        /// </summary>
        public static void AddUserExploreCoordinate(FlatBufferBuilder builder, VectorOffset userExploreCoordinateOffset) { builder.AddOffset(66, userExploreCoordinateOffset.Value, 0); }
        public static VectorOffset CreateUserExploreCoordinateVector(FlatBufferBuilder builder, Offset<UserExploreCoordinate>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
        public static void AddUserMark(FlatBufferBuilder builder, VectorOffset userMarkOffset) { builder.AddOffset(67, userMarkOffset.Value, 0); }
        public static VectorOffset CreateUserMarkVector(FlatBufferBuilder builder, Offset<UserMark>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
        /// <summary>
        /// Field 68 is read from slot 140.
        /// </summary>
        public static void AddUserNews(FlatBufferBuilder builder, VectorOffset userNewsOffset) { builder.AddOffset(68, userNewsOffset.Value, 0); }
        public static VectorOffset CreateUserNewsVector(FlatBufferBuilder builder, Offset<UserNews>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
        public static void AddUserOnlineBonus(FlatBufferBuilder builder, VectorOffset userOnlineBonusOffset) { builder.AddOffset(69, userOnlineBonusOffset.Value, 0); }
        public static VectorOffset CreateUserOnlineBonusVector(FlatBufferBuilder builder, Offset<UserOnlineBonus>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
        /// <summary>
        /// Field 70 is read from slot 144.
        /// </summary>
        public static void AddUserPremiumItems(FlatBufferBuilder builder, VectorOffset userPremiumItemsOffset) { builder.AddOffset(70, userPremiumItemsOffset.Value, 0); }
        public static VectorOffset CreateUserPremiumItemsVector(FlatBufferBuilder builder, Offset<UserPremiumItems>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
        public static void AddUserQuest(FlatBufferBuilder builder, VectorOffset userQuestOffset) { builder.AddOffset(71, userQuestOffset.Value, 0); }
        public static VectorOffset CreateUserQuestVector(FlatBufferBuilder builder, Offset<UserQuest>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
        /// <summary>
        /// Field 72 is read from slot 148.
        /// </summary>
        public static void AddUserQuestChapter(FlatBufferBuilder builder, VectorOffset userQuestChapterOffset) { builder.AddOffset(72, userQuestChapterOffset.Value, 0); }
        public static VectorOffset CreateUserQuestChapterVector(FlatBufferBuilder builder, Offset<UserQuestChapter>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
        public static void AddUserQuestCondition(FlatBufferBuilder builder, VectorOffset userQuestConditionOffset) { builder.AddOffset(73, userQuestConditionOffset.Value, 0); }
        public static VectorOffset CreateUserQuestConditionVector(FlatBufferBuilder builder, Offset<UserQuestCondition>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
        /// <summary>
        /// Field 74 is read from slot 152.
        /// </summary>
        public static void AddUserQuestDialogWindowState(FlatBufferBuilder builder, VectorOffset userQuestDialogWindowStateOffset) { builder.AddOffset(74, userQuestDialogWindowStateOffset.Value, 0); }
        public static VectorOffset CreateUserQuestDialogWindowStateVector(FlatBufferBuilder builder, Offset<UserQuestDialogWindowState>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
        public static void AddUserRespectContracts(FlatBufferBuilder builder, VectorOffset userRespectContractsOffset) { builder.AddOffset(75, userRespectContractsOffset.Value, 0); }
        public static VectorOffset CreateUserRespectContractsVector(FlatBufferBuilder builder, Offset<UserRespectContracts>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
        /// <summary>
        /// Field 76 is read from slot 156.
        /// </summary>
        public static void AddUserRunes(FlatBufferBuilder builder, VectorOffset userRunesOffset) { builder.AddOffset(76, userRunesOffset.Value, 0); }
        public static VectorOffset CreateUserRunesVector(FlatBufferBuilder builder, Offset<UserRunes>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
        public static void AddUserRunesQueue(FlatBufferBuilder builder, VectorOffset userRunesQueueOffset) { builder.AddOffset(77, userRunesQueueOffset.Value, 0); }
        public static VectorOffset CreateUserRunesQueueVector(FlatBufferBuilder builder, Offset<UserRunesQueue>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
        /// <summary>
        /// Field 78 is read from slot 160.
        /// </summary>
        public static void AddUserTournamentAwards(FlatBufferBuilder builder, VectorOffset userTournamentAwardsOffset) { builder.AddOffset(78, userTournamentAwardsOffset.Value, 0); }
        public static VectorOffset CreateUserTournamentAwardsVector(FlatBufferBuilder builder, Offset<UserTournamentAwards>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
        public static void AddUserTournamentPersonalAwards(FlatBufferBuilder builder, VectorOffset userTournamentPersonalAwardsOffset) { builder.AddOffset(79, userTournamentPersonalAwardsOffset.Value, 0); }
        public static VectorOffset CreateUserTournamentPersonalAwardsVector(FlatBufferBuilder builder, Offset<UserTournamentPersonalAwards>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
        /// <summary>
        /// Field 80 is read from slot 164.
        /// </summary>
        public static void AddUserTournaments(FlatBufferBuilder builder, VectorOffset userTournamentsOffset) { builder.AddOffset(80, userTournamentsOffset.Value, 0); }
        public static VectorOffset CreateUserTournamentsVector(FlatBufferBuilder builder, Offset<UserTournaments>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
        /// <summary>
        /// Field 81 is read from slot 166.
        /// </summary>
        public static void AddUserVipInfo(FlatBufferBuilder builder, VectorOffset userVipInfoOffset) { builder.AddOffset(81, userVipInfoOffset.Value, 0); }
        public static VectorOffset CreateUserVipInfoVector(FlatBufferBuilder builder, Offset<UserVipInfo>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
        /// <summary>
        /// Field 82 is read from slot 168 and is the last DynamicBonus field.
        /// </summary>
        public static void AddVipBonuses(FlatBufferBuilder builder, VectorOffset vipBonusesOffset) { builder.AddOffset(82, vipBonusesOffset.Value, 0); }
        public static VectorOffset CreateVipBonusesVector(FlatBufferBuilder builder, Offset<DynamicBonus>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
        /// <summary>
        /// Field 83 is read from slot 170 and is the highest index, 84 - 1, that StartTable(84)
        /// allows.
        /// </summary>
        public static void AddZombieDefencersCount(FlatBufferBuilder builder, VectorOffset zombieDefencersCountOffset) { builder.AddOffset(83, zombieDefencersCountOffset.Value, 0); }
        /// <summary>
        /// Like every Create*Vector helper, this must run before StartDynamicData, not between it
        /// and EndDynamicData.
        /// </summary>
        public static VectorOffset CreateZombieDefencersCountVector(FlatBufferBuilder builder, Offset<ZombieDefencersCount>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
        /// <summary>
        /// EndTable writes the vtable, reusing an identical one already in the buffer, and returns
        /// the table's offset. Fields that were never added get no entry and read as absent.
        /// </summary>
        public static Offset<DynamicData> EndDynamicData(FlatBufferBuilder builder) { int o = builder.EndTable(); return new Offset<DynamicData>(o); }
        /// <summary>
        /// Finish aligns the buffer and writes the root uoffset at the front, leaving
        /// DataBuffer.Position at that uoffset as GetRootAsDynamicData expects. No file identifier
        /// is written.
        /// </summary>
        public static void FinishDynamicDataBuffer(FlatBufferBuilder builder, Offset<DynamicData> offset) { builder.Finish(offset.Value); }
    }
}
