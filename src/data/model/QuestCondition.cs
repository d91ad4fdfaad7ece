/*
 * Reads and writes a quest condition as a FlatBuffers table of eight fields: a QuestId, an FType,
 * three int arguments Data1 to Data3, an Awards int and a localized Name table. Every int reads as
 * 0 when absent, so a reader cannot tell an unset argument from a stored 0. To build one, create
 * the Name table first, then call StartQuestCondition, the Add methods in any order, and
 * EndQuestCondition.
 */
namespace dalbelix.data.model
{
    using global::System;
    using global::Google.FlatBuffers;

    public struct QuestCondition : IFlatbufferObject
    {
        private Table __p;
        public ByteBuffer ByteBuffer { get { return __p.bb; } }
        public void __init(int _i, ByteBuffer _bb) { __p = new Table(_i, _bb); }
        public QuestCondition __assign(int _i, ByteBuffer _bb) { __init(_i, _bb); return this; }

        public int Id { get { int o = __p.__offset(4); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int Awards { get { int o = __p.__offset(6); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int Data1 { get { int o = __p.__offset(8); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int Data2 { get { int o = __p.__offset(10); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int Data3 { get { int o = __p.__offset(12); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int FType { get { int o = __p.__offset(14); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        /// <summary>
        /// Name is the only nested table here. __indirect resolves its stored offset to the
        /// ServerLocalizedString in the same buffer, and a missing field gives null.
        /// </summary>
        public ServerLocalizedString? Name { get { int o = __p.__offset(16); return o != 0 ? (ServerLocalizedString?)(new ServerLocalizedString()).__assign(__p.__indirect(o + __p.bb_pos), __p.bb) : null; } }
        public int QuestId { get { int o = __p.__offset(18); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }

        public static void StartQuestCondition(FlatBufferBuilder builder) { builder.StartTable(8); }
        public static void AddId(FlatBufferBuilder builder, int id) { builder.AddInt(0, id, 0); }
        public static void AddAwards(FlatBufferBuilder builder, int awards) { builder.AddInt(1, awards, 0); }
        public static void AddData1(FlatBufferBuilder builder, int data1) { builder.AddInt(2, data1, 0); }
        public static void AddData2(FlatBufferBuilder builder, int data2) { builder.AddInt(3, data2, 0); }
        public static void AddData3(FlatBufferBuilder builder, int data3) { builder.AddInt(4, data3, 0); }
        public static void AddFType(FlatBufferBuilder builder, int fType) { builder.AddInt(5, fType, 0); }
        public static void AddName(FlatBufferBuilder builder, Offset<ServerLocalizedString> nameOffset) { builder.AddOffset(6, nameOffset.Value, 0); }
        /// <summary>
        /// QuestId takes slot index 7, the last of the eight that StartQuestCondition reserves. Its
        /// vtable entry is at 4 + 2 * 7 = 18, which is where the reader looks.
        /// </summary>
        public static void AddQuestId(FlatBufferBuilder builder, int questId) { builder.AddInt(7, questId, 0); }
        public static Offset<QuestCondition> EndQuestCondition(FlatBufferBuilder builder) { int o = builder.EndTable(); return new Offset<QuestCondition>(o); }
    }
}
