/*
 * Holds one vector of 32-bit integers in slot 0 of a FlatBuffers table. The integers are stored
 * inline, so InterfaceIds(j) reads directly at vector start + j × 4 with no indirection. Build the
 * vector with CreateInterfaceIdsVector before StartShowInterfaceIds.
 */
namespace dalbelix.data.model
{
    using global::System;
    using global::Google.FlatBuffers;

    public struct ShowInterfaceIds : IFlatbufferObject
    {
        private Table __p;
        public ByteBuffer ByteBuffer { get { return __p.bb; } }
        public void __init(int _i, ByteBuffer _bb) { __p = new Table(_i, _bb); }
        public ShowInterfaceIds __assign(int _i, ByteBuffer _bb) { __init(_i, _bb); return this; }

        /// <summary>
        /// When the vector is absent, every j yields 0, so bound loops with InterfaceIdsLength,
        /// which is 0 in that case.
        /// </summary>
        public int InterfaceIds(int j) { int o = __p.__offset(4); return o != 0 ? __p.bb.GetInt(__p.__vector(o) + j * 4) : (int)0; }
        public int InterfaceIdsLength { get { int o = __p.__offset(4); return o != 0 ? __p.__vector_len(o) : 0; } }

        public static void StartShowInterfaceIds(FlatBufferBuilder builder) { builder.StartTable(1); }
        public static void AddInterfaceIds(FlatBufferBuilder builder, VectorOffset interfaceIdsOffset) { builder.AddOffset(0, interfaceIdsOffset.Value, 0); }
        public static VectorOffset CreateInterfaceIdsVector(FlatBufferBuilder builder, int[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddInt(data[i]); return builder.EndVector(); }
        public static Offset<ShowInterfaceIds> EndShowInterfaceIds(FlatBufferBuilder builder) { int o = builder.EndTable(); return new Offset<ShowInterfaceIds>(o); }
    }
}
