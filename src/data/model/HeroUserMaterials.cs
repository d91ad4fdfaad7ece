/*
 * Reads and builds a FlatBuffers table of three ints: Id, Count and MaterialId. The getters read
 * vtable offsets 4, 6 and 8 and fall back to 0 when a field is missing. Building runs
 * StartHeroUserMaterials, the Add calls, then EndHeroUserMaterials.
 */
namespace dalbelix.data.model
{
    using global::System;
    using global::Google.FlatBuffers;

    public struct HeroUserMaterials : IFlatbufferObject
    {
        private Table __p;
        public ByteBuffer ByteBuffer { get { return __p.bb; } }
        public void __init(int _i, ByteBuffer _bb) { __p = new Table(_i, _bb); }
        public HeroUserMaterials __assign(int _i, ByteBuffer _bb) { __init(_i, _bb); return this; }

        public int Id { get { int o = __p.__offset(4); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int Count { get { int o = __p.__offset(6); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int MaterialId { get { int o = __p.__offset(8); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }

        /// <summary>
        /// Reserves three slots. A Count of 0 equals the default and is not written, so it reads
        /// back the same as an absent Count.
        /// </summary>
        public static void StartHeroUserMaterials(FlatBufferBuilder builder) { builder.StartTable(3); }
        public static void AddId(FlatBufferBuilder builder, int id) { builder.AddInt(0, id, 0); }
        public static void AddCount(FlatBufferBuilder builder, int count) { builder.AddInt(1, count, 0); }
        public static void AddMaterialId(FlatBufferBuilder builder, int materialId) { builder.AddInt(2, materialId, 0); }
        public static Offset<HeroUserMaterials> EndHeroUserMaterials(FlatBufferBuilder builder) { int o = builder.EndTable(); return new Offset<HeroUserMaterials>(o); }
    }
}
