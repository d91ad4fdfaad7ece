/*
 * Reads and builds one FlatBuffers table of eight numeric hero fields: four ints and four floats.
 * To read, __init or __assign points the struct at a table position inside a ByteBuffer. Each
 * property then finds its field through the table's vtable and returns zero when the field is
 * absent. To write, call StartHeroStatic, then any Add methods, then EndHeroStatic, all on one
 * builder. The Offset that comes back is the value a parent table or vector stores.
 */
namespace dalbelix.data.model
{
    using global::System;
    using global::Google.FlatBuffers;

    public struct HeroStatic : IFlatbufferObject
    {
        /// <summary>
        /// Holds the buffer and table position that every property reads through, so __init must
        /// run before any property is read.
        /// </summary>
        private Table __p;
        public ByteBuffer ByteBuffer { get { return __p.bb; } }
        public void __init(int _i, ByteBuffer _bb) { __p = new Table(_i, _bb); }
        /// <summary>
        /// Structs are copied by value, so the caller gets a copy aimed at the new table while
        /// reusing one variable across many reads.
        /// </summary>
        public HeroStatic __assign(int _i, ByteBuffer _bb) { __init(_i, _bb); return this; }

        /// <summary>
        /// The argument to __offset is the vtable byte offset, 4 plus twice the field slot. For
        /// example, Id is slot 0 at 4 and RateEnergyStorage is slot 7 at 18. A result of 0 means
        /// the field was not written, so the getter falls back to 0.
        /// </summary>
        public int Id { get { int o = __p.__offset(4); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public float Crit { get { int o = __p.__offset(6); return o != 0 ? __p.bb.GetFloat(o + __p.bb_pos) : (float)0.0f; } }
        public float Damage { get { int o = __p.__offset(8); return o != 0 ? __p.bb.GetFloat(o + __p.bb_pos) : (float)0.0f; } }
        public int Exp { get { int o = __p.__offset(10); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public float HeroSpeed { get { int o = __p.__offset(12); return o != 0 ? __p.bb.GetFloat(o + __p.bb_pos) : (float)0.0f; } }
        public float MaxEnergy { get { int o = __p.__offset(14); return o != 0 ? __p.bb.GetFloat(o + __p.bb_pos) : (float)0.0f; } }
        public int Points { get { int o = __p.__offset(16); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public float RateEnergyStorage { get { int o = __p.__offset(18); return o != 0 ? __p.bb.GetFloat(o + __p.bb_pos) : (float)0.0f; } }

        /// <summary>
        /// The 8 reserves one vtable slot per field. Adding to slot 8 or higher would fall outside
        /// this table.
        /// </summary>
        public static void StartHeroStatic(FlatBufferBuilder builder) { builder.StartTable(8); }
        /// <summary>
        /// FlatBuffers skips a value equal to the given default, so writing Id 0 stores nothing and
        /// later reads the same as an absent field.
        /// </summary>
        public static void AddId(FlatBufferBuilder builder, int id) { builder.AddInt(0, id, 0); }
        public static void AddCrit(FlatBufferBuilder builder, float crit) { builder.AddFloat(1, crit, 0.0f); }
        public static void AddDamage(FlatBufferBuilder builder, float damage) { builder.AddFloat(2, damage, 0.0f); }
        public static void AddExp(FlatBufferBuilder builder, int exp) { builder.AddInt(3, exp, 0); }
        public static void AddHeroSpeed(FlatBufferBuilder builder, float heroSpeed) { builder.AddFloat(4, heroSpeed, 0.0f); }
        public static void AddMaxEnergy(FlatBufferBuilder builder, float maxEnergy) { builder.AddFloat(5, maxEnergy, 0.0f); }
        public static void AddPoints(FlatBufferBuilder builder, int points) { builder.AddInt(6, points, 0); }
        public static void AddRateEnergyStorage(FlatBufferBuilder builder, float rateEnergyStorage) { builder.AddFloat(7, rateEnergyStorage, 0.0f); }
        public static Offset<HeroStatic> EndHeroStatic(FlatBufferBuilder builder) { int o = builder.EndTable(); return new Offset<HeroStatic>(o); }
    }
}
