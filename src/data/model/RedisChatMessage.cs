/*
 * Reads and writes one chat message as a FlatBuffers table: message, clan and sender ids, the text
 * and sender name, a time value, an avatar number and a Vip int. Strings read as null and ints as
 * 0 when absent. Building needs the Message and SenderName strings created first, then
 * StartRedisChatMessage, the Add calls and EndRedisChatMessage. EndRedisChatMessage returns the
 * offset to place in an enclosing table or vector.
 */
namespace dalbelix.data.model
{
    using global::System;
    using global::Google.FlatBuffers;

    public struct RedisChatMessage : IFlatbufferObject
    {
        private Table __p;
        public ByteBuffer ByteBuffer { get { return __p.bb; } }
        public void __init(int _i, ByteBuffer _bb) { __p = new Table(_i, _bb); }
        public RedisChatMessage __assign(int _i, ByteBuffer _bb) { __init(_i, _bb); return this; }

        public int Id { get { int o = __p.__offset(4); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int ClanId { get { int o = __p.__offset(6); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public string Message { get { int o = __p.__offset(8); return o != 0 ? __p.__string(o + __p.bb_pos) : null; } }
        public int SenderId { get { int o = __p.__offset(10); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public string SenderName { get { int o = __p.__offset(12); return o != 0 ? __p.__string(o + __p.bb_pos) : null; } }
        /// <summary>
        /// Time is stored as a 32-bit int. A 0 here can also mean the field was never written.
        /// </summary>
        public int Time { get { int o = __p.__offset(14); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int UserAvatar { get { int o = __p.__offset(16); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int Vip { get { int o = __p.__offset(18); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }

        /// <summary>
        /// The slot count must be the highest field index used plus one; here the indices run 0 to
        /// 7.
        /// </summary>
        public static void StartRedisChatMessage(FlatBufferBuilder builder) { builder.StartTable(8); }
        public static void AddId(FlatBufferBuilder builder, int id) { builder.AddInt(0, id, 0); }
        public static void AddClanId(FlatBufferBuilder builder, int clanId) { builder.AddInt(1, clanId, 0); }
        public static void AddMessage(FlatBufferBuilder builder, StringOffset messageOffset) { builder.AddOffset(2, messageOffset.Value, 0); }
        public static void AddSenderId(FlatBufferBuilder builder, int senderId) { builder.AddInt(3, senderId, 0); }
        public static void AddSenderName(FlatBufferBuilder builder, StringOffset senderNameOffset) { builder.AddOffset(4, senderNameOffset.Value, 0); }
        public static void AddTime(FlatBufferBuilder builder, int time) { builder.AddInt(5, time, 0); }
        public static void AddUserAvatar(FlatBufferBuilder builder, int userAvatar) { builder.AddInt(6, userAvatar, 0); }
        public static void AddVip(FlatBufferBuilder builder, int vip) { builder.AddInt(7, vip, 0); }
        public static Offset<RedisChatMessage> EndRedisChatMessage(FlatBufferBuilder builder) { int o = builder.EndTable(); return new Offset<RedisChatMessage>(o); }
    }
}
