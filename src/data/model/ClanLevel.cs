/*
 * Maps a table holding an int Id, a float Speed and an int UserCount onto a FlatBuffers buffer. It
 * is read through the getters and written between StartClanLevel and EndClanLevel.
 */
namespace dalbelix.data.model
{
    using global::System;
    using global::Google.FlatBuffers;

    public struct ClanLevel : IFlatbufferObject
    {
        private Table __p;
        public ByteBuffer ByteBuffer { get { return __p.bb; } }
        public void __init(int _i, ByteBuffer _bb) { __p = new Table(_i, _bb); }
        public ClanLevel __assign(int _i, ByteBuffer _bb) { __init(_i, _bb); return this; }

        public int Id { get { int o = __p.__offset(4); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        /// <summary>
        /// Speed is stored as a 4-byte float, and a missing field reads as 0.0f. AddSpeed skips
        /// writing 0.0f because that is its default.
        /// </summary>
        public float Speed { get { int o = __p.__offset(6); return o != 0 ? __p.bb.GetFloat(o + __p.bb_pos) : (float)0.0f; } }
        public int UserCount { get { int o = __p.__offset(8); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }

        public static void StartClanLevel(FlatBufferBuilder builder) { builder.StartTable(3); }
        public static void AddId(FlatBufferBuilder builder, int id) { builder.AddInt(0, id, 0); }
        public static void AddSpeed(FlatBufferBuilder builder, float speed) { builder.AddFloat(1, speed, 0.0f); }
        public static void AddUserCount(FlatBufferBuilder builder, int userCount) { builder.AddInt(2, userCount, 0); }
        public static Offset<ClanLevel> EndClanLevel(FlatBufferBuilder builder) { int o = builder.EndTable(); return new Offset<ClanLevel>(o); }
    }
}
