/*
 * Reads and writes a building definition stored as a FlatBuffers table of 27 fields: int, float
 * and long values, two strings, and three nested ServerLocalizedString tables for the name and
 * descriptions. Getters find each field through the table's vtable. When a field is absent they
 * return 0, 0.0f, or null for strings and nested tables. To write, first create the strings and
 * the localized string tables, then call StartBuilding, any Add calls, and EndBuilding.
 */
namespace dalbelix.data.model
{
    using global::System;
    using global::Google.FlatBuffers;

    public struct Building : IFlatbufferObject
    {
        /// <summary>
        /// __p holds the buffer and the table's start position, and every getter reads relative to
        /// that position through bb_pos.
        /// </summary>
        private Table __p;
        public ByteBuffer ByteBuffer { get { return __p.bb; } }
        public void __init(int _i, ByteBuffer _bb) { __p = new Table(_i, _bb); }
        public Building __assign(int _i, ByteBuffer _bb) { __init(_i, _bb); return this; }

        /// <summary>
        /// A field's vtable offset is 4 + 2 × its index: Id is index 0 at 4, Level is index 17 at
        /// 38, and Specific4 is index 26 at 56. These numbers must match the slot numbers in the
        /// Add methods below, or the writer and the reader will see different fields.
        /// </summary>
        public int Id { get { int o = __p.__offset(4); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public string BinName { get { int o = __p.__offset(6); return o != 0 ? __p.__string(o + __p.bb_pos) : null; } }
        public int CapitalType { get { int o = __p.__offset(8); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        /// <summary>
        /// Costs are 4-byte floats read with GetFloat. A cost that was never written reads as 0.0f,
        /// the same as a cost set to zero.
        /// </summary>
        public float CostFood { get { int o = __p.__offset(10); return o != 0 ? __p.bb.GetFloat(o + __p.bb_pos) : (float)0.0f; } }
        public float CostIron { get { int o = __p.__offset(12); return o != 0 ? __p.bb.GetFloat(o + __p.bb_pos) : (float)0.0f; } }
        public float CostSilver { get { int o = __p.__offset(14); return o != 0 ? __p.bb.GetFloat(o + __p.bb_pos) : (float)0.0f; } }
        public float CostStone { get { int o = __p.__offset(16); return o != 0 ? __p.bb.GetFloat(o + __p.bb_pos) : (float)0.0f; } }
        public float CostWood { get { int o = __p.__offset(18); return o != 0 ? __p.bb.GetFloat(o + __p.bb_pos) : (float)0.0f; } }
        /// <summary>
        /// Description, Description1 and Description2 are separate nested tables, each reached
        /// through __indirect. A missing one returns null, so callers test HasValue before reading
        /// it.
        /// </summary>
        public ServerLocalizedString? Description { get { int o = __p.__offset(20); return o != 0 ? (ServerLocalizedString?)(new ServerLocalizedString()).__assign(__p.__indirect(o + __p.bb_pos), __p.bb) : null; } }
        public ServerLocalizedString? Description1 { get { int o = __p.__offset(22); return o != 0 ? (ServerLocalizedString?)(new ServerLocalizedString()).__assign(__p.__indirect(o + __p.bb_pos), __p.bb) : null; } }
        public ServerLocalizedString? Description2 { get { int o = __p.__offset(24); return o != 0 ? (ServerLocalizedString?)(new ServerLocalizedString()).__assign(__p.__indirect(o + __p.bb_pos), __p.bb) : null; } }
        public int Durability { get { int o = __p.__offset(26); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int ForCitadel { get { int o = __p.__offset(28); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int FType { get { int o = __p.__offset(30); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        /// <summary>
        /// HeroExp and Rating are the only 8-byte fields here and are read with GetLong; all the
        /// other numbers are 4 bytes wide.
        /// </summary>
        public long HeroExp { get { int o = __p.__offset(32); return o != 0 ? __p.bb.GetLong(o + __p.bb_pos) : (long)0; } }
        public string Image { get { int o = __p.__offset(34); return o != 0 ? __p.__string(o + __p.bb_pos) : null; } }
        public int IsReligious { get { int o = __p.__offset(36); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int Level { get { int o = __p.__offset(38); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int LocationType { get { int o = __p.__offset(40); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        /// <summary>
        /// Name is also a nested table rather than a plain string, unlike BinName and Image, which
        /// return null when absent.
        /// </summary>
        public ServerLocalizedString? Name { get { int o = __p.__offset(42); return o != 0 ? (ServerLocalizedString?)(new ServerLocalizedString()).__assign(__p.__indirect(o + __p.bb_pos), __p.bb) : null; } }
        public float ProductivityAmount { get { int o = __p.__offset(44); return o != 0 ? __p.bb.GetFloat(o + __p.bb_pos) : (float)0.0f; } }
        public long Rating { get { int o = __p.__offset(46); return o != 0 ? __p.bb.GetLong(o + __p.bb_pos) : (long)0; } }
        public int SortType { get { int o = __p.__offset(48); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public float Specific { get { int o = __p.__offset(50); return o != 0 ? __p.bb.GetFloat(o + __p.bb_pos) : (float)0.0f; } }
        public float Specific2 { get { int o = __p.__offset(52); return o != 0 ? __p.bb.GetFloat(o + __p.bb_pos) : (float)0.0f; } }
        public float Specific3 { get { int o = __p.__offset(54); return o != 0 ? __p.bb.GetFloat(o + __p.bb_pos) : (float)0.0f; } }
        public float Specific4 { get { int o = __p.__offset(56); return o != 0 ? __p.bb.GetFloat(o + __p.bb_pos) : (float)0.0f; } }

        /// <summary>
        /// 27 is the number of vtable slots, and it must cover the highest slot passed to an Add
        /// method, here 26.
        /// </summary>
        public static void StartBuilding(FlatBufferBuilder builder) { builder.StartTable(27); }
        /// <summary>
        /// Each Add takes its slot index and a default. A value equal to the default is not stored,
        /// and the reader then returns that default, so writing 0 and writing nothing look the
        /// same.
        /// </summary>
        public static void AddId(FlatBufferBuilder builder, int id) { builder.AddInt(0, id, 0); }
        public static void AddBinName(FlatBufferBuilder builder, StringOffset binNameOffset) { builder.AddOffset(1, binNameOffset.Value, 0); }
        public static void AddCapitalType(FlatBufferBuilder builder, int capitalType) { builder.AddInt(2, capitalType, 0); }
        public static void AddCostFood(FlatBufferBuilder builder, float costFood) { builder.AddFloat(3, costFood, 0.0f); }
        public static void AddCostIron(FlatBufferBuilder builder, float costIron) { builder.AddFloat(4, costIron, 0.0f); }
        public static void AddCostSilver(FlatBufferBuilder builder, float costSilver) { builder.AddFloat(5, costSilver, 0.0f); }
        public static void AddCostStone(FlatBufferBuilder builder, float costStone) { builder.AddFloat(6, costStone, 0.0f); }
        public static void AddCostWood(FlatBufferBuilder builder, float costWood) { builder.AddFloat(7, costWood, 0.0f); }
        /// <summary>
        /// descriptionOffset must come from a ServerLocalizedString already ended in the same
        /// builder before StartBuilding was called. The same holds for Description1, Description2
        /// and Name.
        /// </summary>
        public static void AddDescription(FlatBufferBuilder builder, Offset<ServerLocalizedString> descriptionOffset) { builder.AddOffset(8, descriptionOffset.Value, 0); }
        public static void AddDescription1(FlatBufferBuilder builder, Offset<ServerLocalizedString> description1Offset) { builder.AddOffset(9, description1Offset.Value, 0); }
        public static void AddDescription2(FlatBufferBuilder builder, Offset<ServerLocalizedString> description2Offset) { builder.AddOffset(10, description2Offset.Value, 0); }
        public static void AddDurability(FlatBufferBuilder builder, int durability) { builder.AddInt(11, durability, 0); }
        public static void AddForCitadel(FlatBufferBuilder builder, int forCitadel) { builder.AddInt(12, forCitadel, 0); }
        public static void AddFType(FlatBufferBuilder builder, int fType) { builder.AddInt(13, fType, 0); }
        /// <summary>
        /// AddLong writes 8 bytes, matching the GetLong read at vtable offset 32.
        /// </summary>
        public static void AddHeroExp(FlatBufferBuilder builder, long heroExp) { builder.AddLong(14, heroExp, 0); }
        public static void AddImage(FlatBufferBuilder builder, StringOffset imageOffset) { builder.AddOffset(15, imageOffset.Value, 0); }
        public static void AddIsReligious(FlatBufferBuilder builder, int isReligious) { builder.AddInt(16, isReligious, 0); }
        public static void AddLevel(FlatBufferBuilder builder, int level) { builder.AddInt(17, level, 0); }
        public static void AddLocationType(FlatBufferBuilder builder, int locationType) { builder.AddInt(18, locationType, 0); }
        public static void AddName(FlatBufferBuilder builder, Offset<ServerLocalizedString> nameOffset) { builder.AddOffset(19, nameOffset.Value, 0); }
        public static void AddProductivityAmount(FlatBufferBuilder builder, float productivityAmount) { builder.AddFloat(20, productivityAmount, 0.0f); }
        public static void AddRating(FlatBufferBuilder builder, long rating) { builder.AddLong(21, rating, 0); }
        public static void AddSortType(FlatBufferBuilder builder, int sortType) { builder.AddInt(22, sortType, 0); }
        public static void AddSpecific(FlatBufferBuilder builder, float specific) { builder.AddFloat(23, specific, 0.0f); }
        public static void AddSpecific2(FlatBufferBuilder builder, float specific2) { builder.AddFloat(24, specific2, 0.0f); }
        public static void AddSpecific3(FlatBufferBuilder builder, float specific3) { builder.AddFloat(25, specific3, 0.0f); }
        public static void AddSpecific4(FlatBufferBuilder builder, float specific4) { builder.AddFloat(26, specific4, 0.0f); }
        /// <summary>
        /// EndTable writes the vtable and returns the table's offset, which a parent table or
        /// vector stores or which is passed to Finish.
        /// </summary>
        public static Offset<Building> EndBuilding(FlatBufferBuilder builder) { int o = builder.EndTable(); return new Offset<Building>(o); }
    }
}
