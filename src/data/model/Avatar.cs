/*
 * Holds an avatar as a FlatBuffers table of three int fields and an Image string, all read
 * directly from a ByteBuffer. A reader is attached with __init or __assign. A writer must create
 * the Image string first, then call StartAvatar, the Add methods and EndAvatar, because a string
 * cannot be built while a table is open.
 */
namespace dalbelix.data.model
{
    using global::System;
    using global::Google.FlatBuffers;

    public struct Avatar : IFlatbufferObject
    {
        private Table __p;
        public ByteBuffer ByteBuffer { get { return __p.bb; } }
        public void __init(int _i, ByteBuffer _bb) { __p = new Table(_i, _bb); }
        public Avatar __assign(int _i, ByteBuffer _bb) { __init(_i, _bb); return this; }

        public int Id { get { int o = __p.__offset(4); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int FType { get { int o = __p.__offset(6); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        /// <summary>
        /// Unlike the int fields, a missing Image returns null rather than 0 or an empty string.
        /// Each call decodes the UTF-8 bytes from the buffer again.
        /// </summary>
        public string Image { get { int o = __p.__offset(8); return o != 0 ? __p.__string(o + __p.bb_pos) : null; } }
        public int VipId { get { int o = __p.__offset(10); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }

        public static void StartAvatar(FlatBufferBuilder builder) { builder.StartTable(4); }
        /// <summary>
        /// Passing 0 writes nothing, because a value equal to the default is skipped, and the
        /// reader then returns that same 0.
        /// </summary>
        public static void AddId(FlatBufferBuilder builder, int id) { builder.AddInt(0, id, 0); }
        public static void AddFType(FlatBufferBuilder builder, int fType) { builder.AddInt(1, fType, 0); }
        public static void AddImage(FlatBufferBuilder builder, StringOffset imageOffset) { builder.AddOffset(2, imageOffset.Value, 0); }
        public static void AddVipId(FlatBufferBuilder builder, int vipId) { builder.AddInt(3, vipId, 0); }
        public static Offset<Avatar> EndAvatar(FlatBufferBuilder builder) { int o = builder.EndTable(); return new Offset<Avatar>(o); }
    }
}
