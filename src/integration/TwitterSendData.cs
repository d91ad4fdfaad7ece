/*
 * Holds a flag and a list of strings and converts them to and from the protocol buffer wire
 * format: field 1 is a varint bool and field 2 is a repeated UTF-8 string. Parsing picks one of
 * three loops by how the end is known: the end of the stream, a varint length prefix, or a length
 * the caller gives. Serialize writes each field only while its presence flag is set, and the
 * byte-array and length-prefixed writers build on it. The nested Builder holds the same instance
 * it was given, so its changes are visible through the message and build returns that object.
 */
#pragma warning disable 1591, 0612, 3021


#region Designer generated code

using pb = global::SilentOrbit.ProtocolBuffers;
using scg = global::System.Collections.Generic;
namespace dalbelix.integration {
  #region Messages

  [global::System.Serializable]
  public class TwitterSendData {
    /// <summary>
    /// Set by the ForceLogin setter and by decoding, and reset by the Builder; it decides whether
    /// field 1 is written.
    /// </summary>
    public bool _hasForceLogin;
    private bool _ForceLogin;
    public bool _hasParam;
    /// <summary>
    /// Begins as an empty list; decoding adds to it rather than replacing it.
    /// </summary>
    private scg::List<string> _Param = new scg::List<string>();
    
    public TwitterSendData() {
    }
    public static TwitterSendData fromByteArray(byte[] bytes) {
      return Deserialize(bytes);
    }
    
    public static Builder newBuilder() { return new Builder(new TwitterSendData()); }
    public Builder toBuilder() { return new Builder(this); }
    
    public byte[] toByteArray()
    {
      return SerializeToBytes(this);
    }
    /// <summary>
    /// Setting either true or false marks the field present.
    /// </summary>
    public bool ForceLogin {
      get { return _ForceLogin; }
      set {
        _ForceLogin = value;
        _hasForceLogin = true;
      }
    }
    public bool hasForceLogin()
    {
        return _hasForceLogin;
    }
    /// <summary>
    /// Throws a plain Exception unless the field is flagged present; the property does no such
    /// check.
    /// </summary>
    public bool getForceLogin() {
        if (!_hasForceLogin) {
            throw new global::System.Exception();
        }
        return _ForceLogin;
    }
    /// <summary>
    /// Assigning marks the list present, even for an empty list, which still writes nothing.
    /// </summary>
    public scg::List<string> Param {
      get { return _Param; }
      set {
        _Param = value;
        _hasParam = true;
      }
    }
    public bool hasParam()
    {
        return _hasParam;
    }
    /// <summary>
    /// Returns the list without checking the presence flag.
    /// </summary>
    public scg::List<string> getParam() {
        return _Param;
    }
    public static TwitterSendData Deserialize(global::System.IO.Stream stream)
    {
      var instance = new TwitterSendData();
      Deserialize(stream, instance);
      return instance;
    }

    public static TwitterSendData DeserializeLengthDelimited(global::System.IO.Stream stream)
    {
        var instance = new TwitterSendData();
        DeserializeLengthDelimited(stream, instance);
        return instance;
    }

    public static TwitterSendData DeserializeLength(global::System.IO.Stream stream, int length)
    {
      var instance = new TwitterSendData();
      DeserializeLength(stream, length, instance);
      return instance;
    }

    public static TwitterSendData Deserialize(byte[] buffer)
    {
      var instance = new TwitterSendData();
      using (var ms = new global::System.IO.MemoryStream(buffer))
          Deserialize(ms, instance);
      return instance;
    }

    public static TwitterSendData Deserialize(byte[] buffer, TwitterSendData instance)
    {
      using (var ms = new global::System.IO.MemoryStream(buffer))
          Deserialize(ms, instance);
      return instance;
    }

    /// <summary>
    /// Consumes keys until the stream ends, so the whole remaining stream is treated as one
    /// message. Key byte 8 is field 1 as a varint and 18 is field 2 as length-delimited data, by
    /// (field &lt;&lt; 3) | wire type.
    /// </summary>
    public static TwitterSendData Deserialize(global::System.IO.Stream stream, TwitterSendData instance)
    {
      // Replaces a list set to null through the property so the Add calls below have a target.
      if (instance.Param == null) {
        instance.Param = new scg::List<string>();
      }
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
            // A repeated field 1 overwrites the earlier value.
            instance.ForceLogin = pb.ProtocolParser.ReadBool(stream);
            break;
          }
          case 18:
          {
            // Every field 2 entry appends one string, so decoding into a populated instance keeps
            // the items it already held.
            instance.Param.Add(pb.ProtocolParser.ReadString(stream));
            instance._hasParam = true;
            break;
          }
          default:
          {
            // Other keys, including multi-byte ones for higher field numbers, are parsed and their
            // values skipped.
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

    public static TwitterSendData DeserializeLengthDelimited(global::System.IO.Stream stream, TwitterSendData instance)
    {
      if (instance.Param == null) {
        instance.Param = new scg::List<string>();
      }
        // The prefix gives the body size and adding the post-prefix position makes it absolute; a
        // prefix of 7 read at position 4 leaves position 5, so limit is 12.
        long limit = pb.ProtocolParser.ReadUInt32(stream);
        limit += stream.Position;
        while (true)
        {
          // Stopping exactly at the limit ends the message; going past it means a field overran
          // the prefixed length.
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
            // Inside a known length, running out of bytes early is an error.
            throw new global::System.IO.EndOfStreamException();
          }


          switch (keyByte)
          {
            case 8:
            {
              instance.ForceLogin = pb.ProtocolParser.ReadBool(stream);
              break;
            }
            case 18:
            {
              instance.Param.Add(pb.ProtocolParser.ReadString(stream));
              instance._hasParam = true;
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

    public static TwitterSendData DeserializeLength(global::System.IO.Stream stream, int length, TwitterSendData instance)
    {
      if (instance.Param == null) {
        instance.Param = new scg::List<string>();
      }
        // The caller supplies the body length; no prefix is read.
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
              instance.ForceLogin = pb.ProtocolParser.ReadBool(stream);
              break;
            }
            case 18:
            {
              instance.Param.Add(pb.ProtocolParser.ReadString(stream));
              instance._hasParam = true;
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

    public static void Serialize(global::System.IO.Stream stream, TwitterSendData instance)
    {
      using (var memStream = new global::System.IO.MemoryStream(0))
      {
            // Written only while flagged present, so an explicitly set false still goes out as 08
            // 00.
            if (instance.hasForceLogin()) {
              stream.WriteByte(8);
              pb.ProtocolParser.WriteBool(stream, instance.ForceLogin);
            }
            if (instance.hasParam()) {
            // One tag per element, then a varint byte count and the UTF-8 bytes; a list holding
            // "ab" encodes as 12 02 61 62.
            foreach (var element in instance.Param) {
              stream.WriteByte(18);
              pb.ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(element));
            }
            }
      }
    }
    
    public static byte[] SerializeToBytes(TwitterSendData instance)
    {
      var stream = new global::System.IO.MemoryStream();
      Serialize(stream, instance);
      return stream.ToArray();
    }

    public static void SerializeLengthDelimited(global::System.IO.Stream stream, TwitterSendData instance)
    {
      // The body must be encoded first so its length can be written before it.
      byte[] buffer = SerializeToBytes(instance);
      pb.ProtocolParser.WriteUInt32(stream, (uint) buffer.Length);
      stream.Write(buffer, 0, buffer.Length);
    }

    public class Builder {
      /// <summary>
      /// The message being edited in place, shared with the caller that supplied it.
      /// </summary>
      TwitterSendData pSuper;

      public Builder(TwitterSendData _pSuper) {
        pSuper = _pSuper;
      }

      /// <summary>
      /// Returns the wrapped object itself, so later Builder calls still change it.
      /// </summary>
      public TwitterSendData build()
      {
        return pSuper;
      }
      
      public byte[] toByteArray()
      {
        return TwitterSendData.SerializeToBytes(pSuper);
      }
      
      public Builder setForceLogin(bool _ForceLogin) {
        this.pSuper.ForceLogin = _ForceLogin;
        
        return this;
      }
      public bool hasForceLogin()
      {
        return pSuper._hasForceLogin;
      }
      /// <summary>
      /// Clears only the flag; the stored value stays and the property still returns it, but
      /// Serialize omits field 1.
      /// </summary>
      public Builder clearForceLogin()
      {
        this.pSuper._hasForceLogin = false;
        return this;
      }
      /// <summary>
      /// Sets the flag itself because appending to the list bypasses the Param setter.
      /// </summary>
      public Builder addParam(string msg) {
        this.pSuper.Param.Add(msg);
        this.pSuper._hasParam = true;
        return this;
      }
      public bool hasParam()
      {
        return pSuper._hasParam;
      }
      /// <summary>
      /// Empties the list and resets the flag, so a later addParam sends only the new items.
      /// </summary>
      public Builder clearParam()
      {
        this.pSuper.Param.Clear();
        this.pSuper._hasParam = false;
        return this;
      }
    }
  }
  #endregion
  
}
#endregion Designer generated code
