/*
 * Keeps an int Flag in slot 4 and an int UserId in slot 6 of a two-slot FlatBuffers table, and
 * both default to 0 when absent.
 */
namespace dalbelix.data.model
{
    using global::System;
    using global::Google.FlatBuffers;

    public struct Concealment : IFlatbufferObject
    {
        private Table __p;
        public ByteBuffer ByteBuffer { get { return __p.bb; } }
        public void __init(int _i, ByteBuffer _bb) { __p = new Table(_i, _bb); }
        public Concealment __assign(int _i, ByteBuffer _bb) { __init(_i, _bb); return this; }

        public int Flag { get { int o = __p.__offset(4); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int UserId { get { int o = __p.__offset(6); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }

        /// <summary>
        /// StartConcealment opens the table. Both Add calls must come before EndConcealment, which
        /// closes the table and returns its offset.
        /// </summary>
        public static void StartConcealment(FlatBufferBuilder builder) { builder.StartTable(2); }
        public static void AddFlag(FlatBufferBuilder builder, int flag) { builder.AddInt(0, flag, 0); }
        public static void AddUserId(FlatBufferBuilder builder, int userId) { builder.AddInt(1, userId, 0); }
        public static Offset<Concealment> EndConcealment(FlatBufferBuilder builder) { int o = builder.EndTable(); return new Offset<Concealment>(o); }
    }
}
