/*
 * Reads and writes a FlatBuffers table of four ints: Level, PremiumItemId, Time and UserId. Each
 * getter looks up its vtable slot and reads 0 when the slot is absent; the Add methods write to
 * slots 0 to 3 between StartUserOnlineBonus and EndUserOnlineBonus.
 */
namespace dalbelix.data.model
{
    using global::System;
    using global::Google.FlatBuffers;

    public struct UserOnlineBonus : IFlatbufferObject
    {
        private Table __p;
        public ByteBuffer ByteBuffer { get { return __p.bb; } }
        public void __init(int _i, ByteBuffer _bb) { __p = new Table(_i, _bb); }
        public UserOnlineBonus __assign(int _i, ByteBuffer _bb) { __init(_i, _bb); return this; }

        public int Level { get { int o = __p.__offset(4); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int PremiumItemId { get { int o = __p.__offset(6); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int Time { get { int o = __p.__offset(8); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        /// <summary>
        /// UserId sits in slot 3, so its vtable offset is 4 + 2 × 3 = 10; the reader offsets and
        /// the Add slot numbers must stay paired this way.
        /// </summary>
        public int UserId { get { int o = __p.__offset(10); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }

        /// <summary>
        /// StartTable(4) reserves exactly the four slots that the Add methods below fill.
        /// </summary>
        public static void StartUserOnlineBonus(FlatBufferBuilder builder) { builder.StartTable(4); }
        public static void AddLevel(FlatBufferBuilder builder, int level) { builder.AddInt(0, level, 0); }
        public static void AddPremiumItemId(FlatBufferBuilder builder, int premiumItemId) { builder.AddInt(1, premiumItemId, 0); }
        public static void AddTime(FlatBufferBuilder builder, int time) { builder.AddInt(2, time, 0); }
        public static void AddUserId(FlatBufferBuilder builder, int userId) { builder.AddInt(3, userId, 0); }
        public static Offset<UserOnlineBonus> EndUserOnlineBonus(FlatBufferBuilder builder) { int o = builder.EndTable(); return new Offset<UserOnlineBonus>(o); }
    }
}
