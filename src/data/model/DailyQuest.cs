/*
 * Describes a FlatBuffers table with an int Id, a nested ServerLocalizedString Description, and
 * the ints FType and Type2. Complete the Description table in the builder before StartDailyQuest,
 * then give its offset to AddDescription.
 */
namespace dalbelix.data.model
{
    using global::System;
    using global::Google.FlatBuffers;

    public struct DailyQuest : IFlatbufferObject
    {
        private Table __p;
        public ByteBuffer ByteBuffer { get { return __p.bb; } }
        public void __init(int _i, ByteBuffer _bb) { __p = new Table(_i, _bb); }
        public DailyQuest __assign(int _i, ByteBuffer _bb) { __init(_i, _bb); return this; }

        public int Id { get { int o = __p.__offset(4); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        /// <summary>
        /// A missing Description returns null. Otherwise __indirect follows the stored offset, and
        /// the nested struct reads from the same buffer.
        /// </summary>
        public ServerLocalizedString? Description { get { int o = __p.__offset(6); return o != 0 ? (ServerLocalizedString?)(new ServerLocalizedString()).__assign(__p.__indirect(o + __p.bb_pos), __p.bb) : null; } }
        public int FType { get { int o = __p.__offset(8); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int Type2 { get { int o = __p.__offset(10); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }

        public static void StartDailyQuest(FlatBufferBuilder builder) { builder.StartTable(4); }
        public static void AddId(FlatBufferBuilder builder, int id) { builder.AddInt(0, id, 0); }
        /// <summary>
        /// Passing an offset of 0 leaves the slot unwritten, and Description then reads as null.
        /// </summary>
        public static void AddDescription(FlatBufferBuilder builder, Offset<ServerLocalizedString> descriptionOffset) { builder.AddOffset(1, descriptionOffset.Value, 0); }
        public static void AddFType(FlatBufferBuilder builder, int fType) { builder.AddInt(2, fType, 0); }
        public static void AddType2(FlatBufferBuilder builder, int type2) { builder.AddInt(3, type2, 0); }
        public static Offset<DailyQuest> EndDailyQuest(FlatBufferBuilder builder) { int o = builder.EndTable(); return new Offset<DailyQuest>(o); }
    }
}
