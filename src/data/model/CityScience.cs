/*
 * Reads and writes one record of three 32-bit integers (Id, CityId, ScienceId) as a FlatBuffers
 * table. Absent fields read as 0; writers call StartCityScience, the Add calls, then
 * EndCityScience.
 */
namespace dalbelix.data.model
{
    using global::System;
    using global::Google.FlatBuffers;

    public struct CityScience : IFlatbufferObject
    {
        /// <summary>
        /// Table view the properties read through; set by __init or __assign.
        /// </summary>
        private Table __p;
        public ByteBuffer ByteBuffer { get { return __p.bb; } }
        public void __init(int _i, ByteBuffer _bb) { __p = new Table(_i, _bb); }
        public CityScience __assign(int _i, ByteBuffer _bb) { __init(_i, _bb); return this; }

        public int Id { get { int o = __p.__offset(4); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int CityId { get { int o = __p.__offset(6); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        /// <summary>
        /// ScienceId is field 2 at vtable offset 4 + 4 = 8; omitted, it reads as 0.
        /// </summary>
        public int ScienceId { get { int o = __p.__offset(8); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }

        /// <summary>
        /// Three slots for field indexes 0 to 2.
        /// </summary>
        public static void StartCityScience(FlatBufferBuilder builder) { builder.StartTable(3); }
        public static void AddId(FlatBufferBuilder builder, int id) { builder.AddInt(0, id, 0); }
        public static void AddCityId(FlatBufferBuilder builder, int cityId) { builder.AddInt(1, cityId, 0); }
        public static void AddScienceId(FlatBufferBuilder builder, int scienceId) { builder.AddInt(2, scienceId, 0); }
        public static Offset<CityScience> EndCityScience(FlatBufferBuilder builder) { int o = builder.EndTable(); return new Offset<CityScience>(o); }
    }
}
