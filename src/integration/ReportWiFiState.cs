/*
 * Wraps a single Wi-Fi state flag as field 1 of a protocol buffer message and converts it to and
 * from the wire format. Three parsing loops differ only in how they find the end: at the end of
 * the stream, at a varint length prefix, or at a length the caller gives. Writing always emits the
 * flag, so an encoded message is two bytes, tag 8 then 0 or 1. The nested Builder changes the
 * wrapped instance in place.
 */
#pragma warning disable 1591, 0612, 3021


#region Designer generated code

using pb = global::SilentOrbit.ProtocolBuffers;
using scg = global::System.Collections.Generic;
namespace dalbelix.integration {
  #region Messages

  [global::System.Serializable]
  public class ReportWiFiState {
    /// <summary>
    /// Tracks whether the flag was assigned; Serialize does not read it.
    /// </summary>
    public bool _hasNewWiFiState;
    private bool _NewWiFiState;
    
    public ReportWiFiState() {
    }
    public static ReportWiFiState fromByteArray(byte[] bytes) {
      return Deserialize(bytes);
    }
    
    public static Builder newBuilder() { return new Builder(new ReportWiFiState()); }
    public Builder toBuilder() { return new Builder(this); }
    
    public byte[] toByteArray()
    {
      return SerializeToBytes(this);
    }
    /// <summary>
    /// Assigning either value sets the presence flag.
    /// </summary>
    public bool NewWiFiState {
      get { return _NewWiFiState; }
      set {
        _NewWiFiState = value;
        _hasNewWiFiState = true;
      }
    }
    public bool hasNewWiFiState()
    {
        return _hasNewWiFiState;
    }
    /// <summary>
    /// Throws a plain Exception if the flag was never assigned or was cleared; the property returns
    /// false or the stored value instead.
    /// </summary>
    public bool getNewWiFiState() {
        if (!_hasNewWiFiState) {
            throw new global::System.Exception();
        }
        return _NewWiFiState;
    }
    public static ReportWiFiState Deserialize(global::System.IO.Stream stream)
    {
      var instance = new ReportWiFiState();
      Deserialize(stream, instance);
      return instance;
    }

    public static ReportWiFiState DeserializeLengthDelimited(global::System.IO.Stream stream)
    {
        var instance = new ReportWiFiState();
        DeserializeLengthDelimited(stream, instance);
        return instance;
    }

    public static ReportWiFiState DeserializeLength(global::System.IO.Stream stream, int length)
    {
      var instance = new ReportWiFiState();
      DeserializeLength(stream, length, instance);
      return instance;
    }

    public static ReportWiFiState Deserialize(byte[] buffer)
    {
      var instance = new ReportWiFiState();
      using (var ms = new global::System.IO.MemoryStream(buffer))
          Deserialize(ms, instance);
      return instance;
    }

    public static ReportWiFiState Deserialize(byte[] buffer, ReportWiFiState instance)
    {
      using (var ms = new global::System.IO.MemoryStream(buffer))
          Deserialize(ms, instance);
      return instance;
    }

    /// <summary>
    /// Reads until the stream ends, so an empty buffer yields an instance whose flag is false and
    /// not marked present.
    /// </summary>
    public static ReportWiFiState Deserialize(global::System.IO.Stream stream, ReportWiFiState instance)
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
            // If field 1 appears more than once, the last value wins.
            instance.NewWiFiState = pb.ProtocolParser.ReadBool(stream);
            break;
          }
          default:
          {
            // Any other key is read in full and its payload skipped.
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

    public static ReportWiFiState DeserializeLengthDelimited(global::System.IO.Stream stream, ReportWiFiState instance)
    {
        // The limit is the prefix plus the position after it; a prefix of 2 read at position 0
        // leaves position 1 and limit 3, which is room for exactly one tag and one value.
        long limit = pb.ProtocolParser.ReadUInt32(stream);
        limit += stream.Position;
        while (true)
        {
          // Ending exactly on the limit completes the message; passing it means the data did not
          // match the prefix.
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
            // Reaching the end of the stream before the limit is an error here, unlike in the
            // unbounded loop.
            throw new global::System.IO.EndOfStreamException();
          }


          switch (keyByte)
          {
            case 8:
            {
              instance.NewWiFiState = pb.ProtocolParser.ReadBool(stream);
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

    public static ReportWiFiState DeserializeLength(global::System.IO.Stream stream, int length, ReportWiFiState instance)
    {
        // The caller gives the body length instead of a prefix.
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
              instance.NewWiFiState = pb.ProtocolParser.ReadBool(stream);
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

    public static void Serialize(global::System.IO.Stream stream, ReportWiFiState instance)
    {
      using (var memStream = new global::System.IO.MemoryStream(0))
      {
            // Written even when never set, so a fresh instance encodes as 08 00.
            stream.WriteByte(8);
            pb.ProtocolParser.WriteBool(stream, instance.NewWiFiState);
      }
    }
    
    public static byte[] SerializeToBytes(ReportWiFiState instance)
    {
      var stream = new global::System.IO.MemoryStream();
      Serialize(stream, instance);
      return stream.ToArray();
    }

    public static void SerializeLengthDelimited(global::System.IO.Stream stream, ReportWiFiState instance)
    {
      // Encoded first so the length prefix, here 2, can be written ahead of it.
      byte[] buffer = SerializeToBytes(instance);
      pb.ProtocolParser.WriteUInt32(stream, (uint) buffer.Length);
      stream.Write(buffer, 0, buffer.Length);
    }

    public class Builder {
      /// <summary>
      /// The message being edited, shared with whoever passed it in.
      /// </summary>
      ReportWiFiState pSuper;

      public Builder(ReportWiFiState _pSuper) {
        pSuper = _pSuper;
      }

      public ReportWiFiState build()
      {
        return pSuper;
      }
      
      public byte[] toByteArray()
      {
        return ReportWiFiState.SerializeToBytes(pSuper);
      }
      
      public Builder setNewWiFiState(bool _NewWiFiState) {
        this.pSuper.NewWiFiState = _NewWiFiState;
        
        return this;
      }
      public bool hasNewWiFiState()
      {
        return pSuper._hasNewWiFiState;
      }
      /// <summary>
      /// Clears only the presence flag; the value is kept and Serialize still writes it.
      /// </summary>
      public Builder clearNewWiFiState()
      {
        this.pSuper._hasNewWiFiState = false;
        return this;
      }
    }
  }
  #endregion
  
}
#endregion Designer generated code
