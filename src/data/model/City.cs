/*
 * Holds one city record as a FlatBuffers table of 26 fields. These are ints, a long timestamp, a
 * Name string, five double capacity fields (Max*) and six float store fields (Store*). Each
 * property read goes back to the shared ByteBuffer, returning 0 for an absent number and null for
 * an absent Name. To build a city, create the Name string first, then call StartCity, the Add
 * methods and EndCity, in that order.
 */
namespace dalbelix.data.model
{
    using global::System;
    using global::Google.FlatBuffers;

    public partial struct City : IFlatbufferObject
    {
        /// <summary>
        /// A City must be attached with __init or __assign before any getter runs, since __p is
        /// empty in a default struct.
        /// </summary>
        private Table __p;
        public ByteBuffer ByteBuffer { get { return __p.bb; } }
        public void __init(int _i, ByteBuffer _bb) { __p = new Table(_i, _bb); }
        public City __assign(int _i, ByteBuffer _bb) { __init(_i, _bb); return this; }

        /// <summary>
        /// Field index i sits at vtable offset 4 + 2 × i: Id (index 0) is at 4, Name (index 10) at
        /// 24, and ZombieLevel (index 25) at 54.
        /// </summary>
        public int Id { get { int o = __p.__offset(4); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int CarriageCount { get { int o = __p.__offset(6); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int CellCoordinates { get { int o = __p.__offset(8); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int Essence { get { int o = __p.__offset(10); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int HeroInCity { get { int o = __p.__offset(12); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        /// <summary>
        /// The Max fields are 8-byte doubles, while the Store fields below are 4-byte floats, so
        /// each capacity and its store are read with different getters and widths.
        /// </summary>
        public double MaxFood { get { int o = __p.__offset(14); return o != 0 ? __p.bb.GetDouble(o + __p.bb_pos) : (double)0.0; } }
        public double MaxIron { get { int o = __p.__offset(16); return o != 0 ? __p.bb.GetDouble(o + __p.bb_pos) : (double)0.0; } }
        public double MaxSilver { get { int o = __p.__offset(18); return o != 0 ? __p.bb.GetDouble(o + __p.bb_pos) : (double)0.0; } }
        public double MaxStone { get { int o = __p.__offset(20); return o != 0 ? __p.bb.GetDouble(o + __p.bb_pos) : (double)0.0; } }
        public double MaxWood { get { int o = __p.__offset(22); return o != 0 ? __p.bb.GetDouble(o + __p.bb_pos) : (double)0.0; } }
        /// <summary>
        /// Returns null when no name was written, and each call decodes the string from the buffer
        /// again.
        /// </summary>
        public string Name { get { int o = __p.__offset(24); return o != 0 ? __p.__string(o + __p.bb_pos) : null; } }
        public int Population { get { int o = __p.__offset(26); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int Religion { get { int o = __p.__offset(28); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        /// <summary>
        /// This is the only 8-byte integer in the table, read with GetLong, and it is 0 when never
        /// written.
        /// </summary>
        public long ResourcesTimestamp { get { int o = __p.__offset(30); return o != 0 ? __p.bb.GetLong(o + __p.bb_pos) : (long)0; } }
        public int Slot1 { get { int o = __p.__offset(32); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int Slot2 { get { int o = __p.__offset(34); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int State { get { int o = __p.__offset(36); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        /// <summary>
        /// A Store field reads as 0.0f when absent, which cannot be told apart from an empty store.
        /// StoreGold has no Max field alongside it.
        /// </summary>
        public float StoreFood { get { int o = __p.__offset(38); return o != 0 ? __p.bb.GetFloat(o + __p.bb_pos) : (float)0.0f; } }
        public float StoreGold { get { int o = __p.__offset(40); return o != 0 ? __p.bb.GetFloat(o + __p.bb_pos) : (float)0.0f; } }
        public float StoreIron { get { int o = __p.__offset(42); return o != 0 ? __p.bb.GetFloat(o + __p.bb_pos) : (float)0.0f; } }
        public float StoreSilver { get { int o = __p.__offset(44); return o != 0 ? __p.bb.GetFloat(o + __p.bb_pos) : (float)0.0f; } }
        public float StoreStone { get { int o = __p.__offset(46); return o != 0 ? __p.bb.GetFloat(o + __p.bb_pos) : (float)0.0f; } }
        public float StoreWood { get { int o = __p.__offset(48); return o != 0 ? __p.bb.GetFloat(o + __p.bb_pos) : (float)0.0f; } }
        public int Upkeep { get { int o = __p.__offset(50); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int UserId { get { int o = __p.__offset(52); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int ZombieLevel { get { int o = __p.__offset(54); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }

        /// <summary>
        /// 26 slots, 0 through 25, match the highest slot, which AddZombieLevel uses.
        /// </summary>
        public static void StartCity(FlatBufferBuilder builder) { builder.StartTable(26); }
        public static void AddId(FlatBufferBuilder builder, int id) { builder.AddInt(0, id, 0); }
        public static void AddCarriageCount(FlatBufferBuilder builder, int carriageCount) { builder.AddInt(1, carriageCount, 0); }
        public static void AddCellCoordinates(FlatBufferBuilder builder, int cellCoordinates) { builder.AddInt(2, cellCoordinates, 0); }
        public static void AddEssence(FlatBufferBuilder builder, int essence) { builder.AddInt(3, essence, 0); }
        public static void AddHeroInCity(FlatBufferBuilder builder, int heroInCity) { builder.AddInt(4, heroInCity, 0); }
        /// <summary>
        /// Doubles are written with AddDouble and a default of 0.0, so a zero capacity is left out
        /// of the buffer and reads back as 0.0.
        /// </summary>
        public static void AddMaxFood(FlatBufferBuilder builder, double maxFood) { builder.AddDouble(5, maxFood, 0.0); }
        public static void AddMaxIron(FlatBufferBuilder builder, double maxIron) { builder.AddDouble(6, maxIron, 0.0); }
        public static void AddMaxSilver(FlatBufferBuilder builder, double maxSilver) { builder.AddDouble(7, maxSilver, 0.0); }
        public static void AddMaxStone(FlatBufferBuilder builder, double maxStone) { builder.AddDouble(8, maxStone, 0.0); }
        public static void AddMaxWood(FlatBufferBuilder builder, double maxWood) { builder.AddDouble(9, maxWood, 0.0); }
        /// <summary>
        /// nameOffset must come from CreateString on this builder before StartCity, because strings
        /// cannot be created while the table is open.
        /// </summary>
        public static void AddName(FlatBufferBuilder builder, StringOffset nameOffset) { builder.AddOffset(10, nameOffset.Value, 0); }
        public static void AddPopulation(FlatBufferBuilder builder, int population) { builder.AddInt(11, population, 0); }
        public static void AddReligion(FlatBufferBuilder builder, int religion) { builder.AddInt(12, religion, 0); }
        public static void AddResourcesTimestamp(FlatBufferBuilder builder, long resourcesTimestamp) { builder.AddLong(13, resourcesTimestamp, 0); }
        public static void AddSlot1(FlatBufferBuilder builder, int slot1) { builder.AddInt(14, slot1, 0); }
        public static void AddSlot2(FlatBufferBuilder builder, int slot2) { builder.AddInt(15, slot2, 0); }
        public static void AddState(FlatBufferBuilder builder, int state) { builder.AddInt(16, state, 0); }
        /// <summary>
        /// Floats use AddFloat with default 0.0f, matching the 4-byte GetFloat reads above; writing
        /// these with AddDouble would shift the stored layout.
        /// </summary>
        public static void AddStoreFood(FlatBufferBuilder builder, float storeFood) { builder.AddFloat(17, storeFood, 0.0f); }
        public static void AddStoreGold(FlatBufferBuilder builder, float storeGold) { builder.AddFloat(18, storeGold, 0.0f); }
        public static void AddStoreIron(FlatBufferBuilder builder, float storeIron) { builder.AddFloat(19, storeIron, 0.0f); }
        public static void AddStoreSilver(FlatBufferBuilder builder, float storeSilver) { builder.AddFloat(20, storeSilver, 0.0f); }
        public static void AddStoreStone(FlatBufferBuilder builder, float storeStone) { builder.AddFloat(21, storeStone, 0.0f); }
        public static void AddStoreWood(FlatBufferBuilder builder, float storeWood) { builder.AddFloat(22, storeWood, 0.0f); }
        public static void AddUpkeep(FlatBufferBuilder builder, int upkeep) { builder.AddInt(23, upkeep, 0); }
        public static void AddUserId(FlatBufferBuilder builder, int userId) { builder.AddInt(24, userId, 0); }
        public static void AddZombieLevel(FlatBufferBuilder builder, int zombieLevel) { builder.AddInt(25, zombieLevel, 0); }
        /// <summary>
        /// Returns the offset of the finished table, which a parent table stores or which is passed
        /// to Finish.
        /// </summary>
        public static Offset<City> EndCity(FlatBufferBuilder builder) { int o = builder.EndTable(); return new Offset<City>(o); }
    }
}
