/*
 * Gives typed access to a FlatBuffers table of fourteen fields. Most are 4-byte ints, and three
 * are 8-byte longs: BattlePoints, GetSpeedUp and SendSpeedUp. Reading goes through __offset for
 * each field's vtable slot, and writing goes through StartClanMember, the Add methods and
 * EndClanMember on one FlatBufferBuilder. No field is a string or a nested table, so nothing has
 * to be created before the table is started.
 */
namespace dalbelix.data.model
{
    using global::System;
    using global::Google.FlatBuffers;

    public struct ClanMember : IFlatbufferObject
    {
        private Table __p;
        public ByteBuffer ByteBuffer { get { return __p.bb; } }
        public void __init(int _i, ByteBuffer _bb) { __p = new Table(_i, _bb); }
        public ClanMember __assign(int _i, ByteBuffer _bb) { __init(_i, _bb); return this; }

        /// <summary>
        /// Slots run 4, 6, 8 up to 30, because field index k sits at 4 + 2k. UserId is index 13, so
        /// it uses 4 + 26 = 30.
        /// </summary>
        public int Id { get { int o = __p.__offset(4); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        /// <summary>
        /// The long fields read 8 bytes with GetLong. Reading one of them as an int, or an int
        /// field as a long, would take the wrong width from the same position.
        /// </summary>
        public long BattlePoints { get { int o = __p.__offset(6); return o != 0 ? __p.bb.GetLong(o + __p.bb_pos) : (long)0; } }
        public int BattleRole { get { int o = __p.__offset(8); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int ClanAttack { get { int o = __p.__offset(10); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int ClanId { get { int o = __p.__offset(12); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int EntryTime { get { int o = __p.__offset(14); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int GetDefence { get { int o = __p.__offset(16); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public long GetSpeedUp { get { int o = __p.__offset(18); return o != 0 ? __p.bb.GetLong(o + __p.bb_pos) : (long)0; } }
        public int LastNewsId { get { int o = __p.__offset(20); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int MyHelpCount { get { int o = __p.__offset(22); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int Rang { get { int o = __p.__offset(24); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int SendDefence { get { int o = __p.__offset(26); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public long SendSpeedUp { get { int o = __p.__offset(28); return o != 0 ? __p.bb.GetLong(o + __p.bb_pos) : (long)0; } }
        public int UserId { get { int o = __p.__offset(30); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }

        /// <summary>
        /// 14 is the vtable slot count. It equals the highest slot index used, 13 in AddUserId,
        /// plus one.
        /// </summary>
        public static void StartClanMember(FlatBufferBuilder builder) { builder.StartTable(14); }
        public static void AddId(FlatBufferBuilder builder, int id) { builder.AddInt(0, id, 0); }
        /// <summary>
        /// AddLong aligns the builder to 8 bytes before writing. The order of Add calls can
        /// therefore change the padding, but not the values read back.
        /// </summary>
        public static void AddBattlePoints(FlatBufferBuilder builder, long battlePoints) { builder.AddLong(1, battlePoints, 0); }
        public static void AddBattleRole(FlatBufferBuilder builder, int battleRole) { builder.AddInt(2, battleRole, 0); }
        public static void AddClanAttack(FlatBufferBuilder builder, int clanAttack) { builder.AddInt(3, clanAttack, 0); }
        public static void AddClanId(FlatBufferBuilder builder, int clanId) { builder.AddInt(4, clanId, 0); }
        public static void AddEntryTime(FlatBufferBuilder builder, int entryTime) { builder.AddInt(5, entryTime, 0); }
        public static void AddGetDefence(FlatBufferBuilder builder, int getDefence) { builder.AddInt(6, getDefence, 0); }
        public static void AddGetSpeedUp(FlatBufferBuilder builder, long getSpeedUp) { builder.AddLong(7, getSpeedUp, 0); }
        public static void AddLastNewsId(FlatBufferBuilder builder, int lastNewsId) { builder.AddInt(8, lastNewsId, 0); }
        public static void AddMyHelpCount(FlatBufferBuilder builder, int myHelpCount) { builder.AddInt(9, myHelpCount, 0); }
        public static void AddRang(FlatBufferBuilder builder, int rang) { builder.AddInt(10, rang, 0); }
        public static void AddSendDefence(FlatBufferBuilder builder, int sendDefence) { builder.AddInt(11, sendDefence, 0); }
        public static void AddSendSpeedUp(FlatBufferBuilder builder, long sendSpeedUp) { builder.AddLong(12, sendSpeedUp, 0); }
        public static void AddUserId(FlatBufferBuilder builder, int userId) { builder.AddInt(13, userId, 0); }
        /// <summary>
        /// EndTable writes the vtable, reusing an identical one already in the buffer when the
        /// builder finds it. It returns the table's offset counted from the end of the buffer.
        /// </summary>
        public static Offset<ClanMember> EndClanMember(FlatBufferBuilder builder) { int o = builder.EndTable(); return new Offset<ClanMember>(o); }
    }
}
