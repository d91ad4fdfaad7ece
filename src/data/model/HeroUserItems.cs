/*
 * Reads and builds a FlatBuffers table of four int fields: Id, HeroId, IsDressed and ItemId. Every
 * getter returns 0 when its field was not written. Building runs StartHeroUserItems, the Add
 * methods, then EndHeroUserItems.
 */
namespace dalbelix.data.model
{
    using global::System;
    using global::Google.FlatBuffers;

    public struct HeroUserItems : IFlatbufferObject
    {
        private Table __p;
        public ByteBuffer ByteBuffer { get { return __p.bb; } }
        public void __init(int _i, ByteBuffer _bb) { __p = new Table(_i, _bb); }
        public HeroUserItems __assign(int _i, ByteBuffer _bb) { __init(_i, _bb); return this; }

        public int Id { get { int o = __p.__offset(4); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int HeroId { get { int o = __p.__offset(6); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        /// <summary>
        /// IsDressed is stored as a full int rather than a bool. The read treats a stored 0 and an
        /// absent field alike, returning 0 for both.
        /// </summary>
        public int IsDressed { get { int o = __p.__offset(8); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int ItemId { get { int o = __p.__offset(10); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }

        /// <summary>
        /// Reserves slots 0 to 3, read back at vtable offsets 4, 6, 8 and 10.
        /// </summary>
        public static void StartHeroUserItems(FlatBufferBuilder builder) { builder.StartTable(4); }
        public static void AddId(FlatBufferBuilder builder, int id) { builder.AddInt(0, id, 0); }
        public static void AddHeroId(FlatBufferBuilder builder, int heroId) { builder.AddInt(1, heroId, 0); }
        public static void AddIsDressed(FlatBufferBuilder builder, int isDressed) { builder.AddInt(2, isDressed, 0); }
        public static void AddItemId(FlatBufferBuilder builder, int itemId) { builder.AddInt(3, itemId, 0); }
        public static Offset<HeroUserItems> EndHeroUserItems(FlatBufferBuilder builder) { int o = builder.EndTable(); return new Offset<HeroUserItems>(o); }
    }
}
