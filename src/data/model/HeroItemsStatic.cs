/*
 * Describes one hero item as a FlatBuffers table of eleven fields: ints for ids, costs, exp, type,
 * level and slot, the floats CostSilver and CostTime, a string Image and a nested
 * ServerLocalizedString Name. The properties read straight from the shared ByteBuffer on every
 * call, so nothing is cached and each read costs a vtable lookup. Building runs
 * StartHeroItemsStatic, the Add calls, then EndHeroItemsStatic. The Image string and the Name
 * table are created on the builder beforehand, because FlatBuffers does not allow nested object
 * construction.
 */
namespace dalbelix.data.model
{
    using global::System;
    using global::Google.FlatBuffers;

    public struct HeroItemsStatic : IFlatbufferObject
    {
        private Table __p;
        public ByteBuffer ByteBuffer { get { return __p.bb; } }
        public void __init(int _i, ByteBuffer _bb) { __p = new Table(_i, _bb); }
        public HeroItemsStatic __assign(int _i, ByteBuffer _bb) { __init(_i, _bb); return this; }

        public int Id { get { int o = __p.__offset(4); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int ComplectId { get { int o = __p.__offset(6); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int CostEssence { get { int o = __p.__offset(8); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        /// <summary>
        /// CostSilver and CostTime are floats while CostEssence is an int, and a missing cost reads
        /// as 0.
        /// </summary>
        public float CostSilver { get { int o = __p.__offset(10); return o != 0 ? __p.bb.GetFloat(o + __p.bb_pos) : (float)0.0f; } }
        public float CostTime { get { int o = __p.__offset(12); return o != 0 ? __p.bb.GetFloat(o + __p.bb_pos) : (float)0.0f; } }
        public int Exp { get { int o = __p.__offset(14); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int FType { get { int o = __p.__offset(16); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        /// <summary>
        /// Image decodes a UTF-8 string on each call and returns null, not an empty string, when
        /// the field is absent.
        /// </summary>
        public string Image { get { int o = __p.__offset(18); return o != 0 ? __p.__string(o + __p.bb_pos) : null; } }
        public int Level { get { int o = __p.__offset(20); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        /// <summary>
        /// Name is a nullable struct, so check HasValue before use, since an unwritten slot gives
        /// null.
        /// </summary>
        public ServerLocalizedString? Name { get { int o = __p.__offset(22); return o != 0 ? (ServerLocalizedString?)(new ServerLocalizedString()).__assign(__p.__indirect(o + __p.bb_pos), __p.bb) : null; } }
        public int Slot { get { int o = __p.__offset(24); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }

        /// <summary>
        /// StartTable(11) covers indexes 0 to 10. AddSlot uses index 10, which is read at offset 4
        /// + 2*10 = 24.
        /// </summary>
        public static void StartHeroItemsStatic(FlatBufferBuilder builder) { builder.StartTable(11); }
        public static void AddId(FlatBufferBuilder builder, int id) { builder.AddInt(0, id, 0); }
        public static void AddComplectId(FlatBufferBuilder builder, int complectId) { builder.AddInt(1, complectId, 0); }
        public static void AddCostEssence(FlatBufferBuilder builder, int costEssence) { builder.AddInt(2, costEssence, 0); }
        public static void AddCostSilver(FlatBufferBuilder builder, float costSilver) { builder.AddFloat(3, costSilver, 0.0f); }
        public static void AddCostTime(FlatBufferBuilder builder, float costTime) { builder.AddFloat(4, costTime, 0.0f); }
        public static void AddExp(FlatBufferBuilder builder, int exp) { builder.AddInt(5, exp, 0); }
        public static void AddFType(FlatBufferBuilder builder, int fType) { builder.AddInt(6, fType, 0); }
        /// <summary>
        /// imageOffset must come from CreateString on this same builder, called before the table is
        /// started.
        /// </summary>
        public static void AddImage(FlatBufferBuilder builder, StringOffset imageOffset) { builder.AddOffset(7, imageOffset.Value, 0); }
        public static void AddLevel(FlatBufferBuilder builder, int level) { builder.AddInt(8, level, 0); }
        public static void AddName(FlatBufferBuilder builder, Offset<ServerLocalizedString> nameOffset) { builder.AddOffset(9, nameOffset.Value, 0); }
        public static void AddSlot(FlatBufferBuilder builder, int slot) { builder.AddInt(10, slot, 0); }
        public static Offset<HeroItemsStatic> EndHeroItemsStatic(FlatBufferBuilder builder) { int o = builder.EndTable(); return new Offset<HeroItemsStatic>(o); }
    }
}
