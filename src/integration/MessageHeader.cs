/*
 * Encodes and decodes a two-field protocol buffer message. Each property setter also raises its
 * public presence flag, and Serialize checks those flags, so a field assigned its default value is
 * still written. DeserializeLengthDelimited reads a varint length, then reads keys until the
 * stream reaches that end. It fills the instance through the same setters and skips fields it does
 * not know.
 */
#pragma warning disable 1591, 0612, 3021

using pb = global::SilentOrbit.ProtocolBuffers;
namespace dalbelix.integration {

  /// <summary>
  /// Header of a BackendMessage or PlatformMessage: the message id as field 1 and its processing
  /// status (MessageProcessingStatus) as field 2, both varints, each written only when set.
  /// </summary>
  [global::System.Serializable]
  public class MessageHeader {
    /// <summary>
    /// Clearing a flag directly drops its field from Serialize but leaves the stored value in
    /// place.
    /// </summary>
    public bool _hasMessageId;
    private int _MessageId;
    public bool _hasStatus;
    private MessageProcessingStatus _Status;

    public int MessageId {
      get { return _MessageId; }
      set {
        _MessageId = value;
        _hasMessageId = true;
      }
    }
    public bool hasMessageId()
    {
        return _hasMessageId;
    }
    public MessageProcessingStatus Status {
      get { return _Status; }
      set {
        _Status = value;
        _hasStatus = true;
      }
    }
    public bool hasStatus()
    {
        return _hasStatus;
    }

    public static MessageHeader DeserializeLengthDelimited(global::System.IO.Stream stream)
    {
        var instance = new MessageHeader();
        DeserializeLengthDelimited(stream, instance);
        return instance;
    }

    /// <summary>
    /// Reads a varint length and then exactly that many bytes into instance; fields absent from
    /// the input keep their values.
    /// </summary>
    public static MessageHeader DeserializeLengthDelimited(global::System.IO.Stream stream, MessageHeader instance)
    {
        long limit = pb.ProtocolParser.ReadUInt32(stream);
        // Turns the length into an absolute stream position, so the stream must support Position;
        // a length of 4 read at position 10 gives a limit of 14.
        limit += stream.Position;
        while (true)
        {
          if (stream.Position >= limit)
          {
            if (stream.Position == limit)
            {
              break;
            }
            // A field that runs over the declared length ends here instead of being read silently.
            throw new global::System.InvalidOperationException("Read past max limit");
          }
          int keyByte = stream.ReadByte();
          if (keyByte == -1)
          {
            throw new global::System.IO.EndOfStreamException();
          }
          switch (keyByte)
          {
            // A key byte of 8 is field 1 with wire type 0, and 16 is field 2 with wire type 0.
            // Every other key, including keys longer than one byte, goes to ReadKey.
            case 8:
              instance.MessageId = (int)pb.ProtocolParser.ReadUInt64(stream);
              break;
            case 16:
              instance.Status = (MessageProcessingStatus)(int)pb.ProtocolParser.ReadUInt64(stream);
              break;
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

    public static void Serialize(global::System.IO.Stream stream, MessageHeader instance)
    {
      if (instance.hasMessageId())
      {
        stream.WriteByte(8);
        // A negative id is cast to ulong, so -1 goes out as 2^64−1, a ten-byte varint; the int
        // cast on reading turns it back into -1.
        pb.ProtocolParser.WriteUInt64(stream, (ulong)instance.MessageId);
      }
      if (instance.hasStatus())
      {
        stream.WriteByte(16);
        pb.ProtocolParser.WriteUInt64(stream, (ulong)instance.Status);
      }
    }
  }
}
