/*
 * Reads and builds a FlatBuffers table of three ints: Id, HeroId and HeroTalentId. The getters
 * return 0 for unwritten fields. Building runs StartHeroUserTalent, the Add calls, then
 * EndHeroUserTalent on one builder.
 */
namespace dalbelix.data.model
{
    using global::System;
    using global::Google.FlatBuffers;

    public struct HeroUserTalent : IFlatbufferObject
    {
        private Table __p;
        public ByteBuffer ByteBuffer { get { return __p.bb; } }
        public void __init(int _i, ByteBuffer _bb) { __p = new Table(_i, _bb); }
        public HeroUserTalent __assign(int _i, ByteBuffer _bb) { __init(_i, _bb); return this; }

        public int Id { get { int o = __p.__offset(4); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int HeroId { get { int o = __p.__offset(6); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int HeroTalentId { get { int o = __p.__offset(8); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }

        /// <summary>
        /// Reserves slots 0 to 2, matching vtable offsets 4, 6 and 8 in the getters.
        /// </summary>
        public static void StartHeroUserTalent(FlatBufferBuilder builder) { builder.StartTable(3); }
        public static void AddId(FlatBufferBuilder builder, int id) { builder.AddInt(0, id, 0); }
        public static void AddHeroId(FlatBufferBuilder builder, int heroId) { builder.AddInt(1, heroId, 0); }
        public static void AddHeroTalentId(FlatBufferBuilder builder, int heroTalentId) { builder.AddInt(2, heroTalentId, 0); }
        public static Offset<HeroUserTalent> EndHeroUserTalent(FlatBufferBuilder builder) { int o = builder.EndTable(); return new Offset<HeroUserTalent>(o); }
    }
}
