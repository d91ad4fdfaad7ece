/*
 * Reads and writes one record of five 32-bit integers (ids, a science id, a start time and a
 * finish time) as a FlatBuffers table. Missing fields read as 0. Writers call
 * StartCityQueueScience, then the Add calls, then EndCityQueueScience.
 */
namespace dalbelix.data.model
{
    using global::System;
    using global::Google.FlatBuffers;

    public struct CityQueueScience : IFlatbufferObject
    {
        /// <summary>
        /// Table view used by every property; __init or __assign must set it first.
        /// </summary>
        private Table __p;
        public ByteBuffer ByteBuffer { get { return __p.bb; } }
        public void __init(int _i, ByteBuffer _bb) { __p = new Table(_i, _bb); }
        public CityQueueScience __assign(int _i, ByteBuffer _bb) { __init(_i, _bb); return this; }

        public int Id { get { int o = __p.__offset(4); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int CityBuildingId { get { int o = __p.__offset(6); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        /// <summary>
        /// The vtable offset is 4 + 2 × field index, so FinishTime, field 2, is at 4 + 4 = 8; an
        /// absent value reads as 0.
        /// </summary>
        public int FinishTime { get { int o = __p.__offset(8); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int ScienceId { get { int o = __p.__offset(10); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int StartTime { get { int o = __p.__offset(12); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }

        /// <summary>
        /// Five slots for field indexes 0 to 4, closed by EndCityQueueScience before another table
        /// is begun.
        /// </summary>
        public static void StartCityQueueScience(FlatBufferBuilder builder) { builder.StartTable(5); }
        public static void AddId(FlatBufferBuilder builder, int id) { builder.AddInt(0, id, 0); }
        public static void AddCityBuildingId(FlatBufferBuilder builder, int cityBuildingId) { builder.AddInt(1, cityBuildingId, 0); }
        public static void AddFinishTime(FlatBufferBuilder builder, int finishTime) { builder.AddInt(2, finishTime, 0); }
        public static void AddScienceId(FlatBufferBuilder builder, int scienceId) { builder.AddInt(3, scienceId, 0); }
        public static void AddStartTime(FlatBufferBuilder builder, int startTime) { builder.AddInt(4, startTime, 0); }
        public static Offset<CityQueueScience> EndCityQueueScience(FlatBufferBuilder builder) { int o = builder.EndTable(); return new Offset<CityQueueScience>(o); }
    }
}
