/*
 * Reads and writes a FlatBuffers table with ints Id, Points, QuestConditionId and UserQuestId and
 * a Data string. Getters locate each field through the vtable and fall back to 0 or null. Writers
 * create the Data string first, then call StartUserQuestCondition, the Add methods and
 * EndUserQuestCondition.
 */
namespace dalbelix.data.model
{
    using global::System;
    using global::Google.FlatBuffers;

    public struct UserQuestCondition : IFlatbufferObject
    {
        private Table __p;
        public ByteBuffer ByteBuffer { get { return __p.bb; } }
        public void __init(int _i, ByteBuffer _bb) { __p = new Table(_i, _bb); }
        public UserQuestCondition __assign(int _i, ByteBuffer _bb) { __init(_i, _bb); return this; }

        public int Id { get { int o = __p.__offset(4); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        /// <summary>
        /// Data is decoded from the buffer on each access and is null when slot 1 was not written.
        /// </summary>
        public string Data { get { int o = __p.__offset(6); return o != 0 ? __p.__string(o + __p.bb_pos) : null; } }
        public int Points { get { int o = __p.__offset(8); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int QuestConditionId { get { int o = __p.__offset(10); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int UserQuestId { get { int o = __p.__offset(12); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }

        public static void StartUserQuestCondition(FlatBufferBuilder builder) { builder.StartTable(5); }
        public static void AddId(FlatBufferBuilder builder, int id) { builder.AddInt(0, id, 0); }
        /// <summary>
        /// The string must be finished before StartUserQuestCondition, because the builder does not
        /// allow a string to be built while a table is open.
        /// </summary>
        public static void AddData(FlatBufferBuilder builder, StringOffset dataOffset) { builder.AddOffset(1, dataOffset.Value, 0); }
        public static void AddPoints(FlatBufferBuilder builder, int points) { builder.AddInt(2, points, 0); }
        public static void AddQuestConditionId(FlatBufferBuilder builder, int questConditionId) { builder.AddInt(3, questConditionId, 0); }
        public static void AddUserQuestId(FlatBufferBuilder builder, int userQuestId) { builder.AddInt(4, userQuestId, 0); }
        public static Offset<UserQuestCondition> EndUserQuestCondition(FlatBufferBuilder builder) { int o = builder.EndTable(); return new Offset<UserQuestCondition>(o); }
    }
}
