/*
 * Wraps one FlatBuffers table of four ints (Id, ItemId, NewItemId and QuestId), giving read-only
 * properties over a ByteBuffer position and static helpers that write a new table. The struct
 * holds only a Table view, so copies refer to the same underlying buffer. __assign rebinds this
 * instance to another table.
 */
namespace dalbelix.data.model
{
    using global::System;
    using global::Google.FlatBuffers;

    public struct HeroItemQuest : IFlatbufferObject
    {
        private Table __p;
        public ByteBuffer ByteBuffer { get { return __p.bb; } }
        public void __init(int _i, ByteBuffer _bb) { __p = new Table(_i, _bb); }
        public HeroItemQuest __assign(int _i, ByteBuffer _bb) { __init(_i, _bb); return this; }

        public int Id { get { int o = __p.__offset(4); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        /// <summary>
        /// ItemId and NewItemId sit in separate slots, 1 and 2, and an absent slot reads as 0.
        /// </summary>
        public int ItemId { get { int o = __p.__offset(6); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int NewItemId { get { int o = __p.__offset(8); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int QuestId { get { int o = __p.__offset(10); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }

        public static void StartHeroItemQuest(FlatBufferBuilder builder) { builder.StartTable(4); }
        public static void AddId(FlatBufferBuilder builder, int id) { builder.AddInt(0, id, 0); }
        public static void AddItemId(FlatBufferBuilder builder, int itemId) { builder.AddInt(1, itemId, 0); }
        public static void AddNewItemId(FlatBufferBuilder builder, int newItemId) { builder.AddInt(2, newItemId, 0); }
        public static void AddQuestId(FlatBufferBuilder builder, int questId) { builder.AddInt(3, questId, 0); }
        public static Offset<HeroItemQuest> EndHeroItemQuest(FlatBufferBuilder builder) { int o = builder.EndTable(); return new Offset<HeroItemQuest>(o); }
    }
}
