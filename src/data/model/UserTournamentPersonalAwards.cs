/*
 * Reads and writes a FlatBuffers table whose one field is an int Id. Reading needs __init or
 * __assign first; writing runs StartUserTournamentPersonalAwards, AddId and
 * EndUserTournamentPersonalAwards.
 */
namespace dalbelix.data.model
{
    using global::System;
    using global::Google.FlatBuffers;

    public struct UserTournamentPersonalAwards : IFlatbufferObject
    {
        private Table __p;
        public ByteBuffer ByteBuffer { get { return __p.bb; } }
        public void __init(int _i, ByteBuffer _bb) { __p = new Table(_i, _bb); }
        public UserTournamentPersonalAwards __assign(int _i, ByteBuffer _bb) { __init(_i, _bb); return this; }

        /// <summary>
        /// Before __init or __assign the struct holds no buffer, so reading Id at that point fails.
        /// </summary>
        public int Id { get { int o = __p.__offset(4); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }

        public static void StartUserTournamentPersonalAwards(FlatBufferBuilder builder) { builder.StartTable(1); }
        public static void AddId(FlatBufferBuilder builder, int id) { builder.AddInt(0, id, 0); }
        public static Offset<UserTournamentPersonalAwards> EndUserTournamentPersonalAwards(FlatBufferBuilder builder) { int o = builder.EndTable(); return new Offset<UserTournamentPersonalAwards>(o); }
    }
}
