/*
 * Represents a FlatBuffers table of five ints: Id, ClanId, OpponentClanId, Relationship and Time.
 * Readers get 0 for any field the writer left out. Writers build the table between
 * StartClanRelationship and EndClanRelationship on a single builder.
 */
namespace dalbelix.data.model
{
    using global::System;
    using global::Google.FlatBuffers;

    public struct ClanRelationship : IFlatbufferObject
    {
        private Table __p;
        public ByteBuffer ByteBuffer { get { return __p.bb; } }
        public void __init(int _i, ByteBuffer _bb) { __p = new Table(_i, _bb); }
        public ClanRelationship __assign(int _i, ByteBuffer _bb) { __init(_i, _bb); return this; }

        /// <summary>
        /// __offset checks the vtable length before reading a slot. A table written with fewer
        /// slots therefore reads its missing later fields as 0 instead of reading past the vtable.
        /// </summary>
        public int Id { get { int o = __p.__offset(4); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int ClanId { get { int o = __p.__offset(6); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int OpponentClanId { get { int o = __p.__offset(8); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int Relationship { get { int o = __p.__offset(10); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int Time { get { int o = __p.__offset(12); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }

        public static void StartClanRelationship(FlatBufferBuilder builder) { builder.StartTable(5); }
        public static void AddId(FlatBufferBuilder builder, int id) { builder.AddInt(0, id, 0); }
        public static void AddClanId(FlatBufferBuilder builder, int clanId) { builder.AddInt(1, clanId, 0); }
        public static void AddOpponentClanId(FlatBufferBuilder builder, int opponentClanId) { builder.AddInt(2, opponentClanId, 0); }
        public static void AddRelationship(FlatBufferBuilder builder, int relationship) { builder.AddInt(3, relationship, 0); }
        public static void AddTime(FlatBufferBuilder builder, int time) { builder.AddInt(4, time, 0); }
        /// <summary>
        /// The returned Offset is only meaningful within the builder that produced it.
        /// </summary>
        public static Offset<ClanRelationship> EndClanRelationship(FlatBufferBuilder builder) { int o = builder.EndTable(); return new Offset<ClanRelationship>(o); }
    }
}
