/*
 * Wraps a FlatBuffers table of three ints, read through a Table that __init or __assign positions.
 * It is built by StartClanBattlePointsBonus, then the Add methods in any order, then
 * EndClanBattlePointsBonus.
 */
namespace dalbelix.data.model
{
    using global::System;
    using global::Google.FlatBuffers;

    public struct ClanBattlePointsBonus : IFlatbufferObject
    {
        private Table __p;
        public ByteBuffer ByteBuffer { get { return __p.bb; } }
        public void __init(int _i, ByteBuffer _bb) { __p = new Table(_i, _bb); }
        public ClanBattlePointsBonus __assign(int _i, ByteBuffer _bb) { __init(_i, _bb); return this; }

        public int Id { get { int o = __p.__offset(4); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int BattlePoints { get { int o = __p.__offset(6); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int Rang { get { int o = __p.__offset(8); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }

        public static void StartClanBattlePointsBonus(FlatBufferBuilder builder) { builder.StartTable(3); }
        /// <summary>
        /// The third argument of AddInt is the default. A value equal to it, 0 here, is left out of
        /// the buffer unless the builder forces defaults, and the getter still returns 0.
        /// </summary>
        public static void AddId(FlatBufferBuilder builder, int id) { builder.AddInt(0, id, 0); }
        public static void AddBattlePoints(FlatBufferBuilder builder, int battlePoints) { builder.AddInt(1, battlePoints, 0); }
        public static void AddRang(FlatBufferBuilder builder, int rang) { builder.AddInt(2, rang, 0); }
        public static Offset<ClanBattlePointsBonus> EndClanBattlePointsBonus(FlatBufferBuilder builder) { int o = builder.EndTable(); return new Offset<ClanBattlePointsBonus>(o); }
    }
}
