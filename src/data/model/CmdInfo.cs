/*
 * Holds a FlatBuffers table with a vector of CmdInfoField tables and a DynamicDataFieldModifiers
 * Type stored as a signed byte. To build one, end each field table first. Then call
 * CreateFieldsVector, StartCmdInfo, AddFields, AddType and EndCmdInfo.
 */
namespace dalbelix.data.model
{
    using global::System;
    using global::Google.FlatBuffers;

    public struct CmdInfo : IFlatbufferObject
    {
        private Table __p;
        public ByteBuffer ByteBuffer { get { return __p.bb; } }
        public void __init(int _i, ByteBuffer _bb) { __p = new Table(_i, _bb); }
        public CmdInfo __assign(int _i, ByteBuffer _bb) { __init(_i, _bb); return this; }

        /// <summary>
        /// Fields(j) reads the j-th 4-byte offset in the vector and follows it to a CmdInfoField
        /// table. j should lie in 0 to FieldsLength − 1.
        /// </summary>
        public CmdInfoField? Fields(int j) { int o = __p.__offset(4); return o != 0 ? (CmdInfoField?)(new CmdInfoField()).__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
        public int FieldsLength { get { int o = __p.__offset(4); return o != 0 ? __p.__vector_len(o) : 0; } }
        public DynamicDataFieldModifiers Type { get { int o = __p.__offset(6); return o != 0 ? (DynamicDataFieldModifiers)__p.bb.GetSbyte(o + __p.bb_pos) : DynamicDataFieldModifiers.Update; } }

        public static void StartCmdInfo(FlatBufferBuilder builder) { builder.StartTable(2); }
        public static void AddFields(FlatBufferBuilder builder, VectorOffset fieldsOffset) { builder.AddOffset(0, fieldsOffset.Value, 0); }
        /// <summary>
        /// The builder writes back to front, so the loop adds offsets from last to first to keep
        /// the vector in the order of data.
        /// </summary>
        public static VectorOffset CreateFieldsVector(FlatBufferBuilder builder, Offset<CmdInfoField>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
        public static void AddType(FlatBufferBuilder builder, DynamicDataFieldModifiers type) { builder.AddSbyte(1, (sbyte)type, 0); }
        public static Offset<CmdInfo> EndCmdInfo(FlatBufferBuilder builder) { int o = builder.EndTable(); return new Offset<CmdInfo>(o); }
    }
}
