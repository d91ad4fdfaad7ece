/*
 * Reads and writes one page of a rating as a FlatBuffers table: a page number and a vector of
 * RatingRecord tables. Records are read by index, with RecordsLength as the count, which is 0 when
 * the vector is absent.
 */
namespace dalbelix.data.model
{
    using global::System;
    using global::Google.FlatBuffers;

    public struct RatingPage : IFlatbufferObject
    {
        private Table __p;
        public ByteBuffer ByteBuffer { get { return __p.bb; } }
        public void __init(int _i, ByteBuffer _bb) { __p = new Table(_i, _bb); }
        public RatingPage __assign(int _i, ByteBuffer _bb) { __init(_i, _bb); return this; }

        public int PageId { get { int o = __p.__offset(4); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        /// <summary>
        /// Each vector element is a 4-byte offset, so element j sits at the vector start plus j *
        /// 4, and __indirect follows it to the record. The index j is expected to lie between 0 and
        /// RecordsLength - 1.
        /// </summary>
        public RatingRecord? Records(int j) { int o = __p.__offset(6); return o != 0 ? (RatingRecord?)(new RatingRecord()).__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
        public int RecordsLength { get { int o = __p.__offset(6); return o != 0 ? __p.__vector_len(o) : 0; } }

        public static void StartRatingPage(FlatBufferBuilder builder) { builder.StartTable(2); }
        public static void AddPageId(FlatBufferBuilder builder, int pageId) { builder.AddInt(0, pageId, 0); }
        public static void AddRecords(FlatBufferBuilder builder, VectorOffset recordsOffset) { builder.AddOffset(1, recordsOffset.Value, 0); }
        /// <summary>
        /// The builder fills its buffer from the back, so the offsets are added last to first; this
        /// leaves element 0 at the front of the vector.
        /// </summary>
        public static VectorOffset CreateRecordsVector(FlatBufferBuilder builder, Offset<RatingRecord>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
        public static Offset<RatingPage> EndRatingPage(FlatBufferBuilder builder) { int o = builder.EndTable(); return new Offset<RatingPage>(o); }
    }
}
