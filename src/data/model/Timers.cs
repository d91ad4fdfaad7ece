/*
 * Wraps a three-slot FlatBuffers table with an int Id, a long Amount and an int Cost. It is read
 * in place from a ByteBuffer and written by calls placed between StartTimers and EndTimers.
 */
namespace dalbelix.data.model
{
    using global::System;
    using global::Google.FlatBuffers;

    public struct Timers : IFlatbufferObject
    {
        private Table __p;
        public ByteBuffer ByteBuffer { get { return __p.bb; } }
        public void __init(int _i, ByteBuffer _bb) { __p = new Table(_i, _bb); }
        public Timers __assign(int _i, ByteBuffer _bb) { __init(_i, _bb); return this; }

        public int Id { get { int o = __p.__offset(4); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        /// <summary>
        /// Amount is an 8-byte field read with GetLong. A missing slot returns 0, and that includes
        /// a slot skipped because 0 was added.
        /// </summary>
        public long Amount { get { int o = __p.__offset(6); return o != 0 ? __p.bb.GetLong(o + __p.bb_pos) : (long)0; } }
        public int Cost { get { int o = __p.__offset(8); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }

        public static void StartTimers(FlatBufferBuilder builder) { builder.StartTable(3); }
        public static void AddId(FlatBufferBuilder builder, int id) { builder.AddInt(0, id, 0); }
        /// <summary>
        /// AddLong aligns the 8-byte value on its own, so the Add calls need no particular order
        /// for layout.
        /// </summary>
        public static void AddAmount(FlatBufferBuilder builder, long amount) { builder.AddLong(1, amount, 0); }
        public static void AddCost(FlatBufferBuilder builder, int cost) { builder.AddInt(2, cost, 0); }
        public static Offset<Timers> EndTimers(FlatBufferBuilder builder) { int o = builder.EndTable(); return new Offset<Timers>(o); }
    }
}
