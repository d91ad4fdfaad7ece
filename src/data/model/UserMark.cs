/*
 * Reads and writes a FlatBuffers table with an int Id, an Image string, an int MapCell and a Title
 * string. Readers bind the struct with __init or __assign and fetch each field through the table's
 * vtable. Writers must create both strings before StartUserMark, then add the fields and call
 * EndUserMark.
 */
namespace dalbelix.data.model
{
    using global::System;
    using global::Google.FlatBuffers;

    public struct UserMark : IFlatbufferObject
    {
        private Table __p;
        public ByteBuffer ByteBuffer { get { return __p.bb; } }
        public void __init(int _i, ByteBuffer _bb) { __p = new Table(_i, _bb); }
        public UserMark __assign(int _i, ByteBuffer _bb) { __init(_i, _bb); return this; }

        public int Id { get { int o = __p.__offset(4); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        /// <summary>
        /// Image and Title return null when their slot is absent, while Id and MapCell return 0.
        /// </summary>
        public string Image { get { int o = __p.__offset(6); return o != 0 ? __p.__string(o + __p.bb_pos) : null; } }
        public int MapCell { get { int o = __p.__offset(8); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public string Title { get { int o = __p.__offset(10); return o != 0 ? __p.__string(o + __p.bb_pos) : null; } }

        public static void StartUserMark(FlatBufferBuilder builder) { builder.StartTable(4); }
        public static void AddId(FlatBufferBuilder builder, int id) { builder.AddInt(0, id, 0); }
        /// <summary>
        /// The StringOffset comes from the builder's string creation; slot 1 is read back through
        /// vtable offset 6 (4 + 2 × 1).
        /// </summary>
        public static void AddImage(FlatBufferBuilder builder, StringOffset imageOffset) { builder.AddOffset(1, imageOffset.Value, 0); }
        public static void AddMapCell(FlatBufferBuilder builder, int mapCell) { builder.AddInt(2, mapCell, 0); }
        public static void AddTitle(FlatBufferBuilder builder, StringOffset titleOffset) { builder.AddOffset(3, titleOffset.Value, 0); }
        public static Offset<UserMark> EndUserMark(FlatBufferBuilder builder) { int o = builder.EndTable(); return new Offset<UserMark>(o); }
    }
}
