/*
 * Records one daily quest of a user as a FlatBuffers table of eight fields: an Award string, plus
 * integer id, quest id, Duration, FinishTime, HeroExp, StartTime and WasGet. Properties read from
 * a ByteBuffer view that __init or __assign sets, giving 0 or null for absent fields. Building
 * runs StartUserDailyQuest, Add calls, EndUserDailyQuest, with the Award string created before the
 * table starts.
 */
namespace dalbelix.data.model
{
    using global::System;
    using global::Google.FlatBuffers;

    public struct UserDailyQuest : IFlatbufferObject
    {
        private Table __p;
        public ByteBuffer ByteBuffer { get { return __p.bb; } }
        public void __init(int _i, ByteBuffer _bb) { __p = new Table(_i, _bb); }
        public UserDailyQuest __assign(int _i, ByteBuffer _bb) { __init(_i, _bb); return this; }

        public int Id { get { int o = __p.__offset(4); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        /// <summary>
        /// Award is stored by offset and decoded into a new string on each read. It is null when
        /// the field was not written.
        /// </summary>
        public string Award { get { int o = __p.__offset(6); return o != 0 ? __p.__string(o + __p.bb_pos) : null; } }
        public int DquestId { get { int o = __p.__offset(8); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int Duration { get { int o = __p.__offset(10); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int FinishTime { get { int o = __p.__offset(12); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int HeroExp { get { int o = __p.__offset(14); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int StartTime { get { int o = __p.__offset(16); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int WasGet { get { int o = __p.__offset(18); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }

        /// <summary>
        /// The 8 is the slot count for field indexes 0 to 7.
        /// </summary>
        public static void StartUserDailyQuest(FlatBufferBuilder builder) { builder.StartTable(8); }
        public static void AddId(FlatBufferBuilder builder, int id) { builder.AddInt(0, id, 0); }
        /// <summary>
        /// awardOffset must be created on this builder before StartUserDailyQuest, since no string
        /// can be written while the table is open.
        /// </summary>
        public static void AddAward(FlatBufferBuilder builder, StringOffset awardOffset) { builder.AddOffset(1, awardOffset.Value, 0); }
        public static void AddDquestId(FlatBufferBuilder builder, int dquestId) { builder.AddInt(2, dquestId, 0); }
        public static void AddDuration(FlatBufferBuilder builder, int duration) { builder.AddInt(3, duration, 0); }
        public static void AddFinishTime(FlatBufferBuilder builder, int finishTime) { builder.AddInt(4, finishTime, 0); }
        public static void AddHeroExp(FlatBufferBuilder builder, int heroExp) { builder.AddInt(5, heroExp, 0); }
        public static void AddStartTime(FlatBufferBuilder builder, int startTime) { builder.AddInt(6, startTime, 0); }
        public static void AddWasGet(FlatBufferBuilder builder, int wasGet) { builder.AddInt(7, wasGet, 0); }
        public static Offset<UserDailyQuest> EndUserDailyQuest(FlatBufferBuilder builder) { int o = builder.EndTable(); return new Offset<UserDailyQuest>(o); }
    }
}
