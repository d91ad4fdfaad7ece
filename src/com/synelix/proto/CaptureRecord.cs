/*
 * Holds one capture record of six integer fields (Id, Time, CityId, OldOwnerId, NewOwnerId,
 * ErrorType) and converts it to and from the protocol buffers wire format, with SilentOrbit's
 * ProtocolParser reading and writing the varints. Each field keeps a public presence flag beside
 * its value; the property setters raise the flag, and Serialize writes every optional field only
 * when its flag is set. Builder wraps one live instance rather than a copy, so its setters, clear
 * methods and build all act on the same object. Reading runs through one of three loops: to end of
 * stream, to a varint length prefix, or to a given byte count.
 */
namespace com.synelix.proto {
  
  [global::System.Serializable]
  public class CaptureRecord {
    public CaptureRecord() {}
    
    private int _Id;
    /// <summary>
    /// Each _hasX flag is set to true only by the matching property setter or a Builder set call,
    /// and reset to false only by the Builder clear call; the read loops set it by assigning
    /// through the properties.
    /// </summary>
    public bool _hasId = false;
    private long _Time;
    public bool _hasTime = false;
    private int _CityId;
    public bool _hasCityId = false;
    private int _OldOwnerId;
    public bool _hasOldOwnerId = false;
    private int _NewOwnerId;
    public bool _hasNewOwnerId = false;
    private int _ErrorType;
    public bool _hasErrorType = false;


    /// <summary>
    /// Delegates to Deserialize(byte[]), so it reads the whole array as one message with no length
    /// prefix.
    /// </summary>
    public static CaptureRecord fromByteArray(byte[] bytes) {
      return Deserialize(bytes);
    }
    public static Builder newBuilder() {
      return new Builder(new CaptureRecord());
    }
    /// <summary>
    /// The Builder wraps this same instance, not a copy, so its setters change this record
    /// directly.
    /// </summary>
    public Builder toBuilder() {
      return new Builder(this);
    }
    public byte[] toByteArray() {
      return SerializeToBytes(this);
    }

    /// <summary>
    /// Getters return the stored value whether or not the flag is set; an unset field reads as 0
    /// unless a cleared value is still held.
    /// </summary>
    public int Id {
      set {
        _Id = value;
        _hasId = true;
      } get {
        return _Id;
      }
    }
    public bool hasId() {
      return _hasId;
    }
    public int getId() {
      // Unlike the other getX methods, this one checks the presence flag and throws when Id was
      // never assigned.
      if (!_hasId) throw new global::System.Exception();
      return _Id;
    }
  
    public long Time {
      set {
        _Time = value;
        _hasTime = true;
      } get {
        return _Time;
      }
    }
    public bool hasTime() {
      return _hasTime;
    }
    public long getTime() {
      return _Time;
    }
  
    public int CityId {
      set {
        _CityId = value;
        _hasCityId = true;
      } get {
        return _CityId;
      }
    }
    public bool hasCityId() {
      return _hasCityId;
    }
    public int getCityId() {
      return _CityId;
    }
  
    public int OldOwnerId {
      set {
        _OldOwnerId = value;
        _hasOldOwnerId = true;
      } get {
        return _OldOwnerId;
      }
    }
    public bool hasOldOwnerId() {
      return _hasOldOwnerId;
    }
    public int getOldOwnerId() {
      return _OldOwnerId;
    }
  
    public int NewOwnerId {
      set {
        _NewOwnerId = value;
        _hasNewOwnerId = true;
      } get {
        return _NewOwnerId;
      }
    }
    public bool hasNewOwnerId() {
      return _hasNewOwnerId;
    }
    public int getNewOwnerId() {
      return _NewOwnerId;
    }
  
    public int ErrorType {
      set {
        _ErrorType = value;
        _hasErrorType = true;
      } get {
        return _ErrorType;
      }
    }
    public bool hasErrorType() {
      return _hasErrorType;
    }
    public int getErrorType() {
      return _ErrorType;
    }
    
    /// <summary>
    /// Fluent wrapper whose set, has and clear calls read and write the wrapped record's fields and
    /// flags directly.
    /// </summary>
    public class Builder {
      private CaptureRecord pSuper;
      
      public Builder(CaptureRecord _pSuper) {
        this.pSuper = _pSuper;
      }
      /// <summary>
      /// Returns the wrapped instance itself, so setter calls made on this Builder after build
      /// still change the returned record.
      /// </summary>
      public CaptureRecord build() {
        return pSuper;
      }
      public byte[] toByteArray() {
        return CaptureRecord.SerializeToBytes(pSuper);
      }

      public Builder setId(int _Id) {
        pSuper.Id = _Id;
        return this;
      }
      public bool hasId() {
        return pSuper._hasId;
      }
      /// <summary>
      /// The clear methods only lower the presence flag and keep the old value, which the property
      /// still returns but Serialize no longer writes.
      /// </summary>
      public Builder clearId() {
          pSuper._hasId = false;
          return this;
      }
  
      public Builder setTime(long _Time) {
        pSuper.Time = _Time;
        return this;
      }
      public bool hasTime() {
        return pSuper._hasTime;
      }
      public Builder clearTime() {
          pSuper._hasTime = false;
          return this;
      }
  
      public Builder setCityId(int _CityId) {
        pSuper.CityId = _CityId;
        return this;
      }
      public bool hasCityId() {
        return pSuper._hasCityId;
      }
      public Builder clearCityId() {
          pSuper._hasCityId = false;
          return this;
      }
  
      public Builder setOldOwnerId(int _OldOwnerId) {
        pSuper.OldOwnerId = _OldOwnerId;
        return this;
      }
      public bool hasOldOwnerId() {
        return pSuper._hasOldOwnerId;
      }
      public Builder clearOldOwnerId() {
          pSuper._hasOldOwnerId = false;
          return this;
      }
  
      public Builder setNewOwnerId(int _NewOwnerId) {
        pSuper.NewOwnerId = _NewOwnerId;
        return this;
      }
      public bool hasNewOwnerId() {
        return pSuper._hasNewOwnerId;
      }
      public Builder clearNewOwnerId() {
          pSuper._hasNewOwnerId = false;
          return this;
      }
  
      public Builder setErrorType(int _ErrorType) {
        pSuper.ErrorType = _ErrorType;
        return this;
      }
      public bool hasErrorType() {
        return pSuper._hasErrorType;
      }
      public Builder clearErrorType() {
          pSuper._hasErrorType = false;
          return this;
      }
    }
    
    /// <summary>
    /// Reads until the stream ends, so it consumes everything left; for a message followed by other
    /// data, use the length-delimited or length-bounded forms.
    /// </summary>
    static public CaptureRecord Deserialize(global::System.IO.Stream stream) {
      CaptureRecord instance = new CaptureRecord();
      Deserialize(stream, instance);
      return instance;
    }
    
    static public CaptureRecord DeserializeLengthDelimited(global::System.IO.Stream stream) {
      CaptureRecord instance = new CaptureRecord();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    
    static public CaptureRecord DeserializeLength(global::System.IO.Stream stream, int length) {
      CaptureRecord instance = new CaptureRecord();
      DeserializeLength(stream, length, instance);
      return instance;
    }
    
    public static CaptureRecord Deserialize(byte[] buffer) {
      CaptureRecord instance = new CaptureRecord();
      using (var ms = new global::System.IO.MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    /// <summary>
    /// Merges into an existing instance: fields missing from the buffer keep their earlier values
    /// and flags, and fields present overwrite them.
    /// </summary>
    public static CaptureRecord Deserialize(byte[] buffer, CaptureRecord instance) {
      using (var ms = new global::System.IO.MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    /// <summary>
    /// Each known key fits in one byte: tag = field number shifted left by 3, OR'd with wire type 0
    /// (varint). For example, field 3 gives 3 &lt;&lt; 3 = 24. A repeated tag overwrites the
    /// earlier value, so the last one wins.
    /// </summary>
    public static CaptureRecord Deserialize(global::System.IO.Stream stream, CaptureRecord instance) {
      while (true) {
        int keyByte = stream.ReadByte();
        if (keyByte == -1) {
            break;
        }
        switch (keyByte) {
          case 8:
          // The varint is read as 64 bits and cast to int, which keeps only the low 32 bits; a
          // negative int written as a 10-byte varint comes back as the same negative value.
          instance.Id = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          case 16:
          // Time keeps all 64 bits, since the ulong-to-long cast only reinterprets the sign.
          instance.Time = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          case 24:
          instance.CityId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          case 32:
          instance.OldOwnerId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          case 40:
          instance.NewOwnerId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          case 48:
          instance.ErrorType = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
        }

        // Bytes that match no known tag are treated as the first byte of a general key. ReadKey
        // decodes the rest of the key, and SkipKey skips the value by its wire type, so unknown
        // fields are passed over.
        var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
        uint field = key.Field;
        // Field number 0 never appears in valid protobuf data, so seeing it means the reader has
        // lost its place in the stream.
        if (field == 0)
          throw new global::System.Exception("Invalid field id: 0, something went wrong in the stream");
        global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
          
        continue;
      }
      return instance;
    }
    
    public static CaptureRecord DeserializeLengthDelimited(global::System.IO.Stream stream, CaptureRecord instance) {
      // The prefix is the message body length in bytes. Adding the current Position turns it into
      // an absolute end offset, so the stream must support Position.
      long limit = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      while (true) {
        // Stopping exactly at the limit leaves the stream positioned at the next message. A varint
        // that runs past the limit makes Position overshoot, and that raises the exception.
        if (stream.Position >= limit)
        {
          if (stream.Position == limit)
            break; //Done
          else
            throw new global::System.InvalidOperationException("Read past max limit");
        }
        int keyByte = stream.ReadByte();
        // End of stream before the limit means the data was cut short, unlike the unbounded loop,
        // where it is the normal exit.
        if (keyByte == -1)
          throw new global::System.IO.EndOfStreamException();
        switch (keyByte) {
          case 8:
          instance.Id = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          case 16:
          instance.Time = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          case 24:
          instance.CityId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          case 32:
          instance.OldOwnerId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          case 40:
          instance.NewOwnerId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          case 48:
          instance.ErrorType = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
        }

        var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
        uint field = key.Field;
        if (field == 0)
          throw new global::System.Exception("Invalid field id: 0, something went wrong in the stream");
        global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
          
        continue;
      }
      return instance;
    }
    
    public static CaptureRecord DeserializeLength(global::System.IO.Stream stream, int length, CaptureRecord instance) {
      // Same bounded loop as the length-delimited form, but the caller supplies the length, so no
      // prefix is read; length 0 returns the instance unchanged.
      long limit = stream.Position + length;
      while (true) {
        if (stream.Position >= limit)
        {
          if (stream.Position == limit)
            break; //Done
          else
            throw new global::System.InvalidOperationException("Read past max limit");
        }
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          throw new global::System.IO.EndOfStreamException();
        switch (keyByte) {
          case 8:
          instance.Id = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          case 16:
          instance.Time = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          case 24:
          instance.CityId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          case 32:
          instance.OldOwnerId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          case 40:
          instance.NewOwnerId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          case 48:
          instance.ErrorType = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
        }

        var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
        uint field = key.Field;
        if (field == 0)
          throw new global::System.Exception("Invalid field id: 0, something went wrong in the stream");
        global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
          
        continue;
      }
      return instance;
    }
    
    public static void Serialize(global::System.IO.Stream stream, CaptureRecord instance) {
      using (new global::System.IO.MemoryStream(0))
      {
        // Id is written without checking its flag, so the output always starts with tag 8 and a
        // value, 0 when unset.
        stream.WriteByte(8);
        // The int is sign-extended to ulong, so a negative value takes ten varint bytes; for
        // example, -1 becomes 0xFFFFFFFFFFFFFFFF.
        global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.Id);
        // Each optional field is written in ascending field-number order and only when its flag is
        // set. A record with only Id = 5 serializes to the two bytes 08 05.
        if (instance.hasTime()) {
          stream.WriteByte(16);
          global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.Time);
        }
        if (instance.hasCityId()) {
          stream.WriteByte(24);
          global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.CityId);
        }
        if (instance.hasOldOwnerId()) {
          stream.WriteByte(32);
          global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.OldOwnerId);
        }
        if (instance.hasNewOwnerId()) {
          stream.WriteByte(40);
          global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.NewOwnerId);
        }
        if (instance.hasErrorType()) {
          stream.WriteByte(48);
          global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.ErrorType);
        }
      }
    }
    
    /// <summary>
    /// Serializes into a growing MemoryStream and returns a copy of its contents with ToArray.
    /// </summary>
    static public byte[] SerializeToBytes(CaptureRecord instance) {
      using (var ms = new global::System.IO.MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }
    
    public static void SerializeLengthDelimited(global::System.IO.Stream stream, CaptureRecord instance) {
      // The message is serialized to bytes first so that its length is known before the prefix is
      // written.
      byte[] data = SerializeToBytes(instance);
      // Writes the length as a varint, then the body. With Id = 5 alone, the stream receives 02 08
      // 05, which DeserializeLengthDelimited reads back up to exactly that limit.
      global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
      stream.Write(data, 0, data.Length);
    }


  }

}
