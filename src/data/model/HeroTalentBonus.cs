/*
 * Reads and builds a four-field FlatBuffers table: three ints and one float named Amount. Reading
 * needs __init or __assign first, and each getter falls back to zero for a missing field. Building
 * runs StartHeroTalentBonus, the Add calls in any order, then EndHeroTalentBonus on the same
 * builder.
 */
namespace dalbelix.data.model
{
    using global::System;
    using global::Google.FlatBuffers;

    public struct HeroTalentBonus : IFlatbufferObject
    {
        private Table __p;
        public ByteBuffer ByteBuffer { get { return __p.bb; } }
        public void __init(int _i, ByteBuffer _bb) { __p = new Table(_i, _bb); }
        public HeroTalentBonus __assign(int _i, ByteBuffer _bb) { __init(_i, _bb); return this; }

        public int Id { get { int o = __p.__offset(4); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int TalentId { get { int o = __p.__offset(6); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int BonusType { get { int o = __p.__offset(8); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        /// <summary>
        /// Amount sits at vtable offset 10, which is slot 3 and matches AddAmount. If this offset
        /// and the Add slot were changed separately, reads would return another field's bytes.
        /// </summary>
        public float Amount { get { int o = __p.__offset(10); return o != 0 ? __p.bb.GetFloat(o + __p.bb_pos) : (float)0.0f; } }

        /// <summary>
        /// The four slots are 0 to 3, one for each Add method below.
        /// </summary>
        public static void StartHeroTalentBonus(FlatBufferBuilder builder) { builder.StartTable(4); }
        public static void AddId(FlatBufferBuilder builder, int id) { builder.AddInt(0, id, 0); }
        public static void AddTalentId(FlatBufferBuilder builder, int talentId) { builder.AddInt(1, talentId, 0); }
        public static void AddBonusType(FlatBufferBuilder builder, int bonusType) { builder.AddInt(2, bonusType, 0); }
        public static void AddAmount(FlatBufferBuilder builder, float amount) { builder.AddFloat(3, amount, 0.0f); }
        public static Offset<HeroTalentBonus> EndHeroTalentBonus(FlatBufferBuilder builder) { int o = builder.EndTable(); return new Offset<HeroTalentBonus>(o); }
    }
}
