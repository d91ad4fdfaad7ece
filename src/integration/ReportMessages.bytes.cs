/*
 * Three small report messages are encoded in protobuf wire format here, using the SilentOrbit
 * ProtocolParser helpers for varints, keys and skipping. Each message class keeps its values with
 * per-field presence flags. Its Deserialize overloads funnel into three stream loops: read to end
 * of stream, read a varint length prefix, or read a caller-given byte count. Its Serialize writes
 * every field behind a fixed key byte. SerializeLengthDelimited adds a length prefix so messages
 * can share one stream. Each nested Builder wraps a live instance rather than a copy, so its
 * setters and clears change that instance directly.
 */
namespace dalbelix.integration
{
  #region dalbelix.integration.ReportSelectServer

  /// <summary>
  /// Report select server
  /// </summary>
	[global::System.Serializable]
  public class ReportSelectServer
  {
    /// <summary>
    /// A new instance has every presence flag false and every value zero, so getGlobalId,
    /// getServerId and getUserId throw until a setter or a parse assigns them.
    /// </summary>
    public ReportSelectServer() {}
    

    /// <summary>
    /// Parses the whole array with the read-to-end loop, so the array must hold exactly one message
    /// and no length prefix.
    /// </summary>
    public static ReportSelectServer fromByteArray(byte[] bytes)
    {
      return Deserialize(bytes);
    }

    public static Builder newBuilder() { return new Builder(new ReportSelectServer()); }
    /// <summary>
    /// The Builder wraps this same object rather than a copy, so its setters and clears change this
    /// instance in place.
    /// </summary>
    public Builder toBuilder() { return new Builder(this); }

    /// <summary>
    /// Produces the bare message bytes with no length prefix, suitable for fromByteArray or
    /// Deserialize(byte[]).
    /// </summary>
    public byte[] toByteArray()
    {
      return SerializeToBytes(this);
    }


		#region message fields
    /// <summary>
    /// Global ID
    /// </summary>
    /// <value><c>int</c> GlobalId</value>
    public int GlobalId
    {
    	// Returns the stored value even when the field was never set, giving 0 in that case; use
    	// getGlobalId or hasGlobalId to tell unset from a real zero.
    	get { return _GlobalId; }
    	set
    {
    	// Any assignment, including one of 0 and one made by a parse, marks the field present.
    	_GlobalId = value;
      _hasGlobalId = true;
    }
    }
    /// <summary>
    /// Public so Builder.clearGlobalId can reset it; clearing resets only this flag and leaves
    /// _GlobalId holding its old value.
    /// </summary>
    public bool _hasGlobalId;
    public bool hasGlobalId() { return _hasGlobalId; }
    
    private int _GlobalId;
    /// <summary>
    /// Strict accessor: throws a plain Exception rather than returning the default 0 when the field
    /// is absent.
    /// </summary>
    public int getGlobalId()
    {
      if (!_hasGlobalId){
        throw new global::System.Exception();
      }
      return _GlobalId;
    }
    /// <summary>
    /// Server ID
    /// </summary>
    /// <value><c>int</c> ServerId</value>
    public int ServerId
    {
    	get { return _ServerId; }
    	set
    {
    	_ServerId = value;
      _hasServerId = true;
    }
    }
    public bool _hasServerId;
    public bool hasServerId() { return _hasServerId; }
    
    private int _ServerId;
    public int getServerId()
    {
      if (!_hasServerId){
        throw new global::System.Exception();
      }
      return _ServerId;
    }
    /// <summary>
    /// User ID
    /// </summary>
    /// <value><c>int</c> UserId</value>
    public int UserId
    {
    	get { return _UserId; }
    	set
    {
    	_UserId = value;
      _hasUserId = true;
    }
    }
    public bool _hasUserId;
    public bool hasUserId() { return _hasUserId; }
    
    private int _UserId;
    public int getUserId()
    {
      if (!_hasUserId){
        throw new global::System.Exception();
      }
      return _UserId;
    }
		#endregion

		#region message serializing

    /// <summary>
    /// Parses the message from the supplied stream.
    /// </summary>
    public static ReportSelectServer Deserialize(global::System.IO.Stream stream)
    {
      // Consumes bytes until the stream reports end, so it cannot read one message out of a stream
      // that carries several; use DeserializeLengthDelimited for that.
      var instance = new ReportSelectServer();
      Deserialize(stream, instance);
      return instance;
    }

    /// <summary>
    /// Reads one length-prefixed message and leaves the stream just past it, so repeated calls can
    /// walk a sequence of messages written by SerializeLengthDelimited.
    /// </summary>
    public static ReportSelectServer DeserializeLengthDelimited(global::System.IO.Stream stream)
    {
      ReportSelectServer instance = new ReportSelectServer();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }

    /// <summary>
    /// For callers that already know the message size, for example from an outer framing, and do
    /// not want a prefix read from the stream.
    /// </summary>
    public static ReportSelectServer DeserializeLength(global::System.IO.Stream stream, int length)
    {
      ReportSelectServer instance = new ReportSelectServer();
      DeserializeLength(stream, length, instance);
      return instance;
    }

    public static ReportSelectServer Deserialize(byte[] buffer)
    {
      var instance = new ReportSelectServer();
      using (var ms = new global::System.IO.MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }

    /// <summary>
    /// Merges into an existing instance: fields missing from the buffer keep their previous values
    /// and presence flags, while fields present overwrite them.
    /// </summary>
    public static ReportSelectServer Deserialize(byte[] buffer, ReportSelectServer instance)
    {
      using (var ms = new global::System.IO.MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }


    /// <summary>
    /// Core read-to-end loop. When a key repeats, the last value read wins, because each case
    /// simply reassigns the property.
    /// </summary>
    public static ReportSelectServer Deserialize(global::System.IO.Stream stream, ReportSelectServer instance)
    {
      while (true)
      {
        // A return of -1 means end of stream, the only normal exit from this loop; an empty stream
        // yields an instance with no fields set.
        int keyByte = stream.ReadByte();
        if (keyByte == -1){
          break;
        }
          
        switch (keyByte)
        {
          // Protobuf key bytes are field number shifted left by three, plus wire type: 8 is field
          // 1 varint, 16 is field 2 varint, 24 is field 3 varint.
          case 8:
            // The 64-bit varint is cast back to int, which undoes the sign extension done on
            // write: -1 travels as ten bytes of all ones, reads as ulong.MaxValue, and casts back
            // to -1.
            instance.GlobalId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          case 16:
            instance.ServerId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          case 24:
            instance.UserId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          default:
            // Any other byte may be only the first byte of a multi-byte key, so ReadKey is given
            // it to finish decoding the field number and wire type.
            global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
            uint field = key.Field;
            // Field number 0 is not a legal protobuf field, so this points to corrupt or
            // misaligned input.
            if (field == 0u)
              throw new global::System.Exception("Invalid field id: 0, something went wrong in the stream");
            // Fields this class does not know are skipped according to their wire type, not
            // rejected, so extra fields in the input do not stop the parse.
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            continue;
        }
      }
      return instance;
    }
    public static ReportSelectServer DeserializeLengthDelimited(global::System.IO.Stream stream, ReportSelectServer instance)
    {
      // The prefix is read as a varint, and the limit becomes its value plus the position just
      // after it: a prefix of 6 read from position 0 ends at position 1, giving limit 7. The
      // stream must support Position.
      long limit = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      while (stream.Position < limit)
      {
        int keyByte = stream.ReadByte();
        // Running out of bytes before the declared limit means the message was truncated, unlike
        // the read-to-end loop where end of stream is normal.
        if (keyByte == -1)
          throw new global::System.IO.EndOfStreamException();
        switch (keyByte)
        {
          case 8:
            instance.GlobalId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          case 16:
            instance.ServerId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          case 24:
            instance.UserId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          default:
            global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
            uint field = key.Field;
            if (field == 0u)
              throw new global::System.Exception("Invalid field id: 0, something went wrong in the stream");
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            continue;
        }
      }

      // A field whose value runs across the limit leaves Position beyond it; the loop then stops
      // and this check reports the overrun.
      if (stream.Position != limit)
        throw new global::System.InvalidOperationException("Read past max limit");
      return instance;
    }

    public static ReportSelectServer DeserializeLength(global::System.IO.Stream stream, int length, ReportSelectServer instance)
    {
      // Same bounded loop as the length-delimited one, but the end is measured from the current
      // position with the given length instead of a prefix read from the stream.
      long finalPosition = stream.Position + length;
      while (stream.Position < finalPosition)
      {
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          throw new global::System.IO.EndOfStreamException();
        switch (keyByte)
        {
          case 8:
            instance.GlobalId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          case 16:
            instance.ServerId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          case 24:
            instance.UserId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          default:
            global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
            uint field = key.Field;
            if (field == 0u)
              throw new global::System.Exception("Invalid field id: 0, something went wrong in the stream");
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            continue;
        }
      }

      if (stream.Position != finalPosition)
        throw new global::System.InvalidOperationException("Read past max limit");
      return instance;
    }


    /// <summary>
    /// Writes all three fields whatever their presence flags say, so an unset field goes out as 0.
    /// After a Builder clear, the old value is still written and a parse marks the field present
    /// again.
    /// </summary>
    public static void Serialize(global::System.IO.Stream stream, ReportSelectServer instance)
    {
      using (var ms = new global::System.IO.MemoryStream(0))
      {
        stream.WriteByte(8);
        // The int is sign-extended to ulong, so negative values take the full ten varint bytes
        // while small positive ones take one: GlobalId 1 becomes 08 01.
        global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.GlobalId);
        stream.WriteByte(16);
        global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.ServerId);
        stream.WriteByte(24);
        global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.UserId);
      }
    }

    /// <summary>
    /// With GlobalId 1, ServerId 2 and UserId 3 this returns the six bytes 08 01 10 02 18 03.
    /// </summary>
    public static byte[] SerializeToBytes(ReportSelectServer instance)
    {
      var stream = new global::System.IO.MemoryStream();
      Serialize(stream, instance);
      return stream.ToArray();
    }

    /// <summary>
    /// The message is serialized to an array first because its length must be known before the
    /// prefix is written. The six-byte example above goes out as 06 08 01 10 02 18 03.
    /// </summary>
    public static void SerializeLengthDelimited(global::System.IO.Stream stream, ReportSelectServer instance)
    {
      var data = ReportSelectServer.SerializeToBytes(instance);
      global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
      stream.Write(data, 0, data.Length);
    }
		#endregion


    /// <summary>
    /// Fluent wrapper around one instance; every setter returns the Builder so calls can chain, and
    /// no copy is made at any step.
    /// </summary>
    public class Builder
    {
      public Builder(ReportSelectServer _pSuper) {
        pSuper = _pSuper;
      }
      
			/// <summary>
			/// Returns the wrapped instance itself, so further Builder calls after build still
			/// change the object already handed out.
			/// </summary>
			public ReportSelectServer build() { return pSuper; }
			public byte[] toByteArray() { return ReportSelectServer.SerializeToBytes(pSuper); }
		
      ReportSelectServer pSuper;
      
			#region field builders
      /// <summary>
      /// Global ID
      /// </summary>
      /// <value><c>int GlobalId</c></value>
      public Builder setGlobalId(int _GlobalId) { pSuper.GlobalId = _GlobalId; return this; }
      public bool hasGlobalId() { return pSuper._hasGlobalId; }
      /// <summary>
      /// Resets only the presence flag; the stored value stays, and Serialize still writes it.
      /// </summary>
      public Builder clearGlobalId() { pSuper._hasGlobalId = false; return this; }
      /// <summary>
      /// Server ID
      /// </summary>
      /// <value><c>int ServerId</c></value>
      public Builder setServerId(int _ServerId) { pSuper.ServerId = _ServerId; return this; }
      public bool hasServerId() { return pSuper._hasServerId; }
      public Builder clearServerId() { pSuper._hasServerId = false; return this; }
      /// <summary>
      /// User ID
      /// </summary>
      /// <value><c>int UserId</c></value>
      public Builder setUserId(int _UserId) { pSuper.UserId = _UserId; return this; }
      public bool hasUserId() { return pSuper._hasUserId; }
      public Builder clearUserId() { pSuper._hasUserId = false; return this; }
			#endregion
			
    }
  }
  #endregion


  #region dalbelix.integration.ReportNewMainBuildingLevel

  /// <summary>
  /// Report new MainBuilding level
  /// </summary>
	[global::System.Serializable]
  public class ReportNewMainBuildingLevel
  {
    /// <summary>
    /// Holds a single varint field, Level, with the same presence-flag rules as the other messages.
    /// </summary>
    public ReportNewMainBuildingLevel() {}
    

    /// <summary>
    /// Reads to end of array, so the bytes must be one bare message with no length prefix.
    /// </summary>
    public static ReportNewMainBuildingLevel fromByteArray(byte[] bytes)
    {
      return Deserialize(bytes);
    }

    public static Builder newBuilder() { return new Builder(new ReportNewMainBuildingLevel()); }
    public Builder toBuilder() { return new Builder(this); }

    public byte[] toByteArray()
    {
      return SerializeToBytes(this);
    }


		#region message fields
    /// <summary>
    /// Level
    /// </summary>
    /// <value><c>int</c> Level</value>
    public int Level
    {
    	get { return _Level; }
    	set
    {
    	_Level = value;
      _hasLevel = true;
    }
    }
    public bool _hasLevel;
    public bool hasLevel() { return _hasLevel; }
    
    private int _Level;
    public int getLevel()
    {
      if (!_hasLevel){
        throw new global::System.Exception();
      }
      return _Level;
    }
		#endregion

		#region message serializing

    /// <summary>
    /// Parses the message from the supplied stream.
    /// </summary>
    public static ReportNewMainBuildingLevel Deserialize(global::System.IO.Stream stream)
    {
      var instance = new ReportNewMainBuildingLevel();
      Deserialize(stream, instance);
      return instance;
    }

    public static ReportNewMainBuildingLevel DeserializeLengthDelimited(global::System.IO.Stream stream)
    {
      ReportNewMainBuildingLevel instance = new ReportNewMainBuildingLevel();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }

    public static ReportNewMainBuildingLevel DeserializeLength(global::System.IO.Stream stream, int length)
    {
      ReportNewMainBuildingLevel instance = new ReportNewMainBuildingLevel();
      DeserializeLength(stream, length, instance);
      return instance;
    }

    public static ReportNewMainBuildingLevel Deserialize(byte[] buffer)
    {
      var instance = new ReportNewMainBuildingLevel();
      using (var ms = new global::System.IO.MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }

    public static ReportNewMainBuildingLevel Deserialize(byte[] buffer, ReportNewMainBuildingLevel instance)
    {
      using (var ms = new global::System.IO.MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }


    /// <summary>
    /// Read-to-end loop: key byte 8 is field 1 as a varint, and any other key is decoded by ReadKey
    /// and skipped unless its field number is 0.
    /// </summary>
    public static ReportNewMainBuildingLevel Deserialize(global::System.IO.Stream stream, ReportNewMainBuildingLevel instance)
    {
      while (true)
      {
        int keyByte = stream.ReadByte();
        if (keyByte == -1){
          break;
        }
          
        switch (keyByte)
        {
          case 8:
            // Same int narrowing as the other varint fields: a negative Level written as a
            // ten-byte varint reads back as the same negative int.
            instance.Level = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          default:
            global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
            uint field = key.Field;
            if (field == 0u)
              throw new global::System.Exception("Invalid field id: 0, something went wrong in the stream");
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            continue;
        }
      }
      return instance;
    }
    public static ReportNewMainBuildingLevel DeserializeLengthDelimited(global::System.IO.Stream stream, ReportNewMainBuildingLevel instance)
    {
      // Limit equals prefix value plus the position after the prefix; the stream must be seekable
      // enough to report Position.
      long limit = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      while (stream.Position < limit)
      {
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          throw new global::System.IO.EndOfStreamException();
        switch (keyByte)
        {
          case 8:
            instance.Level = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          default:
            global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
            uint field = key.Field;
            if (field == 0u)
              throw new global::System.Exception("Invalid field id: 0, something went wrong in the stream");
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            continue;
        }
      }

      // Catches a final value that ran across the declared limit and left the stream beyond it.
      if (stream.Position != limit)
        throw new global::System.InvalidOperationException("Read past max limit");
      return instance;
    }

    public static ReportNewMainBuildingLevel DeserializeLength(global::System.IO.Stream stream, int length, ReportNewMainBuildingLevel instance)
    {
      // Caller-supplied length replaces the prefix; reaching the end of the stream before
      // finalPosition throws EndOfStreamException.
      long finalPosition = stream.Position + length;
      while (stream.Position < finalPosition)
      {
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          throw new global::System.IO.EndOfStreamException();
        switch (keyByte)
        {
          case 8:
            instance.Level = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          default:
            global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
            uint field = key.Field;
            if (field == 0u)
              throw new global::System.Exception("Invalid field id: 0, something went wrong in the stream");
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            continue;
        }
      }

      if (stream.Position != finalPosition)
        throw new global::System.InvalidOperationException("Read past max limit");
      return instance;
    }


    /// <summary>
    /// Level 5 writes 08 05; a negative Level takes eleven bytes, one key byte plus a ten-byte
    /// varint.
    /// </summary>
    public static void Serialize(global::System.IO.Stream stream, ReportNewMainBuildingLevel instance)
    {
      using (var ms = new global::System.IO.MemoryStream(0))
      {
        stream.WriteByte(8);
        global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.Level);
      }
    }

    public static byte[] SerializeToBytes(ReportNewMainBuildingLevel instance)
    {
      var stream = new global::System.IO.MemoryStream();
      Serialize(stream, instance);
      return stream.ToArray();
    }

    /// <summary>
    /// For Level 5 the output is 02 08 05, a one-byte length prefix followed by the two message
    /// bytes.
    /// </summary>
    public static void SerializeLengthDelimited(global::System.IO.Stream stream, ReportNewMainBuildingLevel instance)
    {
      var data = ReportNewMainBuildingLevel.SerializeToBytes(instance);
      global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
      stream.Write(data, 0, data.Length);
    }
		#endregion


    public class Builder
    {
      public Builder(ReportNewMainBuildingLevel _pSuper) {
        pSuper = _pSuper;
      }
      
			public ReportNewMainBuildingLevel build() { return pSuper; }
			public byte[] toByteArray() { return ReportNewMainBuildingLevel.SerializeToBytes(pSuper); }
		
      ReportNewMainBuildingLevel pSuper;
      
			#region field builders
      /// <summary>
      /// Level
      /// </summary>
      /// <value><c>int Level</c></value>
      public Builder setLevel(int _Level) { pSuper.Level = _Level; return this; }
      public bool hasLevel() { return pSuper._hasLevel; }
      /// <summary>
      /// Clears presence only; Level keeps its value, and serialization still emits it.
      /// </summary>
      public Builder clearLevel() { pSuper._hasLevel = false; return this; }
			#endregion
			
    }
  }
  #endregion


  #region dalbelix.integration.ReportPurchase

  /// <summary>
  /// Report in game purchase
  /// </summary>
	[global::System.Serializable]
  public class ReportPurchase
  {
    /// <summary>
    /// Holds one float field, Sum, stored as a protobuf fixed32 rather than a varint.
    /// </summary>
    public ReportPurchase() {}
    

    public static ReportPurchase fromByteArray(byte[] bytes)
    {
      return Deserialize(bytes);
    }

    public static Builder newBuilder() { return new Builder(new ReportPurchase()); }
    public Builder toBuilder() { return new Builder(this); }

    public byte[] toByteArray()
    {
      return SerializeToBytes(this);
    }


		#region message fields
    /// <summary>
    /// Purchase sum
    /// </summary>
    /// <value><c>float</c> Sum</value>
    public float Sum
    {
    	get { return _Sum; }
    	set
    {
    	_Sum = value;
      _hasSum = true;
    }
    }
    public bool _hasSum;
    public bool hasSum() { return _hasSum; }
    
    private float _Sum;
    public float getSum()
    {
      if (!_hasSum){
        throw new global::System.Exception();
      }
      return _Sum;
    }
		#endregion

		#region message serializing

    /// <summary>
    /// Parses the message from the supplied stream.
    /// </summary>
    public static ReportPurchase Deserialize(global::System.IO.Stream stream)
    {
      var instance = new ReportPurchase();
      Deserialize(stream, instance);
      return instance;
    }

    public static ReportPurchase DeserializeLengthDelimited(global::System.IO.Stream stream)
    {
      ReportPurchase instance = new ReportPurchase();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }

    public static ReportPurchase DeserializeLength(global::System.IO.Stream stream, int length)
    {
      ReportPurchase instance = new ReportPurchase();
      DeserializeLength(stream, length, instance);
      return instance;
    }

    public static ReportPurchase Deserialize(byte[] buffer)
    {
      var instance = new ReportPurchase();
      using (var ms = new global::System.IO.MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }

    public static ReportPurchase Deserialize(byte[] buffer, ReportPurchase instance)
    {
      using (var ms = new global::System.IO.MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }


    public static ReportPurchase Deserialize(global::System.IO.Stream stream, ReportPurchase instance)
    {
      // The BinaryReader is created over the same stream that the key bytes are read from, so
      // ReadSingle continues from just after the key byte.
      var br = new global::System.IO.BinaryReader(stream);
      while (true)
      {
        int keyByte = stream.ReadByte();
        if (keyByte == -1){
          break;
        }
          
        switch (keyByte)
        {
          // Key 13 is field 1 shifted left by three plus wire type 5, which is fixed32: four raw
          // bytes follow with no varint encoding.
          case 13:
            // BinaryReader.ReadSingle takes four bytes as a little-endian IEEE 754 float, matching
            // the protobuf fixed32 byte order.
            instance.Sum = br.ReadSingle();
            continue;
          default:
            global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
            uint field = key.Field;
            if (field == 0u)
              throw new global::System.Exception("Invalid field id: 0, something went wrong in the stream");
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            continue;
        }
      }
      return instance;
    }
    public static ReportPurchase DeserializeLengthDelimited(global::System.IO.Stream stream, ReportPurchase instance)
    {
      // Same length-prefixed walk as the other messages; the BinaryReader only handles the float
      // values, while keys and the prefix go through ProtocolParser.
      var br = new global::System.IO.BinaryReader(stream);
      long limit = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      while (stream.Position < limit)
      {
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          throw new global::System.IO.EndOfStreamException();
        switch (keyByte)
        {
          case 13:
            instance.Sum = br.ReadSingle();
            continue;
          default:
            global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
            uint field = key.Field;
            if (field == 0u)
              throw new global::System.Exception("Invalid field id: 0, something went wrong in the stream");
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            continue;
        }
      }

      if (stream.Position != limit)
        throw new global::System.InvalidOperationException("Read past max limit");
      return instance;
    }

    public static ReportPurchase DeserializeLength(global::System.IO.Stream stream, int length, ReportPurchase instance)
    {
      var br = new global::System.IO.BinaryReader(stream);
      // The end position comes from the caller's length, and a stream that ends sooner throws
      // EndOfStreamException.
      long finalPosition = stream.Position + length;
      while (stream.Position < finalPosition)
      {
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          throw new global::System.IO.EndOfStreamException();
        switch (keyByte)
        {
          case 13:
            instance.Sum = br.ReadSingle();
            continue;
          default:
            global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
            uint field = key.Field;
            if (field == 0u)
              throw new global::System.Exception("Invalid field id: 0, something went wrong in the stream");
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            continue;
        }
      }

      if (stream.Position != finalPosition)
        throw new global::System.InvalidOperationException("Read past max limit");
      return instance;
    }


    public static void Serialize(global::System.IO.Stream stream, ReportPurchase instance)
    {
      // BinaryWriter.Write(float) emits four little-endian bytes, matching what ReadSingle expects
      // on the read side.
      var bw = new global::System.IO.BinaryWriter(stream);
      using (var ms = new global::System.IO.MemoryStream(0))
      {
        // The key byte goes straight to the stream before the float, so every serialized
        // ReportPurchase is exactly five bytes: 0D followed by four float bytes.
        stream.WriteByte(13);
        bw.Write(instance.Sum);
      }
    }

    public static byte[] SerializeToBytes(ReportPurchase instance)
    {
      var stream = new global::System.IO.MemoryStream();
      Serialize(stream, instance);
      return stream.ToArray();
    }

    /// <summary>
    /// The message body is always five bytes, so the length prefix written here is always the
    /// single byte 05.
    /// </summary>
    public static void SerializeLengthDelimited(global::System.IO.Stream stream, ReportPurchase instance)
    {
      var data = ReportPurchase.SerializeToBytes(instance);
      global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
      stream.Write(data, 0, data.Length);
    }
		#endregion


    public class Builder
    {
      public Builder(ReportPurchase _pSuper) {
        pSuper = _pSuper;
      }
      
			public ReportPurchase build() { return pSuper; }
			public byte[] toByteArray() { return ReportPurchase.SerializeToBytes(pSuper); }
		
      ReportPurchase pSuper;
      
			#region field builders
      /// <summary>
      /// Purchase sum
      /// </summary>
      /// <value><c>float Sum</c></value>
      public Builder setSum(float _Sum) { pSuper.Sum = _Sum; return this; }
      public bool hasSum() { return pSuper._hasSum; }
      /// <summary>
      /// Resets presence only; Sum keeps its value, and Serialize still writes it.
      /// </summary>
      public Builder clearSum() { pSuper._hasSum = false; return this; }
			#endregion
			
    }
  }
  #endregion

}
