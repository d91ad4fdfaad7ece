/*
 * Describes what a premium item grants, as a FlatBuffers table of eleven fields: ten vectors of
 * child tables and one ResourcesAward table. Each indexed accessor finds its vector's slot and
 * steps 4 bytes per element to a stored relative offset. It follows that offset with __indirect to
 * the element table, which it wraps over the same buffer. An absent vector gives length 0 and null
 * for every index. To write one, build every element table first, collect their offsets with the
 * Create...Vector methods and build the ResourcesAward; only then call StartPremiumAwards, the Add
 * methods and EndPremiumAwards.
 */
namespace dalbelix.data.model
{
    using global::System;
    using global::Google.FlatBuffers;

    public struct PremiumAwards : IFlatbufferObject
    {
        private Table __p;
        public ByteBuffer ByteBuffer { get { return __p.bb; } }
        public void __init(int _i, ByteBuffer _bb) { __p = new Table(_i, _bb); }
        public PremiumAwards __assign(int _i, ByteBuffer _bb) { __init(_i, _bb); return this; }

        /// <summary>
        /// Element j stores, 4 * j bytes past the vector start, the relative offset to its
        /// PremiumAward table, and __indirect adds that offset to its own position. For example, j
        /// = 2 reads the offset 8 bytes past the start. j is not checked against ExpLength, so
        /// callers must keep it in range. The null result arises only from a missing vector.
        /// </summary>
        public PremiumAward? Exp(int j) { int o = __p.__offset(4); return o != 0 ? (PremiumAward?)(new PremiumAward()).__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
        /// <summary>
        /// Counts elements, not bytes. It returns 0 for an absent vector, so a loop from 0 to
        /// ExpLength then runs no times.
        /// </summary>
        public int ExpLength { get { int o = __p.__offset(4); return o != 0 ? __p.__vector_len(o) : 0; } }
        public PremiumAward? HeroItems(int j) { int o = __p.__offset(6); return o != 0 ? (PremiumAward?)(new PremiumAward()).__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
        public int HeroItemsLength { get { int o = __p.__offset(6); return o != 0 ? __p.__vector_len(o) : 0; } }
        public PremiumAward? HeroPremiumPack(int j) { int o = __p.__offset(8); return o != 0 ? (PremiumAward?)(new PremiumAward()).__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
        public int HeroPremiumPackLength { get { int o = __p.__offset(8); return o != 0 ? __p.__vector_len(o) : 0; } }
        /// <summary>
        /// Materials holds PremiumAwardKeyValue tables with Key and Value fields, not the Id and
        /// Count fields of the PremiumAward vectors.
        /// </summary>
        public PremiumAwardKeyValue? Materials(int j) { int o = __p.__offset(10); return o != 0 ? (PremiumAwardKeyValue?)(new PremiumAwardKeyValue()).__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
        public int MaterialsLength { get { int o = __p.__offset(10); return o != 0 ? __p.__vector_len(o) : 0; } }
        public PremiumAward? Mercenaries(int j) { int o = __p.__offset(12); return o != 0 ? (PremiumAward?)(new PremiumAward()).__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
        public int MercenariesLength { get { int o = __p.__offset(12); return o != 0 ? __p.__vector_len(o) : 0; } }
        public PremiumAward? PremiumItems(int j) { int o = __p.__offset(14); return o != 0 ? (PremiumAward?)(new PremiumAward()).__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
        public int PremiumItemsLength { get { int o = __p.__offset(14); return o != 0 ? __p.__vector_len(o) : 0; } }
        /// <summary>
        /// This is the only single-table field here. Its relative offset is read at the field
        /// itself rather than from a vector element.
        /// </summary>
        public ResourcesAward? Resources { get { int o = __p.__offset(16); return o != 0 ? (ResourcesAward?)(new ResourcesAward()).__assign(__p.__indirect(o + __p.bb_pos), __p.bb) : null; } }
        /// <summary>
        /// Like Materials, Runes holds PremiumAwardKeyValue tables.
        /// </summary>
        public PremiumAwardKeyValue? Runes(int j) { int o = __p.__offset(18); return o != 0 ? (PremiumAwardKeyValue?)(new PremiumAwardKeyValue()).__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
        public int RunesLength { get { int o = __p.__offset(18); return o != 0 ? __p.__vector_len(o) : 0; } }
        public PremiumAward? Timer(int j) { int o = __p.__offset(20); return o != 0 ? (PremiumAward?)(new PremiumAward()).__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
        public int TimerLength { get { int o = __p.__offset(20); return o != 0 ? __p.__vector_len(o) : 0; } }
        public PremiumAward? VipActivation(int j) { int o = __p.__offset(22); return o != 0 ? (PremiumAward?)(new PremiumAward()).__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
        public int VipActivationLength { get { int o = __p.__offset(22); return o != 0 ? __p.__vector_len(o) : 0; } }
        public PremiumAward? VipPoints(int j) { int o = __p.__offset(24); return o != 0 ? (PremiumAward?)(new PremiumAward()).__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
        public int VipPointsLength { get { int o = __p.__offset(24); return o != 0 ? __p.__vector_len(o) : 0; } }

        /// <summary>
        /// Eleven slots, 0 to 10, match the vtable offsets 4 to 24 that the accessors read.
        /// </summary>
        public static void StartPremiumAwards(FlatBufferBuilder builder) { builder.StartTable(11); }
        public static void AddExp(FlatBufferBuilder builder, VectorOffset expOffset) { builder.AddOffset(0, expOffset.Value, 0); }
        /// <summary>
        /// Offsets are pushed in reverse because the builder writes back to front, so data[0] reads
        /// back as Exp(0). Each offset must come from a PremiumAward ended in this builder before
        /// the vector starts. AddOffset stores it relative to its own position.
        /// </summary>
        public static VectorOffset CreateExpVector(FlatBufferBuilder builder, Offset<PremiumAward>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
        public static void AddHeroItems(FlatBufferBuilder builder, VectorOffset heroItemsOffset) { builder.AddOffset(1, heroItemsOffset.Value, 0); }
        public static VectorOffset CreateHeroItemsVector(FlatBufferBuilder builder, Offset<PremiumAward>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
        public static void AddHeroPremiumPack(FlatBufferBuilder builder, VectorOffset heroPremiumPackOffset) { builder.AddOffset(2, heroPremiumPackOffset.Value, 0); }
        public static VectorOffset CreateHeroPremiumPackVector(FlatBufferBuilder builder, Offset<PremiumAward>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
        public static void AddMaterials(FlatBufferBuilder builder, VectorOffset materialsOffset) { builder.AddOffset(3, materialsOffset.Value, 0); }
        /// <summary>
        /// Same layout as the PremiumAward vectors, typed for PremiumAwardKeyValue offsets.
        /// Materials(j) resolves its elements the same way.
        /// </summary>
        public static VectorOffset CreateMaterialsVector(FlatBufferBuilder builder, Offset<PremiumAwardKeyValue>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
        public static void AddMercenaries(FlatBufferBuilder builder, VectorOffset mercenariesOffset) { builder.AddOffset(4, mercenariesOffset.Value, 0); }
        public static VectorOffset CreateMercenariesVector(FlatBufferBuilder builder, Offset<PremiumAward>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
        public static void AddPremiumItems(FlatBufferBuilder builder, VectorOffset premiumItemsOffset) { builder.AddOffset(5, premiumItemsOffset.Value, 0); }
        public static VectorOffset CreatePremiumItemsVector(FlatBufferBuilder builder, Offset<PremiumAward>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
        /// <summary>
        /// Takes a table offset, not a VectorOffset. The ResourcesAward must be ended before
        /// StartPremiumAwards.
        /// </summary>
        public static void AddResources(FlatBufferBuilder builder, Offset<ResourcesAward> resourcesOffset) { builder.AddOffset(6, resourcesOffset.Value, 0); }
        public static void AddRunes(FlatBufferBuilder builder, VectorOffset runesOffset) { builder.AddOffset(7, runesOffset.Value, 0); }
        /// <summary>
        /// An empty array still yields a stored vector, and RunesLength reads 0 for it, just as
        /// when AddRunes is never called.
        /// </summary>
        public static VectorOffset CreateRunesVector(FlatBufferBuilder builder, Offset<PremiumAwardKeyValue>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
        public static void AddTimer(FlatBufferBuilder builder, VectorOffset timerOffset) { builder.AddOffset(8, timerOffset.Value, 0); }
        public static VectorOffset CreateTimerVector(FlatBufferBuilder builder, Offset<PremiumAward>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
        public static void AddVipActivation(FlatBufferBuilder builder, VectorOffset vipActivationOffset) { builder.AddOffset(9, vipActivationOffset.Value, 0); }
        public static VectorOffset CreateVipActivationVector(FlatBufferBuilder builder, Offset<PremiumAward>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
        public static void AddVipPoints(FlatBufferBuilder builder, VectorOffset vipPointsOffset) { builder.AddOffset(10, vipPointsOffset.Value, 0); }
        public static VectorOffset CreateVipPointsVector(FlatBufferBuilder builder, Offset<PremiumAward>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
        /// <summary>
        /// Returns this table's offset, which is what AddAwards of PremiumItems expects.
        /// </summary>
        public static Offset<PremiumAwards> EndPremiumAwards(FlatBufferBuilder builder) { int o = builder.EndTable(); return new Offset<PremiumAwards>(o); }
    }
}
