/*
 * Holds one trade as a protocol-buffers message with eight fields, each paired with a public flag
 * saying whether it has been set, and converts it to and from the binary wire format. Property
 * setters and the decoders set values and raise flags. The nested Builder edits the same object in
 * place, and its clear methods only lower flags. The Deserialize family reads single-byte keys and
 * merges values into an instance. Serialize writes the three ids and Resources unconditionally and
 * the remaining four fields only when their flags are set, with nested ResourceRecord messages
 * length-prefixed through a scratch buffer.
 */
#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace com.synelix.proto
{

    [global::System.Serializable]
    public class TradeRecord
    {
      /// <summary>
      /// Presence flag: raised by the Id setter, including during decoding, and lowered only by
      /// Builder.clearId; the other _has fields follow the same rule for their own values.
      /// </summary>
      public bool _hasId;
      private int _Id;
      public bool _hasSenderCityId;
      private int _SenderCityId;
      public bool _hasReceiverCityId;
      private int _ReceiverCityId;
      public bool _hasResources;
      /// <summary>
      /// Stays null until assigned; Serialize throws if Resources is still null at that point.
      /// </summary>
      private com.synelix.proto.ResourceRecord _Resources = null;
      public bool _hasTime;
      private long _Time;
      public bool _hasFromMarket;
      private int _FromMarket;
      public bool _hasTax;
      private float _Tax;
      public bool _hasReturnedResources;
      private com.synelix.proto.ResourceRecord _ReturnedResources = null;
			/// <summary>
			/// A fresh record has every flag false, the numeric fields at zero and both resource
			/// records null.
			/// </summary>
			public TradeRecord() {}
			/// <summary>
			/// Treats the whole array as one message without a length prefix, reading until the
			/// array ends.
			/// </summary>
			public static TradeRecord fromByteArray(byte[] bytes) { return TradeRecord.Deserialize(bytes); }
			public static com.synelix.proto.TradeRecord.Builder newBuilder() { return new com.synelix.proto.TradeRecord.Builder(new com.synelix.proto.TradeRecord()); }
			/// <summary>
			/// The builder wraps this very object rather than a copy, so its setters change this
			/// record.
			/// </summary>
			public com.synelix.proto.TradeRecord.Builder toBuilder() { return new com.synelix.proto.TradeRecord.Builder(this); }
			public byte[] toByteArray() { return TradeRecord.SerializeToBytes(this); }
			
			public class Builder
			{
			  /// <summary>
			  /// The record being edited; build returns this same reference, so setter calls made
			  /// after build still change the built record.
			  /// </summary>
			  private com.synelix.proto.TradeRecord pSuper;
			  public Builder(com.synelix.proto.TradeRecord _pSuper) { pSuper = _pSuper; }
			  public com.synelix.proto.TradeRecord build() { return pSuper; }
			  public byte[] toByteArray() { return TradeRecord.SerializeToBytes(pSuper); }
      public com.synelix.proto.TradeRecord.Builder setId(int _Id)
      {
        pSuper.Id = _Id;
        return this;
      }

              public bool hasId()
              {
          return pSuper._hasId;
        }

              /// <summary>
              /// Lowers only the flag: _Id keeps its value, the Id property still returns it, and
              /// Serialize still writes Id because it never checks this flag.
              /// </summary>
              public Builder clearId()
              {
          pSuper._hasId = false;
          return this;
        }
              public com.synelix.proto.TradeRecord.Builder setSenderCityId(int _SenderCityId)
      {
        pSuper.SenderCityId = _SenderCityId;
        return this;
      }

              public bool hasSenderCityId()
              {
          return pSuper._hasSenderCityId;
        }

              public Builder clearSenderCityId()
              {
          pSuper._hasSenderCityId = false;
          return this;
        }
              public com.synelix.proto.TradeRecord.Builder setReceiverCityId(int _ReceiverCityId)
      {
        pSuper.ReceiverCityId = _ReceiverCityId;
        return this;
      }

              public bool hasReceiverCityId()
              {
          return pSuper._hasReceiverCityId;
        }

              public Builder clearReceiverCityId()
              {
          pSuper._hasReceiverCityId = false;
          return this;
        }
              public com.synelix.proto.TradeRecord.Builder setResources(com.synelix.proto.ResourceRecord _Resources)
      {
        pSuper.Resources = _Resources;
        return this;
      }

              public bool hasResources()
              {
          return pSuper._hasResources;
        }

              /// <summary>
              /// Lowers only the flag; Serialize tests Resources for null rather than this flag, so
              /// a cleared but non-null Resources is still written.
              /// </summary>
              public Builder clearResources()
              {
          pSuper._hasResources = false;
          return this;
        }
              public com.synelix.proto.TradeRecord.Builder setTime(long _Time)
      {
        pSuper.Time = _Time;
        return this;
      }

              public bool hasTime()
              {
          return pSuper._hasTime;
        }

              public Builder clearTime()
              {
          pSuper._hasTime = false;
          return this;
        }
              public com.synelix.proto.TradeRecord.Builder setFromMarket(int _FromMarket)
      {
        pSuper.FromMarket = _FromMarket;
        return this;
      }

              public bool hasFromMarket()
              {
          return pSuper._hasFromMarket;
        }

              public Builder clearFromMarket()
              {
          pSuper._hasFromMarket = false;
          return this;
        }
              public com.synelix.proto.TradeRecord.Builder setTax(float _Tax)
      {
        pSuper.Tax = _Tax;
        return this;
      }

              public bool hasTax()
              {
          return pSuper._hasTax;
        }

              public Builder clearTax()
              {
          pSuper._hasTax = false;
          return this;
        }
              public com.synelix.proto.TradeRecord.Builder setReturnedResources(com.synelix.proto.ResourceRecord _ReturnedResources)
      {
        pSuper.ReturnedResources = _ReturnedResources;
        return this;
      }

              public bool hasReturnedResources()
              {
          return pSuper._hasReturnedResources;
        }

              /// <summary>
              /// Serialize does test this flag, so the nested record is left out of the output even
              /// though the reference is kept.
              /// </summary>
              public Builder clearReturnedResources()
              {
          pSuper._hasReturnedResources = false;
          return this;
        }
      }
            /// <summary>
            /// The getter ignores the flag and returns 0 when unset; the setter marks the field
            /// present.
            /// </summary>
            public int Id
            {
              get { return _Id; }
              set { _Id = value; _hasId = true; }
            }

            public bool hasId() { return _hasId; }

            /// <summary>
            /// Strict read: throws a plain Exception when the field was never set or has been
            /// cleared.
            /// </summary>
            public int getId() { if (!_hasId) throw new global::System.Exception(); return _Id; }
            public int SenderCityId
            {
              get { return _SenderCityId; }
              set { _SenderCityId = value; _hasSenderCityId = true; }
            }

            public bool hasSenderCityId() { return _hasSenderCityId; }

            public int getSenderCityId() { if (!_hasSenderCityId) throw new global::System.Exception(); return _SenderCityId; }
            public int ReceiverCityId
            {
              get { return _ReceiverCityId; }
              set { _ReceiverCityId = value; _hasReceiverCityId = true; }
            }

            public bool hasReceiverCityId() { return _hasReceiverCityId; }

            public int getReceiverCityId() { if (!_hasReceiverCityId) throw new global::System.Exception(); return _ReceiverCityId; }
            public com.synelix.proto.ResourceRecord Resources
            {
              get { return _Resources; }
              set { _Resources = value; _hasResources = true; }
            }

            public bool hasResources() { return _hasResources; }

            public com.synelix.proto.ResourceRecord getResources() { if (!_hasResources) throw new global::System.Exception(); return _Resources; }
            public long Time
            {
              get { return _Time; }
              set { _Time = value; _hasTime = true; }
            }

            public bool hasTime() { return _hasTime; }

            /// <summary>
            /// Unlike getId this does not check the flag, so a record without Time returns 0;
            /// getFromMarket and getTax behave the same way.
            /// </summary>
            public long getTime() { return _Time; }
            public int FromMarket
            {
              get { return _FromMarket; }
              set { _FromMarket = value; _hasFromMarket = true; }
            }

            public bool hasFromMarket() { return _hasFromMarket; }

            public int getFromMarket() { return _FromMarket; }
            public float Tax
            {
              get { return _Tax; }
              set { _Tax = value; _hasTax = true; }
            }

            public bool hasTax() { return _hasTax; }

            public float getTax() { return _Tax; }
            public com.synelix.proto.ResourceRecord ReturnedResources
            {
              get { return _ReturnedResources; }
              set { _ReturnedResources = value; _hasReturnedResources = true; }
            }

            public bool hasReturnedResources() { return _hasReturnedResources; }

            public com.synelix.proto.ResourceRecord getReturnedResources() { if (!_hasReturnedResources) throw new global::System.Exception(); return _ReturnedResources; }
    #region Stream simpel helper functions

    /// <summary>
    /// Reads until the stream reports its end, so the stream must hold exactly one message with
    /// nothing after it.
    /// </summary>
    public static TradeRecord Deserialize(global::System.IO.Stream stream)
    {
      TradeRecord instance = new TradeRecord();
      Deserialize(stream, instance);
      return instance;
    }

    /// <summary>
    /// Expects the message to start with a varint byte count, as written by
    /// SerializeLengthDelimited.
    /// </summary>
    public static TradeRecord DeserializeLengthDelimited(global::System.IO.Stream stream)
    {
      TradeRecord instance = new TradeRecord();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }

    public static TradeRecord DeserializeLength(global::System.IO.Stream stream, int length)
    {
      TradeRecord instance = new TradeRecord();
      DeserializeLength(stream, length, instance);
      return instance;
    }

    public static TradeRecord Deserialize(byte[] buffer)
    {
      TradeRecord instance = new TradeRecord();
      using (var ms = new global::System.IO.MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }

    /// <summary>
    /// Merges into the given instance: fields missing from the buffer keep their earlier values and
    /// flags, and nested records are merged into.
    /// </summary>
    public static TradeRecord Deserialize(byte[] buffer, TradeRecord instance)
    {
      using (var ms = new global::System.IO.MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }

    #endregion

    public static TradeRecord Deserialize(global::System.IO.Stream stream, TradeRecord instance)
    {
      var br = new global::System.IO.BinaryReader(stream);
      while (true)
      {
        // Every field number here is below 16, so each key fits in one byte, (field << 3) | wire
        // type; for example 34 is (4 << 3) | 2, field 4 with a length-delimited payload.
        int keyByte = stream.ReadByte();
        if(keyByte == -1) 
          break;
      
        switch (keyByte)
        {
          case 8:
          
              // The varint is read as 64 bits and the cast keeps the low 32, so a negative Id
              // written as a ten-byte varint comes back unchanged.
              instance.Id = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          case 16:
          
              instance.SenderCityId = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          case 24:
          
              instance.ReceiverCityId = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          case 34:
            // A second occurrence of field 4, or a record already present on a reused instance, is
            // merged into rather than replaced, following the protobuf rule for embedded messages.
            if (instance.Resources == null)
            {
              instance.Resources = com.synelix.proto.ResourceRecord.DeserializeLengthDelimited(stream);
            }
            else
            {
              com.synelix.proto.ResourceRecord.DeserializeLengthDelimited(stream, instance.Resources);
            }
            continue;
          case 40:
          
              // When a field occurs more than once, the later value overwrites the earlier one, as
              // with every scalar case here.
              instance.Time = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          case 48:
          
              instance.FromMarket = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          // 61 is (7 << 3) | 5, a fixed 32-bit field; ReadSingle takes four little-endian bytes,
          // matching what the BinaryWriter in Serialize produces.
          case 61:
          
              instance.Tax = br.ReadSingle();
            continue;
          case 66:
            if (instance.ReturnedResources == null)
            {
              instance.ReturnedResources = com.synelix.proto.ResourceRecord.DeserializeLengthDelimited(stream);
            }
            else
            {
              com.synelix.proto.ResourceRecord.DeserializeLengthDelimited(stream, instance.ReturnedResources);
            }
            continue;
          default:
            // Handles unknown fields and any key needing more than one byte; ReadKey finishes
            // decoding the varint key starting from the byte already read.
            SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
            uint field = key.Field;
            // Field number 0 is not valid in protobuf, so reaching it usually means the reader is
            // out of step with the data.
            if(field == 0)
              throw new global::System.Exception("Invalid field id: 0, something went wrong in the stream");
          
            // Consumes the payload according to its wire type, so the next iteration starts
            // exactly on the next key.
            SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            continue;
          }
        }
      
        return instance;
      }

      public static TradeRecord DeserializeLengthDelimited(global::System.IO.Stream stream, TradeRecord instance)
      {
        var br = new global::System.IO.BinaryReader(stream);
        // The prefix becomes an absolute end offset: if the prefix reads 12 and leaves Position at
        // 5, the limit is 17. The stream must support Position.
        long limit = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
        limit += stream.Position;
        while (stream.Position < limit)
        {
            int keyByte = stream.ReadByte();
            // Running out of data before the limit means the message was cut short.
            if(keyByte == -1) 
          throw new global::System.IO.EndOfStreamException();
            switch (keyByte)
          {
          case 8:
          
              instance.Id = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          case 16:
          
              instance.SenderCityId = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          case 24:
          
              instance.ReceiverCityId = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          case 34:
            if (instance.Resources == null)
            {
              instance.Resources = com.synelix.proto.ResourceRecord.DeserializeLengthDelimited(stream);
            }
            else
            {
              com.synelix.proto.ResourceRecord.DeserializeLengthDelimited(stream, instance.Resources);
            }
            continue;
          case 40:
          
              instance.Time = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          case 48:
          
              instance.FromMarket = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          case 61:
          
              instance.Tax = br.ReadSingle();
            continue;
          case 66:
            if (instance.ReturnedResources == null)
            {
              instance.ReturnedResources = com.synelix.proto.ResourceRecord.DeserializeLengthDelimited(stream);
            }
            else
            {
              com.synelix.proto.ResourceRecord.DeserializeLengthDelimited(stream, instance.ReturnedResources);
            }
            continue;
          default:
            SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
            uint field = key.Field;
            if(field == 0)
              throw new global::System.Exception("Invalid field id: 0, something went wrong in the stream");
          
            SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            continue;
          }
        }
      
        // A nested read or skip can cross the limit; anything other than landing exactly on it is
        // treated as a framing error.
        if (stream.Position != limit)
          throw new global::System.InvalidOperationException("Read past max limit");
        return instance;
      }

      public static TradeRecord DeserializeLength(global::System.IO.Stream stream, int length, TradeRecord instance)
      {
        var br = new global::System.IO.BinaryReader(stream);
        // The caller supplies the byte count, so no prefix is read; otherwise this works like
        // DeserializeLengthDelimited.
        long limit = stream.Position + length;
        while (stream.Position < limit)
        {
            int keyByte = stream.ReadByte();
            if(keyByte == -1) 
          throw new global::System.IO.EndOfStreamException();
            switch (keyByte)
          {
          case 8:
          
              instance.Id = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          case 16:
          
              instance.SenderCityId = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          case 24:
          
              instance.ReceiverCityId = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          case 34:
            if (instance.Resources == null)
            {
              instance.Resources = com.synelix.proto.ResourceRecord.DeserializeLengthDelimited(stream);
            }
            else
            {
              com.synelix.proto.ResourceRecord.DeserializeLengthDelimited(stream, instance.Resources);
            }
            continue;
          case 40:
          
              instance.Time = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          case 48:
          
              instance.FromMarket = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          case 61:
          
              instance.Tax = br.ReadSingle();
            continue;
          case 66:
            if (instance.ReturnedResources == null)
            {
              instance.ReturnedResources = com.synelix.proto.ResourceRecord.DeserializeLengthDelimited(stream);
            }
            else
            {
              com.synelix.proto.ResourceRecord.DeserializeLengthDelimited(stream, instance.ReturnedResources);
            }
            continue;
          default:
            SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
            uint field = key.Field;
            if(field == 0)
              throw new global::System.Exception("Invalid field id: 0, something went wrong in the stream");
          
            SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            continue;
          }
        }
      
        if (stream.Position != limit)
          throw new global::System.InvalidOperationException("Read past max limit");
        return instance;
      }

      /// <summary>
      /// Writes fields in field-number order, each one's key byte followed by its payload, so
      /// output stays readable by the decoders above.
      /// </summary>
      public static void Serialize(global::System.IO.Stream stream, TradeRecord instance)
      {
        var bw = new global::System.IO.BinaryWriter(stream);
        // Scratch buffer for nested messages, whose byte count has to be known before it can be
        // written as a prefix.
        using (var ms = new global::System.IO.MemoryStream(0))
        {
          // The three ids are written whether or not their flags are set, so an unset id goes out
          // as 0 and reads back as set.
          stream.WriteByte(8);
          // Casting a negative int to ulong sign-extends it, so -1 is written as a ten-byte
          // varint, which the (int) cast in the decoders reverses.
          SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.Id);
          stream.WriteByte(16);
          SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.SenderCityId);
          stream.WriteByte(24);
          SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.ReceiverCityId);
            // Resources is required: the check is against null, not against hasResources.
            if(instance.Resources == null)
              throw new global::System.ArgumentNullException("Resources", "Required by proto specification.");
            stream.WriteByte(34);
            // Emptying the scratch buffer before each nested message keeps earlier bytes out of
            // this one's payload.
            ms.SetLength(0);
            com.synelix.proto.ResourceRecord.Serialize(ms, instance.Resources);
            uint ResourcesLength = (uint)ms.Length;
            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, ResourcesLength);
            // GetBuffer returns the backing array, which can be longer than the data, so the copy
            // is limited to the measured length.
            stream.Write(ms.GetBuffer(), 0, (int)ResourcesLength);
          // Time, FromMarket, Tax and ReturnedResources are optional and are written only when
          // their flags are set.
          if(instance.hasTime())
          {
          stream.WriteByte(40);
          SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.Time);
          }
          if(instance.hasFromMarket())
          {
          stream.WriteByte(48);
          SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.FromMarket);
          }
          if(instance.hasTax())
          {
          stream.WriteByte(61);
          bw.Write(instance.Tax);
          }
          if(instance.hasReturnedResources())
          {
            stream.WriteByte(66);
            // Reuses the scratch buffer after Resources, which is why it is reset again first.
            ms.SetLength(0);
            com.synelix.proto.ResourceRecord.Serialize(ms, instance.ReturnedResources);
            uint ReturnedResourcesLength = (uint)ms.Length;
            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, ReturnedResourcesLength);
            stream.Write(ms.GetBuffer(), 0, (int)ReturnedResourcesLength);
          }
        }
      }
      
      public static byte[] SerializeToBytes(TradeRecord instance)
      {
        using (var ms = new global::System.IO.MemoryStream())
        {
          Serialize(ms, instance);
          // ToArray returns only the bytes written, not the stream's larger internal buffer.
          return ms.ToArray();
        }
      }
      
      public static void SerializeLengthDelimited(global::System.IO.Stream stream, TradeRecord instance)
      {
        // The whole message is built first so its exact length is known; the varint prefix and
        // then the bytes follow, matching DeserializeLengthDelimited.
        byte[] buffer = SerializeToBytes(instance);
        SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint) buffer.Length);
        stream.Write(buffer, 0, buffer.Length);
      }
      
    }
    
}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
