/*
 * Reads and writes a two-field FlatBuffers table that pairs a DstUserId with a State int; both
 * read as 0 when absent.
 */
namespace dalbelix.data.model
{
    using global::System;
    using global::Google.FlatBuffers;

    public struct Relations : IFlatbufferObject
    {
        private Table __p;
        public ByteBuffer ByteBuffer { get { return __p.bb; } }
        public void __init(int _i, ByteBuffer _bb) { __p = new Table(_i, _bb); }
        public Relations __assign(int _i, ByteBuffer _bb) { __init(_i, _bb); return this; }

        public int DstUserId { get { int o = __p.__offset(4); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        /// <summary>
        /// State uses vtable slot 6 (field index 1). Unless the builder forces defaults, a State of
        /// 0 is dropped as the default and reads back as 0 through the absent path.
        /// </summary>
        public int State { get { int o = __p.__offset(6); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }

        public static void StartRelations(FlatBufferBuilder builder) { builder.StartTable(2); }
        public static void AddDstUserId(FlatBufferBuilder builder, int dstUserId) { builder.AddInt(0, dstUserId, 0); }
        public static void AddState(FlatBufferBuilder builder, int state) { builder.AddInt(1, state, 0); }
        public static Offset<Relations> EndRelations(FlatBufferBuilder builder) { int o = builder.EndTable(); return new Offset<Relations>(o); }
    }
}
