/*
 * Reads and writes a FlatBuffers table of two ints, Key and Value, which is the element type of
 * the Materials and Runes vectors of PremiumAwards. Either field reads 0 when absent, and adding 0
 * stores nothing, so a key of 0 cannot be told apart from a missing one.
 */
namespace dalbelix.data.model
{
    using global::System;
    using global::Google.FlatBuffers;

    public struct PremiumAwardKeyValue : IFlatbufferObject
    {
        private Table __p;
        public ByteBuffer ByteBuffer { get { return __p.bb; } }
        public void __init(int _i, ByteBuffer _bb) { __p = new Table(_i, _bb); }
        public PremiumAwardKeyValue __assign(int _i, ByteBuffer _bb) { __init(_i, _bb); return this; }

        public int Key { get { int o = __p.__offset(4); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        /// <summary>
        /// Slot 1 sits at vtable offset 6, and AddValue writes that same slot.
        /// </summary>
        public int Value { get { int o = __p.__offset(6); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }

        public static void StartPremiumAwardKeyValue(FlatBufferBuilder builder) { builder.StartTable(2); }
        public static void AddKey(FlatBufferBuilder builder, int key) { builder.AddInt(0, key, 0); }
        public static void AddValue(FlatBufferBuilder builder, int value) { builder.AddInt(1, value, 0); }
        public static Offset<PremiumAwardKeyValue> EndPremiumAwardKeyValue(FlatBufferBuilder builder) { int o = builder.EndTable(); return new Offset<PremiumAwardKeyValue>(o); }
    }
}
