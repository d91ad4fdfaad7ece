/*
 * Reads and writes one record of nine 32-bit integers (a clan, source and target ids, a mission
 * type, a slot count and two times) as a FlatBuffers table. A reader binds it with __init or
 * __assign, and every property returns 0 when its field is missing. A writer calls
 * StartClanAttack, the Add methods in any order, then EndClanAttack, and passes the offset on to
 * the enclosing structure.
 */
namespace dalbelix.data.model
{
    using global::System;
    using global::Google.FlatBuffers;

    public struct ClanAttack : IFlatbufferObject
    {
        /// <summary>
        /// Table view that every property reads through; meaningful only after __init or __assign.
        /// </summary>
        private Table __p;
        public ByteBuffer ByteBuffer { get { return __p.bb; } }
        public void __init(int _i, ByteBuffer _bb) { __p = new Table(_i, _bb); }
        /// <summary>
        /// Rebinds to another table position and returns the rebound value, letting one variable
        /// walk a vector of attacks.
        /// </summary>
        public ClanAttack __assign(int _i, ByteBuffer _bb) { __init(_i, _bb); return this; }

        /// <summary>
        /// A field's vtable offset is 4 + 2 × its index: Id is field 0 at 4, and StartTime, field
        /// 8, is at 4 + 16 = 20.
        /// </summary>
        public int Id { get { int o = __p.__offset(4); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int ClanId { get { int o = __p.__offset(6); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int CreateTime { get { int o = __p.__offset(8); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int DestCityId { get { int o = __p.__offset(10); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int InitiatorCityId { get { int o = __p.__offset(12); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int InitiatorUserId { get { int o = __p.__offset(14); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int MissionType { get { int o = __p.__offset(16); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        /// <summary>
        /// SlotsCount is field 7 at offset 18; an unwritten count reads as 0, the same as a stored
        /// 0.
        /// </summary>
        public int SlotsCount { get { int o = __p.__offset(18); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int StartTime { get { int o = __p.__offset(20); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }

        /// <summary>
        /// Nine slots for field indexes 0 to 8; every Add call must fall between this and
        /// EndClanAttack.
        /// </summary>
        public static void StartClanAttack(FlatBufferBuilder builder) { builder.StartTable(9); }
        /// <summary>
        /// A value equal to the default 0 is left out of the buffer unless the builder forces
        /// defaults, and it still reads back as 0.
        /// </summary>
        public static void AddId(FlatBufferBuilder builder, int id) { builder.AddInt(0, id, 0); }
        public static void AddClanId(FlatBufferBuilder builder, int clanId) { builder.AddInt(1, clanId, 0); }
        public static void AddCreateTime(FlatBufferBuilder builder, int createTime) { builder.AddInt(2, createTime, 0); }
        public static void AddDestCityId(FlatBufferBuilder builder, int destCityId) { builder.AddInt(3, destCityId, 0); }
        public static void AddInitiatorCityId(FlatBufferBuilder builder, int initiatorCityId) { builder.AddInt(4, initiatorCityId, 0); }
        public static void AddInitiatorUserId(FlatBufferBuilder builder, int initiatorUserId) { builder.AddInt(5, initiatorUserId, 0); }
        public static void AddMissionType(FlatBufferBuilder builder, int missionType) { builder.AddInt(6, missionType, 0); }
        public static void AddSlotsCount(FlatBufferBuilder builder, int slotsCount) { builder.AddInt(7, slotsCount, 0); }
        public static void AddStartTime(FlatBufferBuilder builder, int startTime) { builder.AddInt(8, startTime, 0); }
        /// <summary>
        /// Closes the table and returns its offset within this builder's buffer.
        /// </summary>
        public static Offset<ClanAttack> EndClanAttack(FlatBufferBuilder builder) { int o = builder.EndTable(); return new Offset<ClanAttack>(o); }
    }
}
