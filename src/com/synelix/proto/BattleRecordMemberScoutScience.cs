/*
 * Holds one protobuf message with four optional int32 values and converts it to and from the
 * varint wire format through the SilentOrbit ProtocolParser. Each value has a presence flag that
 * its property setter raises. Serialize writes only flagged values, and the Deserialize family
 * sets values through the same setters, so flags survive a round trip. The nested Builder wraps an
 * existing instance rather than a copy, so toBuilder edits the original and build returns that
 * same object. Overloads that take an instance merge into it, leaving values absent from the input
 * untouched.
 */
namespace com.synelix.proto{
	[System.Serializable]
	public class BattleRecordMemberScoutScience
	{
		/// <summary>
		/// Presence flags are public fields so the Builder's clear methods can drop a value from
		/// output without touching the stored number.
		/// </summary>
		public bool _hasId;
		private int _Id = default(int);
		public bool _hasBattleId;
		private int _BattleId = default(int);
		public bool _hasScienceType;
		private int _ScienceType = default(int);
		public bool _hasScienceLevel;
		private int _ScienceLevel = default(int);
		
		public BattleRecordMemberScoutScience()
		{
		}
		
		/// <summary>
		/// Same as Deserialize(byte[]); an empty array yields an instance with every flag false,
		/// because the first ReadByte already returns -1.
		/// </summary>
		public static BattleRecordMemberScoutScience fromByteArray(byte[] bytes)
		{
			return Deserialize(bytes);
		}
		
		public static BattleRecordMemberScoutScience.Builder newBuilder()
		{
			return new BattleRecordMemberScoutScience.Builder(new BattleRecordMemberScoutScience());
		}
		
		/// <summary>
		/// Wraps this very instance, so setters called on the returned Builder change this object.
		/// </summary>
		public BattleRecordMemberScoutScience.Builder toBuilder()
		{
			return new BattleRecordMemberScoutScience.Builder(this);
		}
		
		public byte[] toByteArray()
		{
			return SerializeToBytes(this);
		}
		
		public int Id
		{
			get { return _Id; }
			set { _Id = value; _hasId = true; }
		}
		
		public bool hasId()
		{
			return _hasId;
		}
		
		/// <summary>
		/// Returns 0 when the value was never set; check hasId to tell that apart from a real 0.
		/// </summary>
		public int getId()
		{
			return _Id;
		}
		
		public int BattleId
		{
			get { return _BattleId; }
			set { _BattleId = value; _hasBattleId = true; }
		}
		
		public bool hasBattleId()
		{
			return _hasBattleId;
		}
		
		public int getBattleId()
		{
			return _BattleId;
		}
		
		public int ScienceType
		{
			get { return _ScienceType; }
			set { _ScienceType = value; _hasScienceType = true; }
		}
		
		public bool hasScienceType()
		{
			return _hasScienceType;
		}
		
		public int getScienceType()
		{
			return _ScienceType;
		}
		
		public int ScienceLevel
		{
			get { return _ScienceLevel; }
			set { _ScienceLevel = value; _hasScienceLevel = true; }
		}
		
		public bool hasScienceLevel()
		{
			return _hasScienceLevel;
		}
		
		public int getScienceLevel()
		{
			return _ScienceLevel;
		}
		
		
		/// <summary>
		/// Reads until the stream ends, so the stream must hold exactly one message; use the
		/// length-limited overloads when more data follows.
		/// </summary>
		public static BattleRecordMemberScoutScience Deserialize(System.IO.Stream stream)
		{
			BattleRecordMemberScoutScience instance = new BattleRecordMemberScoutScience();
			Deserialize(stream, instance);
			return instance;
		}
		
		public static BattleRecordMemberScoutScience DeserializeLengthDelimited(System.IO.Stream stream)
		{
			BattleRecordMemberScoutScience instance = new BattleRecordMemberScoutScience();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		
		public static BattleRecordMemberScoutScience DeserializeLength(System.IO.Stream stream, int length)
		{
			BattleRecordMemberScoutScience instance = new BattleRecordMemberScoutScience();
			DeserializeLength(stream, length, instance);
			return instance;
		}
		
		public static BattleRecordMemberScoutScience Deserialize(byte[] buffer)
		{
			BattleRecordMemberScoutScience instance = new BattleRecordMemberScoutScience();
			using (var ms = new System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		/// <summary>
		/// Merges into the given instance: values not present in the buffer keep their earlier
		/// value and flag.
		/// </summary>
		public static BattleRecordMemberScoutScience Deserialize(byte[] buffer, BattleRecordMemberScoutScience instance)
		{
			using (var ms = new System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		public static BattleRecordMemberScoutScience Deserialize(System.IO.Stream stream, BattleRecordMemberScoutScience instance)
		{
			while(true)
			{
				// A single-byte key is tested first because fields 1 to 4 have the one-byte tags
				// 8, 16, 24 and 32 (field number shifted left three bits, wire type 0 for varint);
				// for example, field 3 gives 3<<3 = 24.
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
				
				
				switch (keyByte)
				{
					case 8:
						// Values are read as 64-bit varints and cast to int, which in an unchecked
						// context keeps the low 32 bits; a -1 written as the 64-bit value
						// 0xFFFFFFFFFFFFFFFF comes back as -1.
						instance.Id = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 16:
						instance.BattleId = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 24:
						instance.ScienceType = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 32:
						instance.ScienceLevel = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
				}
				
				
				// Any other key is decoded in full so unknown fields can be skipped by their wire
				// type; field number 0 never occurs in valid protobuf data and is treated as
				// corruption.
				var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
				uint field = key.Field;
				if (field == 0)
					throw new global::System.Exception("Invalid field id: 0, something went wrong in the stream");
				
				SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
				continue;
			}
			
			
			return instance;
		}
		
		public static BattleRecordMemberScoutScience DeserializeLengthDelimited(System.IO.Stream stream, BattleRecordMemberScoutScience instance)
		{
			// The length prefix is a varint counted from the position just after it, so the stream
			// must support Position; a prefix of 5 that leaves Position at 10 sets limit to 15.
			long limit = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
			while(true)
			{
				// Reaching the limit exactly ends the message; landing beyond it means a value
				// crossed the boundary, and an error is raised.
				if (stream.Position >= limit)
				{
					if (stream.Position == limit)
						break;
					else
						throw new System.InvalidOperationException("Read past max limit");
				}
				int keyByte = stream.ReadByte();
				// Unlike the unbounded overload, end of stream before the limit is an error, since
				// the prefix promised more bytes.
				if (keyByte == -1)
					throw new System.IO.EndOfStreamException();
				
				
				switch (keyByte)
				{
					case 8:
						instance.Id = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 16:
						instance.BattleId = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 24:
						instance.ScienceType = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 32:
						instance.ScienceLevel = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
				}
				
				
				var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
				uint field = key.Field;
				if (field == 0)
					throw new global::System.Exception("Invalid field id: 0, something went wrong in the stream");
				
				SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
				continue;
			}
			
			
			return instance;
		}
		
		public static BattleRecordMemberScoutScience DeserializeLength(System.IO.Stream stream, int length, BattleRecordMemberScoutScience instance)
		{
			// Same loop as DeserializeLengthDelimited, but the caller supplies the byte count
			// instead of a prefix read from the stream.
			long limit = stream.Position + length;
			while(true)
			{
				if (stream.Position >= limit)
				{
					if (stream.Position == limit)
						break;
					else
						throw new System.InvalidOperationException("Read past max limit");
				}
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new System.IO.EndOfStreamException();
				
				
				switch (keyByte)
				{
					case 8:
						instance.Id = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 16:
						instance.BattleId = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 24:
						instance.ScienceType = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 32:
						instance.ScienceLevel = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
				}
				
				
				var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
				uint field = key.Field;
				if (field == 0)
					throw new global::System.Exception("Invalid field id: 0, something went wrong in the stream");
				
				SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
				continue;
			}
			
			
			return instance;
		}
		
		public static void Serialize(System.IO.Stream stream, BattleRecordMemberScoutScience instance)
		{
			using(var memStream = new System.IO.MemoryStream(0))
			{
				// Only flagged values are written, in field-number order, each as its one-byte tag
				// followed by a varint; an instance with no flags produces zero bytes.
				if(instance.hasId())
				{
					stream.WriteByte(8);
					// Casting a negative int to ulong sign-extends it, so negative values take the
					// full ten-byte varint.
					SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.Id);
				}
				if(instance.hasBattleId())
				{
					stream.WriteByte(16);
					SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.BattleId);
				}
				if(instance.hasScienceType())
				{
					stream.WriteByte(24);
					SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.ScienceType);
				}
				if(instance.hasScienceLevel())
				{
					stream.WriteByte(32);
					SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.ScienceLevel);
				}
			}
		}
		
		public static byte[] SerializeToBytes(BattleRecordMemberScoutScience instance)
		{
			using (var ms = new System.IO.MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}
		
		public static void SerializeLengthDelimited(System.IO.Stream stream, BattleRecordMemberScoutScience instance)
		{
			// The body is serialized to a buffer first because its byte length must be written as
			// a varint before it.
			byte[] protobuf = SerializeToBytes(instance);
			SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint) protobuf.Length);
			stream.Write(protobuf, 0, protobuf.Length);
		}
		
		public class Builder
		{
			/// <summary>
			/// The wrapped message; every setter and clear method writes straight into it.
			/// </summary>
			BattleRecordMemberScoutScience pSuper;
			
			public Builder(BattleRecordMemberScoutScience _pSuper)
			{
				this.pSuper = _pSuper;
			}
			/// <summary>
			/// Returns the wrapped object itself, so later Builder calls keep changing the returned
			/// message.
			/// </summary>
			public BattleRecordMemberScoutScience build()
			{
				return pSuper;
			}
			
			public byte[] toByteArray()
			{
				return BattleRecordMemberScoutScience.SerializeToBytes(pSuper);
			}
			
			public BattleRecordMemberScoutScience.Builder setId(int _Id)
			{
				pSuper.Id = _Id;
				return this;
			}
			
			public bool hasId()
			{
				return pSuper._hasId;
			}
			
			/// <summary>
			/// Only lowers the flag: the stored number stays and getId still returns it, but
			/// serialization omits the field.
			/// </summary>
			public BattleRecordMemberScoutScience.Builder clearId()
			{
				pSuper._hasId = false;
				return this;
			}
			
			public BattleRecordMemberScoutScience.Builder setBattleId(int _BattleId)
			{
				pSuper.BattleId = _BattleId;
				return this;
			}
			
			public bool hasBattleId()
			{
				return pSuper._hasBattleId;
			}
			
			public BattleRecordMemberScoutScience.Builder clearBattleId()
			{
				pSuper._hasBattleId = false;
				return this;
			}
			
			public BattleRecordMemberScoutScience.Builder setScienceType(int _ScienceType)
			{
				pSuper.ScienceType = _ScienceType;
				return this;
			}
			
			public bool hasScienceType()
			{
				return pSuper._hasScienceType;
			}
			
			public BattleRecordMemberScoutScience.Builder clearScienceType()
			{
				pSuper._hasScienceType = false;
				return this;
			}
			
			public BattleRecordMemberScoutScience.Builder setScienceLevel(int _ScienceLevel)
			{
				pSuper.ScienceLevel = _ScienceLevel;
				return this;
			}
			
			public bool hasScienceLevel()
			{
				return pSuper._hasScienceLevel;
			}
			
			public BattleRecordMemberScoutScience.Builder clearScienceLevel()
			{
				pSuper._hasScienceLevel = false;
				return this;
			}
		}
	}
	
}
