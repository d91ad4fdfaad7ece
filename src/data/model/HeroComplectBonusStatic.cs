/*
 * Maps one FlatBuffers table of bonus data (an int Id, a float Amount, and int BonusType,
 * ComplectId and FStatic) onto property reads, and gives static helpers that build the same table.
 * The Add helpers use indexes 0 to 4, and those indexes fix the vtable offsets 4 through 12 that
 * the getters read, so the two must change together.
 */
namespace dalbelix.data.model
{
    using global::System;
    using global::Google.FlatBuffers;

    public struct HeroComplectBonusStatic : IFlatbufferObject
    {
        private Table __p;
        public ByteBuffer ByteBuffer { get { return __p.bb; } }
        public void __init(int _i, ByteBuffer _bb) { __p = new Table(_i, _bb); }
        public HeroComplectBonusStatic __assign(int _i, ByteBuffer _bb) { __init(_i, _bb); return this; }

        public int Id { get { int o = __p.__offset(4); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        /// <summary>
        /// Amount is read as a 4-byte float, and a missing field gives 0.0f.
        /// </summary>
        public float Amount { get { int o = __p.__offset(6); return o != 0 ? __p.bb.GetFloat(o + __p.bb_pos) : (float)0.0f; } }
        public int BonusType { get { int o = __p.__offset(8); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int ComplectId { get { int o = __p.__offset(10); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int FStatic { get { int o = __p.__offset(12); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }

        public static void StartHeroComplectBonusStatic(FlatBufferBuilder builder) { builder.StartTable(5); }
        public static void AddId(FlatBufferBuilder builder, int id) { builder.AddInt(0, id, 0); }
        /// <summary>
        /// The FlatBuffers builder skips any value equal to its default unless it is told to force
        /// defaults, so an Amount of 0.0f is not stored and readers then see the field as absent.
        /// </summary>
        public static void AddAmount(FlatBufferBuilder builder, float amount) { builder.AddFloat(1, amount, 0.0f); }
        public static void AddBonusType(FlatBufferBuilder builder, int bonusType) { builder.AddInt(2, bonusType, 0); }
        public static void AddComplectId(FlatBufferBuilder builder, int complectId) { builder.AddInt(3, complectId, 0); }
        public static void AddFStatic(FlatBufferBuilder builder, int fStatic) { builder.AddInt(4, fStatic, 0); }
        public static Offset<HeroComplectBonusStatic> EndHeroComplectBonusStatic(FlatBufferBuilder builder) { int o = builder.EndTable(); return new Offset<HeroComplectBonusStatic>(o); }
    }
}
