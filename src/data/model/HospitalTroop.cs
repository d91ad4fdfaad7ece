/*
 * Reads and builds a FlatBuffers table of three ints: Id, TroopCount and TroopId. The getters fall
 * back to 0 for a missing field. Building runs StartHospitalTroop, the Add calls, then
 * EndHospitalTroop.
 */
namespace dalbelix.data.model
{
    using global::System;
    using global::Google.FlatBuffers;

    public struct HospitalTroop : IFlatbufferObject
    {
        private Table __p;
        public ByteBuffer ByteBuffer { get { return __p.bb; } }
        public void __init(int _i, ByteBuffer _bb) { __p = new Table(_i, _bb); }
        public HospitalTroop __assign(int _i, ByteBuffer _bb) { __init(_i, _bb); return this; }

        public int Id { get { int o = __p.__offset(4); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int TroopCount { get { int o = __p.__offset(6); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int TroopId { get { int o = __p.__offset(8); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }

        /// <summary>
        /// Reserves three slots. A TroopCount of 0 is skipped as a default and reads back as 0.
        /// </summary>
        public static void StartHospitalTroop(FlatBufferBuilder builder) { builder.StartTable(3); }
        public static void AddId(FlatBufferBuilder builder, int id) { builder.AddInt(0, id, 0); }
        public static void AddTroopCount(FlatBufferBuilder builder, int troopCount) { builder.AddInt(1, troopCount, 0); }
        public static void AddTroopId(FlatBufferBuilder builder, int troopId) { builder.AddInt(2, troopId, 0); }
        public static Offset<HospitalTroop> EndHospitalTroop(FlatBufferBuilder builder) { int o = builder.EndTable(); return new Offset<HospitalTroop>(o); }
    }
}
