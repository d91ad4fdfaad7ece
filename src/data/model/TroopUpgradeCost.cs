/*
 * Stores the cost of one troop upgrade level as a FlatBuffers table: five resource costs and a
 * productivity amount as floats, plus integer id, level and troop id. The properties read from a
 * ByteBuffer view set by __init or __assign and fall back to 0 or 0.0 when a field is absent.
 * Writing goes StartTroopUpgradeCost, Add calls, EndTroopUpgradeCost.
 */
namespace dalbelix.data.model
{
    using global::System;
    using global::Google.FlatBuffers;

    public struct TroopUpgradeCost : IFlatbufferObject
    {
        private Table __p;
        public ByteBuffer ByteBuffer { get { return __p.bb; } }
        public void __init(int _i, ByteBuffer _bb) { __p = new Table(_i, _bb); }
        public TroopUpgradeCost __assign(int _i, ByteBuffer _bb) { __init(_i, _bb); return this; }

        public int Id { get { int o = __p.__offset(4); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        /// <summary>
        /// These costs are 4-byte floats, while Troop stores its costs as ints. Code moving values
        /// between the two must convert them explicitly.
        /// </summary>
        public float CostFood { get { int o = __p.__offset(6); return o != 0 ? __p.bb.GetFloat(o + __p.bb_pos) : (float)0.0f; } }
        public float CostIron { get { int o = __p.__offset(8); return o != 0 ? __p.bb.GetFloat(o + __p.bb_pos) : (float)0.0f; } }
        public float CostSilver { get { int o = __p.__offset(10); return o != 0 ? __p.bb.GetFloat(o + __p.bb_pos) : (float)0.0f; } }
        public float CostStone { get { int o = __p.__offset(12); return o != 0 ? __p.bb.GetFloat(o + __p.bb_pos) : (float)0.0f; } }
        public float CostWood { get { int o = __p.__offset(14); return o != 0 ? __p.bb.GetFloat(o + __p.bb_pos) : (float)0.0f; } }
        /// <summary>
        /// Level sits at slot 16, which is field 6 ((16-4)/2), matching the 6 in AddLevel.
        /// </summary>
        public int Level { get { int o = __p.__offset(16); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        /// <summary>
        /// ProductivityAmount is a float here, while Troop's field of the same name is an int.
        /// </summary>
        public float ProductivityAmount { get { int o = __p.__offset(18); return o != 0 ? __p.bb.GetFloat(o + __p.bb_pos) : (float)0.0f; } }
        public int TroopId { get { int o = __p.__offset(20); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }

        /// <summary>
        /// The 9 reserves slots for field indexes 0 to 8.
        /// </summary>
        public static void StartTroopUpgradeCost(FlatBufferBuilder builder) { builder.StartTable(9); }
        public static void AddId(FlatBufferBuilder builder, int id) { builder.AddInt(0, id, 0); }
        public static void AddCostFood(FlatBufferBuilder builder, float costFood) { builder.AddFloat(1, costFood, 0.0f); }
        public static void AddCostIron(FlatBufferBuilder builder, float costIron) { builder.AddFloat(2, costIron, 0.0f); }
        public static void AddCostSilver(FlatBufferBuilder builder, float costSilver) { builder.AddFloat(3, costSilver, 0.0f); }
        public static void AddCostStone(FlatBufferBuilder builder, float costStone) { builder.AddFloat(4, costStone, 0.0f); }
        public static void AddCostWood(FlatBufferBuilder builder, float costWood) { builder.AddFloat(5, costWood, 0.0f); }
        public static void AddLevel(FlatBufferBuilder builder, int level) { builder.AddInt(6, level, 0); }
        public static void AddProductivityAmount(FlatBufferBuilder builder, float productivityAmount) { builder.AddFloat(7, productivityAmount, 0.0f); }
        public static void AddTroopId(FlatBufferBuilder builder, int troopId) { builder.AddInt(8, troopId, 0); }
        /// <summary>
        /// Call this only after StartTroopUpgradeCost on the same builder. The returned offset is
        /// valid only inside that builder.
        /// </summary>
        public static Offset<TroopUpgradeCost> EndTroopUpgradeCost(FlatBufferBuilder builder) { int o = builder.EndTable(); return new Offset<TroopUpgradeCost>(o); }
    }
}
