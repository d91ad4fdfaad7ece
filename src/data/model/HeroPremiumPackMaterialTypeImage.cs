/*
 * Gives read and write access to a three-field FlatBuffers table that pairs an int PackType with
 * an ImageOpenedChest string, along with an int Id. Reads come directly from the ByteBuffer at the
 * position set by __init or __assign, so one of them must be called before any property is read.
 */
namespace dalbelix.data.model
{
    using global::System;
    using global::Google.FlatBuffers;

    public struct HeroPremiumPackMaterialTypeImage : IFlatbufferObject
    {
        private Table __p;
        public ByteBuffer ByteBuffer { get { return __p.bb; } }
        public void __init(int _i, ByteBuffer _bb) { __p = new Table(_i, _bb); }
        public HeroPremiumPackMaterialTypeImage __assign(int _i, ByteBuffer _bb) { __init(_i, _bb); return this; }

        public int Id { get { int o = __p.__offset(4); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        /// <summary>
        /// A missing image slot returns null, so callers need a null check before using the value.
        /// </summary>
        public string ImageOpenedChest { get { int o = __p.__offset(6); return o != 0 ? __p.__string(o + __p.bb_pos) : null; } }
        public int PackType { get { int o = __p.__offset(8); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }

        /// <summary>
        /// There are three slots: Id at index 0, ImageOpenedChest at 1 and PackType at 2, read at
        /// offsets 4, 6 and 8.
        /// </summary>
        public static void StartHeroPremiumPackMaterialTypeImage(FlatBufferBuilder builder) { builder.StartTable(3); }
        public static void AddId(FlatBufferBuilder builder, int id) { builder.AddInt(0, id, 0); }
        public static void AddImageOpenedChest(FlatBufferBuilder builder, StringOffset imageOpenedChestOffset) { builder.AddOffset(1, imageOpenedChestOffset.Value, 0); }
        public static void AddPackType(FlatBufferBuilder builder, int packType) { builder.AddInt(2, packType, 0); }
        public static Offset<HeroPremiumPackMaterialTypeImage> EndHeroPremiumPackMaterialTypeImage(FlatBufferBuilder builder) { int o = builder.EndTable(); return new Offset<HeroPremiumPackMaterialTypeImage>(o); }
    }
}
