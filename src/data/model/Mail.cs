/*
 * Reads and builds a FlatBuffers table of nine mail fields. Eight are ints covering ids, sender
 * and receiver flags, and Time. The ninth is the Message string. Reading needs __init or __assign
 * first. Int getters return 0 when absent, and Message returns null. Building has a fixed order:
 * create the Message string on the builder first. Then call StartMail, the Add methods, and
 * EndMail, because the builder cannot create a string while the table is open.
 */
namespace dalbelix.data.model
{
    using global::System;
    using global::Google.FlatBuffers;

    public struct Mail : IFlatbufferObject
    {
        private Table __p;
        public ByteBuffer ByteBuffer { get { return __p.bb; } }
        public void __init(int _i, ByteBuffer _bb) { __p = new Table(_i, _bb); }
        public Mail __assign(int _i, ByteBuffer _bb) { __init(_i, _bb); return this; }

        public int Id { get { int o = __p.__offset(4); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int InviteId { get { int o = __p.__offset(6); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        /// <summary>
        /// Follows the stored offset to UTF-8 bytes and decodes them on each read. The result is
        /// null when no message was written.
        /// </summary>
        public string Message { get { int o = __p.__offset(8); return o != 0 ? __p.__string(o + __p.bb_pos) : null; } }
        public int ReceiverDelete { get { int o = __p.__offset(10); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int ReceiverId { get { int o = __p.__offset(12); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int ReceiverRead { get { int o = __p.__offset(14); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int SenderDelete { get { int o = __p.__offset(16); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int SenderId { get { int o = __p.__offset(18); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int Time { get { int o = __p.__offset(20); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }

        /// <summary>
        /// Reserves nine slots, from 0 for Id to 8 for Time, which match vtable offsets 4 to 20.
        /// </summary>
        public static void StartMail(FlatBufferBuilder builder) { builder.StartTable(9); }
        public static void AddId(FlatBufferBuilder builder, int id) { builder.AddInt(0, id, 0); }
        public static void AddInviteId(FlatBufferBuilder builder, int inviteId) { builder.AddInt(1, inviteId, 0); }
        /// <summary>
        /// The StringOffset must come from this same builder and must be created before StartMail.
        /// Passing an offset of 0 writes nothing.
        /// </summary>
        public static void AddMessage(FlatBufferBuilder builder, StringOffset messageOffset) { builder.AddOffset(2, messageOffset.Value, 0); }
        public static void AddReceiverDelete(FlatBufferBuilder builder, int receiverDelete) { builder.AddInt(3, receiverDelete, 0); }
        public static void AddReceiverId(FlatBufferBuilder builder, int receiverId) { builder.AddInt(4, receiverId, 0); }
        public static void AddReceiverRead(FlatBufferBuilder builder, int receiverRead) { builder.AddInt(5, receiverRead, 0); }
        public static void AddSenderDelete(FlatBufferBuilder builder, int senderDelete) { builder.AddInt(6, senderDelete, 0); }
        public static void AddSenderId(FlatBufferBuilder builder, int senderId) { builder.AddInt(7, senderId, 0); }
        public static void AddTime(FlatBufferBuilder builder, int time) { builder.AddInt(8, time, 0); }
        public static Offset<Mail> EndMail(FlatBufferBuilder builder) { int o = builder.EndTable(); return new Offset<Mail>(o); }
    }
}
