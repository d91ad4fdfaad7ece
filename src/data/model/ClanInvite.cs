/*
 * Accesses a FlatBuffers table of five ints: Id, ClanId, FType, Time and UserId. Each is read from
 * its own vtable slot and defaults to 0 when absent. Building calls StartClanInvite, then the Add
 * methods, then EndClanInvite, whose returned offset locates the finished table inside the
 * builder's buffer.
 */
namespace dalbelix.data.model
{
    using global::System;
    using global::Google.FlatBuffers;

    public struct ClanInvite : IFlatbufferObject
    {
        private Table __p;
        public ByteBuffer ByteBuffer { get { return __p.bb; } }
        /// <summary>
        /// __init only records the table position and the buffer, and no field is read until a
        /// getter runs. The position must therefore point at a table laid out this way, or the
        /// getters read unrelated bytes.
        /// </summary>
        public void __init(int _i, ByteBuffer _bb) { __p = new Table(_i, _bb); }
        public ClanInvite __assign(int _i, ByteBuffer _bb) { __init(_i, _bb); return this; }

        public int Id { get { int o = __p.__offset(4); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int ClanId { get { int o = __p.__offset(6); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int FType { get { int o = __p.__offset(8); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int Time { get { int o = __p.__offset(10); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int UserId { get { int o = __p.__offset(12); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }

        public static void StartClanInvite(FlatBufferBuilder builder) { builder.StartTable(5); }
        public static void AddId(FlatBufferBuilder builder, int id) { builder.AddInt(0, id, 0); }
        public static void AddClanId(FlatBufferBuilder builder, int clanId) { builder.AddInt(1, clanId, 0); }
        public static void AddFType(FlatBufferBuilder builder, int fType) { builder.AddInt(2, fType, 0); }
        public static void AddTime(FlatBufferBuilder builder, int time) { builder.AddInt(3, time, 0); }
        public static void AddUserId(FlatBufferBuilder builder, int userId) { builder.AddInt(4, userId, 0); }
        public static Offset<ClanInvite> EndClanInvite(FlatBufferBuilder builder) { int o = builder.EndTable(); return new Offset<ClanInvite>(o); }
    }
}
