/*
 * Reads and writes a quest record as a FlatBuffers table with six fields: three ints, an image
 * string, and two nested ServerLocalizedString tables for the name and description. Readers return
 * 0 or null for absent fields. Writers follow StartQuest, the Add calls, then EndQuest. The nested
 * tables and the string must be finished in the builder before StartQuest.
 */
namespace dalbelix.data.model
{
    using global::System;
    using global::Google.FlatBuffers;

    public struct Quest : IFlatbufferObject
    {
        private Table __p;
        public ByteBuffer ByteBuffer { get { return __p.bb; } }
        public void __init(int _i, ByteBuffer _bb) { __p = new Table(_i, _bb); }
        public Quest __assign(int _i, ByteBuffer _bb) { __init(_i, _bb); return this; }

        public int Id { get { int o = __p.__offset(4); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int Awards { get { int o = __p.__offset(6); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int ChapterId { get { int o = __p.__offset(8); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        /// <summary>
        /// The slot holds a relative offset, so __indirect follows it to the nested table, which
        /// lives in this same buffer. The result is null when the writer left the description out.
        /// </summary>
        public ServerLocalizedString? Description { get { int o = __p.__offset(10); return o != 0 ? (ServerLocalizedString?)(new ServerLocalizedString()).__assign(__p.__indirect(o + __p.bb_pos), __p.bb) : null; } }
        public string Img1 { get { int o = __p.__offset(12); return o != 0 ? __p.__string(o + __p.bb_pos) : null; } }
        public ServerLocalizedString? Name { get { int o = __p.__offset(14); return o != 0 ? (ServerLocalizedString?)(new ServerLocalizedString()).__assign(__p.__indirect(o + __p.bb_pos), __p.bb) : null; } }

        /// <summary>
        /// Six slots are reserved, one per Add method, matching slot indices 0 to 5.
        /// </summary>
        public static void StartQuest(FlatBufferBuilder builder) { builder.StartTable(6); }
        public static void AddId(FlatBufferBuilder builder, int id) { builder.AddInt(0, id, 0); }
        public static void AddAwards(FlatBufferBuilder builder, int awards) { builder.AddInt(1, awards, 0); }
        public static void AddChapterId(FlatBufferBuilder builder, int chapterId) { builder.AddInt(2, chapterId, 0); }
        public static void AddDescription(FlatBufferBuilder builder, Offset<ServerLocalizedString> descriptionOffset) { builder.AddOffset(3, descriptionOffset.Value, 0); }
        public static void AddImg1(FlatBufferBuilder builder, StringOffset img1Offset) { builder.AddOffset(4, img1Offset.Value, 0); }
        public static void AddName(FlatBufferBuilder builder, Offset<ServerLocalizedString> nameOffset) { builder.AddOffset(5, nameOffset.Value, 0); }
        public static Offset<Quest> EndQuest(FlatBufferBuilder builder) { int o = builder.EndTable(); return new Offset<Quest>(o); }
    }
}
