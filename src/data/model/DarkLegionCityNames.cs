/*
 * Holds an int Id, two nested ServerLocalizedString tables for the active and broken city names,
 * and the ints DarkLegionLeaderId and DarkLegionType in one FlatBuffers table. Build both name
 * tables before StartDarkLegionCityNames. Then call the Add methods, and EndDarkLegionCityNames
 * returns the table's offset.
 */
namespace dalbelix.data.model
{
    using global::System;
    using global::Google.FlatBuffers;

    public struct DarkLegionCityNames : IFlatbufferObject
    {
        private Table __p;
        public ByteBuffer ByteBuffer { get { return __p.bb; } }
        public void __init(int _i, ByteBuffer _bb) { __p = new Table(_i, _bb); }
        public DarkLegionCityNames __assign(int _i, ByteBuffer _bb) { __init(_i, _bb); return this; }

        public int Id { get { int o = __p.__offset(4); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        /// <summary>
        /// The two name getters each create a fresh ServerLocalizedString positioned by __indirect.
        /// They read separate nested tables from slots 6 and 8 of the same buffer.
        /// </summary>
        public ServerLocalizedString? DarkLegionActiveCityName { get { int o = __p.__offset(6); return o != 0 ? (ServerLocalizedString?)(new ServerLocalizedString()).__assign(__p.__indirect(o + __p.bb_pos), __p.bb) : null; } }
        public ServerLocalizedString? DarkLegionBrokenCityName { get { int o = __p.__offset(8); return o != 0 ? (ServerLocalizedString?)(new ServerLocalizedString()).__assign(__p.__indirect(o + __p.bb_pos), __p.bb) : null; } }
        /// <summary>
        /// Slots 10 and 12 come after the two name offsets. Each slot is 4 + 2 × field index, so
        /// DarkLegionType, index 4, uses 12.
        /// </summary>
        public int DarkLegionLeaderId { get { int o = __p.__offset(10); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int DarkLegionType { get { int o = __p.__offset(12); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }

        public static void StartDarkLegionCityNames(FlatBufferBuilder builder) { builder.StartTable(5); }
        public static void AddId(FlatBufferBuilder builder, int id) { builder.AddInt(0, id, 0); }
        public static void AddDarkLegionActiveCityName(FlatBufferBuilder builder, Offset<ServerLocalizedString> darkLegionActiveCityNameOffset) { builder.AddOffset(1, darkLegionActiveCityNameOffset.Value, 0); }
        public static void AddDarkLegionBrokenCityName(FlatBufferBuilder builder, Offset<ServerLocalizedString> darkLegionBrokenCityNameOffset) { builder.AddOffset(2, darkLegionBrokenCityNameOffset.Value, 0); }
        public static void AddDarkLegionLeaderId(FlatBufferBuilder builder, int darkLegionLeaderId) { builder.AddInt(3, darkLegionLeaderId, 0); }
        public static void AddDarkLegionType(FlatBufferBuilder builder, int darkLegionType) { builder.AddInt(4, darkLegionType, 0); }
        public static Offset<DarkLegionCityNames> EndDarkLegionCityNames(FlatBufferBuilder builder) { int o = builder.EndTable(); return new Offset<DarkLegionCityNames>(o); }
    }
}
