/*
 * Reads and writes one city building record stored as a FlatBuffers table of ten 32-bit integer
 * fields. A reader binds the struct to a table position in a buffer with __init or __assign, and
 * each property then finds its field through the table's vtable, returning 0 when the field is
 * absent. A writer calls StartCityBuilding, any of the Add methods in any order, then
 * EndCityBuilding, and passes the returned offset to an enclosing table, a vector or the buffer
 * root.
 */
namespace dalbelix.data.model
{
    using global::System;
    using global::Google.FlatBuffers;

    public struct CityBuilding : IFlatbufferObject
    {
        /// <summary>
        /// Table view (buffer plus table start) that every property reads through; it holds nothing
        /// useful until __init or __assign has set it.
        /// </summary>
        private Table __p;
        public ByteBuffer ByteBuffer { get { return __p.bb; } }
        public void __init(int _i, ByteBuffer _bb) { __p = new Table(_i, _bb); }
        /// <summary>
        /// Rebinds to a new table position and returns the rebound value, so one variable can be
        /// reused while walking many records and read in the same expression.
        /// </summary>
        public CityBuilding __assign(int _i, ByteBuffer _bb) { __init(_i, _bb); return this; }

        /// <summary>
        /// Each field's vtable offset is 4 + 2 × its field index: Id is field 0 at 4, and
        /// RestoreTime, field 9, is at 4 + 18 = 22. __offset gives 0 for a field the writer left
        /// out, which reads back as 0, so a stored 0 and a missing field cannot be told apart.
        /// </summary>
        public int Id { get { int o = __p.__offset(4); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int BuildingId { get { int o = __p.__offset(6); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int CityId { get { int o = __p.__offset(8); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int DestroyBuildingId { get { int o = __p.__offset(10); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int DestroyTime { get { int o = __p.__offset(12); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int LocationId { get { int o = __p.__offset(14); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int ResearchFinish { get { int o = __p.__offset(16); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int ResearchId { get { int o = __p.__offset(18); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int ResearchStart { get { int o = __p.__offset(20); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int RestoreTime { get { int o = __p.__offset(22); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }

        /// <summary>
        /// Reserves ten field slots, matching field indexes 0 to 9 below; it must come before any
        /// Add call, and EndCityBuilding must close the table before another one is started on the
        /// same builder.
        /// </summary>
        public static void StartCityBuilding(FlatBufferBuilder builder) { builder.StartTable(10); }
        /// <summary>
        /// The last argument is the default: a value equal to 0 is not written unless the builder
        /// forces defaults, and readers still see 0 through the missing-field path.
        /// </summary>
        public static void AddId(FlatBufferBuilder builder, int id) { builder.AddInt(0, id, 0); }
        public static void AddBuildingId(FlatBufferBuilder builder, int buildingId) { builder.AddInt(1, buildingId, 0); }
        public static void AddCityId(FlatBufferBuilder builder, int cityId) { builder.AddInt(2, cityId, 0); }
        public static void AddDestroyBuildingId(FlatBufferBuilder builder, int destroyBuildingId) { builder.AddInt(3, destroyBuildingId, 0); }
        public static void AddDestroyTime(FlatBufferBuilder builder, int destroyTime) { builder.AddInt(4, destroyTime, 0); }
        public static void AddLocationId(FlatBufferBuilder builder, int locationId) { builder.AddInt(5, locationId, 0); }
        public static void AddResearchFinish(FlatBufferBuilder builder, int researchFinish) { builder.AddInt(6, researchFinish, 0); }
        public static void AddResearchId(FlatBufferBuilder builder, int researchId) { builder.AddInt(7, researchId, 0); }
        public static void AddResearchStart(FlatBufferBuilder builder, int researchStart) { builder.AddInt(8, researchStart, 0); }
        public static void AddRestoreTime(FlatBufferBuilder builder, int restoreTime) { builder.AddInt(9, restoreTime, 0); }
        public static Offset<CityBuilding> EndCityBuilding(FlatBufferBuilder builder) { int o = builder.EndTable(); return new Offset<CityBuilding>(o); }
    }
}
