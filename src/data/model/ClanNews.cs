/*
 * Reads and builds a FlatBuffers table with Id, ClanId, a News string and Time. Create the News
 * text with the builder's CreateString before StartClanNews, because FlatBuffers does not allow
 * another object to be written while a table is open.
 */
namespace dalbelix.data.model
{
    using global::System;
    using global::Google.FlatBuffers;

    public struct ClanNews : IFlatbufferObject
    {
        private Table __p;
        public ByteBuffer ByteBuffer { get { return __p.bb; } }
        public void __init(int _i, ByteBuffer _bb) { __p = new Table(_i, _bb); }
        public ClanNews __assign(int _i, ByteBuffer _bb) { __init(_i, _bb); return this; }

        public int Id { get { int o = __p.__offset(4); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int ClanId { get { int o = __p.__offset(6); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        /// <summary>
        /// __string follows the stored offset to a length-prefixed UTF-8 string and decodes it. An
        /// absent field gives null, not an empty string.
        /// </summary>
        public string News { get { int o = __p.__offset(8); return o != 0 ? __p.__string(o + __p.bb_pos) : null; } }
        public int Time { get { int o = __p.__offset(10); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }

        public static void StartClanNews(FlatBufferBuilder builder) { builder.StartTable(4); }
        public static void AddId(FlatBufferBuilder builder, int id) { builder.AddInt(0, id, 0); }
        public static void AddClanId(FlatBufferBuilder builder, int clanId) { builder.AddInt(1, clanId, 0); }
        public static void AddNews(FlatBufferBuilder builder, StringOffset newsOffset) { builder.AddOffset(2, newsOffset.Value, 0); }
        public static void AddTime(FlatBufferBuilder builder, int time) { builder.AddInt(3, time, 0); }
        public static Offset<ClanNews> EndClanNews(FlatBufferBuilder builder) { int o = builder.EndTable(); return new Offset<ClanNews>(o); }
    }
}
