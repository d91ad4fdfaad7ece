/*
 * Reads and builds a FlatBuffers table that describes a hero material: int Id, FType and
 * ShowDropInfo, an Image string, and two nested ServerLocalizedString tables, Name and TypeName.
 * Each getter resolves its slot through the vtable and returns 0, null or a null struct when the
 * slot was not written. The Add helpers write the same slots by index, 0 to 5.
 */
namespace dalbelix.data.model
{
    using global::System;
    using global::Google.FlatBuffers;

    public struct HeroMaterialsStatic : IFlatbufferObject
    {
        private Table __p;
        public ByteBuffer ByteBuffer { get { return __p.bb; } }
        public void __init(int _i, ByteBuffer _bb) { __p = new Table(_i, _bb); }
        public HeroMaterialsStatic __assign(int _i, ByteBuffer _bb) { __init(_i, _bb); return this; }

        public int Id { get { int o = __p.__offset(4); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int FType { get { int o = __p.__offset(6); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public string Image { get { int o = __p.__offset(8); return o != 0 ? __p.__string(o + __p.bb_pos) : null; } }
        public ServerLocalizedString? Name { get { int o = __p.__offset(10); return o != 0 ? (ServerLocalizedString?)(new ServerLocalizedString()).__assign(__p.__indirect(o + __p.bb_pos), __p.bb) : null; } }
        /// <summary>
        /// ShowDropInfo is stored as an int, so callers compare it to a number, and 0 also stands
        /// for not written.
        /// </summary>
        public int ShowDropInfo { get { int o = __p.__offset(12); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        /// <summary>
        /// TypeName is a nested table separate from Name, and both are reached in this ByteBuffer
        /// through __indirect.
        /// </summary>
        public ServerLocalizedString? TypeName { get { int o = __p.__offset(14); return o != 0 ? (ServerLocalizedString?)(new ServerLocalizedString()).__assign(__p.__indirect(o + __p.bb_pos), __p.bb) : null; } }

        public static void StartHeroMaterialsStatic(FlatBufferBuilder builder) { builder.StartTable(6); }
        public static void AddId(FlatBufferBuilder builder, int id) { builder.AddInt(0, id, 0); }
        public static void AddFType(FlatBufferBuilder builder, int fType) { builder.AddInt(1, fType, 0); }
        public static void AddImage(FlatBufferBuilder builder, StringOffset imageOffset) { builder.AddOffset(2, imageOffset.Value, 0); }
        /// <summary>
        /// Both localized string tables must be ended before StartHeroMaterialsStatic, with their
        /// offsets then passed here and to AddTypeName.
        /// </summary>
        public static void AddName(FlatBufferBuilder builder, Offset<ServerLocalizedString> nameOffset) { builder.AddOffset(3, nameOffset.Value, 0); }
        public static void AddShowDropInfo(FlatBufferBuilder builder, int showDropInfo) { builder.AddInt(4, showDropInfo, 0); }
        public static void AddTypeName(FlatBufferBuilder builder, Offset<ServerLocalizedString> typeNameOffset) { builder.AddOffset(5, typeNameOffset.Value, 0); }
        public static Offset<HeroMaterialsStatic> EndHeroMaterialsStatic(FlatBufferBuilder builder) { int o = builder.EndTable(); return new Offset<HeroMaterialsStatic>(o); }
    }
}
