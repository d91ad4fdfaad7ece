/*
 * Reads and writes a trade lot record stored as a FlatBuffers table of eight 32-bit integers: an
 * id, a city id, Made, four offered resource amounts and a silver requirement. Reading works
 * through a view: __init or __assign points the struct at a table inside a ByteBuffer, and each
 * property finds its field through that table's vtable. Writing goes through a FlatBufferBuilder
 * in a fixed order: StartTradeLot, any of the Add methods, then EndTradeLot.
 */
namespace dalbelix.data.model
{
    using global::System;
    using global::Google.FlatBuffers;

    public struct TradeLot : IFlatbufferObject
    {
        /// <summary>
        /// This is the view's only state, a table position plus the buffer it reads. Nothing is
        /// copied out of the buffer, so the buffer must not change while the view is in use.
        /// </summary>
        private Table __p;
        public ByteBuffer ByteBuffer { get { return __p.bb; } }
        public void __init(int _i, ByteBuffer _bb) { __p = new Table(_i, _bb); }
        public TradeLot __assign(int _i, ByteBuffer _bb) { __init(_i, _bb); return this; }

        /// <summary>
        /// Vtable slot 4 belongs to field 0, and each later field adds 2, so OfferFood at slot 10
        /// is field 3 ((10-4)/2). When the vtable lacks the slot, __offset returns 0 and the getter
        /// falls back to 0.
        /// </summary>
        public int Id { get { int o = __p.__offset(4); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int CityId { get { int o = __p.__offset(6); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int Made { get { int o = __p.__offset(8); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int OfferFood { get { int o = __p.__offset(10); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int OfferIron { get { int o = __p.__offset(12); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int OfferStone { get { int o = __p.__offset(14); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int OfferWood { get { int o = __p.__offset(16); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int RequireSilver { get { int o = __p.__offset(18); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }

        /// <summary>
        /// The 8 is the number of field slots. The Add calls between this and EndTradeLot may come
        /// in any order, but no other table or string may be started in between.
        /// </summary>
        public static void StartTradeLot(FlatBufferBuilder builder) { builder.StartTable(8); }
        /// <summary>
        /// The last argument is the default. The builder skips a value equal to it unless
        /// ForceDefaults is set, and readers then return the same 0 anyway.
        /// </summary>
        public static void AddId(FlatBufferBuilder builder, int id) { builder.AddInt(0, id, 0); }
        public static void AddCityId(FlatBufferBuilder builder, int cityId) { builder.AddInt(1, cityId, 0); }
        public static void AddMade(FlatBufferBuilder builder, int made) { builder.AddInt(2, made, 0); }
        public static void AddOfferFood(FlatBufferBuilder builder, int offerFood) { builder.AddInt(3, offerFood, 0); }
        public static void AddOfferIron(FlatBufferBuilder builder, int offerIron) { builder.AddInt(4, offerIron, 0); }
        public static void AddOfferStone(FlatBufferBuilder builder, int offerStone) { builder.AddInt(5, offerStone, 0); }
        public static void AddOfferWood(FlatBufferBuilder builder, int offerWood) { builder.AddInt(6, offerWood, 0); }
        public static void AddRequireSilver(FlatBufferBuilder builder, int requireSilver) { builder.AddInt(7, requireSilver, 0); }
        /// <summary>
        /// EndTable writes the vtable and returns the table's position, which has meaning only
        /// inside this builder.
        /// </summary>
        public static Offset<TradeLot> EndTradeLot(FlatBufferBuilder builder) { int o = builder.EndTable(); return new Offset<TradeLot>(o); }
    }
}
