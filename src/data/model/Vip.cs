/*
 * Reads and writes a FlatBuffers table of four ints: Id, FType, Level and Points. Getters read 0
 * for any missing field; writers call StartVip, the Add methods and EndVip on one builder.
 */
namespace dalbelix.data.model
{
    using global::System;
    using global::Google.FlatBuffers;

    public partial struct Vip : IFlatbufferObject
    {
        private Table __p;
        public ByteBuffer ByteBuffer { get { return __p.bb; } }
        public void __init(int _i, ByteBuffer _bb) { __p = new Table(_i, _bb); }
        public Vip __assign(int _i, ByteBuffer _bb) { __init(_i, _bb); return this; }

        public int Id { get { int o = __p.__offset(4); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        /// <summary>
        /// VIP_F_TYPE names the values 1 (MONEY) and 2 (PRESTIGE) for FType; a missing FType reads
        /// 0, which is neither of them.
        /// </summary>
        public int FType { get { int o = __p.__offset(6); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int Level { get { int o = __p.__offset(8); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int Points { get { int o = __p.__offset(10); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }

        public static void StartVip(FlatBufferBuilder builder) { builder.StartTable(4); }
        public static void AddId(FlatBufferBuilder builder, int id) { builder.AddInt(0, id, 0); }
        /// <summary>
        /// Writing an fType of 0 stores nothing, since 0 is the default.
        /// </summary>
        public static void AddFType(FlatBufferBuilder builder, int fType) { builder.AddInt(1, fType, 0); }
        public static void AddLevel(FlatBufferBuilder builder, int level) { builder.AddInt(2, level, 0); }
        public static void AddPoints(FlatBufferBuilder builder, int points) { builder.AddInt(3, points, 0); }
        public static Offset<Vip> EndVip(FlatBufferBuilder builder) { int o = builder.EndTable(); return new Offset<Vip>(o); }
    }
}
