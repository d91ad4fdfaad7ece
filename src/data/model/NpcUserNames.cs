/*
 * Accesses and builds a two-field FlatBuffers table that pairs an int Id with a
 * ServerLocalizedString user name. The name table must be ended before StartNpcUserNames, because
 * the builder cannot nest objects. A missing Id reads 0 and a missing name reads null.
 */
namespace dalbelix.data.model
{
    using global::System;
    using global::Google.FlatBuffers;

    public struct NpcUserNames : IFlatbufferObject
    {
        private Table __p;
        public ByteBuffer ByteBuffer { get { return __p.bb; } }
        public void __init(int _i, ByteBuffer _bb) { __p = new Table(_i, _bb); }
        public NpcUserNames __assign(int _i, ByteBuffer _bb) { __init(_i, _bb); return this; }

        public int Id { get { int o = __p.__offset(4); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        /// <summary>
        /// Returns null only when slot 1 is absent. Otherwise the returned struct reads the child
        /// table from this same buffer.
        /// </summary>
        public ServerLocalizedString? UserName { get { int o = __p.__offset(6); return o != 0 ? (ServerLocalizedString?)(new ServerLocalizedString()).__assign(__p.__indirect(o + __p.bb_pos), __p.bb) : null; } }

        public static void StartNpcUserNames(FlatBufferBuilder builder) { builder.StartTable(2); }
        public static void AddId(FlatBufferBuilder builder, int id) { builder.AddInt(0, id, 0); }
        /// <summary>
        /// Slot 1 corresponds to vtable offset 6, which UserName reads.
        /// </summary>
        public static void AddUserName(FlatBufferBuilder builder, Offset<ServerLocalizedString> userNameOffset) { builder.AddOffset(1, userNameOffset.Value, 0); }
        public static Offset<NpcUserNames> EndNpcUserNames(FlatBufferBuilder builder) { int o = builder.EndTable(); return new Offset<NpcUserNames>(o); }
    }
}
