/*
 * Reads and writes one clan attack army record as a FlatBuffers table. The getters look up each
 * field through the table's vtable, and the static methods append a new table to a
 * FlatBufferBuilder. To write one, create the TroopsJson string first. Then call
 * StartClanAttackArmy, any of the Add methods and EndClanAttackArmy, and store the returned offset
 * in a parent object or use it to finish the buffer.
 */
namespace dalbelix.data.model
{
    using global::System;
    using global::Google.FlatBuffers;

    public struct ClanAttackArmy : IFlatbufferObject
    {
        private Table __p;
        public ByteBuffer ByteBuffer { get { return __p.bb; } }
        public void __init(int _i, ByteBuffer _bb) { __p = new Table(_i, _bb); }
        public ClanAttackArmy __assign(int _i, ByteBuffer _bb) { __init(_i, _bb); return this; }

        /// <summary>
        /// Each getter passes its vtable slot to __offset, which returns 0 when the field was not
        /// written, and an absent int then reads as 0. The slot is 4 + 2 × field index, so field 0
        /// uses 4.
        /// </summary>
        public int Id { get { int o = __p.__offset(4); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int ClanAttackId { get { int o = __p.__offset(6); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int HomeCityId { get { int o = __p.__offset(8); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int TimeAtMarch { get { int o = __p.__offset(10); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public string TroopsJson { get { int o = __p.__offset(12); return o != 0 ? __p.__string(o + __p.bb_pos) : null; } }
        public int UserId { get { int o = __p.__offset(14); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }

        public static void StartClanAttackArmy(FlatBufferBuilder builder) { builder.StartTable(6); }
        public static void AddId(FlatBufferBuilder builder, int id) { builder.AddInt(0, id, 0); }
        public static void AddClanAttackId(FlatBufferBuilder builder, int clanAttackId) { builder.AddInt(1, clanAttackId, 0); }
        public static void AddHomeCityId(FlatBufferBuilder builder, int homeCityId) { builder.AddInt(2, homeCityId, 0); }
        public static void AddTimeAtMarch(FlatBufferBuilder builder, int timeAtMarch) { builder.AddInt(3, timeAtMarch, 0); }
        public static void AddTroopsJson(FlatBufferBuilder builder, StringOffset troopsJsonOffset) { builder.AddOffset(4, troopsJsonOffset.Value, 0); }
        public static void AddUserId(FlatBufferBuilder builder, int userId) { builder.AddInt(5, userId, 0); }
        public static Offset<ClanAttackArmy> EndClanAttackArmy(FlatBufferBuilder builder) { int o = builder.EndTable(); return new Offset<ClanAttackArmy>(o); }
    }
}
