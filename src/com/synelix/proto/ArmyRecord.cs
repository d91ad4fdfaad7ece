/*
 * Holds one army record as a protocol-buffer message, with a presence flag beside each value, and
 * converts it to and from the wire format through the SilentOrbit ProtocolParser helpers. Setting
 * a property stores the value and marks it present. Serialize writes Id every time and each other
 * field only when its flag is set, using fixed key bytes. Three decoding loops read keys one byte
 * at a time: they decode fields 1 to 15 straight from that byte and fields 16 to 19 through
 * ReadKey. Nested ResourceRecord data goes through a scratch MemoryStream so that its length can
 * be written before it. The nested Builder wraps an existing instance rather than a copy, so its
 * setters and clear methods change that same record, and build hands it back.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

namespace com.synelix.proto {
  #region Messages
  /// <summary>
  /// [Serializable] only enables .NET runtime serialization of the fields. The protocol-buffer
  /// encoding below is separate and does not use it.
  /// </summary>
  [global::System.Serializable]
  public class ArmyRecord {
    /// <summary>
    /// Each value has a public presence flag next to its private field. Property setters raise the
    /// flag, Builder clear methods lower it, and Serialize reads it to decide whether the field
    /// goes on the wire. Lowering a flag leaves the stored value in place.
    /// </summary>
    public bool _hasId;
    private int _Id;
    public bool _hasUserId;
    private int _UserId;
    public bool _hasHomeCityId;
    private int _HomeCityId;
    public bool _hasStationedCityId;
    private int _StationedCityId;
    public bool _hasLastCityId;
    private int _LastCityId;
    public bool _hasDestCityId;
    private int _DestCityId;
    public bool _hasMissionType;
    private int _MissionType;
    public bool _hasMoveStart;
    private long _MoveStart;
    public bool _hasMoveFinish;
    private long _MoveFinish;
    public bool _hasResources;
    /// <summary>
    /// Starts as null. The flag and the reference are independent, so a flagged record can still
    /// hold null if null was assigned.
    /// </summary>
    private ResourceRecord _Resources;
    public bool _hasAim1;
    private int _Aim1;
    public bool _hasAim2;
    private int _Aim2;
    public bool _hasHeroId;
    private int _HeroId;
    public bool _hasGemsJson;
    /// <summary>
    /// Starts as an empty string with its flag false. Reading GemsJson on a fresh record gives an
    /// empty string, and nothing is written for it until a value is assigned.
    /// </summary>
    private string _GemsJson = global::System.String.Empty;
    public bool _hasInitiatorArmyId;
    private int _InitiatorArmyId;
    public bool _hasNeedClanHelp;
    private int _NeedClanHelp;
    public bool _hasSendMissionType;
    private int _SendMissionType;
    public bool _hasClanAttack;
    private int _ClanAttack;
    public bool _hasIsCompanyPvp;
    private int _IsCompanyPvp;

    /// <summary>
    /// Leaves every flag false and every value at its default. Such a record still serializes to
    /// the two bytes 8, 0, because Serialize writes Id (here 0) unconditionally.
    /// </summary>
    public ArmyRecord() {
    }

    /// <summary>
    /// Alias of Deserialize(byte[]). The whole array is read as a single message with no length
    /// prefix.
    /// </summary>
    public static ArmyRecord fromByteArray(byte[] bytes) {
      return ArmyRecord.Deserialize(bytes);
    }

    /// <summary>
    /// Starts a Builder on a fresh, empty record.
    /// </summary>
    public static ArmyRecord.Builder newBuilder() { return new ArmyRecord.Builder(new ArmyRecord()); }
    /// <summary>
    /// Passes this record itself, not a copy, so every setter or clear called on the returned
    /// Builder changes this record directly.
    /// </summary>
    public ArmyRecord.Builder toBuilder() { return new ArmyRecord.Builder(this); }
    /// <summary>
    /// Returns the bare message bytes without a length prefix. Read them back with fromByteArray or
    /// Deserialize(byte[]).
    /// </summary>
    public byte[] toByteArray() { return ArmyRecord.SerializeToBytes(this); }

    /// <summary>
    /// The property getter returns the stored value whether or not it is present. Only getId and
    /// getResources check the flag.
    /// </summary>
    public int Id {
      get { return _Id; }
      set { _Id = value; _hasId = true; }
    }
    /// <summary>
    /// Reports the flag only. A record decoded from bytes that lack field 1 has it false, even
    /// though Serialize always writes Id.
    /// </summary>
    public bool hasId() { return _hasId; }
    /// <summary>
    /// Unlike most getters here, this one throws when Id has not been set. Decoding sets Id only if
    /// field 1 appears in the input.
    /// </summary>
    public int getId() {
      if (!_hasId) {
        throw new System.Exception();
      }
      return _Id;
    }

    public int UserId {
      get { return _UserId; }
      set { _UserId = value; _hasUserId = true; }
    }
    public bool hasUserId() { return _hasUserId; }
    /// <summary>
    /// Returns the stored value even when hasUserId is false. That is 0 on a fresh record, or the
    /// last value after Builder.clearUserId, which lowers only the flag. The other getters below,
    /// apart from getResources, behave the same way.
    /// </summary>
    public int getUserId() {
      return _UserId;
    }

    public int HomeCityId {
      get { return _HomeCityId; }
      set { _HomeCityId = value; _hasHomeCityId = true; }
    }
    public bool hasHomeCityId() { return _hasHomeCityId; }
    public int getHomeCityId() {
      return _HomeCityId;
    }

    public int StationedCityId {
      get { return _StationedCityId; }
      set { _StationedCityId = value; _hasStationedCityId = true; }
    }
    public bool hasStationedCityId() { return _hasStationedCityId; }
    public int getStationedCityId() {
      return _StationedCityId;
    }

    public int LastCityId {
      get { return _LastCityId; }
      set { _LastCityId = value; _hasLastCityId = true; }
    }
    public bool hasLastCityId() { return _hasLastCityId; }
    public int getLastCityId() {
      return _LastCityId;
    }

    public int DestCityId {
      get { return _DestCityId; }
      set { _DestCityId = value; _hasDestCityId = true; }
    }
    public bool hasDestCityId() { return _hasDestCityId; }
    public int getDestCityId() {
      return _DestCityId;
    }

    public int MissionType {
      get { return _MissionType; }
      set { _MissionType = value; _hasMissionType = true; }
    }
    public bool hasMissionType() { return _hasMissionType; }
    public int getMissionType() {
      return _MissionType;
    }

    /// <summary>
    /// MoveStart and MoveFinish are 64-bit values. They travel as varints of their two's-complement
    /// bit pattern.
    /// </summary>
    public long MoveStart {
      get { return _MoveStart; }
      set { _MoveStart = value; _hasMoveStart = true; }
    }
    public bool hasMoveStart() { return _hasMoveStart; }
    public long getMoveStart() {
      return _MoveStart;
    }

    public long MoveFinish {
      get { return _MoveFinish; }
      set { _MoveFinish = value; _hasMoveFinish = true; }
    }
    public bool hasMoveFinish() { return _hasMoveFinish; }
    public long getMoveFinish() {
      return _MoveFinish;
    }

    /// <summary>
    /// Assigning through this setter marks Resources present even when the assigned value is null.
    /// </summary>
    public ResourceRecord Resources {
      get { return _Resources; }
      set { _Resources = value; _hasResources = true; }
    }
    public bool hasResources() { return _hasResources; }
    /// <summary>
    /// Throws when the flag is false. The Resources property, by contrast, simply returns the
    /// stored reference, which is null on a fresh record.
    /// </summary>
    public ResourceRecord getResources() {
      if (!_hasResources) {
        throw new System.Exception();
      }
      return _Resources;
    }

    public int Aim1 {
      get { return _Aim1; }
      set { _Aim1 = value; _hasAim1 = true; }
    }
    public bool hasAim1() { return _hasAim1; }
    public int getAim1() {
      return _Aim1;
    }

    public int Aim2 {
      get { return _Aim2; }
      set { _Aim2 = value; _hasAim2 = true; }
    }
    public bool hasAim2() { return _hasAim2; }
    public int getAim2() {
      return _Aim2;
    }

    public int HeroId {
      get { return _HeroId; }
      set { _HeroId = value; _hasHeroId = true; }
    }
    public bool hasHeroId() { return _hasHeroId; }
    public int getHeroId() {
      return _HeroId;
    }

    /// <summary>
    /// Assigning null still raises the flag. Serialize then passes the value to
    /// Encoding.UTF8.GetBytes, which throws ArgumentNullException on null, so keep a non-null
    /// string whenever the flag is set.
    /// </summary>
    public string GemsJson {
      get { return _GemsJson; }
      set { _GemsJson = value; _hasGemsJson = true; }
    }
    public bool hasGemsJson() { return _hasGemsJson; }
    public string getGemsJson() {
      return _GemsJson;
    }

    public int InitiatorArmyId {
      get { return _InitiatorArmyId; }
      set { _InitiatorArmyId = value; _hasInitiatorArmyId = true; }
    }
    public bool hasInitiatorArmyId() { return _hasInitiatorArmyId; }
    public int getInitiatorArmyId() {
      return _InitiatorArmyId;
    }

    public int NeedClanHelp {
      get { return _NeedClanHelp; }
      set { _NeedClanHelp = value; _hasNeedClanHelp = true; }
    }
    public bool hasNeedClanHelp() { return _hasNeedClanHelp; }
    public int getNeedClanHelp() {
      return _NeedClanHelp;
    }

    public int SendMissionType {
      get { return _SendMissionType; }
      set { _SendMissionType = value; _hasSendMissionType = true; }
    }
    public bool hasSendMissionType() { return _hasSendMissionType; }
    public int getSendMissionType() {
      return _SendMissionType;
    }

    public int ClanAttack {
      get { return _ClanAttack; }
      set { _ClanAttack = value; _hasClanAttack = true; }
    }
    public bool hasClanAttack() { return _hasClanAttack; }
    public int getClanAttack() {
      return _ClanAttack;
    }

    /// <summary>
    /// Like NeedClanHelp, SendMissionType and ClanAttack, this field has a number above 15 and so
    /// needs a two-byte key on the wire.
    /// </summary>
    public int IsCompanyPvp {
      get { return _IsCompanyPvp; }
      set { _IsCompanyPvp = value; _hasIsCompanyPvp = true; }
    }
    public bool hasIsCompanyPvp() { return _hasIsCompanyPvp; }
    public int getIsCompanyPvp() {
      return _IsCompanyPvp;
    }
    /// <summary>
    /// Reads fields until the stream reports end of data, so the stream must hold exactly one
    /// message and nothing after it.
    /// </summary>
    public static ArmyRecord Deserialize(global::System.IO.Stream stream) {
      ArmyRecord instance = new ArmyRecord();
      Deserialize(stream, instance);
      return instance;
    }

    /// <summary>
    /// Expects a varint byte count before the message and stops at that count, which lets several
    /// messages share one stream.
    /// </summary>
    public static ArmyRecord DeserializeLengthDelimited(global::System.IO.Stream stream) {
      ArmyRecord instance = new ArmyRecord();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }

    /// <summary>
    /// For callers that already know the message size; no prefix is read.
    /// </summary>
    public static ArmyRecord DeserializeLength(global::System.IO.Stream stream, int length) {
      ArmyRecord instance = new ArmyRecord();
      DeserializeLength(stream, length, instance);
      return instance;
    }

    /// <summary>
    /// Wraps the array in a MemoryStream that the using statement disposes once decoding ends.
    /// </summary>
    public static ArmyRecord Deserialize(byte[] buffer) {
      ArmyRecord instance = new ArmyRecord();
      using (var ms = new global::System.IO.MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }

    /// <summary>
    /// Decodes into an existing record. Fields present in the bytes overwrite values and raise
    /// flags, absent fields keep what the record already had, and Resources is decoded into the
    /// existing object rather than replaced.
    /// </summary>
    public static ArmyRecord Deserialize(byte[] buffer, ArmyRecord instance) {
      using (var ms = new global::System.IO.MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }

    /// <summary>
    /// Reads one key byte per field, dispatches on it, consumes the value and loops. A continue
    /// inside the switch jumps straight to the next key; a break falls out to the loop. If a field
    /// appears twice, the last value wins, except Resources, which is decoded into the object
    /// already held.
    /// </summary>
    public static ArmyRecord Deserialize(global::System.IO.Stream stream, ArmyRecord instance) {
      while (true) {
        // Stream.ReadByte returns -1 at end of data, and here that is the normal way out of the
        // loop.
        int keyByte = stream.ReadByte();
        if (keyByte == -1) {
          break;
        }
        // A protocol-buffer key is the field number shifted left three bits, OR'd with the wire
        // type, written as a varint. For fields 1 to 15 with their expected wire type, the whole
        // key fits in one byte below 128, so the cases below match it directly. For example, 8 is
        // field 1 varint and 82 is field 10 length-delimited (10 << 3 | 2).
        switch (keyByte) {
          default: {
            // Any other byte lands here, including the first byte of a two-byte key such as 128.
            // ReadKey finishes the varint from the stream and splits out the field number and wire
            // type.
            global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
            switch (key.Field) {
              // Field number 0 is never valid, so a zero key means the bytes are not this message
              // or the read position is misaligned.
              case 0: {
                throw new global::System.Exception("Invalid field id: 0, something went wrong in the stream");
              }
              // These cases match field numbers, not key bytes. This 16 is NeedClanHelp, whose key
              // 16 << 3 = 128 arrives as the bytes 128, 1. The wire type is checked here because
              // it was decoded separately, whereas the one-byte cases fix it by their byte value.
              case 16: {
                if (key.WireType == global::SilentOrbit.ProtocolBuffers.Wire.Varint) {
                  instance.NeedClanHelp = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                  
                  continue;
                }
                break;
              }
              case 17: {
                if (key.WireType == global::SilentOrbit.ProtocolBuffers.Wire.Varint) {
                  instance.SendMissionType = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                  
                  continue;
                }
                break;
              }
              case 18: {
                if (key.WireType == global::SilentOrbit.ProtocolBuffers.Wire.Varint) {
                  instance.ClanAttack = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                  
                  continue;
                }
                break;
              }
              case 19: {
                if (key.WireType == global::SilentOrbit.ProtocolBuffers.Wire.Varint) {
                  instance.IsCompanyPvp = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                  
                  continue;
                }
                break;
              }
              // Skips unknown field numbers according to their wire type, so data with extra
              // fields still decodes. It also skips fields 1 to 15 whose key byte matched no case
              // above, such as field 1 sent with a non-varint wire type.
              default: {
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                break;
              }
            }
            
            // Leaves the outer switch so that the while loop reads the next key.
            break;
          }
          
          // The varint is read as 64 bits and cast to int, which keeps only the low 32 bits. This
          // is what turns the sign-extended form written by Serialize back into the original
          // negative value.
          case 8: {
            instance.Id = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            
            continue;
          }
          // Key byte 16 is field 2 with wire type 0 (2 << 3), that is UserId. It is unrelated to
          // field number 16, handled in the inner switch above.
          case 16: {
            instance.UserId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            
            continue;
          }
          case 24: {
            instance.HomeCityId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            
            continue;
          }
          case 32: {
            instance.StationedCityId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            
            continue;
          }
          case 40: {
            instance.LastCityId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            
            continue;
          }
          case 48: {
            instance.DestCityId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            
            continue;
          }
          case 56: {
            instance.MissionType = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            
            continue;
          }
          // Read as ulong and cast to long, so the full 64-bit value round-trips, including
          // negatives.
          case 64: {
            instance.MoveStart = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            
            continue;
          }
          case 72: {
            instance.MoveFinish = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            
            continue;
          }
          // Key 82 marks a length-prefixed nested ResourceRecord. A new object is created only
          // when none is held; otherwise the bytes are decoded into the existing one.
          case 82: {
            if (instance.Resources == null)
              instance.Resources = ResourceRecord.DeserializeLengthDelimited(stream);
            else
              ResourceRecord.DeserializeLengthDelimited(stream, instance.Resources);
            continue;
          }
          case 88: {
            instance.Aim1 = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            
            continue;
          }
          case 96: {
            instance.Aim2 = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            
            continue;
          }
          case 104: {
            instance.HeroId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            
            continue;
          }
          // Key 114 is field 14 with wire type 2. ReadString reads the length-prefixed text that
          // Serialize writes as UTF-8 bytes.
          case 114: {
            instance.GemsJson = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
            
            continue;
          }
          case 120: {
            instance.InitiatorArmyId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            
            continue;
          }
        }
      }
      
      // Returns the same instance that was passed in.
      return instance;
    }
    /// <summary>
    /// A bounded copy of the loop above, differing only in where it stops and how it treats end of
    /// data. It reads stream.Position, so the stream must support that property.
    /// </summary>
    public static ArmyRecord DeserializeLengthDelimited(global::System.IO.Stream stream, ArmyRecord instance) {
      // limit becomes an absolute stream position. A prefix of 5 that ends at position 10 gives
      // limit 15.
      long limit = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      // Fields are read while Position is below limit. A prefix of 0 ends at once and leaves every
      // field untouched.
      while (stream.Position < limit) {
        int keyByte = stream.ReadByte();
        // Running out of data before the limit is an error here, unlike the unbounded loop, where
        // it ends the message.
        if (keyByte == -1)
          throw new global::System.IO.EndOfStreamException();
        switch (keyByte) {
          default: {
            global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
            switch (key.Field) {
              case 0: {
                throw new global::System.Exception("Invalid field id: 0, something went wrong in the stream");
              }
              case 16: {
                if (key.WireType == global::SilentOrbit.ProtocolBuffers.Wire.Varint) {
                  instance.NeedClanHelp = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                  
                  continue;
                }
                break;
              }
              case 17: {
                if (key.WireType == global::SilentOrbit.ProtocolBuffers.Wire.Varint) {
                  instance.SendMissionType = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                  
                  continue;
                }
                break;
              }
              case 18: {
                if (key.WireType == global::SilentOrbit.ProtocolBuffers.Wire.Varint) {
                  instance.ClanAttack = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                  
                  continue;
                }
                break;
              }
              case 19: {
                if (key.WireType == global::SilentOrbit.ProtocolBuffers.Wire.Varint) {
                  instance.IsCompanyPvp = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                  
                  continue;
                }
                break;
              }
              default: {
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                break;
              }
            }
            
            break;
          }
          
          case 8: {
            instance.Id = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            
            continue;
          }
          case 16: {
            instance.UserId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            
            continue;
          }
          case 24: {
            instance.HomeCityId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            
            continue;
          }
          case 32: {
            instance.StationedCityId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            
            continue;
          }
          case 40: {
            instance.LastCityId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            
            continue;
          }
          case 48: {
            instance.DestCityId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            
            continue;
          }
          case 56: {
            instance.MissionType = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            
            continue;
          }
          case 64: {
            instance.MoveStart = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            
            continue;
          }
          case 72: {
            instance.MoveFinish = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            
            continue;
          }
          case 82: {
            if (instance.Resources == null)
              instance.Resources = ResourceRecord.DeserializeLengthDelimited(stream);
            else
              ResourceRecord.DeserializeLengthDelimited(stream, instance.Resources);
            continue;
          }
          case 88: {
            instance.Aim1 = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            
            continue;
          }
          case 96: {
            instance.Aim2 = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            
            continue;
          }
          case 104: {
            instance.HeroId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            
            continue;
          }
          case 114: {
            instance.GemsJson = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
            
            continue;
          }
          case 120: {
            instance.InitiatorArmyId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            
            continue;
          }
        }
      }
      
      // Catches a value that ran past the declared end. If the last value ends at 17 with limit
      // 15, the loop exits but the positions differ, so decoding fails instead of returning.
      if (stream.Position != limit)
        throw new global::System.InvalidOperationException("Read past max limit");
      return instance;
    }

    /// <summary>
    /// Same bounded loop, with the byte count supplied by the caller instead of read from the
    /// stream.
    /// </summary>
    public static ArmyRecord DeserializeLength(global::System.IO.Stream stream, int length, ArmyRecord instance) {
      // Counting starts at the current position, so the stream must already sit at the first key
      // byte of the message.
      long limit = stream.Position + length;
      while (stream.Position < limit) {
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          throw new global::System.IO.EndOfStreamException();
        switch (keyByte) {
          default: {
            global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
            switch (key.Field) {
              case 0: {
                throw new global::System.Exception("Invalid field id: 0, something went wrong in the stream");
              }
              case 16: {
                if (key.WireType == global::SilentOrbit.ProtocolBuffers.Wire.Varint) {
                  instance.NeedClanHelp = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                  
                  continue;
                }
                break;
              }
              case 17: {
                if (key.WireType == global::SilentOrbit.ProtocolBuffers.Wire.Varint) {
                  instance.SendMissionType = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                  
                  continue;
                }
                break;
              }
              case 18: {
                if (key.WireType == global::SilentOrbit.ProtocolBuffers.Wire.Varint) {
                  instance.ClanAttack = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                  
                  continue;
                }
                break;
              }
              case 19: {
                if (key.WireType == global::SilentOrbit.ProtocolBuffers.Wire.Varint) {
                  instance.IsCompanyPvp = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                  
                  continue;
                }
                break;
              }
              default: {
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                break;
              }
            }
            
            break;
          }
          
          case 8: {
            instance.Id = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            
            continue;
          }
          case 16: {
            instance.UserId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            
            continue;
          }
          case 24: {
            instance.HomeCityId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            
            continue;
          }
          case 32: {
            instance.StationedCityId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            
            continue;
          }
          case 40: {
            instance.LastCityId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            
            continue;
          }
          case 48: {
            instance.DestCityId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            
            continue;
          }
          case 56: {
            instance.MissionType = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            
            continue;
          }
          case 64: {
            instance.MoveStart = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            
            continue;
          }
          case 72: {
            instance.MoveFinish = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            
            continue;
          }
          case 82: {
            if (instance.Resources == null)
              instance.Resources = ResourceRecord.DeserializeLengthDelimited(stream);
            else
              ResourceRecord.DeserializeLengthDelimited(stream, instance.Resources);
            continue;
          }
          case 88: {
            instance.Aim1 = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            
            continue;
          }
          case 96: {
            instance.Aim2 = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            
            continue;
          }
          case 104: {
            instance.HeroId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            
            continue;
          }
          case 114: {
            instance.GemsJson = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
            
            continue;
          }
          case 120: {
            instance.InitiatorArmyId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            
            continue;
          }
        }
      }
      
      // Same end check as DeserializeLengthDelimited: a length that cuts a field in half fails
      // here.
      if (stream.Position != limit)
        throw new global::System.InvalidOperationException("Read past max limit");
      return instance;
    }
    /// <summary>
    /// Writes fields in ascending field-number order, each as its key bytes followed by its value.
    /// Id goes out every time, whatever hasId says; every other field only when its flag is set. No
    /// length prefix is written for the message itself.
    /// </summary>
    public static void Serialize(global::System.IO.Stream stream, ArmyRecord instance) {
      // Scratch buffer used only to measure the nested ResourceRecord before writing it; it is
      // disposed when the method returns.
      using (var memStream = new global::System.IO.MemoryStream(0))
      {
        
        stream.WriteByte(8);
        // Casting int to ulong sign-extends, so a negative value takes ten varint bytes. For
        // example, -1 is written as the varint of 0xFFFFFFFFFFFFFFFF and read back as -1.
        global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.Id);
        if (instance.hasUserId())
        {
          stream.WriteByte(16);
          global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.UserId);
        }
        
        if (instance.hasHomeCityId())
        {
          stream.WriteByte(24);
          global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.HomeCityId);
        }
        
        if (instance.hasStationedCityId())
        {
          stream.WriteByte(32);
          global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.StationedCityId);
        }
        
        if (instance.hasLastCityId())
        {
          stream.WriteByte(40);
          global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.LastCityId);
        }
        
        if (instance.hasDestCityId())
        {
          stream.WriteByte(48);
          global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.DestCityId);
        }
        
        if (instance.hasMissionType())
        {
          stream.WriteByte(56);
          global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.MissionType);
        }
        
        if (instance.hasMoveStart())
        {
          stream.WriteByte(64);
          global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.MoveStart);
        }
        
        if (instance.hasMoveFinish())
        {
          stream.WriteByte(72);
          global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.MoveFinish);
        }
        
        // A length-delimited field needs its byte count before its contents. So the nested record
        // is serialized into memStream first, to learn the count.
        if (instance.hasResources())
        {
          stream.WriteByte(82);
          // Empties the scratch buffer so that the measured length counts only this record's
          // bytes.
          memStream.SetLength(0);
          ResourceRecord.Serialize(memStream, instance.Resources);
          uint resourcesLength = (uint)memStream.Length;
          global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, resourcesLength);
          // GetBuffer returns the underlying array, which can be longer than the data, so only
          // resourcesLength bytes are copied.
          stream.Write(memStream.GetBuffer(), 0, (int)resourcesLength);
        }
        
        if (instance.hasAim1())
        {
          stream.WriteByte(88);
          global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.Aim1);
        }
        
        if (instance.hasAim2())
        {
          stream.WriteByte(96);
          global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.Aim2);
        }
        
        if (instance.hasHeroId())
        {
          stream.WriteByte(104);
          global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.HeroId);
        }
        
        if (instance.hasGemsJson())
        {
          stream.WriteByte(114);
          // The text is encoded as UTF-8 and written as a length-prefixed byte run, so the prefix
          // counts bytes, not characters. For example, "é" takes two bytes and gives a prefix of
          // 2.
          global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.GemsJson));
        }
        
        if (instance.hasInitiatorArmyId())
        {
          stream.WriteByte(120);
          global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.InitiatorArmyId);
        }
        
        if (instance.hasNeedClanHelp())
        {
          // Fields 16 to 19 need two-byte keys. 16 << 3 = 128 becomes the varint bytes 128, 1.
          // Field 19 gives 152, 1, since 152 & 127 = 24, plus the continuation bit makes 152, and
          // 152 >> 7 = 1.
          stream.WriteByte(128);
          stream.WriteByte(1);
          global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.NeedClanHelp);
        }
        
        if (instance.hasSendMissionType())
        {
          stream.WriteByte(136);
          stream.WriteByte(1);
          global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.SendMissionType);
        }
        
        if (instance.hasClanAttack())
        {
          stream.WriteByte(144);
          stream.WriteByte(1);
          global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.ClanAttack);
        }
        
        if (instance.hasIsCompanyPvp())
        {
          stream.WriteByte(152);
          stream.WriteByte(1);
          global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.IsCompanyPvp);
        }
        
      }
    }

    /// <summary>
    /// ToArray copies only the written bytes, unlike GetBuffer, so the array length equals the
    /// message size.
    /// </summary>
    public static byte[] SerializeToBytes(ArmyRecord instance) {
      var ms = new global::System.IO.MemoryStream();
      Serialize (ms, instance);
      return ms.ToArray();
    }

    /// <summary>
    /// Serializes to a byte array first so that the length is known, then writes the varint length
    /// followed by the bytes. This is the form DeserializeLengthDelimited reads.
    /// </summary>
    public static void SerializeLengthDelimited(global::System.IO.Stream stream, ArmyRecord instance) {
      byte[] data = ArmyRecord.SerializeToBytes(instance);
      global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
      stream.Write(data, 0, data.Length);
    }

    /// <summary>
    /// Fluent wrapper over one ArmyRecord. It holds a reference, not a copy, so changes made
    /// through it show in every other reference to the same record, including the one toBuilder was
    /// called on.
    /// </summary>
    public class Builder {
      public Builder(ArmyRecord _pSuper) {
        pSuper = _pSuper;
      }

      /// <summary>
      /// Returns the wrapped record itself. Further calls on this Builder keep changing it after
      /// build.
      /// </summary>
      public ArmyRecord build() {
        return pSuper;
      }

      /// <summary>
      /// Produces the same bytes as ArmyRecord.toByteArray on the wrapped record.
      /// </summary>
      public byte[] toByteArray() {
        return ArmyRecord.SerializeToBytes(pSuper);
      }

      /// <summary>
      /// The record that every Builder method reads and writes; set once by the constructor.
      /// </summary>
      private ArmyRecord pSuper;

      /// <summary>
      /// Each setter goes through the record's property, so it also raises the presence flag, and
      /// it returns this for chaining.
      /// </summary>
      public ArmyRecord.Builder setId(int _Id) {
        pSuper.Id = _Id;
        return this;
      }
      public bool hasId() {
        return pSuper._hasId;
      }
      /// <summary>
      /// Lowers only the flag, and the old value stays in the Id property. Because Serialize
      /// ignores hasId, a cleared Id is still written, but getId now throws.
      /// </summary>
      public ArmyRecord.Builder clearId() {
        pSuper._hasId = false;
        return this;
      }

      public ArmyRecord.Builder setUserId(int _UserId) {
        pSuper.UserId = _UserId;
        return this;
      }
      public bool hasUserId() {
        return pSuper._hasUserId;
      }
      /// <summary>
      /// After clearing, Serialize omits UserId, while getUserId keeps returning the old value. The
      /// later clear methods, apart from clearResources, work the same way on their own fields.
      /// </summary>
      public ArmyRecord.Builder clearUserId() {
        pSuper._hasUserId = false;
        return this;
      }

      public ArmyRecord.Builder setHomeCityId(int _HomeCityId) {
        pSuper.HomeCityId = _HomeCityId;
        return this;
      }
      public bool hasHomeCityId() {
        return pSuper._hasHomeCityId;
      }
      public ArmyRecord.Builder clearHomeCityId() {
        pSuper._hasHomeCityId = false;
        return this;
      }

      public ArmyRecord.Builder setStationedCityId(int _StationedCityId) {
        pSuper.StationedCityId = _StationedCityId;
        return this;
      }
      public bool hasStationedCityId() {
        return pSuper._hasStationedCityId;
      }
      public ArmyRecord.Builder clearStationedCityId() {
        pSuper._hasStationedCityId = false;
        return this;
      }

      public ArmyRecord.Builder setLastCityId(int _LastCityId) {
        pSuper.LastCityId = _LastCityId;
        return this;
      }
      public bool hasLastCityId() {
        return pSuper._hasLastCityId;
      }
      public ArmyRecord.Builder clearLastCityId() {
        pSuper._hasLastCityId = false;
        return this;
      }

      public ArmyRecord.Builder setDestCityId(int _DestCityId) {
        pSuper.DestCityId = _DestCityId;
        return this;
      }
      public bool hasDestCityId() {
        return pSuper._hasDestCityId;
      }
      public ArmyRecord.Builder clearDestCityId() {
        pSuper._hasDestCityId = false;
        return this;
      }

      public ArmyRecord.Builder setMissionType(int _MissionType) {
        pSuper.MissionType = _MissionType;
        return this;
      }
      public bool hasMissionType() {
        return pSuper._hasMissionType;
      }
      public ArmyRecord.Builder clearMissionType() {
        pSuper._hasMissionType = false;
        return this;
      }

      public ArmyRecord.Builder setMoveStart(long _MoveStart) {
        pSuper.MoveStart = _MoveStart;
        return this;
      }
      public bool hasMoveStart() {
        return pSuper._hasMoveStart;
      }
      public ArmyRecord.Builder clearMoveStart() {
        pSuper._hasMoveStart = false;
        return this;
      }

      public ArmyRecord.Builder setMoveFinish(long _MoveFinish) {
        pSuper.MoveFinish = _MoveFinish;
        return this;
      }
      public bool hasMoveFinish() {
        return pSuper._hasMoveFinish;
      }
      public ArmyRecord.Builder clearMoveFinish() {
        pSuper._hasMoveFinish = false;
        return this;
      }

      public ArmyRecord.Builder setResources(ResourceRecord _Resources) {
        pSuper.Resources = _Resources;
        return this;
      }
      public bool hasResources() {
        return pSuper._hasResources;
      }
      /// <summary>
      /// After clearing, getResources throws and Serialize skips field 10, but the Resources
      /// property still returns the old object.
      /// </summary>
      public ArmyRecord.Builder clearResources() {
        pSuper._hasResources = false;
        return this;
      }

      public ArmyRecord.Builder setAim1(int _Aim1) {
        pSuper.Aim1 = _Aim1;
        return this;
      }
      public bool hasAim1() {
        return pSuper._hasAim1;
      }
      public ArmyRecord.Builder clearAim1() {
        pSuper._hasAim1 = false;
        return this;
      }

      public ArmyRecord.Builder setAim2(int _Aim2) {
        pSuper.Aim2 = _Aim2;
        return this;
      }
      public bool hasAim2() {
        return pSuper._hasAim2;
      }
      public ArmyRecord.Builder clearAim2() {
        pSuper._hasAim2 = false;
        return this;
      }

      public ArmyRecord.Builder setHeroId(int _HeroId) {
        pSuper.HeroId = _HeroId;
        return this;
      }
      public bool hasHeroId() {
        return pSuper._hasHeroId;
      }
      public ArmyRecord.Builder clearHeroId() {
        pSuper._hasHeroId = false;
        return this;
      }

      /// <summary>
      /// Passing null here raises the GemsJson flag; the GemsJson property describes what Serialize
      /// then requires.
      /// </summary>
      public ArmyRecord.Builder setGemsJson(string _GemsJson) {
        pSuper.GemsJson = _GemsJson;
        return this;
      }
      public bool hasGemsJson() {
        return pSuper._hasGemsJson;
      }
      public ArmyRecord.Builder clearGemsJson() {
        pSuper._hasGemsJson = false;
        return this;
      }

      public ArmyRecord.Builder setInitiatorArmyId(int _InitiatorArmyId) {
        pSuper.InitiatorArmyId = _InitiatorArmyId;
        return this;
      }
      public bool hasInitiatorArmyId() {
        return pSuper._hasInitiatorArmyId;
      }
      public ArmyRecord.Builder clearInitiatorArmyId() {
        pSuper._hasInitiatorArmyId = false;
        return this;
      }

      public ArmyRecord.Builder setNeedClanHelp(int _NeedClanHelp) {
        pSuper.NeedClanHelp = _NeedClanHelp;
        return this;
      }
      public bool hasNeedClanHelp() {
        return pSuper._hasNeedClanHelp;
      }
      public ArmyRecord.Builder clearNeedClanHelp() {
        pSuper._hasNeedClanHelp = false;
        return this;
      }

      public ArmyRecord.Builder setSendMissionType(int _SendMissionType) {
        pSuper.SendMissionType = _SendMissionType;
        return this;
      }
      public bool hasSendMissionType() {
        return pSuper._hasSendMissionType;
      }
      public ArmyRecord.Builder clearSendMissionType() {
        pSuper._hasSendMissionType = false;
        return this;
      }

      public ArmyRecord.Builder setClanAttack(int _ClanAttack) {
        pSuper.ClanAttack = _ClanAttack;
        return this;
      }
      public bool hasClanAttack() {
        return pSuper._hasClanAttack;
      }
      public ArmyRecord.Builder clearClanAttack() {
        pSuper._hasClanAttack = false;
        return this;
      }

      /// <summary>
      /// Sets field 19, which Serialize writes behind the two-byte key 152, 1.
      /// </summary>
      public ArmyRecord.Builder setIsCompanyPvp(int _IsCompanyPvp) {
        pSuper.IsCompanyPvp = _IsCompanyPvp;
        return this;
      }
      public bool hasIsCompanyPvp() {
        return pSuper._hasIsCompanyPvp;
      }
      public ArmyRecord.Builder clearIsCompanyPvp() {
        pSuper._hasIsCompanyPvp = false;
        return this;
      }
    }
  }

  #endregion
  
}

#endregion Designer generated code
