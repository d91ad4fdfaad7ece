/*
 * Holds a flag and a list of strings and converts them to and from the protocol buffer wire
 * format: field 1 is a varint bool and field 2 is a repeated UTF-8 string. Parsing runs one of
 * three loops that differ only in where they stop: at the end of the stream, at a varint length
 * prefix, or at a length the caller gives. All writing goes through Serialize, which
 * SerializeToBytes and the length-delimited writer wrap. The nested Builder edits the very
 * instance it wraps, not a copy, so build and toBuilder share state with the message.
 */
#pragma warning disable 1591, 0612, 3021


#region Designer generated code

using pb = global::SilentOrbit.ProtocolBuffers;
using scg = global::System.Collections.Generic;
namespace dalbelix.integration {
  #region Messages

  [global::System.Serializable]
  public class FacebookSendData {
    /// <summary>
    /// Set by the ForceLogin setter and by decoding; Serialize writes field 1 only while this is
    /// true, and it is public so the Builder can reset it.
    /// </summary>
    public bool _hasForceLogin;
    private bool _ForceLogin;
    public bool _hasParam;
    /// <summary>
    /// Starts as an empty list, and decoding appends to whatever it already holds instead of
    /// replacing it.
    /// </summary>
    private scg::List<string> _Param = new scg::List<string>();
    
    public FacebookSendData() {
    }
    public static FacebookSendData fromByteArray(byte[] bytes) {
      return Deserialize(bytes);
    }
    
    public static Builder newBuilder() { return new Builder(new FacebookSendData()); }
    public Builder toBuilder() { return new Builder(this); }
    
    public byte[] toByteArray()
    {
      return SerializeToBytes(this);
    }
    /// <summary>
    /// Any assignment, false included, marks the field present, so it will then be written.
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
    /// Throws a plain Exception when the field was never set or was cleared through the Builder;
    /// the property instead returns false or the last stored value.
    /// </summary>
    public bool getForceLogin() {
        if (!_hasForceLogin) {
            throw new global::System.Exception();
        }
        return _ForceLogin;
    }
    /// <summary>
    /// Assigning a list marks it present even when it is empty, but an empty list still writes no
    /// bytes because Serialize emits one entry per element.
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
    /// Unlike getForceLogin, this does not check the presence flag.
    /// </summary>
    public scg::List<string> getParam() {
        return _Param;
    }
    public static FacebookSendData Deserialize(global::System.IO.Stream stream)
    {
      var instance = new FacebookSendData();
      Deserialize(stream, instance);
      return instance;
    }

    public static FacebookSendData DeserializeLengthDelimited(global::System.IO.Stream stream)
    {
        var instance = new FacebookSendData();
        DeserializeLengthDelimited(stream, instance);
        return instance;
    }

    public static FacebookSendData DeserializeLength(global::System.IO.Stream stream, int length)
    {
      var instance = new FacebookSendData();
      DeserializeLength(stream, length, instance);
      return instance;
    }

    public static FacebookSendData Deserialize(byte[] buffer)
    {
      var instance = new FacebookSendData();
      using (var ms = new global::System.IO.MemoryStream(buffer))
          Deserialize(ms, instance);
      return instance;
    }

    public static FacebookSendData Deserialize(byte[] buffer, FacebookSendData instance)
    {
      using (var ms = new global::System.IO.MemoryStream(buffer))
          Deserialize(ms, instance);
      return instance;
    }

    /// <summary>
    /// Reads key bytes until the stream ends, so it consumes everything after the current position,
    /// and two messages back to back would merge into one. Key byte 8 is field 1 with varint wire
    /// type and 18 is field 2 length-delimited, following (field &lt;&lt; 3) | wire type.
    /// </summary>
    public static FacebookSendData Deserialize(global::System.IO.Stream stream, FacebookSendData instance)
    {
      // A list set to null through the property is replaced here so the Add calls below have a
      // target.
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
            // If field 1 appears more than once, the last value read wins.
            instance.ForceLogin = pb.ProtocolParser.ReadBool(stream);
            break;
          }
          case 18:
          {
            // Each occurrence of field 2 adds one string, so an instance passed in with items
            // keeps them and gains the new ones.
            instance.Param.Add(pb.ProtocolParser.ReadString(stream));
            instance._hasParam = true;
            break;
          }
          default:
          {
            // Any other key, including multi-byte keys for higher field numbers, is parsed in full
            // and its value skipped, so unknown fields are dropped.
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

    public static FacebookSendData DeserializeLengthDelimited(global::System.IO.Stream stream, FacebookSendData instance)
    {
      if (instance.Param == null) {
        instance.Param = new scg::List<string>();
      }
        // The varint prefix gives the body length, and adding the position after the prefix gives
        // the absolute end; a prefix of 5 read at position 0 leaves position 1, so limit is 6.
        long limit = pb.ProtocolParser.ReadUInt32(stream);
        limit += stream.Position;
        while (true)
        {
          // Landing exactly on the limit ends the message; going past it means the last field ran
          // over the prefixed length.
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
            // Unlike the unbounded loop, running out of bytes before the limit is an error here.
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

    public static FacebookSendData DeserializeLength(global::System.IO.Stream stream, int length, FacebookSendData instance)
    {
      if (instance.Param == null) {
        instance.Param = new scg::List<string>();
      }
        // Same bounded loop as the length-delimited reader, but the caller supplies the body
        // length and no prefix is read.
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

    public static void Serialize(global::System.IO.Stream stream, FacebookSendData instance)
    {
      using (var memStream = new global::System.IO.MemoryStream(0))
      {
            // Written only when flagged present, so a false that was explicitly set is still sent,
            // as bytes 08 00.
            if (instance.hasForceLogin()) {
              stream.WriteByte(8);
              pb.ProtocolParser.WriteBool(stream, instance.ForceLogin);
            }
            if (instance.hasParam()) {
            // Each element gets its own tag 18, then a varint byte count and the UTF-8 bytes.
            foreach (var element in instance.Param) {
              stream.WriteByte(18);
              pb.ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(element));
            }
            }
      }
    }
    
    public static byte[] SerializeToBytes(FacebookSendData instance)
    {
      var stream = new global::System.IO.MemoryStream();
      Serialize(stream, instance);
      return stream.ToArray();
    }

    public static void SerializeLengthDelimited(global::System.IO.Stream stream, FacebookSendData instance)
    {
      // The body is encoded first because its length must be written before it.
      byte[] buffer = SerializeToBytes(instance);
      pb.ProtocolParser.WriteUInt32(stream, (uint) buffer.Length);
      stream.Write(buffer, 0, buffer.Length);
    }

    public class Builder {
      /// <summary>
      /// The wrapped message itself; every setter changes it in place.
      /// </summary>
      FacebookSendData pSuper;

      public Builder(FacebookSendData _pSuper) {
        pSuper = _pSuper;
      }

      /// <summary>
      /// Returns the same object, so Builder calls made after build still change it.
      /// </summary>
      public FacebookSendData build()
      {
        return pSuper;
      }
      
      public byte[] toByteArray()
      {
        return FacebookSendData.SerializeToBytes(pSuper);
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
      /// Drops only the flag: the stored value remains and the property still returns it, but
      /// Serialize stops writing field 1.
      /// </summary>
      public Builder clearForceLogin()
      {
        this.pSuper._hasForceLogin = false;
        return this;
      }
      /// <summary>
      /// Sets the flag directly because adding to the list does not go through the Param setter.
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
