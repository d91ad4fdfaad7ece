/*
 * Reads and builds a FlatBuffers table of four ints. Each getter maps a slot to its vtable entry
 * and returns 0 when the field is absent, and the static methods write the same slots between
 * StartRoomRestriction and EndRoomRestriction.
 */
namespace dalbelix.data.model
{
    using global::System;
    using global::Google.FlatBuffers;

    public struct RoomRestriction : IFlatbufferObject
    {
        private Table __p;
        public ByteBuffer ByteBuffer { get { return __p.bb; } }
        public void __init(int _i, ByteBuffer _bb) { __p = new Table(_i, _bb); }
        public RoomRestriction __assign(int _i, ByteBuffer _bb) { __init(_i, _bb); return this; }

        public int Id { get { int o = __p.__offset(4); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int FType { get { int o = __p.__offset(6); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int RoomId { get { int o = __p.__offset(8); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        /// <summary>
        /// Value is slot 3, so 4 + 2×3 gives vtable offset 10, the same slot index AddValue passes
        /// to the builder.
        /// </summary>
        public int Value { get { int o = __p.__offset(10); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }

        /// <summary>
        /// Only one table may be open on a builder at a time, so nested objects must be finished
        /// before this call.
        /// </summary>
        public static void StartRoomRestriction(FlatBufferBuilder builder) { builder.StartTable(4); }
        public static void AddId(FlatBufferBuilder builder, int id) { builder.AddInt(0, id, 0); }
        public static void AddFType(FlatBufferBuilder builder, int fType) { builder.AddInt(1, fType, 0); }
        public static void AddRoomId(FlatBufferBuilder builder, int roomId) { builder.AddInt(2, roomId, 0); }
        public static void AddValue(FlatBufferBuilder builder, int value) { builder.AddInt(3, value, 0); }
        public static Offset<RoomRestriction> EndRoomRestriction(FlatBufferBuilder builder) { int o = builder.EndTable(); return new Offset<RoomRestriction>(o); }
    }
}
