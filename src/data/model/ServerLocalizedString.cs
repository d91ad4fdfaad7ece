/*
 * Wraps a FlatBuffers table holding an integer Id in slot 0 and a vector of strings, Subst, in
 * slot 1, read lazily after __init or __assign. To write one, create the strings and then the
 * vector with CreateSubstVector before calling StartServerLocalizedString, the Add methods and
 * EndServerLocalizedString.
 */
namespace dalbelix.data.model
{
    using global::System;
    using global::Google.FlatBuffers;

    public struct ServerLocalizedString : IFlatbufferObject
    {
        private Table __p;
        public ByteBuffer ByteBuffer { get { return __p.bb; } }
        public void __init(int _i, ByteBuffer _bb) { __p = new Table(_i, _bb); }
        public ServerLocalizedString __assign(int _i, ByteBuffer _bb) { __init(_i, _bb); return this; }

        public int Id { get { int o = __p.__offset(4); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        /// <summary>
        /// Element j's offset sits at vector start + j × 4 (j = 2 gives +8) and is followed to its
        /// string. j is not checked against SubstLength, and a missing vector returns null.
        /// </summary>
        public string Subst(int j) { int o = __p.__offset(6); return o != 0 ? __p.__string(__p.__vector(o) + j * 4) : null; }
        public int SubstLength { get { int o = __p.__offset(6); return o != 0 ? __p.__vector_len(o) : 0; } }

        public static void StartServerLocalizedString(FlatBufferBuilder builder) { builder.StartTable(2); }
        public static void AddId(FlatBufferBuilder builder, int id) { builder.AddInt(0, id, 0); }
        public static void AddSubst(FlatBufferBuilder builder, VectorOffset substOffset) { builder.AddOffset(1, substOffset.Value, 0); }
        /// <summary>
        /// Offsets are pushed from last to first because the builder fills its buffer backwards, so
        /// data[0] ends up as element 0.
        /// </summary>
        public static VectorOffset CreateSubstVector(FlatBufferBuilder builder, StringOffset[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
        public static Offset<ServerLocalizedString> EndServerLocalizedString(FlatBufferBuilder builder) { int o = builder.EndTable(); return new Offset<ServerLocalizedString>(o); }
    }
}
