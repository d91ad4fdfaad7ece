/*
 * Reads and builds a seven-field FlatBuffers table that mixes ints, a float, a string and three
 * nested ServerLocalizedString tables. Getters follow the vtable to each field, and string and
 * table fields hold offsets that are followed to the referenced data. The static builders store
 * those offsets as slots in a table opened by StartResourcePoints and closed by EndResourcePoints,
 * which returns the table's offset.
 */
namespace dalbelix.data.model
{
    using global::System;
    using global::Google.FlatBuffers;

    public struct ResourcePoints : IFlatbufferObject
    {
        private Table __p;
        public ByteBuffer ByteBuffer { get { return __p.bb; } }
        public void __init(int _i, ByteBuffer _bb) { __p = new Table(_i, _bb); }
        public ResourcePoints __assign(int _i, ByteBuffer _bb) { __init(_i, _bb); return this; }

        public int Id { get { int o = __p.__offset(4); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        /// <summary>
        /// A string field holds a relative offset that __string follows; a missing field gives null
        /// rather than an empty string.
        /// </summary>
        public string Award { get { int o = __p.__offset(6); return o != 0 ? __p.__string(o + __p.bb_pos) : null; } }
        /// <summary>
        /// Nested tables come back as a nullable view, where __indirect turns the stored relative
        /// offset into the child table's absolute position in the same buffer.
        /// </summary>
        public ServerLocalizedString? Description { get { int o = __p.__offset(8); return o != 0 ? (ServerLocalizedString?)(new ServerLocalizedString()).__assign(__p.__indirect(o + __p.bb_pos), __p.bb) : null; } }
        public ServerLocalizedString? Description2 { get { int o = __p.__offset(10); return o != 0 ? (ServerLocalizedString?)(new ServerLocalizedString()).__assign(__p.__indirect(o + __p.bb_pos), __p.bb) : null; } }
        public int FType { get { int o = __p.__offset(12); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public ServerLocalizedString? Name { get { int o = __p.__offset(14); return o != 0 ? (ServerLocalizedString?)(new ServerLocalizedString()).__assign(__p.__indirect(o + __p.bb_pos), __p.bb) : null; } }
        public float RateOfAccumulation { get { int o = __p.__offset(16); return o != 0 ? __p.bb.GetFloat(o + __p.bb_pos) : (float)0.0f; } }

        public static void StartResourcePoints(FlatBufferBuilder builder) { builder.StartTable(7); }
        public static void AddId(FlatBufferBuilder builder, int id) { builder.AddInt(0, id, 0); }
        /// <summary>
        /// The awardOffset must come from a string created on the builder before
        /// StartResourcePoints, since FlatBuffers does not allow building a string while a table is
        /// open.
        /// </summary>
        public static void AddAward(FlatBufferBuilder builder, StringOffset awardOffset) { builder.AddOffset(1, awardOffset.Value, 0); }
        public static void AddDescription(FlatBufferBuilder builder, Offset<ServerLocalizedString> descriptionOffset) { builder.AddOffset(2, descriptionOffset.Value, 0); }
        public static void AddDescription2(FlatBufferBuilder builder, Offset<ServerLocalizedString> description2Offset) { builder.AddOffset(3, description2Offset.Value, 0); }
        public static void AddFType(FlatBufferBuilder builder, int fType) { builder.AddInt(4, fType, 0); }
        public static void AddName(FlatBufferBuilder builder, Offset<ServerLocalizedString> nameOffset) { builder.AddOffset(5, nameOffset.Value, 0); }
        public static void AddRateOfAccumulation(FlatBufferBuilder builder, float rateOfAccumulation) { builder.AddFloat(6, rateOfAccumulation, 0.0f); }
        public static Offset<ResourcePoints> EndResourcePoints(FlatBufferBuilder builder) { int o = builder.EndTable(); return new Offset<ResourcePoints>(o); }
    }
}
