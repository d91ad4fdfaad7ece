/*
 * Reads and builds a FlatBuffers table of eight ints. The fields are an Id, a Time, and three
 * pairs, each with a 1 and a 2 member: UserId, UserDel and UserNotRead. Getters return 0 for
 * missing fields. Building runs StartMailLast, the Add calls, then EndMailLast.
 */
namespace dalbelix.data.model
{
    using global::System;
    using global::Google.FlatBuffers;

    public struct MailLast : IFlatbufferObject
    {
        private Table __p;
        public ByteBuffer ByteBuffer { get { return __p.bb; } }
        public void __init(int _i, ByteBuffer _bb) { __p = new Table(_i, _bb); }
        public MailLast __assign(int _i, ByteBuffer _bb) { __init(_i, _bb); return this; }

        public int Id { get { int o = __p.__offset(4); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int Time { get { int o = __p.__offset(6); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        /// <summary>
        /// UserDel1 and UserDel2 sit in slots 2 and 3, at vtable offsets 8 and 10. UserId1 and
        /// UserId2 follow in slots 4 and 5.
        /// </summary>
        public int UserDel1 { get { int o = __p.__offset(8); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int UserDel2 { get { int o = __p.__offset(10); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int UserId1 { get { int o = __p.__offset(12); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int UserId2 { get { int o = __p.__offset(14); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int UserNotRead1 { get { int o = __p.__offset(16); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int UserNotRead2 { get { int o = __p.__offset(18); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }

        /// <summary>
        /// Eight slots are reserved. Each pair's 1 and 2 members sit in adjacent slots, so moving
        /// one of them shifts the offset its getter must read.
        /// </summary>
        public static void StartMailLast(FlatBufferBuilder builder) { builder.StartTable(8); }
        public static void AddId(FlatBufferBuilder builder, int id) { builder.AddInt(0, id, 0); }
        public static void AddTime(FlatBufferBuilder builder, int time) { builder.AddInt(1, time, 0); }
        public static void AddUserDel1(FlatBufferBuilder builder, int userDel1) { builder.AddInt(2, userDel1, 0); }
        public static void AddUserDel2(FlatBufferBuilder builder, int userDel2) { builder.AddInt(3, userDel2, 0); }
        public static void AddUserId1(FlatBufferBuilder builder, int userId1) { builder.AddInt(4, userId1, 0); }
        public static void AddUserId2(FlatBufferBuilder builder, int userId2) { builder.AddInt(5, userId2, 0); }
        public static void AddUserNotRead1(FlatBufferBuilder builder, int userNotRead1) { builder.AddInt(6, userNotRead1, 0); }
        public static void AddUserNotRead2(FlatBufferBuilder builder, int userNotRead2) { builder.AddInt(7, userNotRead2, 0); }
        /// <summary>
        /// Returns the table's position in the builder, which a parent vector or table stores to
        /// reach this record.
        /// </summary>
        public static Offset<MailLast> EndMailLast(FlatBufferBuilder builder) { int o = builder.EndTable(); return new Offset<MailLast>(o); }
    }
}
