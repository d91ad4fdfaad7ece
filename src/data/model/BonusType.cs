/*
 * Reads and writes a bonus type table with an int Id, a nested ServerLocalizedString Description
 * and an Image string. The description is a separate table reached through an offset. It must be
 * built and ended before StartBonusType opens this table, and its Offset is then passed to
 * AddDescription.
 */
namespace dalbelix.data.model
{
    using global::System;
    using global::Google.FlatBuffers;

    public partial struct BonusType : IFlatbufferObject
    {
        private Table __p;
        public ByteBuffer ByteBuffer { get { return __p.bb; } }
        public void __init(int _i, ByteBuffer _bb) { __p = new Table(_i, _bb); }
        public BonusType __assign(int _i, ByteBuffer _bb) { __init(_i, _bb); return this; }

        public int Id { get { int o = __p.__offset(4); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        /// <summary>
        /// __indirect follows the stored offset to the nested table. A missing field returns null,
        /// and each read returns a new view over the same buffer.
        /// </summary>
        public ServerLocalizedString? Description { get { int o = __p.__offset(6); return o != 0 ? (ServerLocalizedString?)(new ServerLocalizedString()).__assign(__p.__indirect(o + __p.bb_pos), __p.bb) : null; } }
        /// <summary>
        /// Returns null, not an empty string, when no Image was written.
        /// </summary>
        public string Image { get { int o = __p.__offset(8); return o != 0 ? __p.__string(o + __p.bb_pos) : null; } }

        public static void StartBonusType(FlatBufferBuilder builder) { builder.StartTable(3); }
        public static void AddId(FlatBufferBuilder builder, int id) { builder.AddInt(0, id, 0); }
        public static void AddDescription(FlatBufferBuilder builder, Offset<ServerLocalizedString> descriptionOffset) { builder.AddOffset(1, descriptionOffset.Value, 0); }
        public static void AddImage(FlatBufferBuilder builder, StringOffset imageOffset) { builder.AddOffset(2, imageOffset.Value, 0); }
        public static Offset<BonusType> EndBonusType(FlatBufferBuilder builder) { int o = builder.EndTable(); return new Offset<BonusType>(o); }
    }
}
