/*
 * Reads and writes a FlatBuffers table of eight ints: Id, ExpireDate, LastDay, LevelTimestamp,
 * Points, StartDate, UserId and VipType. Each getter finds its field through the table's vtable
 * and reads 0 when the field is absent or was written as 0. A writer calls StartUserVipInfo, any
 * of the eight Add methods and EndUserVipInfo on the same builder, keeping each Add's slot paired
 * with its getter's vtable offset.
 */
namespace dalbelix.data.model
{
    using global::System;
    using global::Google.FlatBuffers;

    public struct UserVipInfo : IFlatbufferObject
    {
        private Table __p;
        public ByteBuffer ByteBuffer { get { return __p.bb; } }
        public void __init(int _i, ByteBuffer _bb) { __p = new Table(_i, _bb); }
        public UserVipInfo __assign(int _i, ByteBuffer _bb) { __init(_i, _bb); return this; }

        public int Id { get { int o = __p.__offset(4); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        /// <summary>
        /// ExpireDate, LastDay, LevelTimestamp and StartDate are plain 32-bit ints; no unit or
        /// epoch is applied here, and a missing date reads 0.
        /// </summary>
        public int ExpireDate { get { int o = __p.__offset(6); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int LastDay { get { int o = __p.__offset(8); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int LevelTimestamp { get { int o = __p.__offset(10); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int Points { get { int o = __p.__offset(12); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int StartDate { get { int o = __p.__offset(14); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int UserId { get { int o = __p.__offset(16); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int VipType { get { int o = __p.__offset(18); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }

        /// <summary>
        /// StartTable(8) reserves slots 0 to 7, one for each Add method.
        /// </summary>
        public static void StartUserVipInfo(FlatBufferBuilder builder) { builder.StartTable(8); }
        public static void AddId(FlatBufferBuilder builder, int id) { builder.AddInt(0, id, 0); }
        public static void AddExpireDate(FlatBufferBuilder builder, int expireDate) { builder.AddInt(1, expireDate, 0); }
        public static void AddLastDay(FlatBufferBuilder builder, int lastDay) { builder.AddInt(2, lastDay, 0); }
        public static void AddLevelTimestamp(FlatBufferBuilder builder, int levelTimestamp) { builder.AddInt(3, levelTimestamp, 0); }
        public static void AddPoints(FlatBufferBuilder builder, int points) { builder.AddInt(4, points, 0); }
        public static void AddStartDate(FlatBufferBuilder builder, int startDate) { builder.AddInt(5, startDate, 0); }
        public static void AddUserId(FlatBufferBuilder builder, int userId) { builder.AddInt(6, userId, 0); }
        /// <summary>
        /// VipType is slot 7, read at vtable offset 4 + 2 × 7 = 18.
        /// </summary>
        public static void AddVipType(FlatBufferBuilder builder, int vipType) { builder.AddInt(7, vipType, 0); }
        public static Offset<UserVipInfo> EndUserVipInfo(FlatBufferBuilder builder) { int o = builder.EndTable(); return new Offset<UserVipInfo>(o); }
    }
}
