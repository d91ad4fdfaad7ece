/*
 * Decodes and writes the root of a rating answer: a CurrentPosition int and a vector of RatingPage
 * tables, each holding its RatingRecord rows. A received buffer is opened with
 * GetRootAsRatingResponse. A built one is closed with FinishRatingResponseBuffer, which puts the
 * root offset in place.
 */
namespace dalbelix.data.model
{
    using global::System;
    using global::Google.FlatBuffers;

    public struct RatingResponse : IFlatbufferObject
    {
        private Table __p;
        public ByteBuffer ByteBuffer { get { return __p.bb; } }
        public static RatingResponse GetRootAsRatingResponse(ByteBuffer _bb) { return GetRootAsRatingResponse(_bb, new RatingResponse()); }
        /// <summary>
        /// The first int at the buffer's Position is the root table's offset from that Position, so
        /// adding the two gives the table start. Finish writes exactly that int.
        /// </summary>
        public static RatingResponse GetRootAsRatingResponse(ByteBuffer _bb, RatingResponse obj) { return (obj.__assign(_bb.GetInt(_bb.Position) + _bb.Position, _bb)); }
        public void __init(int _i, ByteBuffer _bb) { __p = new Table(_i, _bb); }
        public RatingResponse __assign(int _i, ByteBuffer _bb) { __init(_i, _bb); return this; }

        public int CurrentPosition { get { int o = __p.__offset(4); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        /// <summary>
        /// Works like RatingPage.Records: element j is a 4-byte offset at the vector start plus j *
        /// 4. The index j is expected to stay below PagesLength.
        /// </summary>
        public RatingPage? Pages(int j) { int o = __p.__offset(6); return o != 0 ? (RatingPage?)(new RatingPage()).__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
        public int PagesLength { get { int o = __p.__offset(6); return o != 0 ? __p.__vector_len(o) : 0; } }

        public static void StartRatingResponse(FlatBufferBuilder builder) { builder.StartTable(2); }
        public static void AddCurrentPosition(FlatBufferBuilder builder, int currentPosition) { builder.AddInt(0, currentPosition, 0); }
        public static void AddPages(FlatBufferBuilder builder, VectorOffset pagesOffset) { builder.AddOffset(1, pagesOffset.Value, 0); }
        /// <summary>
        /// The builder writes back to front, so the page offsets are added last to first; this
        /// leaves page 0 at the front of the vector.
        /// </summary>
        public static VectorOffset CreatePagesVector(FlatBufferBuilder builder, Offset<RatingPage>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
        public static Offset<RatingResponse> EndRatingResponse(FlatBufferBuilder builder) { int o = builder.EndTable(); return new Offset<RatingResponse>(o); }
        public static void FinishRatingResponseBuffer(FlatBufferBuilder builder, Offset<RatingResponse> offset) { builder.Finish(offset.Value); }
    }
}
