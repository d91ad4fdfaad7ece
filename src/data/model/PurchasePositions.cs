/*
 * Reads and writes one purchase-position record held as a FlatBuffers table. The struct is only a
 * Table view over a shared ByteBuffer. Each property looks up its vtable slot and falls back to 0
 * or null when the field is absent. The static methods write the same ten fields through a
 * FlatBufferBuilder. Building must go StartPurchasePositions, then any Add calls, then
 * EndPurchasePositions. The Code and Ribbon strings must be created in the builder before the
 * start, because the builder cannot create a string while a table is open.
 */
namespace dalbelix.data.model
{
    using global::System;
    using global::Google.FlatBuffers;

    public struct PurchasePositions : IFlatbufferObject
    {
        private Table __p;
        public ByteBuffer ByteBuffer { get { return __p.bb; } }
        /// <summary>
        /// Points the view at the table that starts at byte _i of _bb. The struct keeps only the
        /// buffer reference and position, so the buffer must stay unchanged while the view is read.
        /// </summary>
        public void __init(int _i, ByteBuffer _bb) { __p = new Table(_i, _bb); }
        public PurchasePositions __assign(int _i, ByteBuffer _bb) { __init(_i, _bb); return this; }

        /// <summary>
        /// A vtable slot sits at 4 plus 2 times the field index: Id (index 0) at 4, Ribbon (index
        /// 9) at 22. __offset returns 0 for a field the writer left out, and then the default 0 is
        /// returned, the same value a stored 0 gives.
        /// </summary>
        public int Id { get { int o = __p.__offset(4); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int AddQuantity { get { int o = __p.__offset(6); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int BaseQuantity { get { int o = __p.__offset(8); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public string Code { get { int o = __p.__offset(10); return o != 0 ? __p.__string(o + __p.bb_pos) : null; } }
        public int NewCrystalPrice { get { int o = __p.__offset(12); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public float NewPrice { get { int o = __p.__offset(14); return o != 0 ? __p.bb.GetFloat(o + __p.bb_pos) : (float)0.0f; } }
        public int OldCrystalPrice { get { int o = __p.__offset(16); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public float OldPrice { get { int o = __p.__offset(18); return o != 0 ? __p.bb.GetFloat(o + __p.bb_pos) : (float)0.0f; } }
        public int PremiumId { get { int o = __p.__offset(20); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public string Ribbon { get { int o = __p.__offset(22); return o != 0 ? __p.__string(o + __p.bb_pos) : null; } }

        public static void StartPurchasePositions(FlatBufferBuilder builder) { builder.StartTable(10); }
        /// <summary>
        /// Unless the builder forces defaults, AddInt skips a value equal to its default 0, so that
        /// field simply does not appear in the table.
        /// </summary>
        public static void AddId(FlatBufferBuilder builder, int id) { builder.AddInt(0, id, 0); }
        public static void AddAddQuantity(FlatBufferBuilder builder, int addQuantity) { builder.AddInt(1, addQuantity, 0); }
        public static void AddBaseQuantity(FlatBufferBuilder builder, int baseQuantity) { builder.AddInt(2, baseQuantity, 0); }
        public static void AddCode(FlatBufferBuilder builder, StringOffset codeOffset) { builder.AddOffset(3, codeOffset.Value, 0); }
        public static void AddNewCrystalPrice(FlatBufferBuilder builder, int newCrystalPrice) { builder.AddInt(4, newCrystalPrice, 0); }
        public static void AddNewPrice(FlatBufferBuilder builder, float newPrice) { builder.AddFloat(5, newPrice, 0.0f); }
        public static void AddOldCrystalPrice(FlatBufferBuilder builder, int oldCrystalPrice) { builder.AddInt(6, oldCrystalPrice, 0); }
        public static void AddOldPrice(FlatBufferBuilder builder, float oldPrice) { builder.AddFloat(7, oldPrice, 0.0f); }
        public static void AddPremiumId(FlatBufferBuilder builder, int premiumId) { builder.AddInt(8, premiumId, 0); }
        public static void AddRibbon(FlatBufferBuilder builder, StringOffset ribbonOffset) { builder.AddOffset(9, ribbonOffset.Value, 0); }
        public static Offset<PurchasePositions> EndPurchasePositions(FlatBufferBuilder builder) { int o = builder.EndTable(); return new Offset<PurchasePositions>(o); }
    }
}
