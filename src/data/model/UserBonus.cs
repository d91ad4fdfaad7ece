/*
 * Stores a bonus a user holds as a FlatBuffers table of nine fields: a float amount and integer
 * ids, type, Expire, Made, Stoped and user id. The struct reads through a ByteBuffer view that
 * __init or __assign sets, and any absent field yields 0. Records are written in the order
 * StartUserBonus, Add calls, EndUserBonus.
 */
namespace dalbelix.data.model
{
    using global::System;
    using global::Google.FlatBuffers;

    public struct UserBonus : IFlatbufferObject
    {
        private Table __p;
        public ByteBuffer ByteBuffer { get { return __p.bb; } }
        public void __init(int _i, ByteBuffer _bb) { __p = new Table(_i, _bb); }
        public UserBonus __assign(int _i, ByteBuffer _bb) { __init(_i, _bb); return this; }

        public int Id { get { int o = __p.__offset(4); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        /// <summary>
        /// BonusAmount is a 4-byte float at field 1. Every other field here is an int.
        /// </summary>
        public float BonusAmount { get { int o = __p.__offset(6); return o != 0 ? __p.bb.GetFloat(o + __p.bb_pos) : (float)0.0f; } }
        public int BonusId { get { int o = __p.__offset(8); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        /// <summary>
        /// BonusType is the value compared with the UserBonusType constants, such as 38 for the
        /// march limit.
        /// </summary>
        public int BonusType { get { int o = __p.__offset(10); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int Expire { get { int o = __p.__offset(12); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int Made { get { int o = __p.__offset(14); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int PremiumItemId { get { int o = __p.__offset(16); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        /// <summary>
        /// Stoped reads field 7 at slot 18 and is 0 when the field was never written.
        /// </summary>
        public int Stoped { get { int o = __p.__offset(18); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int UserId { get { int o = __p.__offset(20); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }

        /// <summary>
        /// The 9 reserves slots for the field indexes 0 to 8 used by the Add methods.
        /// </summary>
        public static void StartUserBonus(FlatBufferBuilder builder) { builder.StartTable(9); }
        public static void AddId(FlatBufferBuilder builder, int id) { builder.AddInt(0, id, 0); }
        public static void AddBonusAmount(FlatBufferBuilder builder, float bonusAmount) { builder.AddFloat(1, bonusAmount, 0.0f); }
        public static void AddBonusId(FlatBufferBuilder builder, int bonusId) { builder.AddInt(2, bonusId, 0); }
        public static void AddBonusType(FlatBufferBuilder builder, int bonusType) { builder.AddInt(3, bonusType, 0); }
        public static void AddExpire(FlatBufferBuilder builder, int expire) { builder.AddInt(4, expire, 0); }
        public static void AddMade(FlatBufferBuilder builder, int made) { builder.AddInt(5, made, 0); }
        public static void AddPremiumItemId(FlatBufferBuilder builder, int premiumItemId) { builder.AddInt(6, premiumItemId, 0); }
        public static void AddStoped(FlatBufferBuilder builder, int stoped) { builder.AddInt(7, stoped, 0); }
        public static void AddUserId(FlatBufferBuilder builder, int userId) { builder.AddInt(8, userId, 0); }
        public static Offset<UserBonus> EndUserBonus(FlatBufferBuilder builder) { int o = builder.EndTable(); return new Offset<UserBonus>(o); }
    }
}
