/*
 * Gives typed access to one FlatBuffers table of four ints (Id, CityLevel, IsVisible,
 * MaterialType) and holds the builder calls that write it. Each getter looks up its vtable slot
 * and reads the int at the table position plus that offset. Each Add writes to the matching slot
 * index, 0 to 3, and must be called between StartHeroCityMaterialProbStatic and
 * EndHeroCityMaterialProbStatic on the same builder.
 */
namespace dalbelix.data.model
{
    using global::System;
    using global::Google.FlatBuffers;

    public struct HeroCityMaterialProbStatic : IFlatbufferObject
    {
        private Table __p;
        public ByteBuffer ByteBuffer { get { return __p.bb; } }
        public void __init(int _i, ByteBuffer _bb) { __p = new Table(_i, _bb); }
        public HeroCityMaterialProbStatic __assign(int _i, ByteBuffer _bb) { __init(_i, _bb); return this; }

        public int Id { get { int o = __p.__offset(4); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int CityLevel { get { int o = __p.__offset(6); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        /// <summary>
        /// IsVisible is an int, not a bool, and an absent field reads the same as a stored 0.
        /// </summary>
        public int IsVisible { get { int o = __p.__offset(8); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int MaterialType { get { int o = __p.__offset(10); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }

        /// <summary>
        /// The slot count 4 must equal the highest Add index plus one.
        /// </summary>
        public static void StartHeroCityMaterialProbStatic(FlatBufferBuilder builder) { builder.StartTable(4); }
        public static void AddId(FlatBufferBuilder builder, int id) { builder.AddInt(0, id, 0); }
        public static void AddCityLevel(FlatBufferBuilder builder, int cityLevel) { builder.AddInt(1, cityLevel, 0); }
        public static void AddIsVisible(FlatBufferBuilder builder, int isVisible) { builder.AddInt(2, isVisible, 0); }
        public static void AddMaterialType(FlatBufferBuilder builder, int materialType) { builder.AddInt(3, materialType, 0); }
        public static Offset<HeroCityMaterialProbStatic> EndHeroCityMaterialProbStatic(FlatBufferBuilder builder) { int o = builder.EndTable(); return new Offset<HeroCityMaterialProbStatic>(o); }
    }
}
