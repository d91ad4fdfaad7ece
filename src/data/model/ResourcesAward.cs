/*
 * Reads and builds a FlatBuffers table of six int amounts. Getters look each slot up through the
 * vtable and return 0 when it is absent. The static methods add values on a FlatBufferBuilder
 * between StartResourcesAward and EndResourcesAward, and the returned offset locates the finished
 * table in the builder.
 */
namespace dalbelix.data.model
{
    using global::System;
    using global::Google.FlatBuffers;

    public struct ResourcesAward : IFlatbufferObject
    {
        private Table __p;
        public ByteBuffer ByteBuffer { get { return __p.bb; } }
        public void __init(int _i, ByteBuffer _bb) { __p = new Table(_i, _bb); }
        public ResourcesAward __assign(int _i, ByteBuffer _bb) { __init(_i, _bb); return this; }

        /// <summary>
        /// Slot n sits at vtable offset 4 + 2n, so Wood, slot 5, is read at 14 and written by
        /// AddWood with index 5.
        /// </summary>
        public int Food { get { int o = __p.__offset(4); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int Gold { get { int o = __p.__offset(6); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int Iron { get { int o = __p.__offset(8); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int Silver { get { int o = __p.__offset(10); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int Stone { get { int o = __p.__offset(12); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int Wood { get { int o = __p.__offset(14); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }

        /// <summary>
        /// StartTable(6) reserves one vtable slot per field; the Add calls may come in any order
        /// but must use indices below 6.
        /// </summary>
        public static void StartResourcesAward(FlatBufferBuilder builder) { builder.StartTable(6); }
        public static void AddFood(FlatBufferBuilder builder, int food) { builder.AddInt(0, food, 0); }
        public static void AddGold(FlatBufferBuilder builder, int gold) { builder.AddInt(1, gold, 0); }
        public static void AddIron(FlatBufferBuilder builder, int iron) { builder.AddInt(2, iron, 0); }
        public static void AddSilver(FlatBufferBuilder builder, int silver) { builder.AddInt(3, silver, 0); }
        public static void AddStone(FlatBufferBuilder builder, int stone) { builder.AddInt(4, stone, 0); }
        public static void AddWood(FlatBufferBuilder builder, int wood) { builder.AddInt(5, wood, 0); }
        public static Offset<ResourcesAward> EndResourcesAward(FlatBufferBuilder builder) { int o = builder.EndTable(); return new Offset<ResourcesAward>(o); }
    }
}
