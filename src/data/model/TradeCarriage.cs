/*
 * Wraps a fifteen-slot FlatBuffers table with ten int fields and five float fields. Each getter
 * looks up its slot in the vtable and reads the scalar in place, returning 0 when the slot is
 * absent. To build one, call StartTradeCarriage, then any subset of the Add methods in any order,
 * then EndTradeCarriage. The slot index passed by each Add must match the vtable offset its getter
 * reads, or values land in the wrong field.
 */
namespace dalbelix.data.model
{
    using global::System;
    using global::Google.FlatBuffers;

    public struct TradeCarriage : IFlatbufferObject
    {
        private Table __p;
        public ByteBuffer ByteBuffer { get { return __p.bb; } }
        public void __init(int _i, ByteBuffer _bb) { __p = new Table(_i, _bb); }
        public TradeCarriage __assign(int _i, ByteBuffer _bb) { __init(_i, _bb); return this; }

        /// <summary>
        /// Vtable offsets are 4 + 2 * slot, so Id in slot 0 reads offset 4 and StoreWood in slot 14
        /// reads offset 32.
        /// </summary>
        public int Id { get { int o = __p.__offset(4); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int CarriageCount { get { int o = __p.__offset(6); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int DestCityId { get { int o = __p.__offset(8); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int DestCoordinates { get { int o = __p.__offset(10); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int FromMarket { get { int o = __p.__offset(12); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int HomeCityId { get { int o = __p.__offset(14); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int LastCityId { get { int o = __p.__offset(16); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int LastCoordinates { get { int o = __p.__offset(18); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int MoveFinish { get { int o = __p.__offset(20); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int MoveStart { get { int o = __p.__offset(22); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        /// <summary>
        /// Float fields are read as 4 bytes with GetFloat. An absent slot gives 0.0f, which also
        /// covers stores added as 0, since AddFloat skips the default.
        /// </summary>
        public float StoreFood { get { int o = __p.__offset(24); return o != 0 ? __p.bb.GetFloat(o + __p.bb_pos) : (float)0.0f; } }
        public float StoreIron { get { int o = __p.__offset(26); return o != 0 ? __p.bb.GetFloat(o + __p.bb_pos) : (float)0.0f; } }
        public float StoreSilver { get { int o = __p.__offset(28); return o != 0 ? __p.bb.GetFloat(o + __p.bb_pos) : (float)0.0f; } }
        public float StoreStone { get { int o = __p.__offset(30); return o != 0 ? __p.bb.GetFloat(o + __p.bb_pos) : (float)0.0f; } }
        public float StoreWood { get { int o = __p.__offset(32); return o != 0 ? __p.bb.GetFloat(o + __p.bb_pos) : (float)0.0f; } }

        /// <summary>
        /// The 15 slots cover indices 0 to 14 used by the Add methods below; a slot index of 15 or
        /// above would fall outside the vtable being built.
        /// </summary>
        public static void StartTradeCarriage(FlatBufferBuilder builder) { builder.StartTable(15); }
        public static void AddId(FlatBufferBuilder builder, int id) { builder.AddInt(0, id, 0); }
        public static void AddCarriageCount(FlatBufferBuilder builder, int carriageCount) { builder.AddInt(1, carriageCount, 0); }
        public static void AddDestCityId(FlatBufferBuilder builder, int destCityId) { builder.AddInt(2, destCityId, 0); }
        public static void AddDestCoordinates(FlatBufferBuilder builder, int destCoordinates) { builder.AddInt(3, destCoordinates, 0); }
        public static void AddFromMarket(FlatBufferBuilder builder, int fromMarket) { builder.AddInt(4, fromMarket, 0); }
        public static void AddHomeCityId(FlatBufferBuilder builder, int homeCityId) { builder.AddInt(5, homeCityId, 0); }
        public static void AddLastCityId(FlatBufferBuilder builder, int lastCityId) { builder.AddInt(6, lastCityId, 0); }
        public static void AddLastCoordinates(FlatBufferBuilder builder, int lastCoordinates) { builder.AddInt(7, lastCoordinates, 0); }
        public static void AddMoveFinish(FlatBufferBuilder builder, int moveFinish) { builder.AddInt(8, moveFinish, 0); }
        public static void AddMoveStart(FlatBufferBuilder builder, int moveStart) { builder.AddInt(9, moveStart, 0); }
        /// <summary>
        /// AddFloat compares the value against 0.0f, so a zero store is not written unless the
        /// builder forces defaults, and readers cannot tell it apart from a field that was never
        /// set.
        /// </summary>
        public static void AddStoreFood(FlatBufferBuilder builder, float storeFood) { builder.AddFloat(10, storeFood, 0.0f); }
        public static void AddStoreIron(FlatBufferBuilder builder, float storeIron) { builder.AddFloat(11, storeIron, 0.0f); }
        public static void AddStoreSilver(FlatBufferBuilder builder, float storeSilver) { builder.AddFloat(12, storeSilver, 0.0f); }
        public static void AddStoreStone(FlatBufferBuilder builder, float storeStone) { builder.AddFloat(13, storeStone, 0.0f); }
        public static void AddStoreWood(FlatBufferBuilder builder, float storeWood) { builder.AddFloat(14, storeWood, 0.0f); }
        /// <summary>
        /// EndTable writes the vtable for the fields added since StartTradeCarriage and returns the
        /// table's position. Store that position in a parent or pass it to Finish before another
        /// table is started.
        /// </summary>
        public static Offset<TradeCarriage> EndTradeCarriage(FlatBufferBuilder builder) { int o = builder.EndTable(); return new Offset<TradeCarriage>(o); }
    }
}
