/*
 * Exposes a FlatBuffers table for a material recipe, holding an int Id, a NeedMaterialsJson string
 * and an int ResultMaterialId, plus builder helpers that write slots 0 to 2 in order. The JSON
 * text is returned raw, so any parsing of it is up to the callers.
 */
namespace dalbelix.data.model
{
    using global::System;
    using global::Google.FlatBuffers;

    public struct HeroMaterialCraftStatic : IFlatbufferObject
    {
        private Table __p;
        public ByteBuffer ByteBuffer { get { return __p.bb; } }
        public void __init(int _i, ByteBuffer _bb) { __p = new Table(_i, _bb); }
        public HeroMaterialCraftStatic __assign(int _i, ByteBuffer _bb) { __init(_i, _bb); return this; }

        public int Id { get { int o = __p.__offset(4); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        /// <summary>
        /// Returns null when the string slot is empty, and each call decodes a new string from the
        /// buffer.
        /// </summary>
        public string NeedMaterialsJson { get { int o = __p.__offset(6); return o != 0 ? __p.__string(o + __p.bb_pos) : null; } }
        public int ResultMaterialId { get { int o = __p.__offset(8); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }

        public static void StartHeroMaterialCraftStatic(FlatBufferBuilder builder) { builder.StartTable(3); }
        public static void AddId(FlatBufferBuilder builder, int id) { builder.AddInt(0, id, 0); }
        /// <summary>
        /// Create the string with CreateString before StartHeroMaterialCraftStatic, because the
        /// builder rejects nested construction.
        /// </summary>
        public static void AddNeedMaterialsJson(FlatBufferBuilder builder, StringOffset needMaterialsJsonOffset) { builder.AddOffset(1, needMaterialsJsonOffset.Value, 0); }
        public static void AddResultMaterialId(FlatBufferBuilder builder, int resultMaterialId) { builder.AddInt(2, resultMaterialId, 0); }
        public static Offset<HeroMaterialCraftStatic> EndHeroMaterialCraftStatic(FlatBufferBuilder builder) { int o = builder.EndTable(); return new Offset<HeroMaterialCraftStatic>(o); }
    }
}
