/*
 * Reads and writes one clan record as a FlatBuffers table of fifteen fields that mix 32-bit
 * integers, 64-bit integers and two strings. Numeric properties return 0 when their field is
 * absent, and string properties return null. Strings are stored as offsets to separate string
 * objects, so a writer creates Name and Description with the builder first, then calls StartClan,
 * the Add methods, and EndClan.
 */
namespace dalbelix.data.model
{
    using global::System;
    using global::Google.FlatBuffers;

    public struct Clan : IFlatbufferObject
    {
        /// <summary>
        /// Table view every property reads through; __init or __assign must set it before any read.
        /// </summary>
        private Table __p;
        public ByteBuffer ByteBuffer { get { return __p.bb; } }
        public void __init(int _i, ByteBuffer _bb) { __p = new Table(_i, _bb); }
        public Clan __assign(int _i, ByteBuffer _bb) { __init(_i, _bb); return this; }

        public int Id { get { int o = __p.__offset(4); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        /// <summary>
        /// The 64-bit fields are read with GetLong and default to 0; a field's vtable offset is 4 +
        /// 2 × its index, so AttackPoints, field 1, is at 6.
        /// </summary>
        public long AttackPoints { get { int o = __p.__offset(6); return o != 0 ? __p.bb.GetLong(o + __p.bb_pos) : (long)0; } }
        public int Avatar { get { int o = __p.__offset(8); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int CreationTime { get { int o = __p.__offset(10); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public long DefencePoints { get { int o = __p.__offset(12); return o != 0 ? __p.bb.GetLong(o + __p.bb_pos) : (long)0; } }
        /// <summary>
        /// __string follows the stored offset to the string and decodes its UTF-8 bytes on each
        /// call, so repeated reads build new strings; an absent field gives null, not an empty
        /// string.
        /// </summary>
        public string Description { get { int o = __p.__offset(14); return o != 0 ? __p.__string(o + __p.bb_pos) : null; } }
        public int FPrivate { get { int o = __p.__offset(16); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int GlobalAttacksCount { get { int o = __p.__offset(18); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int Leader { get { int o = __p.__offset(20); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int Level { get { int o = __p.__offset(22); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int MemberCount { get { int o = __p.__offset(24); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        /// <summary>
        /// Name is field 11, so its vtable offset is 4 + 22 = 26.
        /// </summary>
        public string Name { get { int o = __p.__offset(26); return o != 0 ? __p.__string(o + __p.bb_pos) : null; } }
        public long PlunderPoints { get { int o = __p.__offset(28); return o != 0 ? __p.bb.GetLong(o + __p.bb_pos) : (long)0; } }
        public long Power { get { int o = __p.__offset(30); return o != 0 ? __p.bb.GetLong(o + __p.bb_pos) : (long)0; } }
        public int PrizePoints { get { int o = __p.__offset(32); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }

        /// <summary>
        /// Fifteen slots for field indexes 0 to 14. FlatBuffers does not allow one object to be
        /// built while another is open, so any CreateString for Name or Description must come
        /// before this call.
        /// </summary>
        public static void StartClan(FlatBufferBuilder builder) { builder.StartTable(15); }
        public static void AddId(FlatBufferBuilder builder, int id) { builder.AddInt(0, id, 0); }
        public static void AddAttackPoints(FlatBufferBuilder builder, long attackPoints) { builder.AddLong(1, attackPoints, 0); }
        public static void AddAvatar(FlatBufferBuilder builder, int avatar) { builder.AddInt(2, avatar, 0); }
        public static void AddCreationTime(FlatBufferBuilder builder, int creationTime) { builder.AddInt(3, creationTime, 0); }
        public static void AddDefencePoints(FlatBufferBuilder builder, long defencePoints) { builder.AddLong(4, defencePoints, 0); }
        /// <summary>
        /// Takes the offset of a string already created in this builder; an offset equal to the
        /// default 0 is not written, and the field then reads back as null.
        /// </summary>
        public static void AddDescription(FlatBufferBuilder builder, StringOffset descriptionOffset) { builder.AddOffset(5, descriptionOffset.Value, 0); }
        public static void AddFPrivate(FlatBufferBuilder builder, int fPrivate) { builder.AddInt(6, fPrivate, 0); }
        public static void AddGlobalAttacksCount(FlatBufferBuilder builder, int globalAttacksCount) { builder.AddInt(7, globalAttacksCount, 0); }
        public static void AddLeader(FlatBufferBuilder builder, int leader) { builder.AddInt(8, leader, 0); }
        public static void AddLevel(FlatBufferBuilder builder, int level) { builder.AddInt(9, level, 0); }
        public static void AddMemberCount(FlatBufferBuilder builder, int memberCount) { builder.AddInt(10, memberCount, 0); }
        public static void AddName(FlatBufferBuilder builder, StringOffset nameOffset) { builder.AddOffset(11, nameOffset.Value, 0); }
        /// <summary>
        /// Added with AddLong, so the builder aligns the value to 8 bytes; defaults work the same
        /// as for the int fields.
        /// </summary>
        public static void AddPlunderPoints(FlatBufferBuilder builder, long plunderPoints) { builder.AddLong(12, plunderPoints, 0); }
        public static void AddPower(FlatBufferBuilder builder, long power) { builder.AddLong(13, power, 0); }
        public static void AddPrizePoints(FlatBufferBuilder builder, int prizePoints) { builder.AddInt(14, prizePoints, 0); }
        /// <summary>
        /// EndTable writes the vtable and returns the clan table's offset for the enclosing table,
        /// a vector or the root.
        /// </summary>
        public static Offset<Clan> EndClan(FlatBufferBuilder builder) { int o = builder.EndTable(); return new Offset<Clan>(o); }
    }
}
