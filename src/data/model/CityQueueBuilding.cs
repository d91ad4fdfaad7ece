/*
 * Reads and writes one record of six 32-bit integers (ids, a location, a start time and a build
 * time) as a FlatBuffers table. A reader binds the struct with __init or __assign and gets 0 for
 * any field the writer omitted. A writer calls StartCityQueueBuilding, the Add methods in any
 * order, then EndCityQueueBuilding, and stores the returned offset in an enclosing structure.
 */
namespace dalbelix.data.model
{
    using global::System;
    using global::Google.FlatBuffers;

    public struct CityQueueBuilding : IFlatbufferObject
    {
        /// <summary>
        /// Table view that every property reads through; it is meaningful only after __init or
        /// __assign.
        /// </summary>
        private Table __p;
        public ByteBuffer ByteBuffer { get { return __p.bb; } }
        public void __init(int _i, ByteBuffer _bb) { __p = new Table(_i, _bb); }
        public CityQueueBuilding __assign(int _i, ByteBuffer _bb) { __init(_i, _bb); return this; }

        /// <summary>
        /// Each field's vtable offset is 4 + 2 × its index: StartTime, field 5, is at 4 + 10 = 14.
        /// An absent field reads as 0.
        /// </summary>
        public int Id { get { int o = __p.__offset(4); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int BuildingId { get { int o = __p.__offset(6); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int BuildTime { get { int o = __p.__offset(8); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int CityId { get { int o = __p.__offset(10); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int LocationId { get { int o = __p.__offset(12); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int StartTime { get { int o = __p.__offset(14); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }

        /// <summary>
        /// Six slots for field indexes 0 to 5; every Add call must fall between this and
        /// EndCityQueueBuilding.
        /// </summary>
        public static void StartCityQueueBuilding(FlatBufferBuilder builder) { builder.StartTable(6); }
        /// <summary>
        /// A value equal to the default 0 is left out of the buffer unless defaults are forced, yet
        /// it still reads back as 0.
        /// </summary>
        public static void AddId(FlatBufferBuilder builder, int id) { builder.AddInt(0, id, 0); }
        public static void AddBuildingId(FlatBufferBuilder builder, int buildingId) { builder.AddInt(1, buildingId, 0); }
        public static void AddBuildTime(FlatBufferBuilder builder, int buildTime) { builder.AddInt(2, buildTime, 0); }
        public static void AddCityId(FlatBufferBuilder builder, int cityId) { builder.AddInt(3, cityId, 0); }
        public static void AddLocationId(FlatBufferBuilder builder, int locationId) { builder.AddInt(4, locationId, 0); }
        public static void AddStartTime(FlatBufferBuilder builder, int startTime) { builder.AddInt(5, startTime, 0); }
        public static Offset<CityQueueBuilding> EndCityQueueBuilding(FlatBufferBuilder builder) { int o = builder.EndTable(); return new Offset<CityQueueBuilding>(o); }
    }
}
