/*
 * Gives field access to a FlatBuffers table that describes a monster, and supplies the builder
 * steps that write one. Scalars missing from the buffer read as 0 or 0.0f, AvatarImageName reads
 * as null, and the two localized texts read as a null ServerLocalizedString?. Otherwise those
 * texts are wrappers over the same buffer at the resolved child table. Writing needs the string
 * and both ServerLocalizedString tables finished before StartMonsters, then the Add calls in any
 * order, then EndMonsters.
 */
namespace dalbelix.data.model
{
    using global::System;
    using global::Google.FlatBuffers;

    public struct Monsters : IFlatbufferObject
    {
        private Table __p;
        public ByteBuffer ByteBuffer { get { return __p.bb; } }
        public void __init(int _i, ByteBuffer _bb) { __p = new Table(_i, _bb); }
        public Monsters __assign(int _i, ByteBuffer _bb) { __init(_i, _bb); return this; }

        /// <summary>
        /// Vtable offset 4 is slot 0, and each later field steps by 2. SecondName at offset 22 is
        /// therefore slot 9, which matches AddSecondName below.
        /// </summary>
        public int Id { get { int o = __p.__offset(4); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        /// <summary>
        /// __string follows the stored relative offset to a length-prefixed UTF-8 string and
        /// decodes a new string on every read.
        /// </summary>
        public string AvatarImageName { get { int o = __p.__offset(6); return o != 0 ? __p.__string(o + __p.bb_pos) : null; } }
        /// <summary>
        /// __indirect turns the stored relative offset into the child table's absolute position,
        /// and the returned struct reads from this same buffer.
        /// </summary>
        public ServerLocalizedString? Description { get { int o = __p.__offset(8); return o != 0 ? (ServerLocalizedString?)(new ServerLocalizedString()).__assign(__p.__indirect(o + __p.bb_pos), __p.bb) : null; } }
        public int EnergyCampaign { get { int o = __p.__offset(10); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int Health { get { int o = __p.__offset(12); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        /// <summary>
        /// Level is stored as a float, unlike Health, so it must be written with AddLevel's float
        /// and not an int.
        /// </summary>
        public float Level { get { int o = __p.__offset(14); return o != 0 ? __p.bb.GetFloat(o + __p.bb_pos) : (float)0.0f; } }
        public float Lifetime { get { int o = __p.__offset(16); return o != 0 ? __p.bb.GetFloat(o + __p.bb_pos) : (float)0.0f; } }
        public float LifetimeRuins { get { int o = __p.__offset(18); return o != 0 ? __p.bb.GetFloat(o + __p.bb_pos) : (float)0.0f; } }
        public int PrizePremiumItemId { get { int o = __p.__offset(20); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public ServerLocalizedString? SecondName { get { int o = __p.__offset(22); return o != 0 ? (ServerLocalizedString?)(new ServerLocalizedString()).__assign(__p.__indirect(o + __p.bb_pos), __p.bb) : null; } }

        public static void StartMonsters(FlatBufferBuilder builder) { builder.StartTable(10); }
        /// <summary>
        /// Because the default is 0, the builder skips the field unless ForceDefaults is set. An Id
        /// of 0 is therefore stored as absent, and it still reads back as 0.
        /// </summary>
        public static void AddId(FlatBufferBuilder builder, int id) { builder.AddInt(0, id, 0); }
        public static void AddAvatarImageName(FlatBufferBuilder builder, StringOffset avatarImageNameOffset) { builder.AddOffset(1, avatarImageNameOffset.Value, 0); }
        public static void AddDescription(FlatBufferBuilder builder, Offset<ServerLocalizedString> descriptionOffset) { builder.AddOffset(2, descriptionOffset.Value, 0); }
        public static void AddEnergyCampaign(FlatBufferBuilder builder, int energyCampaign) { builder.AddInt(3, energyCampaign, 0); }
        public static void AddHealth(FlatBufferBuilder builder, int health) { builder.AddInt(4, health, 0); }
        public static void AddLevel(FlatBufferBuilder builder, float level) { builder.AddFloat(5, level, 0.0f); }
        public static void AddLifetime(FlatBufferBuilder builder, float lifetime) { builder.AddFloat(6, lifetime, 0.0f); }
        public static void AddLifetimeRuins(FlatBufferBuilder builder, float lifetimeRuins) { builder.AddFloat(7, lifetimeRuins, 0.0f); }
        public static void AddPrizePremiumItemId(FlatBufferBuilder builder, int prizePremiumItemId) { builder.AddInt(8, prizePremiumItemId, 0); }
        /// <summary>
        /// Slot 9 is the last of the ten slots that StartTable(10) reserves.
        /// </summary>
        public static void AddSecondName(FlatBufferBuilder builder, Offset<ServerLocalizedString> secondNameOffset) { builder.AddOffset(9, secondNameOffset.Value, 0); }
        public static Offset<Monsters> EndMonsters(FlatBufferBuilder builder) { int o = builder.EndTable(); return new Offset<Monsters>(o); }
    }
}
