/*
 * Reads and writes a two-field FlatBuffers table, an int Id and a float Power, over a shared
 * ByteBuffer. A reader is bound to a table position by __init or __assign. Writing runs
 * StartHeroAttackStatic, then the Add calls, then EndHeroAttackStatic, whose Offset is what an
 * enclosing table or vector stores.
 */
namespace dalbelix.data.model
{
    using global::System;
    using global::Google.FlatBuffers;

    public struct HeroAttackStatic : IFlatbufferObject
    {
        private Table __p;
        public ByteBuffer ByteBuffer { get { return __p.bb; } }
        public void __init(int _i, ByteBuffer _bb) { __p = new Table(_i, _bb); }
        public HeroAttackStatic __assign(int _i, ByteBuffer _bb) { __init(_i, _bb); return this; }

        /// <summary>
        /// A zero vtable offset means the field was not written, so the zero default comes back.
        /// </summary>
        public int Id { get { int o = __p.__offset(4); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public float Power { get { int o = __p.__offset(6); return o != 0 ? __p.bb.GetFloat(o + __p.bb_pos) : (float)0.0f; } }

        public static void StartHeroAttackStatic(FlatBufferBuilder builder) { builder.StartTable(2); }
        public static void AddId(FlatBufferBuilder builder, int id) { builder.AddInt(0, id, 0); }
        public static void AddPower(FlatBufferBuilder builder, float power) { builder.AddFloat(1, power, 0.0f); }
        public static Offset<HeroAttackStatic> EndHeroAttackStatic(FlatBufferBuilder builder) { int o = builder.EndTable(); return new Offset<HeroAttackStatic>(o); }
    }
}
