/*
 * Reads and writes one rating row as a FlatBuffers table: user and clan ids with their names, and
 * a 64-bit rating value. Names read as null and numbers as 0 when a field was not written.
 */
namespace dalbelix.data.model
{
    using global::System;
    using global::Google.FlatBuffers;

    public struct RatingRecord : IFlatbufferObject
    {
        private Table __p;
        public ByteBuffer ByteBuffer { get { return __p.bb; } }
        public void __init(int _i, ByteBuffer _bb) { __p = new Table(_i, _bb); }
        public RatingRecord __assign(int _i, ByteBuffer _bb) { __init(_i, _bb); return this; }

        public int ClanId { get { int o = __p.__offset(4); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public string ClanName { get { int o = __p.__offset(6); return o != 0 ? __p.__string(o + __p.bb_pos) : null; } }
        /// <summary>
        /// The value is read with GetLong to match the 8 bytes that AddLong writes for this field.
        /// </summary>
        public long RatingValue { get { int o = __p.__offset(8); return o != 0 ? __p.bb.GetLong(o + __p.bb_pos) : (long)0; } }
        public int UserId { get { int o = __p.__offset(10); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public string UserName { get { int o = __p.__offset(12); return o != 0 ? __p.__string(o + __p.bb_pos) : null; } }

        /// <summary>
        /// Five slots are reserved for field indices 0 to 4. The ClanName and UserName string
        /// offsets must already be created in the builder before this call.
        /// </summary>
        public static void StartRatingRecord(FlatBufferBuilder builder) { builder.StartTable(5); }
        public static void AddClanId(FlatBufferBuilder builder, int clanId) { builder.AddInt(0, clanId, 0); }
        public static void AddClanName(FlatBufferBuilder builder, StringOffset clanNameOffset) { builder.AddOffset(1, clanNameOffset.Value, 0); }
        public static void AddRatingValue(FlatBufferBuilder builder, long ratingValue) { builder.AddLong(2, ratingValue, 0); }
        public static void AddUserId(FlatBufferBuilder builder, int userId) { builder.AddInt(3, userId, 0); }
        public static void AddUserName(FlatBufferBuilder builder, StringOffset userNameOffset) { builder.AddOffset(4, userNameOffset.Value, 0); }
        public static Offset<RatingRecord> EndRatingRecord(FlatBufferBuilder builder) { int o = builder.EndTable(); return new Offset<RatingRecord>(o); }
    }
}
