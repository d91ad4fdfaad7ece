/*
 * Reads a FlatBuffers table directly from a ByteBuffer. The root accessors find the table through
 * the buffer's leading offset. Each property then looks up its field slot in the vtable and yields
 * null or zero when that field is absent. The two nested tables are wrapped over the same buffer,
 * and a byte vector is exposed by index, by length or as a segment.
 */
namespace dalbelix.data.model
{
    using global::System;
    using global::FlatBuffers;

    public struct StaticDataVersions : IFlatbufferObject
    {
        private Table __p;
        public ByteBuffer ByteBuffer { get { return __p.bb; } }
        public static StaticDataVersions GetRootAsStaticDataVersions(ByteBuffer _bb) { return GetRootAsStaticDataVersions(_bb, new StaticDataVersions()); }
        /// <summary>
        /// The int at Position is an offset relative to Position, so adding Position gives the
        /// table start. For example, Position 0 holding 12 puts the table at 12.
        /// </summary>
        public static StaticDataVersions GetRootAsStaticDataVersions(ByteBuffer _bb, StaticDataVersions obj) { return (obj.__assign(_bb.GetInt(_bb.Position) + _bb.Position, _bb)); }
        public static bool StaticDataVersionsBufferHasIdentifier(ByteBuffer _bb) { return Table.__has_identifier(_bb, "DSTC"); }
        public void __init(int _i, ByteBuffer _bb) { __p = new Table(_i, _bb); }
        public StaticDataVersions __assign(int _i, ByteBuffer _bb) { __init(_i, _bb); return this; }
        /// <summary>
        /// Slot 4 is the first field, and __indirect follows its stored offset to the child table.
        /// </summary>
        public StaticData? StaticData { get { int o = __p.__offset(4); return o != 0 ? (StaticData?)(new StaticData()).__assign(__p.__indirect(o + __p.bb_pos), __p.bb) : null; } }
        public StaticVersions? StaticVersions { get { int o = __p.__offset(6); return o != 0 ? (StaticVersions?)(new StaticVersions()).__assign(__p.__indirect(o + __p.bb_pos), __p.bb) : null; } }
        /// <summary>
        /// j must stay below StaticVersionsBytesLength.
        /// </summary>
        public byte StaticVersionsBytes(int j) { int o = __p.__offset(8); return o != 0 ? __p.bb.Get(__p.__vector(o) + j * 1) : (byte)0; }
        public int StaticVersionsBytesLength { get { int o = __p.__offset(8); return o != 0 ? __p.__vector_len(o) : 0; } }
        public ArraySegment<byte>? GetStaticVersionsBytesBytes() { return __p.__vector_as_arraysegment(8); }
    }
}
