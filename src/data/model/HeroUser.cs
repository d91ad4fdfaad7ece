/*
 * Reads and builds a FlatBuffers table of thirteen per-user hero fields. Exp and Points are 64-bit
 * longs, Energy is a float, and every other field is a 32-bit int. Reading needs __init or
 * __assign to point the struct at the table. Each property then reads its vtable slot and returns
 * zero when the field is missing. Building runs StartHeroUser, any Add calls, then EndHeroUser on
 * one builder. Any slot whose value equals its zero default is left out of the buffer.
 */
namespace dalbelix.data.model
{
    using global::System;
    using global::Google.FlatBuffers;

    public struct HeroUser : IFlatbufferObject
    {
        private Table __p;
        public ByteBuffer ByteBuffer { get { return __p.bb; } }
        public void __init(int _i, ByteBuffer _bb) { __p = new Table(_i, _bb); }
        public HeroUser __assign(int _i, ByteBuffer _bb) { __init(_i, _bb); return this; }

        public int Id { get { int o = __p.__offset(4); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public float Energy { get { int o = __p.__offset(6); return o != 0 ? __p.bb.GetFloat(o + __p.bb_pos) : (float)0.0f; } }
        public int EnergyTimestamp { get { int o = __p.__offset(8); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        /// <summary>
        /// Exp is read with GetLong, so its slot, vtable offset 10 for slot 3, must be written with
        /// AddLong. Writing it as an int would leave only 4 bytes where 8 are read.
        /// </summary>
        public long Exp { get { int o = __p.__offset(10); return o != 0 ? __p.bb.GetLong(o + __p.bb_pos) : (long)0; } }
        public int InCity { get { int o = __p.__offset(12); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int Level { get { int o = __p.__offset(14); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        /// <summary>
        /// Points is also 8 bytes wide. It sits at vtable offset 16, which is slot 6 and matches
        /// AddPoints.
        /// </summary>
        public long Points { get { int o = __p.__offset(16); return o != 0 ? __p.bb.GetLong(o + __p.bb_pos) : (long)0; } }
        public int PrisonBreakStartTime { get { int o = __p.__offset(18); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int PrisonBreakTime { get { int o = __p.__offset(20); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int PrisonCityId { get { int o = __p.__offset(22); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int ResurrectionFinish { get { int o = __p.__offset(24); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int ResurrectionStart { get { int o = __p.__offset(26); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int UserId { get { int o = __p.__offset(28); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }

        /// <summary>
        /// The 13 slots run from 0 for Id to 12 for UserId. UserId's vtable offset is 4 + 2 × 12 =
        /// 28.
        /// </summary>
        public static void StartHeroUser(FlatBufferBuilder builder) { builder.StartTable(13); }
        public static void AddId(FlatBufferBuilder builder, int id) { builder.AddInt(0, id, 0); }
        public static void AddEnergy(FlatBufferBuilder builder, float energy) { builder.AddFloat(1, energy, 0.0f); }
        public static void AddEnergyTimestamp(FlatBufferBuilder builder, int energyTimestamp) { builder.AddInt(2, energyTimestamp, 0); }
        /// <summary>
        /// Takes a long to match the GetLong read in Exp. A value of 0 is skipped like any other
        /// default.
        /// </summary>
        public static void AddExp(FlatBufferBuilder builder, long exp) { builder.AddLong(3, exp, 0); }
        public static void AddInCity(FlatBufferBuilder builder, int inCity) { builder.AddInt(4, inCity, 0); }
        public static void AddLevel(FlatBufferBuilder builder, int level) { builder.AddInt(5, level, 0); }
        public static void AddPoints(FlatBufferBuilder builder, long points) { builder.AddLong(6, points, 0); }
        public static void AddPrisonBreakStartTime(FlatBufferBuilder builder, int prisonBreakStartTime) { builder.AddInt(7, prisonBreakStartTime, 0); }
        public static void AddPrisonBreakTime(FlatBufferBuilder builder, int prisonBreakTime) { builder.AddInt(8, prisonBreakTime, 0); }
        public static void AddPrisonCityId(FlatBufferBuilder builder, int prisonCityId) { builder.AddInt(9, prisonCityId, 0); }
        public static void AddResurrectionFinish(FlatBufferBuilder builder, int resurrectionFinish) { builder.AddInt(10, resurrectionFinish, 0); }
        public static void AddResurrectionStart(FlatBufferBuilder builder, int resurrectionStart) { builder.AddInt(11, resurrectionStart, 0); }
        public static void AddUserId(FlatBufferBuilder builder, int userId) { builder.AddInt(12, userId, 0); }
        /// <summary>
        /// Closes the table opened by StartHeroUser. The returned Offset is only meaningful inside
        /// this builder's buffer.
        /// </summary>
        public static Offset<HeroUser> EndHeroUser(FlatBufferBuilder builder) { int o = builder.EndTable(); return new Offset<HeroUser>(o); }
    }
}
