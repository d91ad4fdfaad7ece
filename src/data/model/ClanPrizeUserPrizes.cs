/*
 * Holds an int Id, an int GivenTimestamp and a PremiumItems string in a FlatBuffers table. The
 * getters read it, and the Start, Add and End methods write it on one builder.
 */
namespace dalbelix.data.model
{
    using global::System;
    using global::Google.FlatBuffers;

    public struct ClanPrizeUserPrizes : IFlatbufferObject
    {
        private Table __p;
        public ByteBuffer ByteBuffer { get { return __p.bb; } }
        public void __init(int _i, ByteBuffer _bb) { __p = new Table(_i, _bb); }
        public ClanPrizeUserPrizes __assign(int _i, ByteBuffer _bb) { __init(_i, _bb); return this; }

        public int Id { get { int o = __p.__offset(4); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int GivenTimestamp { get { int o = __p.__offset(6); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public string PremiumItems { get { int o = __p.__offset(8); return o != 0 ? __p.__string(o + __p.bb_pos) : null; } }

        public static void StartClanPrizeUserPrizes(FlatBufferBuilder builder) { builder.StartTable(3); }
        public static void AddId(FlatBufferBuilder builder, int id) { builder.AddInt(0, id, 0); }
        public static void AddGivenTimestamp(FlatBufferBuilder builder, int givenTimestamp) { builder.AddInt(1, givenTimestamp, 0); }
        /// <summary>
        /// premiumItemsOffset must come from the same builder and be created before
        /// StartClanPrizeUserPrizes. A default StringOffset of 0 is skipped, and PremiumItems then
        /// reads as null.
        /// </summary>
        public static void AddPremiumItems(FlatBufferBuilder builder, StringOffset premiumItemsOffset) { builder.AddOffset(2, premiumItemsOffset.Value, 0); }
        public static Offset<ClanPrizeUserPrizes> EndClanPrizeUserPrizes(FlatBufferBuilder builder) { int o = builder.EndTable(); return new Offset<ClanPrizeUserPrizes>(o); }
    }
}
