/*
 * Holds twenty integer values and converts them to and from the protocol buffers wire format with
 * the SilentOrbit ProtocolParser helpers. Each value has a private field and a public presence
 * flag. The property setters raise the flag, and Serialize writes only flagged fields, in field
 * order 1 to 20, as a varint key then a varint value. The Deserialize overloads pass each key byte
 * to ReadField, which assigns through those same setters, so every value read is also marked
 * present. The nested Builder edits the instance it wraps, not a copy.
 */
namespace com.synelix.proto
{
    /// <summary>
    /// The attribute marks the type for .NET runtime serialization; the protocol buffers reading
    /// and writing below does not use it and is done by hand.
    /// </summary>
    [global::System.Serializable]
  public class BattleRecordMemberTroop
  {

    /// <summary>
    /// Backing values start at zero, so the getter of a field that was never set or read returns 0.
    /// Only the matching _has flag tells a real 0 from an absent field.
    /// </summary>
    private int _Id;
    private int _BattleId;
    private int _BattleSide;
    private int _TroopId;
    private int _TroopCount;
    private int _TroopLost;
    private int _TroopWounded;
    private int _TroopLevel;
    private int _ArmyId;
    private int _Attack;
    private int _DefenceInf;
    private int _DefenceCav;
    private int _DefenceRan;
    private int _Type;
    private int _Speed;
    private int _Upkeep;
    private int _Capacity;
    private int _AttackLevel;
    private int _DefenceLevel;
    private int _DefenceMag;

    /// <summary>
    /// These flags decide which fields Serialize writes. They are public, so code outside the
    /// class, the Builder included, can set or reset them without touching the value.
    /// </summary>
    public bool _hasId = false;
    public bool _hasBattleId = false;
    public bool _hasBattleSide = false;
    public bool _hasTroopId = false;
    public bool _hasTroopCount = false;
    public bool _hasTroopLost = false;
    public bool _hasTroopWounded = false;
    public bool _hasTroopLevel = false;
    public bool _hasArmyId = false;
    public bool _hasAttack = false;
    public bool _hasDefenceInf = false;
    public bool _hasDefenceCav = false;
    public bool _hasDefenceRan = false;
    public bool _hasType = false;
    public bool _hasSpeed = false;
    public bool _hasUpkeep = false;
    public bool _hasCapacity = false;
    public bool _hasAttackLevel = false;
    public bool _hasDefenceLevel = false;
    public bool _hasDefenceMag = false;
    /// <summary>
    /// A new instance has every flag false, so serializing it right away gives an empty byte array.
    /// </summary>
    public BattleRecordMemberTroop() {}
    
    /// <summary>
    /// Gives the same result as Deserialize(byte[]): a fresh instance filled from the whole array.
    /// An empty array gives an instance with no fields present.
    /// </summary>
    public static BattleRecordMemberTroop fromByteArray (byte[] bytes) {
      return Deserialize(bytes);
    }
    
    /// <summary>
    /// The builder wraps a brand new instance, so build() returns that same object after the
    /// setters have filled it.
    /// </summary>
    public static Builder newBuilder() {
      return new Builder(new BattleRecordMemberTroop());
    }
    
    /// <summary>
    /// The builder shares this instance instead of copying it, so setX or clearX calls on the
    /// returned builder change this object too.
    /// </summary>
    public Builder toBuilder() {
      return new Builder(this);
    }

    /// <summary>
    /// Only fields whose flag is set end up in the bytes.
    /// </summary>
    public byte[] toByteArray() {
      return SerializeToBytes(this);
    }
    
    
    public int Id
    {
      get { return _Id; }
      // Assigning any value, 0 included, marks the field present. Setting Id to 0 and then
      // serializing still writes the two bytes 0x08 0x00.
      set { _Id = value; _hasId = true; }
    }
    public bool hasId() { return _hasId; }
    public int getId() { return _Id; }
    

    public int BattleId
    {
      get { return _BattleId; }
      set { _BattleId = value; _hasBattleId = true; }
    }
    public bool hasBattleId() { return _hasBattleId; }
    public int getBattleId() { return _BattleId; }
    

    public int BattleSide
    {
      get { return _BattleSide; }
      set { _BattleSide = value; _hasBattleSide = true; }
    }
    public bool hasBattleSide() { return _hasBattleSide; }
    public int getBattleSide() { return _BattleSide; }
    

    public int TroopId
    {
      get { return _TroopId; }
      set { _TroopId = value; _hasTroopId = true; }
    }
    public bool hasTroopId() { return _hasTroopId; }
    public int getTroopId() { return _TroopId; }
    

    public int TroopCount
    {
      get { return _TroopCount; }
      set { _TroopCount = value; _hasTroopCount = true; }
    }
    public bool hasTroopCount() { return _hasTroopCount; }
    public int getTroopCount() { return _TroopCount; }
    

    public int TroopLost
    {
      get { return _TroopLost; }
      set { _TroopLost = value; _hasTroopLost = true; }
    }
    public bool hasTroopLost() { return _hasTroopLost; }
    public int getTroopLost() { return _TroopLost; }
    

    public int TroopWounded
    {
      get { return _TroopWounded; }
      set { _TroopWounded = value; _hasTroopWounded = true; }
    }
    public bool hasTroopWounded() { return _hasTroopWounded; }
    public int getTroopWounded() { return _TroopWounded; }
    

    public int TroopLevel
    {
      get { return _TroopLevel; }
      set { _TroopLevel = value; _hasTroopLevel = true; }
    }
    public bool hasTroopLevel() { return _hasTroopLevel; }
    public int getTroopLevel() { return _TroopLevel; }
    

    public int ArmyId
    {
      get { return _ArmyId; }
      set { _ArmyId = value; _hasArmyId = true; }
    }
    public bool hasArmyId() { return _hasArmyId; }
    public int getArmyId() { return _ArmyId; }
    

    public int Attack
    {
      get { return _Attack; }
      set { _Attack = value; _hasAttack = true; }
    }
    public bool hasAttack() { return _hasAttack; }
    public int getAttack() { return _Attack; }
    

    public int DefenceInf
    {
      get { return _DefenceInf; }
      set { _DefenceInf = value; _hasDefenceInf = true; }
    }
    public bool hasDefenceInf() { return _hasDefenceInf; }
    public int getDefenceInf() { return _DefenceInf; }
    

    public int DefenceCav
    {
      get { return _DefenceCav; }
      set { _DefenceCav = value; _hasDefenceCav = true; }
    }
    public bool hasDefenceCav() { return _hasDefenceCav; }
    public int getDefenceCav() { return _DefenceCav; }
    

    public int DefenceRan
    {
      get { return _DefenceRan; }
      set { _DefenceRan = value; _hasDefenceRan = true; }
    }
    public bool hasDefenceRan() { return _hasDefenceRan; }
    public int getDefenceRan() { return _DefenceRan; }
    

    public int Type
    {
      get { return _Type; }
      set { _Type = value; _hasType = true; }
    }
    public bool hasType() { return _hasType; }
    public int getType() { return _Type; }
    

    public int Speed
    {
      get { return _Speed; }
      set { _Speed = value; _hasSpeed = true; }
    }
    public bool hasSpeed() { return _hasSpeed; }
    public int getSpeed() { return _Speed; }
    

    public int Upkeep
    {
      get { return _Upkeep; }
      set { _Upkeep = value; _hasUpkeep = true; }
    }
    public bool hasUpkeep() { return _hasUpkeep; }
    public int getUpkeep() { return _Upkeep; }
    

    public int Capacity
    {
      get { return _Capacity; }
      set { _Capacity = value; _hasCapacity = true; }
    }
    public bool hasCapacity() { return _hasCapacity; }
    public int getCapacity() { return _Capacity; }
    

    public int AttackLevel
    {
      get { return _AttackLevel; }
      set { _AttackLevel = value; _hasAttackLevel = true; }
    }
    public bool hasAttackLevel() { return _hasAttackLevel; }
    public int getAttackLevel() { return _AttackLevel; }
    

    public int DefenceLevel
    {
      get { return _DefenceLevel; }
      set { _DefenceLevel = value; _hasDefenceLevel = true; }
    }
    public bool hasDefenceLevel() { return _hasDefenceLevel; }
    public int getDefenceLevel() { return _DefenceLevel; }
    

    public int DefenceMag
    {
      get { return _DefenceMag; }
      set { _DefenceMag = value; _hasDefenceMag = true; }
    }
    public bool hasDefenceMag() { return _hasDefenceMag; }
    public int getDefenceMag() { return _DefenceMag; }


    /// <summary>
    /// Reads to the end of the stream and treats everything left as one message. Use the
    /// length-based overloads when more data follows the message.
    /// </summary>
    public static BattleRecordMemberTroop Deserialize (global::System.IO.Stream stream) {
      BattleRecordMemberTroop instance = new BattleRecordMemberTroop();
      Deserialize(stream, instance);
      return instance;
    }

    /// <summary>
    /// Expects a varint length prefix before the message body, in the form SerializeLengthDelimited
    /// writes.
    /// </summary>
    public static BattleRecordMemberTroop DeserializeLengthDelimited (global::System.IO.Stream stream) {
      BattleRecordMemberTroop instance = new BattleRecordMemberTroop();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }

    /// <summary>
    /// Reads exactly length bytes from the current position. The caller supplies the size instead
    /// of a prefix.
    /// </summary>
    public static BattleRecordMemberTroop DeserializeLength (global::System.IO.Stream stream, int length) {
      BattleRecordMemberTroop instance = new BattleRecordMemberTroop();
      DeserializeLength(stream, length, instance);
      return instance;
    }

    /// <summary>
    /// Wraps the buffer in a MemoryStream that is disposed once reading ends. The returned instance
    /// holds the values, not the stream.
    /// </summary>
    public static BattleRecordMemberTroop Deserialize (byte[] buffer) {
      return Deserialize(buffer, new BattleRecordMemberTroop());
    }

    /// <summary>
    /// Reading overwrites only the fields that appear in the buffer. Fields already set on instance
    /// keep their values and flags, so passing a used instance merges the data instead of replacing
    /// it.
    /// </summary>
    public static BattleRecordMemberTroop Deserialize (byte[] buffer, BattleRecordMemberTroop instance) {
      using (global::System.IO.MemoryStream memory = new global::System.IO.MemoryStream(buffer)) {
        Deserialize(memory, instance);
      }
      return instance;
    }

    /// <summary>
    /// Each byte read here is the first byte of a field key; ReadField consumes the rest of the key
    /// and the value. If the same field appears twice, the later value wins because each read
    /// simply assigns again.
    /// </summary>
    public static BattleRecordMemberTroop Deserialize (global::System.IO.Stream stream, BattleRecordMemberTroop instance) {
      int keyByte;
      while ((keyByte = stream.ReadByte()) != -1) {
        ReadField(stream, keyByte, instance);
      }
      return instance;
    }

    public static BattleRecordMemberTroop DeserializeLengthDelimited (global::System.IO.Stream stream, BattleRecordMemberTroop instance) {
      // The prefix is a varint giving the body size in bytes, and adding the position after the
      // prefix gives the absolute offset where the body ends. Example: a one-byte prefix of 5 read
      // at offset 10 leaves the position at 11, so limit is 16. The stream must report Position.
      long limit = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      return ReadUntil(stream, limit, instance);
    }

    public static BattleRecordMemberTroop DeserializeLength (global::System.IO.Stream stream, int length, BattleRecordMemberTroop instance) {
      // The end offset comes straight from the current position plus length. For example, position
      // 40 with length 12 gives limit 52.
      long limit = stream.Position + length;
      return ReadUntil(stream, limit, instance);
    }

    /// <summary>
    /// Reads fields until the position reaches limit. If limit equals the starting position,
    /// nothing is read and the instance comes back unchanged.
    /// </summary>
    private static BattleRecordMemberTroop ReadUntil (global::System.IO.Stream stream, long limit, BattleRecordMemberTroop instance) {
      while (stream.Position < limit) {
        int keyByte = stream.ReadByte();
        // Running out of data before the limit means the stream is shorter than its stated length.
        if (keyByte == -1)
          throw new global::System.IO.EndOfStreamException();
        ReadField(stream, keyByte, instance);
      }
      // A field whose value crosses the limit leaves the position past it. That case throws here,
      // so bytes that follow the message are not quietly taken as part of it.
      if (stream.Position != limit)
        throw new global::System.InvalidOperationException("Read past max limit");
      return instance;
    }

    /// <summary>
    /// Values arrive as varints of up to 64 bits, and the cast keeps the low 32 bits. This restores
    /// negative ints that WriteField sign-extended: -1 is written as ten bytes, read back as
    /// 0xFFFFFFFFFFFFFFFF and cast to -1.
    /// </summary>
    private static int ReadInt (global::System.IO.Stream stream) {
      return (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
    }

    private static void ReadField (global::System.IO.Stream stream, int keyByte, BattleRecordMemberTroop instance) {
      // For fields 1 to 15 with varint wire type, the whole key fits in one byte: field number
      // times 8, plus wire type 0. So 8 is field 1 and 120 is field 15, and these cases match
      // without decoding the key.
      switch (keyByte) {
        case 8: instance.Id = ReadInt(stream); return;
        case 16: instance.BattleId = ReadInt(stream); return;
        case 24: instance.BattleSide = ReadInt(stream); return;
        case 32: instance.TroopId = ReadInt(stream); return;
        case 40: instance.TroopCount = ReadInt(stream); return;
        case 48: instance.TroopLost = ReadInt(stream); return;
        case 56: instance.TroopWounded = ReadInt(stream); return;
        case 64: instance.TroopLevel = ReadInt(stream); return;
        case 72: instance.ArmyId = ReadInt(stream); return;
        case 80: instance.Attack = ReadInt(stream); return;
        case 88: instance.DefenceInf = ReadInt(stream); return;
        case 96: instance.DefenceCav = ReadInt(stream); return;
        case 104: instance.DefenceRan = ReadInt(stream); return;
        case 112: instance.Type = ReadInt(stream); return;
        case 120: instance.Speed = ReadInt(stream); return;
      }

      // Any other first byte is decoded as a full key. Field 16 and higher need two key bytes
      // because 16 times 8 is 128, beyond the seven bits one varint byte carries, so field 16
      // arrives as 0x80 0x01. Fields 1 to 15 sent with a non-varint wire type also come here and
      // reach the default branch.
      SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
      // Field number 0 is not valid in protocol buffers, and a zero key usually means the reader
      // has lost its place in the data.
      if (key.Field == 0)
        throw new global::System.Exception("Invalid field id: 0, something went wrong in the stream");

      bool varint = key.WireType == SilentOrbit.ProtocolBuffers.Wire.Varint;
      // Fields 16 to 20 are assigned only when their key carries the varint wire type.
      switch (key.Field) {
        case 16: if (varint) instance.Upkeep = ReadInt(stream); return;
        case 17: if (varint) instance.Capacity = ReadInt(stream); return;
        case 18: if (varint) instance.AttackLevel = ReadInt(stream); return;
        case 19: if (varint) instance.DefenceLevel = ReadInt(stream); return;
        case 20: if (varint) instance.DefenceMag = ReadInt(stream); return;
        default:
          // Unknown field numbers are skipped using the wire type from their key, so data that
          // carries extra fields still parses.
          SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
          return;
      }
    }

    /// <summary>
    /// An absent field writes nothing. The key is the field number shifted left by three with wire
    /// type 0 in the low bits, so field 1 gives 8, the value ReadField matches. The value is cast
    /// to ulong, which sign-extends negatives: 300 becomes the bytes 0xAC 0x02, while -1 takes ten
    /// bytes.
    /// </summary>
    private static void WriteField (global::System.IO.Stream stream, bool present, uint field, int value) {
      if (!present)
        return;
      SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, field << 3);
      SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)value);
    }

    /// <summary>
    /// Fields are written in ascending field number. Reading does not depend on this order, since
    /// each key names its own field.
    /// </summary>
    public static void Serialize (global::System.IO.Stream stream, BattleRecordMemberTroop instance) {
      WriteField(stream, instance.hasId(), 1, instance.Id);
      WriteField(stream, instance.hasBattleId(), 2, instance.BattleId);
      WriteField(stream, instance.hasBattleSide(), 3, instance.BattleSide);
      WriteField(stream, instance.hasTroopId(), 4, instance.TroopId);
      WriteField(stream, instance.hasTroopCount(), 5, instance.TroopCount);
      WriteField(stream, instance.hasTroopLost(), 6, instance.TroopLost);
      WriteField(stream, instance.hasTroopWounded(), 7, instance.TroopWounded);
      WriteField(stream, instance.hasTroopLevel(), 8, instance.TroopLevel);
      WriteField(stream, instance.hasArmyId(), 9, instance.ArmyId);
      WriteField(stream, instance.hasAttack(), 10, instance.Attack);
      WriteField(stream, instance.hasDefenceInf(), 11, instance.DefenceInf);
      WriteField(stream, instance.hasDefenceCav(), 12, instance.DefenceCav);
      WriteField(stream, instance.hasDefenceRan(), 13, instance.DefenceRan);
      WriteField(stream, instance.hasType(), 14, instance.Type);
      WriteField(stream, instance.hasSpeed(), 15, instance.Speed);
      WriteField(stream, instance.hasUpkeep(), 16, instance.Upkeep);
      WriteField(stream, instance.hasCapacity(), 17, instance.Capacity);
      WriteField(stream, instance.hasAttackLevel(), 18, instance.AttackLevel);
      WriteField(stream, instance.hasDefenceLevel(), 19, instance.DefenceLevel);
      WriteField(stream, instance.hasDefenceMag(), 20, instance.DefenceMag);
    }

    /// <summary>
    /// Serializes into a growable memory buffer and returns a copy of its contents, trimmed to the
    /// bytes actually written.
    /// </summary>
    public static byte[] SerializeToBytes (BattleRecordMemberTroop instance) {
      global::System.IO.MemoryStream memory = new global::System.IO.MemoryStream();
      Serialize(memory, instance);
      return memory.ToArray();
    }

    /// <summary>
    /// The message is built in full first because its byte length must go ahead of the body as a
    /// varint prefix. DeserializeLengthDelimited reads that prefix back to find where the message
    /// ends.
    /// </summary>
    public static void SerializeLengthDelimited (global::System.IO.Stream stream, BattleRecordMemberTroop instance) {
      byte[] data = SerializeToBytes(instance);
      SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
      stream.Write(data, 0, data.Length);
    }
  

    /// <summary>
    /// Chainable setters over a wrapped instance: each setX and clearX returns the same builder, so
    /// calls can be strung together.
    /// </summary>
    public class Builder {
      /// <summary>
      /// Every builder call reads or changes this instance. It is shared with whoever supplied it,
      /// not copied.
      /// </summary>
      private BattleRecordMemberTroop pSuper;
      
      public Builder (BattleRecordMemberTroop _pSuper) {
        this.pSuper = _pSuper;
      }
      
      /// <summary>
      /// Returns the wrapped object itself, so builder calls made after build() keep changing the
      /// returned message.
      /// </summary>
      public BattleRecordMemberTroop build() {
        return pSuper;
      }
      
      /// <summary>
      /// Serializes the wrapped instance as it stands now, leaving out cleared fields.
      /// </summary>
      public byte[] toByteArray() {
        return pSuper.toByteArray();
      }

      /// <summary>
      /// Assigns through the Id property, so the presence flag is raised along with the value.
      /// </summary>
      public Builder setId (int _Id) {
        pSuper.Id = _Id;
        return this;
      }
      /// <summary>
      /// Reads the flag directly, so it reflects changes made through the builder and through the
      /// wrapped instance alike.
      /// </summary>
      public bool hasId() {
        return pSuper._hasId;
      }
      /// <summary>
      /// Only the flag is reset. The stored value remains and getId still returns it, but Serialize
      /// no longer writes field 1. A later setId raises the flag again.
      /// </summary>
      public Builder clearId() {
        pSuper._hasId = false;
        return this;
      }            
      
      public Builder setBattleId (int _BattleId) {
        pSuper.BattleId = _BattleId;
        return this;
      }
      public bool hasBattleId() {
        return pSuper._hasBattleId;
      }
      public Builder clearBattleId() {
        pSuper._hasBattleId = false;
        return this;
      }            
      
      public Builder setBattleSide (int _BattleSide) {
        pSuper.BattleSide = _BattleSide;
        return this;
      }
      public bool hasBattleSide() {
        return pSuper._hasBattleSide;
      }
      public Builder clearBattleSide() {
        pSuper._hasBattleSide = false;
        return this;
      }            
      
      public Builder setTroopId (int _TroopId) {
        pSuper.TroopId = _TroopId;
        return this;
      }
      public bool hasTroopId() {
        return pSuper._hasTroopId;
      }
      public Builder clearTroopId() {
        pSuper._hasTroopId = false;
        return this;
      }            
      
      public Builder setTroopCount (int _TroopCount) {
        pSuper.TroopCount = _TroopCount;
        return this;
      }
      public bool hasTroopCount() {
        return pSuper._hasTroopCount;
      }
      public Builder clearTroopCount() {
        pSuper._hasTroopCount = false;
        return this;
      }            
      
      public Builder setTroopLost (int _TroopLost) {
        pSuper.TroopLost = _TroopLost;
        return this;
      }
      public bool hasTroopLost() {
        return pSuper._hasTroopLost;
      }
      public Builder clearTroopLost() {
        pSuper._hasTroopLost = false;
        return this;
      }            
      
      public Builder setTroopWounded (int _TroopWounded) {
        pSuper.TroopWounded = _TroopWounded;
        return this;
      }
      public bool hasTroopWounded() {
        return pSuper._hasTroopWounded;
      }
      public Builder clearTroopWounded() {
        pSuper._hasTroopWounded = false;
        return this;
      }            
      
      public Builder setTroopLevel (int _TroopLevel) {
        pSuper.TroopLevel = _TroopLevel;
        return this;
      }
      public bool hasTroopLevel() {
        return pSuper._hasTroopLevel;
      }
      public Builder clearTroopLevel() {
        pSuper._hasTroopLevel = false;
        return this;
      }            
      
      public Builder setArmyId (int _ArmyId) {
        pSuper.ArmyId = _ArmyId;
        return this;
      }
      public bool hasArmyId() {
        return pSuper._hasArmyId;
      }
      public Builder clearArmyId() {
        pSuper._hasArmyId = false;
        return this;
      }            
      
      public Builder setAttack (int _Attack) {
        pSuper.Attack = _Attack;
        return this;
      }
      public bool hasAttack() {
        return pSuper._hasAttack;
      }
      public Builder clearAttack() {
        pSuper._hasAttack = false;
        return this;
      }            
      
      public Builder setDefenceInf (int _DefenceInf) {
        pSuper.DefenceInf = _DefenceInf;
        return this;
      }
      public bool hasDefenceInf() {
        return pSuper._hasDefenceInf;
      }
      public Builder clearDefenceInf() {
        pSuper._hasDefenceInf = false;
        return this;
      }            
      
      public Builder setDefenceCav (int _DefenceCav) {
        pSuper.DefenceCav = _DefenceCav;
        return this;
      }
      public bool hasDefenceCav() {
        return pSuper._hasDefenceCav;
      }
      public Builder clearDefenceCav() {
        pSuper._hasDefenceCav = false;
        return this;
      }            
      
      public Builder setDefenceRan (int _DefenceRan) {
        pSuper.DefenceRan = _DefenceRan;
        return this;
      }
      public bool hasDefenceRan() {
        return pSuper._hasDefenceRan;
      }
      public Builder clearDefenceRan() {
        pSuper._hasDefenceRan = false;
        return this;
      }            
      
      public Builder setType (int _Type) {
        pSuper.Type = _Type;
        return this;
      }
      public bool hasType() {
        return pSuper._hasType;
      }
      public Builder clearType() {
        pSuper._hasType = false;
        return this;
      }            
      
      public Builder setSpeed (int _Speed) {
        pSuper.Speed = _Speed;
        return this;
      }
      public bool hasSpeed() {
        return pSuper._hasSpeed;
      }
      public Builder clearSpeed() {
        pSuper._hasSpeed = false;
        return this;
      }            
      
      /// <summary>
      /// Upkeep is field 16, the first field whose key takes two bytes on the wire; the builder
      /// handles it the same way as the lower fields.
      /// </summary>
      public Builder setUpkeep (int _Upkeep) {
        pSuper.Upkeep = _Upkeep;
        return this;
      }
      public bool hasUpkeep() {
        return pSuper._hasUpkeep;
      }
      public Builder clearUpkeep() {
        pSuper._hasUpkeep = false;
        return this;
      }            
      
      public Builder setCapacity (int _Capacity) {
        pSuper.Capacity = _Capacity;
        return this;
      }
      public bool hasCapacity() {
        return pSuper._hasCapacity;
      }
      public Builder clearCapacity() {
        pSuper._hasCapacity = false;
        return this;
      }            
      
      public Builder setAttackLevel (int _AttackLevel) {
        pSuper.AttackLevel = _AttackLevel;
        return this;
      }
      public bool hasAttackLevel() {
        return pSuper._hasAttackLevel;
      }
      public Builder clearAttackLevel() {
        pSuper._hasAttackLevel = false;
        return this;
      }            
      
      public Builder setDefenceLevel (int _DefenceLevel) {
        pSuper.DefenceLevel = _DefenceLevel;
        return this;
      }
      public bool hasDefenceLevel() {
        return pSuper._hasDefenceLevel;
      }
      public Builder clearDefenceLevel() {
        pSuper._hasDefenceLevel = false;
        return this;
      }            
      
      public Builder setDefenceMag (int _DefenceMag) {
        pSuper.DefenceMag = _DefenceMag;
        return this;
      }
      public bool hasDefenceMag() {
        return pSuper._hasDefenceMag;
      }
      /// <summary>
      /// As with every clear method, the value stays in place and only its omission from
      /// serialization changes.
      /// </summary>
      public Builder clearDefenceMag() {
        pSuper._hasDefenceMag = false;
        return this;
      }            
    }
  }
}
