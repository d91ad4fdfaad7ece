/*
 * Reads and writes a FlatBuffers table of four ints: Id, CraftedRuneId, FinishTime and StartTime.
 * Getters look up each field through the vtable and read 0 when it is missing; writers fill slots
 * 0 to 3 between StartUserRunesQueue and EndUserRunesQueue.
 */
namespace dalbelix.data.model
{
    using global::System;
    using global::Google.FlatBuffers;

    public struct UserRunesQueue : IFlatbufferObject
    {
        private Table __p;
        public ByteBuffer ByteBuffer { get { return __p.bb; } }
        public void __init(int _i, ByteBuffer _bb) { __p = new Table(_i, _bb); }
        public UserRunesQueue __assign(int _i, ByteBuffer _bb) { __init(_i, _bb); return this; }

        public int Id { get { int o = __p.__offset(4); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int CraftedRuneId { get { int o = __p.__offset(6); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        /// <summary>
        /// FinishTime and StartTime are 32-bit ints; nothing here orders them or checks that one
        /// follows the other.
        /// </summary>
        public int FinishTime { get { int o = __p.__offset(8); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int StartTime { get { int o = __p.__offset(10); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }

        public static void StartUserRunesQueue(FlatBufferBuilder builder) { builder.StartTable(4); }
        public static void AddId(FlatBufferBuilder builder, int id) { builder.AddInt(0, id, 0); }
        public static void AddCraftedRuneId(FlatBufferBuilder builder, int craftedRuneId) { builder.AddInt(1, craftedRuneId, 0); }
        public static void AddFinishTime(FlatBufferBuilder builder, int finishTime) { builder.AddInt(2, finishTime, 0); }
        /// <summary>
        /// StartTime is slot 3, read back at vtable offset 10 (4 + 2 × 3).
        /// </summary>
        public static void AddStartTime(FlatBufferBuilder builder, int startTime) { builder.AddInt(3, startTime, 0); }
        public static Offset<UserRunesQueue> EndUserRunesQueue(FlatBufferBuilder builder) { int o = builder.EndTable(); return new Offset<UserRunesQueue>(o); }
    }
}
