/*
 * A FlatBuffers view of one army record. The getters read each field straight from the shared
 * ByteBuffer through the table's vtable and return 0 when the field is absent. The static Start,
 * Add and End methods write a record with a FlatBufferBuilder. Writing calls StartArmy, then any
 * of the Add methods, then EndArmy.
 */
namespace dalbelix.data.model
{
    using global::System;
    using global::Google.FlatBuffers;

    public partial struct Army : IFlatbufferObject
    {
        /// <summary>
        /// Holds the buffer and the table's position in it; the struct reads through it on each
        /// access and keeps no field values of its own.
        /// </summary>
        private Table __p;
        public ByteBuffer ByteBuffer { get { return __p.bb; } }
        /// <summary>
        /// Must run, directly or through __assign, before any property is read, because every
        /// getter reads through __p.
        /// </summary>
        public void __init(int _i, ByteBuffer _bb) { __p = new Table(_i, _bb); }
        /// <summary>
        /// Reuses this value for another table position, so one Army can walk a vector's rows.
        /// </summary>
        public Army __assign(int _i, ByteBuffer _bb) { __init(_i, _bb); return this; }

        /// <summary>
        /// Each vtable slot n sits at byte 4 + 2n, so Id, slot 0, reads offset 4, and UserId, slot
        /// 21, reads 4 + 42 = 46. __offset returns 0 for a field the writer left out, and the
        /// getter then returns 0, so a stored 0 and a missing field read the same.
        /// </summary>
        public int Id { get { int o = __p.__offset(4); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int Aim1 { get { int o = __p.__offset(6); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int ClanAttack { get { int o = __p.__offset(8); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int DestCityId { get { int o = __p.__offset(10); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int DestCoordinates { get { int o = __p.__offset(12); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int HeroId { get { int o = __p.__offset(14); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int HomeCityId { get { int o = __p.__offset(16); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int InitiatorArmyId { get { int o = __p.__offset(18); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int LastCityId { get { int o = __p.__offset(20); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int LastCoordinates { get { int o = __p.__offset(22); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int MissionType { get { int o = __p.__offset(24); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int MoveFinish { get { int o = __p.__offset(26); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int MoveStart { get { int o = __p.__offset(28); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int NeedClanHelp { get { int o = __p.__offset(30); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int SendMissionType { get { int o = __p.__offset(32); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int StationedCityId { get { int o = __p.__offset(34); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        /// <summary>
        /// The Store fields are floats with the same rule: an absent field reads as 0.0f.
        /// </summary>
        public float StoreFood { get { int o = __p.__offset(36); return o != 0 ? __p.bb.GetFloat(o + __p.bb_pos) : (float)0.0f; } }
        public float StoreIron { get { int o = __p.__offset(38); return o != 0 ? __p.bb.GetFloat(o + __p.bb_pos) : (float)0.0f; } }
        public float StoreSilver { get { int o = __p.__offset(40); return o != 0 ? __p.bb.GetFloat(o + __p.bb_pos) : (float)0.0f; } }
        public float StoreStone { get { int o = __p.__offset(42); return o != 0 ? __p.bb.GetFloat(o + __p.bb_pos) : (float)0.0f; } }
        public float StoreWood { get { int o = __p.__offset(44); return o != 0 ? __p.bb.GetFloat(o + __p.bb_pos) : (float)0.0f; } }
        public int UserId { get { int o = __p.__offset(46); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }

        /// <summary>
        /// 22 is the number of field slots, 0 to 21, matching the Add methods below; a new field
        /// needs this count raised with it.
        /// </summary>
        public static void StartArmy(FlatBufferBuilder builder) { builder.StartTable(22); }
        /// <summary>
        /// The first argument is the slot and the last the default. By the FlatBuffers rule, a
        /// value equal to the default is not written unless the builder forces defaults, which the
        /// 0 fallback in the getters covers.
        /// </summary>
        public static void AddId(FlatBufferBuilder builder, int id) { builder.AddInt(0, id, 0); }
        public static void AddAim1(FlatBufferBuilder builder, int aim1) { builder.AddInt(1, aim1, 0); }
        public static void AddClanAttack(FlatBufferBuilder builder, int clanAttack) { builder.AddInt(2, clanAttack, 0); }
        public static void AddDestCityId(FlatBufferBuilder builder, int destCityId) { builder.AddInt(3, destCityId, 0); }
        public static void AddDestCoordinates(FlatBufferBuilder builder, int destCoordinates) { builder.AddInt(4, destCoordinates, 0); }
        public static void AddHeroId(FlatBufferBuilder builder, int heroId) { builder.AddInt(5, heroId, 0); }
        public static void AddHomeCityId(FlatBufferBuilder builder, int homeCityId) { builder.AddInt(6, homeCityId, 0); }
        public static void AddInitiatorArmyId(FlatBufferBuilder builder, int initiatorArmyId) { builder.AddInt(7, initiatorArmyId, 0); }
        public static void AddLastCityId(FlatBufferBuilder builder, int lastCityId) { builder.AddInt(8, lastCityId, 0); }
        public static void AddLastCoordinates(FlatBufferBuilder builder, int lastCoordinates) { builder.AddInt(9, lastCoordinates, 0); }
        public static void AddMissionType(FlatBufferBuilder builder, int missionType) { builder.AddInt(10, missionType, 0); }
        public static void AddMoveFinish(FlatBufferBuilder builder, int moveFinish) { builder.AddInt(11, moveFinish, 0); }
        public static void AddMoveStart(FlatBufferBuilder builder, int moveStart) { builder.AddInt(12, moveStart, 0); }
        public static void AddNeedClanHelp(FlatBufferBuilder builder, int needClanHelp) { builder.AddInt(13, needClanHelp, 0); }
        public static void AddSendMissionType(FlatBufferBuilder builder, int sendMissionType) { builder.AddInt(14, sendMissionType, 0); }
        public static void AddStationedCityId(FlatBufferBuilder builder, int stationedCityId) { builder.AddInt(15, stationedCityId, 0); }
        /// <summary>
        /// Float slots 16 to 20 are written with AddFloat and read back with GetFloat; the slot
        /// type must match on both sides.
        /// </summary>
        public static void AddStoreFood(FlatBufferBuilder builder, float storeFood) { builder.AddFloat(16, storeFood, 0.0f); }
        public static void AddStoreIron(FlatBufferBuilder builder, float storeIron) { builder.AddFloat(17, storeIron, 0.0f); }
        public static void AddStoreSilver(FlatBufferBuilder builder, float storeSilver) { builder.AddFloat(18, storeSilver, 0.0f); }
        public static void AddStoreStone(FlatBufferBuilder builder, float storeStone) { builder.AddFloat(19, storeStone, 0.0f); }
        public static void AddStoreWood(FlatBufferBuilder builder, float storeWood) { builder.AddFloat(20, storeWood, 0.0f); }
        public static void AddUserId(FlatBufferBuilder builder, int userId) { builder.AddInt(21, userId, 0); }
        /// <summary>
        /// Closes the table started by StartArmy and writes its vtable. The returned offset is what
        /// a parent vector or table stores to reach this army.
        /// </summary>
        public static Offset<Army> EndArmy(FlatBufferBuilder builder) { int o = builder.EndTable(); return new Offset<Army>(o); }
    }
}
