/*
 * Reads and builds the largest table here: nineteen FlatBuffers fields spanning ints, floats,
 * longs, an image string and three nested ServerLocalizedString tables. Each getter maps its slot
 * to vtable offset 4 + 2 × slot and falls back to 0, 0.0f or null. On the builder side, the string
 * and child tables are created first, then StartScience, any Add methods and EndScience, which
 * returns the table's offset.
 */
namespace dalbelix.data.model
{
    using global::System;
    using global::Google.FlatBuffers;

    public struct Science : IFlatbufferObject
    {
        /// <summary>
        /// Holds the buffer and table position set by __init; every getter reads relative to it, so
        /// __init or __assign must run before any field is read.
        /// </summary>
        private Table __p;
        /// <summary>
        /// Exposes the buffer this view reads from, which is the one handed to __init.
        /// </summary>
        public ByteBuffer ByteBuffer { get { return __p.bb; } }
        public void __init(int _i, ByteBuffer _bb) { __p = new Table(_i, _bb); }
        public Science __assign(int _i, ByteBuffer _bb) { __init(_i, _bb); return this; }

        public int Id { get { int o = __p.__offset(4); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        /// <summary>
        /// The five cost fields are 4-byte floats in slots 1 to 5, at vtable offsets 6 to 14.
        /// </summary>
        public float CostFood { get { int o = __p.__offset(6); return o != 0 ? __p.bb.GetFloat(o + __p.bb_pos) : (float)0.0f; } }
        public float CostIron { get { int o = __p.__offset(8); return o != 0 ? __p.bb.GetFloat(o + __p.bb_pos) : (float)0.0f; } }
        public float CostSilver { get { int o = __p.__offset(10); return o != 0 ? __p.bb.GetFloat(o + __p.bb_pos) : (float)0.0f; } }
        public float CostStone { get { int o = __p.__offset(12); return o != 0 ? __p.bb.GetFloat(o + __p.bb_pos) : (float)0.0f; } }
        public float CostWood { get { int o = __p.__offset(14); return o != 0 ? __p.bb.GetFloat(o + __p.bb_pos) : (float)0.0f; } }
        public ServerLocalizedString? Description { get { int o = __p.__offset(16); return o != 0 ? (ServerLocalizedString?)(new ServerLocalizedString()).__assign(__p.__indirect(o + __p.bb_pos), __p.bb) : null; } }
        public ServerLocalizedString? Description2 { get { int o = __p.__offset(18); return o != 0 ? (ServerLocalizedString?)(new ServerLocalizedString()).__assign(__p.__indirect(o + __p.bb_pos), __p.bb) : null; } }
        /// <summary>
        /// FType and GroupType are slots 8 and 9, read at offsets 20 and 22.
        /// </summary>
        public int FType { get { int o = __p.__offset(20); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int GroupType { get { int o = __p.__offset(22); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        /// <summary>
        /// HeroExp, slot 10, is an 8-byte long at offset 24; Rating, slot 17, is read the same way
        /// at offset 38.
        /// </summary>
        public long HeroExp { get { int o = __p.__offset(24); return o != 0 ? __p.bb.GetLong(o + __p.bb_pos) : (long)0; } }
        public string Image { get { int o = __p.__offset(26); return o != 0 ? __p.__string(o + __p.bb_pos) : null; } }
        public int Level { get { int o = __p.__offset(28); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        /// <summary>
        /// Name, like Description and Description2, follows the stored offset with __indirect and
        /// returns a view over the same buffer, or null when absent.
        /// </summary>
        public ServerLocalizedString? Name { get { int o = __p.__offset(30); return o != 0 ? (ServerLocalizedString?)(new ServerLocalizedString()).__assign(__p.__indirect(o + __p.bb_pos), __p.bb) : null; } }
        public int ParamType1 { get { int o = __p.__offset(32); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int PositionInTree { get { int o = __p.__offset(34); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public float ProductivityAmount { get { int o = __p.__offset(36); return o != 0 ? __p.bb.GetFloat(o + __p.bb_pos) : (float)0.0f; } }
        public long Rating { get { int o = __p.__offset(38); return o != 0 ? __p.bb.GetLong(o + __p.bb_pos) : (long)0; } }
        /// <summary>
        /// UniversityLevel is the last slot, 18, so its vtable offset is 4 + 2×18 = 40.
        /// </summary>
        public int UniversityLevel { get { int o = __p.__offset(40); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }

        /// <summary>
        /// StartTable(19) covers slots 0 to 18, one for each Add method below.
        /// </summary>
        public static void StartScience(FlatBufferBuilder builder) { builder.StartTable(19); }
        public static void AddId(FlatBufferBuilder builder, int id) { builder.AddInt(0, id, 0); }
        public static void AddCostFood(FlatBufferBuilder builder, float costFood) { builder.AddFloat(1, costFood, 0.0f); }
        public static void AddCostIron(FlatBufferBuilder builder, float costIron) { builder.AddFloat(2, costIron, 0.0f); }
        public static void AddCostSilver(FlatBufferBuilder builder, float costSilver) { builder.AddFloat(3, costSilver, 0.0f); }
        public static void AddCostStone(FlatBufferBuilder builder, float costStone) { builder.AddFloat(4, costStone, 0.0f); }
        public static void AddCostWood(FlatBufferBuilder builder, float costWood) { builder.AddFloat(5, costWood, 0.0f); }
        public static void AddDescription(FlatBufferBuilder builder, Offset<ServerLocalizedString> descriptionOffset) { builder.AddOffset(6, descriptionOffset.Value, 0); }
        public static void AddDescription2(FlatBufferBuilder builder, Offset<ServerLocalizedString> description2Offset) { builder.AddOffset(7, description2Offset.Value, 0); }
        public static void AddFType(FlatBufferBuilder builder, int fType) { builder.AddInt(8, fType, 0); }
        public static void AddGroupType(FlatBufferBuilder builder, int groupType) { builder.AddInt(9, groupType, 0); }
        /// <summary>
        /// A heroExp of 0 equals the default and is not written, so readers see it through the 0
        /// fallback.
        /// </summary>
        public static void AddHeroExp(FlatBufferBuilder builder, long heroExp) { builder.AddLong(10, heroExp, 0); }
        /// <summary>
        /// The image string must be created on the builder before StartScience, because FlatBuffers
        /// does not allow creating it while the table is open.
        /// </summary>
        public static void AddImage(FlatBufferBuilder builder, StringOffset imageOffset) { builder.AddOffset(11, imageOffset.Value, 0); }
        public static void AddLevel(FlatBufferBuilder builder, int level) { builder.AddInt(12, level, 0); }
        public static void AddName(FlatBufferBuilder builder, Offset<ServerLocalizedString> nameOffset) { builder.AddOffset(13, nameOffset.Value, 0); }
        public static void AddParamType1(FlatBufferBuilder builder, int paramType1) { builder.AddInt(14, paramType1, 0); }
        public static void AddPositionInTree(FlatBufferBuilder builder, int positionInTree) { builder.AddInt(15, positionInTree, 0); }
        public static void AddProductivityAmount(FlatBufferBuilder builder, float productivityAmount) { builder.AddFloat(16, productivityAmount, 0.0f); }
        public static void AddRating(FlatBufferBuilder builder, long rating) { builder.AddLong(17, rating, 0); }
        public static void AddUniversityLevel(FlatBufferBuilder builder, int universityLevel) { builder.AddInt(18, universityLevel, 0); }
        /// <summary>
        /// EndScience closes the open table, writes its vtable and returns its position in the
        /// builder as Offset&lt;Science&gt;.
        /// </summary>
        public static Offset<Science> EndScience(FlatBufferBuilder builder) { int o = builder.EndTable(); return new Offset<Science>(o); }
    }
}
