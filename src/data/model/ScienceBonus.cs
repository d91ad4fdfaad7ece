/*
 * Reads and builds a FlatBuffers table of four ints. Getters resolve slots through the vtable, and
 * the static methods write them between StartScienceBonus and EndScienceBonus.
 */
namespace dalbelix.data.model
{
    using global::System;
    using global::Google.FlatBuffers;

    public struct ScienceBonus : IFlatbufferObject
    {
        private Table __p;
        public ByteBuffer ByteBuffer { get { return __p.bb; } }
        public void __init(int _i, ByteBuffer _bb) { __p = new Table(_i, _bb); }
        public ScienceBonus __assign(int _i, ByteBuffer _bb) { __init(_i, _bb); return this; }

        public int Id { get { int o = __p.__offset(4); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        /// <summary>
        /// Unlike RoomBonus, Amount here is an int, read with GetInt at offset 6; a missing value
        /// reads 0.
        /// </summary>
        public int Amount { get { int o = __p.__offset(6); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int BonusType { get { int o = __p.__offset(8); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        /// <summary>
        /// ScienceId, slot 3, sits at vtable offset 10, the slot AddScienceId writes.
        /// </summary>
        public int ScienceId { get { int o = __p.__offset(10); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }

        public static void StartScienceBonus(FlatBufferBuilder builder) { builder.StartTable(4); }
        public static void AddId(FlatBufferBuilder builder, int id) { builder.AddInt(0, id, 0); }
        /// <summary>
        /// An amount of 0 matches the default and is left out of the table.
        /// </summary>
        public static void AddAmount(FlatBufferBuilder builder, int amount) { builder.AddInt(1, amount, 0); }
        public static void AddBonusType(FlatBufferBuilder builder, int bonusType) { builder.AddInt(2, bonusType, 0); }
        public static void AddScienceId(FlatBufferBuilder builder, int scienceId) { builder.AddInt(3, scienceId, 0); }
        public static Offset<ScienceBonus> EndScienceBonus(FlatBufferBuilder builder) { int o = builder.EndTable(); return new Offset<ScienceBonus>(o); }
    }
}
