/*
 * Pairs an FName string with an FValue int vector in a FlatBuffers table. Build the string and the
 * vector first, then pass them to AddFName and AddFValue between StartCmdInfoField and
 * EndCmdInfoField.
 */
namespace dalbelix.data.model
{
    using global::System;
    using global::Google.FlatBuffers;

    public struct CmdInfoField : IFlatbufferObject
    {
        private Table __p;
        public ByteBuffer ByteBuffer { get { return __p.bb; } }
        public void __init(int _i, ByteBuffer _bb) { __p = new Table(_i, _bb); }
        public CmdInfoField __assign(int _i, ByteBuffer _bb) { __init(_i, _bb); return this; }

        public string FName { get { int o = __p.__offset(4); return o != 0 ? __p.__string(o + __p.bb_pos) : null; } }
        /// <summary>
        /// Element j sits at the start of the vector plus 4 × j, so j = 2 reads bytes 8 to 11. A
        /// missing vector gives 0 for any j and a length of 0.
        /// </summary>
        public int FValue(int j) { int o = __p.__offset(6); return o != 0 ? __p.bb.GetInt(__p.__vector(o) + j * 4) : (int)0; }
        public int FValueLength { get { int o = __p.__offset(6); return o != 0 ? __p.__vector_len(o) : 0; } }

        public static void StartCmdInfoField(FlatBufferBuilder builder) { builder.StartTable(2); }
        public static void AddFName(FlatBufferBuilder builder, StringOffset fNameOffset) { builder.AddOffset(0, fNameOffset.Value, 0); }
        public static void AddFValue(FlatBufferBuilder builder, VectorOffset fValueOffset) { builder.AddOffset(1, fValueOffset.Value, 0); }
        public static VectorOffset CreateFValueVector(FlatBufferBuilder builder, int[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddInt(data[i]); return builder.EndVector(); }
        public static Offset<CmdInfoField> EndCmdInfoField(FlatBufferBuilder builder) { int o = builder.EndTable(); return new Offset<CmdInfoField>(o); }
    }
}
