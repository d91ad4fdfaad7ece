/*
 * Builds a three-slot FlatBuffers table that holds a StaticData table, a StaticVersions table and
 * a byte vector, then finishes the buffer with its identifier. The builder cannot nest objects, so
 * the two child tables and the byte vector must be created first. Then call
 * StartStaticDataVersions, the Add methods, EndStaticDataVersions and
 * FinishStaticDataVersionsBuffer, in that order.
 */
namespace dalbelix.data.model
{
    using global::Google.FlatBuffers;

    /// <summary>
    /// The builder half of StaticDataVersions (file identifier "DSTC"), for whoever writes the
    /// get_static answer.
    /// </summary>
    public static class StaticDataVersionsBuilder
    {
        public static void StartStaticDataVersions(FlatBufferBuilder builder) { builder.StartTable(3); }
        public static void AddStaticData(FlatBufferBuilder builder, Offset<StaticData> staticDataOffset) { builder.AddOffset(0, staticDataOffset.Value, 0); }
        public static void AddStaticVersions(FlatBufferBuilder builder, Offset<StaticVersions> staticVersionsOffset) { builder.AddOffset(1, staticVersionsOffset.Value, 0); }
        public static void AddStaticVersionsBytes(FlatBufferBuilder builder, VectorOffset staticVersionsBytesOffset) { builder.AddOffset(2, staticVersionsBytesOffset.Value, 0); }
        /// <summary>
        /// Bytes are pushed from last to first because the builder fills its buffer from the end
        /// backward, so readers see them in the original order; an empty array yields a zero-length
        /// vector.
        /// </summary>
        public static VectorOffset CreateStaticVersionsBytesVector(FlatBufferBuilder builder, byte[] data) { builder.StartVector(1, data.Length, 1); for (int i = data.Length - 1; i >= 0; i--) builder.AddByte(data[i]); return builder.EndVector(); }
        public static Offset<StaticDataVersions> EndStaticDataVersions(FlatBufferBuilder builder) { int o = builder.EndTable(); return new Offset<StaticDataVersions>(o); }
        public static void FinishStaticDataVersionsBuffer(FlatBufferBuilder builder, Offset<StaticDataVersions> offset) { builder.Finish(offset.Value, "DSTC"); }
    }
}
