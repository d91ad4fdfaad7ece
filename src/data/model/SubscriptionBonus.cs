/*
 * Wraps a two-slot FlatBuffers table that pairs an int Id with an int SubscriptionId. It is read
 * in place from a ByteBuffer and written with StartSubscriptionBonus, the two Add calls and then
 * EndSubscriptionBonus.
 */
namespace dalbelix.data.model
{
    using global::System;
    using global::Google.FlatBuffers;

    public struct SubscriptionBonus : IFlatbufferObject
    {
        private Table __p;
        public ByteBuffer ByteBuffer { get { return __p.bb; } }
        public void __init(int _i, ByteBuffer _bb) { __p = new Table(_i, _bb); }
        public SubscriptionBonus __assign(int _i, ByteBuffer _bb) { __init(_i, _bb); return this; }

        public int Id { get { int o = __p.__offset(4); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int SubscriptionId { get { int o = __p.__offset(6); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }

        public static void StartSubscriptionBonus(FlatBufferBuilder builder) { builder.StartTable(2); }
        /// <summary>
        /// Adding 0 matches the default, so the builder leaves the field out unless it forces
        /// defaults, and Id then reads back as 0 from the missing slot.
        /// </summary>
        public static void AddId(FlatBufferBuilder builder, int id) { builder.AddInt(0, id, 0); }
        public static void AddSubscriptionId(FlatBufferBuilder builder, int subscriptionId) { builder.AddInt(1, subscriptionId, 0); }
        public static Offset<SubscriptionBonus> EndSubscriptionBonus(FlatBufferBuilder builder) { int o = builder.EndTable(); return new Offset<SubscriptionBonus>(o); }
    }
}
