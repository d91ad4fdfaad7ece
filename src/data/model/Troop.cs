/*
 * Holds one troop definition in a FlatBuffers table of 24 fields. Attack and capacity are floats,
 * resource costs and four defence values are integers, destruction and speed are doubles, and two
 * localized texts and an image name are stored by reference. A Troop is only a view over a
 * ByteBuffer, set by __init or __assign; properties read straight from the buffer and give 0, 0.0
 * or null for fields the table omits. Building runs StartTroop, then Add calls, then EndTroop, and
 * the string and ServerLocalizedString children must be finished before StartTroop because the
 * builder cannot nest tables.
 */
namespace dalbelix.data.model
{
    using global::System;
    using global::Google.FlatBuffers;

    public struct Troop : IFlatbufferObject
    {
        /// <summary>
        /// The view's only state is a table position and its buffer. Copying the struct copies just
        /// this reference, so every copy reads the same bytes.
        /// </summary>
        private Table __p;
        public ByteBuffer ByteBuffer { get { return __p.bb; } }
        public void __init(int _i, ByteBuffer _bb) { __p = new Table(_i, _bb); }
        /// <summary>
        /// __assign returns the struct itself, so a single Troop value can be re-pointed at another
        /// table without allocating.
        /// </summary>
        public Troop __assign(int _i, ByteBuffer _bb) { __init(_i, _bb); return this; }

        public int Id { get { int o = __p.__offset(4); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        /// <summary>
        /// Attack is read as a 4-byte float at field 1, while Destruction and Speed further down
        /// are 8-byte doubles. The getter and AddAttack must use the same width, or the bytes are
        /// misread.
        /// </summary>
        public float Attack { get { int o = __p.__offset(6); return o != 0 ? __p.bb.GetFloat(o + __p.bb_pos) : (float)0.0f; } }
        public float Capacity { get { int o = __p.__offset(8); return o != 0 ? __p.bb.GetFloat(o + __p.bb_pos) : (float)0.0f; } }
        public int CostFood { get { int o = __p.__offset(10); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int CostIron { get { int o = __p.__offset(12); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int CostSilver { get { int o = __p.__offset(14); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int CostStone { get { int o = __p.__offset(16); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int CostWood { get { int o = __p.__offset(18); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int DefenceCav { get { int o = __p.__offset(20); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int DefenceInf { get { int o = __p.__offset(22); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int DefenceMag { get { int o = __p.__offset(24); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int DefenceRan { get { int o = __p.__offset(26); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        /// <summary>
        /// Field 12 holds an offset rather than a value. __indirect follows that offset to the
        /// child table, and a new ServerLocalizedString view is pointed there. An absent field
        /// gives null instead of an empty view.
        /// </summary>
        public ServerLocalizedString? Description2 { get { int o = __p.__offset(28); return o != 0 ? (ServerLocalizedString?)(new ServerLocalizedString()).__assign(__p.__indirect(o + __p.bb_pos), __p.bb) : null; } }
        public double Destruction { get { int o = __p.__offset(30); return o != 0 ? __p.bb.GetDouble(o + __p.bb_pos) : (double)0.0; } }
        public int FType { get { int o = __p.__offset(32); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int GoldCoef { get { int o = __p.__offset(34); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        /// <summary>
        /// __string decodes the stored UTF-8 bytes into a new string on every read, so repeated
        /// reads repeat that work. Null means the field was never added.
        /// </summary>
        public string Image { get { int o = __p.__offset(36); return o != 0 ? __p.__string(o + __p.bb_pos) : null; } }
        public int IsTrap { get { int o = __p.__offset(38); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int IsZombie { get { int o = __p.__offset(40); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public ServerLocalizedString? Name { get { int o = __p.__offset(42); return o != 0 ? (ServerLocalizedString?)(new ServerLocalizedString()).__assign(__p.__indirect(o + __p.bb_pos), __p.bb) : null; } }
        public int ProductivityAmount { get { int o = __p.__offset(44); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public int ProductivityType { get { int o = __p.__offset(46); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
        public double Speed { get { int o = __p.__offset(48); return o != 0 ? __p.bb.GetDouble(o + __p.bb_pos) : (double)0.0; } }
        public int Upkeep { get { int o = __p.__offset(50); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }

        /// <summary>
        /// The 24 is the highest field index used below (23) plus one. A new field must raise this
        /// count and take the next index, so that vtable slots of existing fields keep their
        /// positions.
        /// </summary>
        public static void StartTroop(FlatBufferBuilder builder) { builder.StartTable(24); }
        public static void AddId(FlatBufferBuilder builder, int id) { builder.AddInt(0, id, 0); }
        public static void AddAttack(FlatBufferBuilder builder, float attack) { builder.AddFloat(1, attack, 0.0f); }
        public static void AddCapacity(FlatBufferBuilder builder, float capacity) { builder.AddFloat(2, capacity, 0.0f); }
        public static void AddCostFood(FlatBufferBuilder builder, int costFood) { builder.AddInt(3, costFood, 0); }
        public static void AddCostIron(FlatBufferBuilder builder, int costIron) { builder.AddInt(4, costIron, 0); }
        public static void AddCostSilver(FlatBufferBuilder builder, int costSilver) { builder.AddInt(5, costSilver, 0); }
        public static void AddCostStone(FlatBufferBuilder builder, int costStone) { builder.AddInt(6, costStone, 0); }
        public static void AddCostWood(FlatBufferBuilder builder, int costWood) { builder.AddInt(7, costWood, 0); }
        public static void AddDefenceCav(FlatBufferBuilder builder, int defenceCav) { builder.AddInt(8, defenceCav, 0); }
        public static void AddDefenceInf(FlatBufferBuilder builder, int defenceInf) { builder.AddInt(9, defenceInf, 0); }
        public static void AddDefenceMag(FlatBufferBuilder builder, int defenceMag) { builder.AddInt(10, defenceMag, 0); }
        public static void AddDefenceRan(FlatBufferBuilder builder, int defenceRan) { builder.AddInt(11, defenceRan, 0); }
        /// <summary>
        /// AddOffset stores a reference to a ServerLocalizedString already built in this builder.
        /// With a default of 0, an offset of 0 is skipped and Description2 then reads as null.
        /// </summary>
        public static void AddDescription2(FlatBufferBuilder builder, Offset<ServerLocalizedString> description2Offset) { builder.AddOffset(12, description2Offset.Value, 0); }
        public static void AddDestruction(FlatBufferBuilder builder, double destruction) { builder.AddDouble(13, destruction, 0.0); }
        public static void AddFType(FlatBufferBuilder builder, int fType) { builder.AddInt(14, fType, 0); }
        public static void AddGoldCoef(FlatBufferBuilder builder, int goldCoef) { builder.AddInt(15, goldCoef, 0); }
        /// <summary>
        /// The StringOffset has to come from the builder's CreateString before StartTroop is
        /// called; otherwise the string would be written inside the open table.
        /// </summary>
        public static void AddImage(FlatBufferBuilder builder, StringOffset imageOffset) { builder.AddOffset(16, imageOffset.Value, 0); }
        public static void AddIsTrap(FlatBufferBuilder builder, int isTrap) { builder.AddInt(17, isTrap, 0); }
        public static void AddIsZombie(FlatBufferBuilder builder, int isZombie) { builder.AddInt(18, isZombie, 0); }
        public static void AddName(FlatBufferBuilder builder, Offset<ServerLocalizedString> nameOffset) { builder.AddOffset(19, nameOffset.Value, 0); }
        public static void AddProductivityAmount(FlatBufferBuilder builder, int productivityAmount) { builder.AddInt(20, productivityAmount, 0); }
        public static void AddProductivityType(FlatBufferBuilder builder, int productivityType) { builder.AddInt(21, productivityType, 0); }
        public static void AddSpeed(FlatBufferBuilder builder, double speed) { builder.AddDouble(22, speed, 0.0); }
        public static void AddUpkeep(FlatBufferBuilder builder, int upkeep) { builder.AddInt(23, upkeep, 0); }
        /// <summary>
        /// The returned Offset is a position in this builder only, and it is what a parent vector
        /// or table stores to reach this troop.
        /// </summary>
        public static Offset<Troop> EndTroop(FlatBufferBuilder builder) { int o = builder.EndTable(); return new Offset<Troop>(o); }
    }
}
