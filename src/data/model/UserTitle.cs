/*
 * Reads and writes a FlatBuffers table with ints Id and NeedUpkeep and a nested
 * ServerLocalizedString table, TitleName. The nested table must be finished before StartUserTitle
 * so that its offset can be passed to AddTitleName.
 */
namespace dalbelix.data.model
{
    using global::System;
    using global::Google.FlatBuffers;

    public struct UserTitle : IFlatbufferObject
    {
        private Table __p;
        public ByteBuffer ByteBuffer { get { return __p.bb; } }
        public void __init(int _i, ByteBuffer _bb) { __p = new Table(_i, _bb); }
        public UserTitle __assign(int _i, ByteBuffer _bb) { __init(_i, _bb); return this; }

        public int Id { get { int o = __p.__offset(4); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int NeedUpkeep { get { int o = __p.__offset(6); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        /// <summary>
        /// Follows the stored relative offset with __indirect to the nested table and binds a new
        /// ServerLocalizedString to it on the same buffer; returns null when the slot is absent.
        /// </summary>
        public ServerLocalizedString? TitleName { get { int o = __p.__offset(8); return o != 0 ? (ServerLocalizedString?)(new ServerLocalizedString()).__assign(__p.__indirect(o + __p.bb_pos), __p.bb) : null; } }

        public static void StartUserTitle(FlatBufferBuilder builder) { builder.StartTable(3); }
        public static void AddId(FlatBufferBuilder builder, int id) { builder.AddInt(0, id, 0); }
        public static void AddNeedUpkeep(FlatBufferBuilder builder, int needUpkeep) { builder.AddInt(1, needUpkeep, 0); }
        public static void AddTitleName(FlatBufferBuilder builder, Offset<ServerLocalizedString> titleNameOffset) { builder.AddOffset(2, titleNameOffset.Value, 0); }
        public static Offset<UserTitle> EndUserTitle(FlatBufferBuilder builder) { int o = builder.EndTable(); return new Offset<UserTitle>(o); }
    }
}
