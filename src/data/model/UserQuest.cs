/*
 * Reads and writes a FlatBuffers table of six ints: Id, GetAward, IsFinished, QuestId, Started and
 * WasShown. A reader binds the struct to a table with __init or __assign. A writer opens the table
 * with StartUserQuest, adds any of the six fields and closes it with EndUserQuest, which returns
 * the offset that a parent table or vector stores.
 */
namespace dalbelix.data.model
{
    using global::System;
    using global::Google.FlatBuffers;

    public struct UserQuest : IFlatbufferObject
    {
        private Table __p;
        public ByteBuffer ByteBuffer { get { return __p.bb; } }
        public void __init(int _i, ByteBuffer _bb) { __p = new Table(_i, _bb); }
        public UserQuest __assign(int _i, ByteBuffer _bb) { __init(_i, _bb); return this; }

        public int Id { get { int o = __p.__offset(4); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int GetAward { get { int o = __p.__offset(6); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        /// <summary>
        /// IsFinished, Started and WasShown are plain ints, not bools; any nonzero value passes
        /// through unchanged, and an omitted field reads 0.
        /// </summary>
        public int IsFinished { get { int o = __p.__offset(8); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int QuestId { get { int o = __p.__offset(10); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int Started { get { int o = __p.__offset(12); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int WasShown { get { int o = __p.__offset(14); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }

        public static void StartUserQuest(FlatBufferBuilder builder) { builder.StartTable(6); }
        public static void AddId(FlatBufferBuilder builder, int id) { builder.AddInt(0, id, 0); }
        public static void AddGetAward(FlatBufferBuilder builder, int getAward) { builder.AddInt(1, getAward, 0); }
        public static void AddIsFinished(FlatBufferBuilder builder, int isFinished) { builder.AddInt(2, isFinished, 0); }
        public static void AddQuestId(FlatBufferBuilder builder, int questId) { builder.AddInt(3, questId, 0); }
        public static void AddStarted(FlatBufferBuilder builder, int started) { builder.AddInt(4, started, 0); }
        public static void AddWasShown(FlatBufferBuilder builder, int wasShown) { builder.AddInt(5, wasShown, 0); }
        /// <summary>
        /// EndTable writes the vtable, so no Add call may follow it for this table.
        /// </summary>
        public static Offset<UserQuest> EndUserQuest(FlatBufferBuilder builder) { int o = builder.EndTable(); return new Offset<UserQuest>(o); }
    }
}
