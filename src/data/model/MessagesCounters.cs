/*
 * Reads and writes a FlatBuffers table holding three int vectors: ReportsDeletedIds, ReportsIds
 * and ReportsReadIds. A reader positions the struct on a table with __assign. Each accessor then
 * looks up its vtable slot on every call and reads straight from the buffer, so nothing is cached.
 * An absent vector reads as length 0 and every index as 0. A writer must build all three vectors
 * first, then call StartMessagesCounters, the Add methods and EndMessagesCounters, because the
 * builder cannot open a vector while a table is open.
 */
namespace dalbelix.data.model
{
    using global::System;
    using global::Google.FlatBuffers;

    public struct MessagesCounters : IFlatbufferObject
    {
        private Table __p;
        public ByteBuffer ByteBuffer { get { return __p.bb; } }
        public void __init(int _i, ByteBuffer _bb) { __p = new Table(_i, _bb); }
        /// <summary>
        /// Points this wrapper at the table at _i and returns a copy of the struct, so the copy and
        /// the original both read that same table.
        /// </summary>
        public MessagesCounters __assign(int _i, ByteBuffer _bb) { __init(_i, _bb); return this; }

        /// <summary>
        /// Vtable offset 4 is slot 0, and element j lies 4 * j bytes past the vector start. j is
        /// not compared with ReportsDeletedIdsLength, so callers must keep it below that length.
        /// When the vector is absent, every j yields 0.
        /// </summary>
        public int ReportsDeletedIds(int j) { int o = __p.__offset(4); return o != 0 ? __p.bb.GetInt(__p.__vector(o) + j * 4) : (int)0; }
        public int ReportsDeletedIdsLength { get { int o = __p.__offset(4); return o != 0 ? __p.__vector_len(o) : 0; } }
        public int ReportsIds(int j) { int o = __p.__offset(6); return o != 0 ? __p.bb.GetInt(__p.__vector(o) + j * 4) : (int)0; }
        public int ReportsIdsLength { get { int o = __p.__offset(6); return o != 0 ? __p.__vector_len(o) : 0; } }
        public int ReportsReadIds(int j) { int o = __p.__offset(8); return o != 0 ? __p.bb.GetInt(__p.__vector(o) + j * 4) : (int)0; }
        public int ReportsReadIdsLength { get { int o = __p.__offset(8); return o != 0 ? __p.__vector_len(o) : 0; } }

        /// <summary>
        /// Reserves three slots, 0 to 2, which match the vtable offsets 4, 6 and 8 that the
        /// accessors read.
        /// </summary>
        public static void StartMessagesCounters(FlatBufferBuilder builder) { builder.StartTable(3); }
        public static void AddReportsDeletedIds(FlatBufferBuilder builder, VectorOffset reportsDeletedIdsOffset) { builder.AddOffset(0, reportsDeletedIdsOffset.Value, 0); }
        /// <summary>
        /// Ints are pushed from last to first because the builder fills its buffer back to front,
        /// so data[0] reads back as element 0. For {7, 9}, 9 is written first, then 7, and
        /// ReportsDeletedIds(0) returns 7. An empty array still gives a stored vector whose length
        /// reads 0.
        /// </summary>
        public static VectorOffset CreateReportsDeletedIdsVector(FlatBufferBuilder builder, int[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddInt(data[i]); return builder.EndVector(); }
        public static void AddReportsIds(FlatBufferBuilder builder, VectorOffset reportsIdsOffset) { builder.AddOffset(1, reportsIdsOffset.Value, 0); }
        public static VectorOffset CreateReportsIdsVector(FlatBufferBuilder builder, int[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddInt(data[i]); return builder.EndVector(); }
        public static void AddReportsReadIds(FlatBufferBuilder builder, VectorOffset reportsReadIdsOffset) { builder.AddOffset(2, reportsReadIdsOffset.Value, 0); }
        public static VectorOffset CreateReportsReadIdsVector(FlatBufferBuilder builder, int[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddInt(data[i]); return builder.EndVector(); }
        /// <summary>
        /// EndTable writes the vtable. Any field that was never added reads back as absent.
        /// </summary>
        public static Offset<MessagesCounters> EndMessagesCounters(FlatBufferBuilder builder) { int o = builder.EndTable(); return new Offset<MessagesCounters>(o); }
    }
}
