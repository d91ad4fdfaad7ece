/*
 * Describes a troop upgrade as a FlatBuffers table of five fields: id, a float bonus, troop id,
 * upgrade level and upgrade type. Reads go through a view that __init or __assign points into a
 * ByteBuffer, and absent fields give 0. Records are built with StartTroopUpgrade, then Add calls,
 * then EndTroopUpgrade on one builder.
 */
namespace dalbelix.data.model
{
    using global::System;
    using global::Google.FlatBuffers;

    public struct TroopUpgrade : IFlatbufferObject
    {
        private Table __p;
        public ByteBuffer ByteBuffer { get { return __p.bb; } }
        public void __init(int _i, ByteBuffer _bb) { __p = new Table(_i, _bb); }
        public TroopUpgrade __assign(int _i, ByteBuffer _bb) { __init(_i, _bb); return this; }

        public int Id { get { int o = __p.__offset(4); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        /// <summary>
        /// Bonus is the only float here, read as 4 bytes at field 1. A bonus of 0.0 is never stored
        /// by AddBonus under default builder settings, and it reads back the same.
        /// </summary>
        public float Bonus { get { int o = __p.__offset(6); return o != 0 ? __p.bb.GetFloat(o + __p.bb_pos) : (float)0.0f; } }
        public int TroopId { get { int o = __p.__offset(8); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int UpgradeLevel { get { int o = __p.__offset(10); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int UpgradeType { get { int o = __p.__offset(12); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }

        /// <summary>
        /// The 5 is the slot count, one per field index 0 to 4 used by the Add methods.
        /// </summary>
        public static void StartTroopUpgrade(FlatBufferBuilder builder) { builder.StartTable(5); }
        public static void AddId(FlatBufferBuilder builder, int id) { builder.AddInt(0, id, 0); }
        public static void AddBonus(FlatBufferBuilder builder, float bonus) { builder.AddFloat(1, bonus, 0.0f); }
        public static void AddTroopId(FlatBufferBuilder builder, int troopId) { builder.AddInt(2, troopId, 0); }
        public static void AddUpgradeLevel(FlatBufferBuilder builder, int upgradeLevel) { builder.AddInt(3, upgradeLevel, 0); }
        public static void AddUpgradeType(FlatBufferBuilder builder, int upgradeType) { builder.AddInt(4, upgradeType, 0); }
        public static Offset<TroopUpgrade> EndTroopUpgrade(FlatBufferBuilder builder) { int o = builder.EndTable(); return new Offset<TroopUpgrade>(o); }
    }
}
