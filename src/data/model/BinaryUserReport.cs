/*
 * Holds a report as an int Id and a raw byte vector Body in a FlatBuffers table. Body can be read
 * one byte at a time with Body(j) and BodyLength, or as a whole through GetBodyBytes. To write,
 * CreateBodyVector must run before StartBinaryUserReport, and its offset is then stored with
 * AddBody.
 */
namespace dalbelix.data.model
{
    using global::System;
    using global::Google.FlatBuffers;

    public struct BinaryUserReport : IFlatbufferObject
    {
        private Table __p;
        public ByteBuffer ByteBuffer { get { return __p.bb; } }
        public void __init(int _i, ByteBuffer _bb) { __p = new Table(_i, _bb); }
        public BinaryUserReport __assign(int _i, ByteBuffer _bb) { __init(_i, _bb); return this; }

        public int Id { get { int o = __p.__offset(4); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        /// <summary>
        /// j is not checked against BodyLength here, so callers keep it in 0..BodyLength-1. Each
        /// element is one byte, hence j * 1.
        /// </summary>
        public byte Body(int j) { int o = __p.__offset(6); return o != 0 ? __p.bb.Get(__p.__vector(o) + j * 1) : (byte)0; }
        public int BodyLength { get { int o = __p.__offset(6); return o != 0 ? __p.__vector_len(o) : 0; } }
        /// <summary>
        /// Returns null when Body was not written.
        /// </summary>
        public ArraySegment<byte>? GetBodyBytes() { return __p.__vector_as_arraysegment(6); }

        public static void StartBinaryUserReport(FlatBufferBuilder builder) { builder.StartTable(2); }
        public static void AddId(FlatBufferBuilder builder, int id) { builder.AddInt(0, id, 0); }
        public static void AddBody(FlatBufferBuilder builder, VectorOffset bodyOffset) { builder.AddOffset(1, bodyOffset.Value, 0); }
        /// <summary>
        /// The builder fills memory from the end backwards, so bytes are added last to first. For
        /// {1, 2, 3} it adds 3, 2, 1, and the vector reads back as 1, 2, 3. A null array throws at
        /// data.Length.
        /// </summary>
        public static VectorOffset CreateBodyVector(FlatBufferBuilder builder, byte[] data) { builder.StartVector(1, data.Length, 1); for (int i = data.Length - 1; i >= 0; i--) builder.AddByte(data[i]); return builder.EndVector(); }
        public static Offset<BinaryUserReport> EndBinaryUserReport(FlatBufferBuilder builder) { int o = builder.EndTable(); return new Offset<BinaryUserReport>(o); }
    }
}
