/*
 * Reads and builds a two-field FlatBuffers table pairing an int BonusType with a double
 * BonusAmount; DynamicData stores lists of these in several of its vector fields.
 */
namespace dalbelix.data.model
{
    using global::System;
    using global::Google.FlatBuffers;

    public struct DynamicBonus : IFlatbufferObject
    {
        private Table __p;
        public ByteBuffer ByteBuffer { get { return __p.bb; } }
        public void __init(int _i, ByteBuffer _bb) { __p = new Table(_i, _bb); }
        public DynamicBonus __assign(int _i, ByteBuffer _bb) { __init(_i, _bb); return this; }

        public int BonusType { get { int o = __p.__offset(4); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        /// <summary>
        /// Slot 6 is field 1. The double is read inline, so an absent field and a stored 0.0 both
        /// read as 0.0.
        /// </summary>
        public double BonusAmount { get { int o = __p.__offset(6); return o != 0 ? __p.bb.GetDouble(o + __p.bb_pos) : (double)0.0; } }

        public static void StartDynamicBonus(FlatBufferBuilder builder) { builder.StartTable(2); }
        public static void AddBonusType(FlatBufferBuilder builder, int bonusType) { builder.AddInt(0, bonusType, 0); }
        /// <summary>
        /// AddDouble skips a value equal to the default 0.0, so a zero amount is left out of the
        /// table.
        /// </summary>
        public static void AddBonusAmount(FlatBufferBuilder builder, double bonusAmount) { builder.AddDouble(1, bonusAmount, 0.0); }
        public static Offset<DynamicBonus> EndDynamicBonus(FlatBufferBuilder builder) { int o = builder.EndTable(); return new Offset<DynamicBonus>(o); }
    }
}
