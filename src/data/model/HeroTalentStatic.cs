/*
 * Reads and builds a FlatBuffers table of nine fields. It mixes ints and a float with an Image
 * string and two ServerLocalizedString child tables, Description and Name. Reading starts with
 * __init or __assign. Scalars fall back to zero, while the string and child tables come back as
 * null when absent. Building has a fixed order: first create the Image string and the two child
 * tables on the builder. Only then call StartHeroTalentStatic, the Add methods, and
 * EndHeroTalentStatic. This order matters because the builder cannot start another object while
 * this table is open.
 */
namespace dalbelix.data.model
{
    using global::System;
    using global::Google.FlatBuffers;

    public struct HeroTalentStatic : IFlatbufferObject
    {
        private Table __p;
        public ByteBuffer ByteBuffer { get { return __p.bb; } }
        public void __init(int _i, ByteBuffer _bb) { __p = new Table(_i, _bb); }
        public HeroTalentStatic __assign(int _i, ByteBuffer _bb) { __init(_i, _bb); return this; }

        public int Id { get { int o = __p.__offset(4); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int CostPoints { get { int o = __p.__offset(6); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        /// <summary>
        /// The field holds a relative offset, and __indirect follows it to the child table's start.
        /// Each read builds a fresh ServerLocalizedString over the same buffer, and the result is
        /// null when no Description was written.
        /// </summary>
        public ServerLocalizedString? Description { get { int o = __p.__offset(8); return o != 0 ? (ServerLocalizedString?)(new ServerLocalizedString()).__assign(__p.__indirect(o + __p.bb_pos), __p.bb) : null; } }
        public int FType { get { int o = __p.__offset(10); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        /// <summary>
        /// Decodes the stored UTF-8 bytes on each read. The result is null, not an empty string,
        /// when the field is absent.
        /// </summary>
        public string Image { get { int o = __p.__offset(12); return o != 0 ? __p.__string(o + __p.bb_pos) : null; } }
        public int Level { get { int o = __p.__offset(14); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public ServerLocalizedString? Name { get { int o = __p.__offset(16); return o != 0 ? (ServerLocalizedString?)(new ServerLocalizedString()).__assign(__p.__indirect(o + __p.bb_pos), __p.bb) : null; } }
        public float PositionInTree { get { int o = __p.__offset(18); return o != 0 ? __p.bb.GetFloat(o + __p.bb_pos) : (float)0.0f; } }
        public int PositionLevel { get { int o = __p.__offset(20); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }

        /// <summary>
        /// The nine slots run from 0 for Id to 8 for PositionLevel. The getters' vtable offsets run
        /// from 4 to 20.
        /// </summary>
        public static void StartHeroTalentStatic(FlatBufferBuilder builder) { builder.StartTable(9); }
        public static void AddId(FlatBufferBuilder builder, int id) { builder.AddInt(0, id, 0); }
        public static void AddCostPoints(FlatBufferBuilder builder, int costPoints) { builder.AddInt(1, costPoints, 0); }
        /// <summary>
        /// Takes an offset that was already returned for a finished ServerLocalizedString in this
        /// same builder. An offset value of 0 equals the default and is skipped, which leaves
        /// Description null on read.
        /// </summary>
        public static void AddDescription(FlatBufferBuilder builder, Offset<ServerLocalizedString> descriptionOffset) { builder.AddOffset(2, descriptionOffset.Value, 0); }
        public static void AddFType(FlatBufferBuilder builder, int fType) { builder.AddInt(3, fType, 0); }
        /// <summary>
        /// The StringOffset must come from the builder's string-creation call made before
        /// StartHeroTalentStatic.
        /// </summary>
        public static void AddImage(FlatBufferBuilder builder, StringOffset imageOffset) { builder.AddOffset(4, imageOffset.Value, 0); }
        public static void AddLevel(FlatBufferBuilder builder, int level) { builder.AddInt(5, level, 0); }
        public static void AddName(FlatBufferBuilder builder, Offset<ServerLocalizedString> nameOffset) { builder.AddOffset(6, nameOffset.Value, 0); }
        public static void AddPositionInTree(FlatBufferBuilder builder, float positionInTree) { builder.AddFloat(7, positionInTree, 0.0f); }
        public static void AddPositionLevel(FlatBufferBuilder builder, int positionLevel) { builder.AddInt(8, positionLevel, 0); }
        public static Offset<HeroTalentStatic> EndHeroTalentStatic(FlatBufferBuilder builder) { int o = builder.EndTable(); return new Offset<HeroTalentStatic>(o); }
    }
}
