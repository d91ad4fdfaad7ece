/*
 * Carries an integer id and a JSON string and converts them to and from the protocol buffer wire
 * format: field 1 is a varint and field 2 is a length-delimited UTF-8 string. Parsing uses one of
 * three loops that stop at the end of the stream, at a varint length prefix, or at a length the
 * caller gives, and all writing goes through Serialize. Serialize writes both fields whatever the
 * presence flags say and requires a non-null Json. The nested Builder changes the wrapped instance
 * directly.
 */
#pragma warning disable 1591, 0612, 3021


#region Designer generated code

using pb = global::SilentOrbit.ProtocolBuffers;
using scg = global::System.Collections.Generic;
namespace dalbelix.integration {
  #region Messages

  [global::System.Serializable]
  public class ReportUserPayment {
    /// <summary>
    /// Set by the GlobalId setter and by decoding; only getGlobalId and the has methods read it,
    /// because Serialize does not.
    /// </summary>
    public bool _hasGlobalId;
    private int _GlobalId;
    public bool _hasJson;
    /// <summary>
    /// Null until assigned; Serialize throws while it is null.
    /// </summary>
    private string _Json;
    
    public ReportUserPayment() {
    }
    public static ReportUserPayment fromByteArray(byte[] bytes) {
      return Deserialize(bytes);
    }
    
    public static Builder newBuilder() { return new Builder(new ReportUserPayment()); }
    public Builder toBuilder() { return new Builder(this); }
    
    public byte[] toByteArray()
    {
      return SerializeToBytes(this);
    }
    public int GlobalId {
      get { return _GlobalId; }
      set {
        _GlobalId = value;
        _hasGlobalId = true;
      }
    }
    public bool hasGlobalId()
    {
        return _hasGlobalId;
    }
    /// <summary>
    /// Throws a plain Exception when the id was never set or was cleared; the property instead
    /// returns 0 or the last stored value.
    /// </summary>
    public int getGlobalId() {
        if (!_hasGlobalId) {
            throw new global::System.Exception();
        }
        return _GlobalId;
    }
    public string Json {
      get { return _Json; }
      set {
        _Json = value;
        _hasJson = true;
      }
    }
    public bool hasJson()
    {
        return _hasJson;
    }
    /// <summary>
    /// Throws a plain Exception when Json was never set or was cleared; the property returns null
    /// or the stored string instead.
    /// </summary>
    public string getJson() {
        if (!_hasJson) {
            throw new global::System.Exception();
        }
        return _Json;
    }
    public static ReportUserPayment Deserialize(global::System.IO.Stream stream)
    {
      var instance = new ReportUserPayment();
      Deserialize(stream, instance);
      return instance;
    }

    public static ReportUserPayment DeserializeLengthDelimited(global::System.IO.Stream stream)
    {
        var instance = new ReportUserPayment();
        DeserializeLengthDelimited(stream, instance);
        return instance;
    }

    public static ReportUserPayment DeserializeLength(global::System.IO.Stream stream, int length)
    {
      var instance = new ReportUserPayment();
      DeserializeLength(stream, length, instance);
      return instance;
    }

    public static ReportUserPayment Deserialize(byte[] buffer)
    {
      var instance = new ReportUserPayment();
      using (var ms = new global::System.IO.MemoryStream(buffer))
          Deserialize(ms, instance);
      return instance;
    }

    public static ReportUserPayment Deserialize(byte[] buffer, ReportUserPayment instance)
    {
      using (var ms = new global::System.IO.MemoryStream(buffer))
          Deserialize(ms, instance);
      return instance;
    }

    /// <summary>
    /// Consumes bytes until the stream ends. A message without field 1 leaves GlobalId at 0 with
    /// hasGlobalId false, and one without field 2 leaves Json null.
    /// </summary>
    public static ReportUserPayment Deserialize(global::System.IO.Stream stream, ReportUserPayment instance)
    {
      while (true)
      {
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
        {
          break;
        }


        switch (keyByte)
        {
          case 8:
          {
            // The varint is read as 64 bits and cast to int, which keeps the low 32 bits, so the
            // ten bytes Serialize writes for -1 come back as -1.
            instance.GlobalId = (int)pb.ProtocolParser.ReadUInt64(stream);
            break;
          }
          case 18:
          {
            // A second field 2 replaces the earlier string.
            instance.Json = pb.ProtocolParser.ReadString(stream);
            break;
          }
          default:
          {
            // Unknown keys are decoded in full and their values skipped.
            var key = pb.ProtocolParser.ReadKey((byte)keyByte, stream);
            if (key.Field == 0) {
              throw new global::System.Exception("Invalid field id: 0, something went wrong in the stream");
            }
            pb.ProtocolParser.SkipKey(stream, key);
            break;
          }
        }      
      }
      
      return instance;
    }

    public static ReportUserPayment DeserializeLengthDelimited(global::System.IO.Stream stream, ReportUserPayment instance)
    {
        // The limit is the prefix plus the position after reading it; a one-byte prefix of 20 read
        // at position 10 gives limit 31.
        long limit = pb.ProtocolParser.ReadUInt32(stream);
        limit += stream.Position;
        while (true)
        {
          // Stopping exactly on the limit ends the message; overshooting means a field crossed the
          // boundary.
          if (stream.Position >= limit)
          {
            if (stream.Position == limit)
            {
              break;
            }
            else
            {
              throw new global::System.InvalidOperationException("Read past max limit");
            }
          }
          int keyByte = stream.ReadByte();
          if (keyByte == -1)
          {
            // Within a known length, reaching the end of the stream early is an error.
            throw new global::System.IO.EndOfStreamException();
          }


          switch (keyByte)
          {
            case 8:
            {
              instance.GlobalId = (int)pb.ProtocolParser.ReadUInt64(stream);
              break;
            }
            case 18:
            {
              instance.Json = pb.ProtocolParser.ReadString(stream);
              break;
            }
            default:
            {
              var key = pb.ProtocolParser.ReadKey((byte)keyByte, stream);
              if (key.Field == 0) {
                throw new global::System.Exception("Invalid field id: 0, something went wrong in the stream");
              }
              pb.ProtocolParser.SkipKey(stream, key);
              break;
            }
          }      
        }
      
      return instance;
    }

    public static ReportUserPayment DeserializeLength(global::System.IO.Stream stream, int length, ReportUserPayment instance)
    {
        // The body length comes from the caller; no prefix is read.
        long limit = stream.Position + length;
        while (true)
        {
          if (stream.Position >= limit)
          {
            if (stream.Position == limit)
            {
              break;
            }
            else
            {
              throw new global::System.InvalidOperationException("Read past max limit");
            }
          }
          int keyByte = stream.ReadByte();
          if (keyByte == -1)
          {
            throw new global::System.IO.EndOfStreamException();
          }


          switch (keyByte)
          {
            case 8:
            {
              instance.GlobalId = (int)pb.ProtocolParser.ReadUInt64(stream);
              break;
            }
            case 18:
            {
              instance.Json = pb.ProtocolParser.ReadString(stream);
              break;
            }
            default:
            {
              var key = pb.ProtocolParser.ReadKey((byte)keyByte, stream);
              if (key.Field == 0) {
                throw new global::System.Exception("Invalid field id: 0, something went wrong in the stream");
              }
              pb.ProtocolParser.SkipKey(stream, key);
              break;
            }
          }      
        }
      
      return instance;
    }

    public static void Serialize(global::System.IO.Stream stream, ReportUserPayment instance)
    {
      using (var memStream = new global::System.IO.MemoryStream(0))
      {
            // GlobalId is written on every call, as 0 when never set and with its stored value
            // after clearGlobalId.
            stream.WriteByte(8);
            // Casting a negative int to ulong sign-extends it, so -1 becomes 0xFFFFFFFFFFFFFFFF
            // and takes ten varint bytes.
            pb.ProtocolParser.WriteUInt64(stream, (ulong)instance.GlobalId);
            // Checked only after tag 8 and the id are already in the stream, so this exception
            // leaves those bytes written to the caller's stream.
            if (instance.Json == null) {
              throw new global::System.ArgumentNullException("Json", "Required by proto specification.");
            }
            stream.WriteByte(18);
            pb.ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.Json));
      }
    }
    
    public static byte[] SerializeToBytes(ReportUserPayment instance)
    {
      var stream = new global::System.IO.MemoryStream();
      Serialize(stream, instance);
      return stream.ToArray();
    }

    public static void SerializeLengthDelimited(global::System.IO.Stream stream, ReportUserPayment instance)
    {
      // The body is built first so its length can be written ahead of it.
      byte[] buffer = SerializeToBytes(instance);
      pb.ProtocolParser.WriteUInt32(stream, (uint) buffer.Length);
      stream.Write(buffer, 0, buffer.Length);
    }

    public class Builder {
      /// <summary>
      /// The wrapped message itself; setters change it in place and build returns it.
      /// </summary>
      ReportUserPayment pSuper;

      public Builder(ReportUserPayment _pSuper) {
        pSuper = _pSuper;
      }

      public ReportUserPayment build()
      {
        return pSuper;
      }
      
      public byte[] toByteArray()
      {
        return ReportUserPayment.SerializeToBytes(pSuper);
      }
      
      public Builder setGlobalId(int _GlobalId) {
        this.pSuper.GlobalId = _GlobalId;
        
        return this;
      }
      public bool hasGlobalId()
      {
        return pSuper._hasGlobalId;
      }
      /// <summary>
      /// Resets only the flag: the id keeps its value and Serialize still writes it.
      /// </summary>
      public Builder clearGlobalId()
      {
        this.pSuper._hasGlobalId = false;
        return this;
      }
      public Builder setJson(string _Json) {
        this.pSuper.Json = _Json;
        
        return this;
      }
      public bool hasJson()
      {
        return pSuper._hasJson;
      }
      /// <summary>
      /// Resets only the flag: Json keeps its string, and Serialize still writes it if it is not
      /// null.
      /// </summary>
      public Builder clearJson()
      {
        this.pSuper._hasJson = false;
        return this;
      }
    }
  }
  #endregion
  
}
#endregion Designer generated code
