/*
 * Reads and builds a FlatBuffers table holding two int vectors, Sources in slot 0 and Versions in
 * slot 1, at vtable offsets 4 and 6. A reader points the struct at a ByteBuffer position through
 * __assign and then indexes the vectors in place without copying them. A writer creates both
 * vectors before StartStaticVersions, adds them, and closes with EndStaticVersions.
 */
namespace dalbelix.data.model
{
    using global::System;
    using global::Google.FlatBuffers;

    public struct StaticVersions : IFlatbufferObject
    {
        private Table __p;
        public ByteBuffer ByteBuffer { get { return __p.bb; } }
        public void __init(int _i, ByteBuffer _bb) { __p = new Table(_i, _bb); }
        public StaticVersions __assign(int _i, ByteBuffer _bb) { __init(_i, _bb); return this; }

        /// <summary>
        /// Element j sits 4 bytes per step past the vector start, so j = 2 reads at start + 8. j
        /// must be from 0 to SourcesLength - 1, and if the vector is absent, any j returns 0.
        /// </summary>
        public int Sources(int j) { int o = __p.__offset(4); return o != 0 ? __p.bb.GetInt(__p.__vector(o) + j * 4) : (int)0; }
        public int SourcesLength { get { int o = __p.__offset(4); return o != 0 ? __p.__vector_len(o) : 0; } }
        public int Versions(int j) { int o = __p.__offset(6); return o != 0 ? __p.bb.GetInt(__p.__vector(o) + j * 4) : (int)0; }
        public int VersionsLength { get { int o = __p.__offset(6); return o != 0 ? __p.__vector_len(o) : 0; } }

        public static void StartStaticVersions(FlatBufferBuilder builder) { builder.StartTable(2); }
        public static void AddSources(FlatBufferBuilder builder, VectorOffset sourcesOffset) { builder.AddOffset(0, sourcesOffset.Value, 0); }
        /// <summary>
        /// Ints are pushed in reverse because the builder writes backward, so the stored order
        /// matches data.
        /// </summary>
        public static VectorOffset CreateSourcesVector(FlatBufferBuilder builder, int[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddInt(data[i]); return builder.EndVector(); }
        public static void AddVersions(FlatBufferBuilder builder, VectorOffset versionsOffset) { builder.AddOffset(1, versionsOffset.Value, 0); }
        public static VectorOffset CreateVersionsVector(FlatBufferBuilder builder, int[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddInt(data[i]); return builder.EndVector(); }
        public static Offset<StaticVersions> EndStaticVersions(FlatBufferBuilder builder) { int o = builder.EndTable(); return new Offset<StaticVersions>(o); }
    }
}
