/*
 * Describes one premium item as a FlatBuffers table of seventeen fields. These are ints such as
 * CrystalPrice, Level and SortPriority, the strings Code2 and Icon, two ServerLocalizedString
 * texts, and the nested PremiumAwards and ShowInterfaceIds tables. Accessors read from the buffer
 * on every call, giving 0 for a missing int and null for a missing string or table. Writing needs
 * every string and nested table built first, then StartPremiumItems, the Add calls and
 * EndPremiumItems, which returns the table's offset.
 */
namespace dalbelix.data.model
{
    using global::System;
    using global::Google.FlatBuffers;

    public struct PremiumItems : IFlatbufferObject
    {
        private Table __p;
        public ByteBuffer ByteBuffer { get { return __p.bb; } }
        public void __init(int _i, ByteBuffer _bb) { __p = new Table(_i, _bb); }
        public PremiumItems __assign(int _i, ByteBuffer _bb) { __init(_i, _bb); return this; }

        public int Id { get { int o = __p.__offset(4); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        /// <summary>
        /// Resolves the nested PremiumAwards table with __indirect. Its vectors are then read
        /// through PremiumAwards' own accessors on the same buffer.
        /// </summary>
        public PremiumAwards? Awards { get { int o = __p.__offset(6); return o != 0 ? (PremiumAwards?)(new PremiumAwards()).__assign(__p.__indirect(o + __p.bb_pos), __p.bb) : null; } }
        /// <summary>
        /// Stored as an int, not a bool. An absent value reads 0, the same as a stored 0.
        /// </summary>
        public int CanBuy { get { int o = __p.__offset(8); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        /// <summary>
        /// Decodes a new string on each read and returns null when the field is absent, so
        /// comparisons must allow for null.
        /// </summary>
        public string Code2 { get { int o = __p.__offset(10); return o != 0 ? __p.__string(o + __p.bb_pos) : null; } }
        public int CrystalPrice { get { int o = __p.__offset(12); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public ServerLocalizedString? Description { get { int o = __p.__offset(14); return o != 0 ? (ServerLocalizedString?)(new ServerLocalizedString()).__assign(__p.__indirect(o + __p.bb_pos), __p.bb) : null; } }
        public int FType { get { int o = __p.__offset(16); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public string Icon { get { int o = __p.__offset(18); return o != 0 ? __p.__string(o + __p.bb_pos) : null; } }
        public int Level { get { int o = __p.__offset(20); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public ServerLocalizedString? Name { get { int o = __p.__offset(22); return o != 0 ? (ServerLocalizedString?)(new ServerLocalizedString()).__assign(__p.__indirect(o + __p.bb_pos), __p.bb) : null; } }
        public int PremiumAccelerations { get { int o = __p.__offset(24); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int PremiumBest { get { int o = __p.__offset(26); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int PremiumBonuses { get { int o = __p.__offset(28); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int PremiumMercenaries { get { int o = __p.__offset(30); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int PremiumResources { get { int o = __p.__offset(32); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        /// <summary>
        /// The property and its type share the name ShowInterfaceIds. The cast and the new
        /// expression here still resolve to the struct type.
        /// </summary>
        public ShowInterfaceIds? ShowInterfaceIds { get { int o = __p.__offset(34); return o != 0 ? (ShowInterfaceIds?)(new ShowInterfaceIds()).__assign(__p.__indirect(o + __p.bb_pos), __p.bb) : null; } }
        /// <summary>
        /// This is the last field: vtable offset 36 is slot 16, the highest of the 17 slots that
        /// StartPremiumItems reserves.
        /// </summary>
        public int SortPriority { get { int o = __p.__offset(36); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }

        /// <summary>
        /// 17 slots, 0 to 16, match the vtable offsets 4 to 36 of the accessors.
        /// </summary>
        public static void StartPremiumItems(FlatBufferBuilder builder) { builder.StartTable(17); }
        public static void AddId(FlatBufferBuilder builder, int id) { builder.AddInt(0, id, 0); }
        /// <summary>
        /// Takes the offset that EndPremiumAwards returned. That table must be complete before
        /// StartPremiumItems opens this one.
        /// </summary>
        public static void AddAwards(FlatBufferBuilder builder, Offset<PremiumAwards> awardsOffset) { builder.AddOffset(1, awardsOffset.Value, 0); }
        public static void AddCanBuy(FlatBufferBuilder builder, int canBuy) { builder.AddInt(2, canBuy, 0); }
        /// <summary>
        /// The string must be created with this builder before StartPremiumItems, because the
        /// StringOffset only records where it lies.
        /// </summary>
        public static void AddCode2(FlatBufferBuilder builder, StringOffset code2Offset) { builder.AddOffset(3, code2Offset.Value, 0); }
        public static void AddCrystalPrice(FlatBufferBuilder builder, int crystalPrice) { builder.AddInt(4, crystalPrice, 0); }
        public static void AddDescription(FlatBufferBuilder builder, Offset<ServerLocalizedString> descriptionOffset) { builder.AddOffset(5, descriptionOffset.Value, 0); }
        public static void AddFType(FlatBufferBuilder builder, int fType) { builder.AddInt(6, fType, 0); }
        public static void AddIcon(FlatBufferBuilder builder, StringOffset iconOffset) { builder.AddOffset(7, iconOffset.Value, 0); }
        public static void AddLevel(FlatBufferBuilder builder, int level) { builder.AddInt(8, level, 0); }
        public static void AddName(FlatBufferBuilder builder, Offset<ServerLocalizedString> nameOffset) { builder.AddOffset(9, nameOffset.Value, 0); }
        public static void AddPremiumAccelerations(FlatBufferBuilder builder, int premiumAccelerations) { builder.AddInt(10, premiumAccelerations, 0); }
        public static void AddPremiumBest(FlatBufferBuilder builder, int premiumBest) { builder.AddInt(11, premiumBest, 0); }
        public static void AddPremiumBonuses(FlatBufferBuilder builder, int premiumBonuses) { builder.AddInt(12, premiumBonuses, 0); }
        public static void AddPremiumMercenaries(FlatBufferBuilder builder, int premiumMercenaries) { builder.AddInt(13, premiumMercenaries, 0); }
        public static void AddPremiumResources(FlatBufferBuilder builder, int premiumResources) { builder.AddInt(14, premiumResources, 0); }
        public static void AddShowInterfaceIds(FlatBufferBuilder builder, Offset<ShowInterfaceIds> showInterfaceIdsOffset) { builder.AddOffset(15, showInterfaceIdsOffset.Value, 0); }
        public static void AddSortPriority(FlatBufferBuilder builder, int sortPriority) { builder.AddInt(16, sortPriority, 0); }
        /// <summary>
        /// Ends the table and wraps its position. Fields that were not added read back as 0 or
        /// null.
        /// </summary>
        public static Offset<PremiumItems> EndPremiumItems(FlatBufferBuilder builder) { int o = builder.EndTable(); return new Offset<PremiumItems>(o); }
    }
}
