/*
 * Holds a user record as a FlatBuffers table of 19 fields. Most fields are 32-bit integers, Money
 * is a 64-bit long, and About, Email and Login are strings stored by offset. A User is a view:
 * __init or __assign points it at a table in a ByteBuffer, and each property decodes its field on
 * demand, giving 0 or null when the field is absent. Building runs StartUser, then Add calls, then
 * EndUser, with the three strings created on the builder before StartUser.
 */
namespace dalbelix.data.model
{
    using global::System;
    using global::Google.FlatBuffers;

    public struct User : IFlatbufferObject
    {
        /// <summary>
        /// This is the view's only state. Several User values can share one buffer, and none of
        /// them owns it.
        /// </summary>
        private Table __p;
        public ByteBuffer ByteBuffer { get { return __p.bb; } }
        public void __init(int _i, ByteBuffer _bb) { __p = new Table(_i, _bb); }
        public User __assign(int _i, ByteBuffer _bb) { __init(_i, _bb); return this; }

        public int Id { get { int o = __p.__offset(4); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        /// <summary>
        /// About is read through an offset to a length-prefixed UTF-8 string, and every access
        /// allocates a new string. An About that was never added reads as null, not as an empty
        /// string.
        /// </summary>
        public string About { get { int o = __p.__offset(6); return o != 0 ? __p.__string(o + __p.bb_pos) : null; } }
        public int AlreadyHasClan { get { int o = __p.__offset(8); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int Avatar { get { int o = __p.__offset(10); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int Capital { get { int o = __p.__offset(12); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int ClanId { get { int o = __p.__offset(14); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public string Email { get { int o = __p.__offset(16); return o != 0 ? __p.__string(o + __p.bb_pos) : null; } }
        public int Gender { get { int o = __p.__offset(18); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int GlobalId { get { int o = __p.__offset(20); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int KilledHeroCount { get { int o = __p.__offset(22); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public string Login { get { int o = __p.__offset(24); return o != 0 ? __p.__string(o + __p.bb_pos) : null; } }
        public int MainCity { get { int o = __p.__offset(26); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        /// <summary>
        /// Money is the only 8-byte integer in the table, read with GetLong. It must be written
        /// with AddLong, as below, or neighbouring bytes would be misread.
        /// </summary>
        public long Money { get { int o = __p.__offset(28); return o != 0 ? __p.bb.GetLong(o + __p.bb_pos) : (long)0; } }
        public int Online { get { int o = __p.__offset(30); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int Power { get { int o = __p.__offset(32); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int PrisonHeroCount { get { int o = __p.__offset(34); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int Respect { get { int o = __p.__offset(36); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int Title { get { int o = __p.__offset(38); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int TutorialFinish { get { int o = __p.__offset(40); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }

        /// <summary>
        /// The 19 covers field indexes 0 to 18. A new field must take index 19 and raise this
        /// count, so existing slots keep their meaning.
        /// </summary>
        public static void StartUser(FlatBufferBuilder builder) { builder.StartTable(19); }
        public static void AddId(FlatBufferBuilder builder, int id) { builder.AddInt(0, id, 0); }
        /// <summary>
        /// aboutOffset must come from the builder's CreateString before StartUser. An offset of 0
        /// equals the default, so the field is skipped and About reads null.
        /// </summary>
        public static void AddAbout(FlatBufferBuilder builder, StringOffset aboutOffset) { builder.AddOffset(1, aboutOffset.Value, 0); }
        public static void AddAlreadyHasClan(FlatBufferBuilder builder, int alreadyHasClan) { builder.AddInt(2, alreadyHasClan, 0); }
        public static void AddAvatar(FlatBufferBuilder builder, int avatar) { builder.AddInt(3, avatar, 0); }
        public static void AddCapital(FlatBufferBuilder builder, int capital) { builder.AddInt(4, capital, 0); }
        public static void AddClanId(FlatBufferBuilder builder, int clanId) { builder.AddInt(5, clanId, 0); }
        public static void AddEmail(FlatBufferBuilder builder, StringOffset emailOffset) { builder.AddOffset(6, emailOffset.Value, 0); }
        public static void AddGender(FlatBufferBuilder builder, int gender) { builder.AddInt(7, gender, 0); }
        public static void AddGlobalId(FlatBufferBuilder builder, int globalId) { builder.AddInt(8, globalId, 0); }
        public static void AddKilledHeroCount(FlatBufferBuilder builder, int killedHeroCount) { builder.AddInt(9, killedHeroCount, 0); }
        public static void AddLogin(FlatBufferBuilder builder, StringOffset loginOffset) { builder.AddOffset(10, loginOffset.Value, 0); }
        public static void AddMainCity(FlatBufferBuilder builder, int mainCity) { builder.AddInt(11, mainCity, 0); }
        /// <summary>
        /// AddLong keeps the full 64-bit value. A value of 0 is omitted under default settings and
        /// still reads back as 0.
        /// </summary>
        public static void AddMoney(FlatBufferBuilder builder, long money) { builder.AddLong(12, money, 0); }
        public static void AddOnline(FlatBufferBuilder builder, int online) { builder.AddInt(13, online, 0); }
        public static void AddPower(FlatBufferBuilder builder, int power) { builder.AddInt(14, power, 0); }
        public static void AddPrisonHeroCount(FlatBufferBuilder builder, int prisonHeroCount) { builder.AddInt(15, prisonHeroCount, 0); }
        public static void AddRespect(FlatBufferBuilder builder, int respect) { builder.AddInt(16, respect, 0); }
        public static void AddTitle(FlatBufferBuilder builder, int title) { builder.AddInt(17, title, 0); }
        public static void AddTutorialFinish(FlatBufferBuilder builder, int tutorialFinish) { builder.AddInt(18, tutorialFinish, 0); }
        /// <summary>
        /// EndTable closes the table opened by StartUser and returns its position for a parent
        /// table or the buffer's Finish call.
        /// </summary>
        public static Offset<User> EndUser(FlatBufferBuilder builder) { int o = builder.EndTable(); return new Offset<User>(o); }
    }
}
