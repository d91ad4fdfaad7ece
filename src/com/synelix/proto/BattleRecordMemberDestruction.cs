/*
 * Holds five optional integer fields, each paired with a public flag recording whether it was set,
 * and converts them to and from the protocol buffer wire format. Every property setter raises its
 * flag, serialization writes only flagged fields, and each deserializer assigns through the
 * setters so decoded fields come back flagged. The Deserialize family reads to the end of the
 * stream, to a varint length prefix, or to a caller-given byte count, and all three share the same
 * tag switch. The nested Builder edits the instance it wraps rather than a copy, so build and
 * toBuilder hand out that same object.
 */
using System;
using System.Linq;
using System.IO;
using SilentOrbit.ProtocolBuffers;

namespace com.synelix.proto
{	
	[System.Serializable]
	public class BattleRecordMemberDestruction
	{
		
		/// <summary>
		/// Each _hasX flag is raised by its property setter and lowered by the Builder's clearX
		/// method, which leaves the paired value field as it was.
		/// </summary>
		public bool _hasId;
		private int _Id;
		public bool _hasBattleId;
		private int _BattleId;
		public bool _hasBuildingType;
		private int _BuildingType;
		public bool _hasPreviousLevel;
		private int _PreviousLevel;
		public bool _hasNewLevel;
		private int _NewLevel;
		/// <summary>
		/// All flags start false and all values 0, so a fresh instance serializes to zero bytes.
		/// </summary>
		public BattleRecordMemberDestruction()
		{
		}
		
		/// <summary>
		/// Reads the whole array as one bare message with no length prefix; an empty array yields
		/// an instance with no flags set.
		/// </summary>
		public static BattleRecordMemberDestruction fromByteArray(byte[] bytes)
		{
			return BattleRecordMemberDestruction.Deserialize(bytes);
		}
		
		public static BattleRecordMemberDestruction.Builder newBuilder()
		{
			return new BattleRecordMemberDestruction.Builder(new BattleRecordMemberDestruction());
		}
		public BattleRecordMemberDestruction.Builder toBuilder()
		{
			// Wraps this very object, so setters called on the returned builder change this
			// instance too.
			return new BattleRecordMemberDestruction.Builder(this);
		}
		public byte[] toByteArray()
		{
			return BattleRecordMemberDestruction.SerializeToBytes(this);
		}
		
		public int Id
		{
			get { return _Id; }
			// Any assignment, including 0, raises the flag, so an explicit 0 is serialized while
			// an unset field is omitted.
			set { _Id = value; _hasId = true; }
		}
		
		
		/// <returns>
		/// true if property Id is set
		/// </returns>
		public bool hasId()
		{
			return _hasId;
		}
		
		/// <returns>
		/// Value of property Id if it is set, otherwise default value
		/// </returns>
		public int getId()
		{
			// Returns 0 both when Id is unset and when it was set to 0; only hasId tells the two
			// apart.
			return _Id;
		}
		public int BattleId
		{
			get { return _BattleId; }
			set { _BattleId = value; _hasBattleId = true; }
		}
		
		
		/// <returns>
		/// true if property BattleId is set
		/// </returns>
		public bool hasBattleId()
		{
			return _hasBattleId;
		}
		
		/// <returns>
		/// Value of property BattleId if it is set, otherwise default value
		/// </returns>
		public int getBattleId()
		{
			return _BattleId;
		}
		public int BuildingType
		{
			get { return _BuildingType; }
			set { _BuildingType = value; _hasBuildingType = true; }
		}
		
		
		/// <returns>
		/// true if property BuildingType is set
		/// </returns>
		public bool hasBuildingType()
		{
			return _hasBuildingType;
		}
		
		/// <returns>
		/// Value of property BuildingType if it is set, otherwise default value
		/// </returns>
		public int getBuildingType()
		{
			return _BuildingType;
		}
		public int PreviousLevel
		{
			get { return _PreviousLevel; }
			set { _PreviousLevel = value; _hasPreviousLevel = true; }
		}
		
		
		/// <returns>
		/// true if property PreviousLevel is set
		/// </returns>
		public bool hasPreviousLevel()
		{
			return _hasPreviousLevel;
		}
		
		/// <returns>
		/// Value of property PreviousLevel if it is set, otherwise default value
		/// </returns>
		public int getPreviousLevel()
		{
			return _PreviousLevel;
		}
		public int NewLevel
		{
			get { return _NewLevel; }
			set { _NewLevel = value; _hasNewLevel = true; }
		}
		
		
		/// <returns>
		/// true if property NewLevel is set
		/// </returns>
		public bool hasNewLevel()
		{
			return _hasNewLevel;
		}
		
		/// <returns>
		/// Value of property NewLevel if it is set, otherwise default value
		/// </returns>
		public int getNewLevel()
		{
			return _NewLevel;
		}
		
		/// <summary>
		/// Reads until the stream ends, so the stream must hold exactly one message with nothing
		/// after it.
		/// </summary>
		public static BattleRecordMemberDestruction Deserialize(Stream stream)
		{
			var instance = new BattleRecordMemberDestruction();
			Deserialize(stream, instance);
			return instance;
		}
		
		/// <summary>
		/// Expects a varint byte count before the message body, as written by
		/// SerializeLengthDelimited.
		/// </summary>
		public static BattleRecordMemberDestruction DeserializeLengthDelimited(Stream stream)
		{
			BattleRecordMemberDestruction instance = new BattleRecordMemberDestruction();
			BattleRecordMemberDestruction.DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		
		public static BattleRecordMemberDestruction DeserializeLength(Stream stream, int length)
		{
			BattleRecordMemberDestruction instance = new BattleRecordMemberDestruction();
			BattleRecordMemberDestruction.DeserializeLength(stream, length, instance);
			return instance;
		}
		
		public static BattleRecordMemberDestruction Deserialize(byte[] buffer)
		{
			var instance = new BattleRecordMemberDestruction();
			using (MemoryStream ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		/// <summary>
		/// Fields absent from the buffer keep the instance's earlier values and flags, so this
		/// merges into an existing object rather than resetting it.
		/// </summary>
		public static BattleRecordMemberDestruction Deserialize(byte[] buffer, BattleRecordMemberDestruction instance)
		{
			using (MemoryStream ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		public static BattleRecordMemberDestruction Deserialize(Stream stream, BattleRecordMemberDestruction instance)
		{
			// A clean end of stream between fields is the only way out of this loop other than an
			// exception.
			while (true)
			{
				int keyByte = stream.ReadByte();
				if(keyByte == -1){ break; }
				// Each tag byte is (field number << 3) | wire type, so 8 is field 1 as a varint,
				// 16 field 2, 24 field 3, 32 field 4 and 40 field 5.
				switch(keyByte)
				{
					default:
						// Any other tag, such as a known field with a different wire type or an
						// unknown field, is decoded from its first byte and its value skipped, so
						// such fields are tolerated.
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						// Protobuf never uses field number 0, so a zero field here means the
						// reader has lost its place in the data.
						if(key.Field == 0)
							throw new System.Exception("Invalid field id: 0, something went wrong in the stream");
						ProtocolParser.SkipKey(stream, key);
						continue;
					case 8:
					{
						// The varint is cast down to its low 32 bits, so -1 written as the
						// ten-byte varint 0xFFFFFFFFFFFFFFFF reads back as -1; a repeated tag
						// overwrites the earlier value.
						instance.Id = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					}
					case 16:
					{
						instance.BattleId = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					}
					case 24:
					{
						instance.BuildingType = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					}
					case 32:
					{
						instance.PreviousLevel = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					}
					case 40:
					{
						instance.NewLevel = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					}
					
				}
				
			}
			
			return instance;
		}
		
		public static BattleRecordMemberDestruction DeserializeLengthDelimited(Stream stream, BattleRecordMemberDestruction instance)
		{
			// The limit is the absolute stream position where the message ends, so the stream must
			// support Position.
			long length = ProtocolParser.ReadUInt32(stream);
			long limit = stream.Position + length;
			while (true)
			{
				// Landing exactly on the limit ends the message; overshooting means a value ran
				// past the declared length, for example a prefix of 3 followed by a field spanning
				// 4 bytes, and that throws.
				if(stream.Position >= limit)
				{
					if(stream.Position == limit)
						break;
					else
						throw new System.InvalidOperationException("Read past max limit");
				}
				int keyByte = stream.ReadByte();
				// Unlike the unbounded Deserialize, running out of data before the limit is an
				// error, because the prefix promised more bytes.
				if(keyByte == -1)
					throw new System.IO.EndOfStreamException();
				switch(keyByte)
				{
					default:
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						if(key.Field == 0)
							throw new System.Exception("Invalid field id: 0, something went wrong in the stream");
						ProtocolParser.SkipKey(stream, key);
						continue;
					case 8:
					{
						instance.Id = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					}
					case 16:
					{
						instance.BattleId = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					}
					case 24:
					{
						instance.BuildingType = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					}
					case 32:
					{
						instance.PreviousLevel = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					}
					case 40:
					{
						instance.NewLevel = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					}
					
				}
				
			}
			return instance;
		}
		
		/// <summary>
		/// Works like DeserializeLengthDelimited but takes the byte count from the caller; a length
		/// of 0 returns the instance unchanged.
		/// </summary>
		public static BattleRecordMemberDestruction DeserializeLength(Stream stream, int length, BattleRecordMemberDestruction instance)
		{
			long limit = stream.Position + length;
			while (true)
			{
				if(stream.Position >= limit)
				{
					if(stream.Position == limit)
						break;
					else
						throw new System.InvalidOperationException("Read past max limit");
				}
				int keyByte = stream.ReadByte();
				if(keyByte == -1)
					throw new System.IO.EndOfStreamException();
				switch(keyByte)
				{
					default:
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						if(key.Field == 0)
							throw new System.Exception("Invalid field id: 0, something went wrong in the stream");
						ProtocolParser.SkipKey(stream, key);
						continue;
					case 8:
					{
						instance.Id = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					}
					case 16:
					{
						instance.BattleId = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					}
					case 24:
					{
						instance.BuildingType = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					}
					case 32:
					{
						instance.PreviousLevel = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					}
					case 40:
					{
						instance.NewLevel = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					}
					
				}
				
			}
			return instance;
		}
		
		/// <summary>
		/// Writes straight to the target stream in field-number order, emitting only flagged
		/// fields, so an instance with no flags set writes nothing.
		/// </summary>
		public static void Serialize(Stream stream, BattleRecordMemberDestruction instance)
		{
			
			using (MemoryStream ms = new MemoryStream())
			{
				if(instance.hasId())
				{
					stream.WriteByte(8);
					// A negative int cast to ulong is sign-extended, so -1 becomes 2^64-1 and
					// takes ten varint bytes, while values 0 to 127 take one byte.
					ProtocolParser.WriteUInt64(stream, ((ulong)instance.Id));
				}
				if(instance.hasBattleId())
				{
					stream.WriteByte(16);
					ProtocolParser.WriteUInt64(stream, ((ulong)instance.BattleId));
				}
				if(instance.hasBuildingType())
				{
					stream.WriteByte(24);
					ProtocolParser.WriteUInt64(stream, ((ulong)instance.BuildingType));
				}
				if(instance.hasPreviousLevel())
				{
					stream.WriteByte(32);
					ProtocolParser.WriteUInt64(stream, ((ulong)instance.PreviousLevel));
				}
				if(instance.hasNewLevel())
				{
					stream.WriteByte(40);
					ProtocolParser.WriteUInt64(stream, ((ulong)instance.NewLevel));
				}
			}
		}
		
		/// <summary>
		/// Produces the bare message without a length prefix, which matches fromByteArray and
		/// Deserialize(byte[]).
		/// </summary>
		public static byte[] SerializeToBytes(BattleRecordMemberDestruction instance)
		{
			using (var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}
		/// <summary>
		/// Writes the body length as a varint before the body; with only Id = 5 set, the body is 08
		/// 05 and the output is 02 08 05, matching DeserializeLengthDelimited.
		/// </summary>
		public static void SerializeLengthDelimited(Stream stream, BattleRecordMemberDestruction instance)
		{
			byte[] buffer = BattleRecordMemberDestruction.SerializeToBytes(instance);
			uint length = (uint)buffer.Length;
			ProtocolParser.WriteUInt32(stream, length);
			stream.Write(buffer, 0, buffer.Length);
		}
		
		public class Builder
		{
			/// <summary>
			/// The live instance being built, which is shared with whoever holds it.
			/// </summary>
			BattleRecordMemberDestruction pSuper;
			public Builder(BattleRecordMemberDestruction _pSuper)
			{
				this.pSuper = _pSuper;
			}
			/// <summary>
			/// Returns the same object the builder keeps editing, so later setX calls on this
			/// builder still change the built value.
			/// </summary>
			public BattleRecordMemberDestruction build()
			{
				return pSuper;
			}
			public byte[] toByteArray()
			{
				return BattleRecordMemberDestruction.SerializeToBytes(pSuper);
			}
			public Builder setId(int _Id)
			{
				pSuper.Id = _Id;
				return this;
			}
			public bool hasId()
			{
				return pSuper._hasId;
			}
			public Builder clearId()
			{
				// Lowers only the flag; _Id keeps its value and getId still returns it, but
				// Serialize now omits the field.
				pSuper._hasId = false;
				return this;
			}
			public Builder setBattleId(int _BattleId)
			{
				pSuper.BattleId = _BattleId;
				return this;
			}
			public bool hasBattleId()
			{
				return pSuper._hasBattleId;
			}
			public Builder clearBattleId()
			{
				pSuper._hasBattleId = false;
				return this;
			}
			public Builder setBuildingType(int _BuildingType)
			{
				pSuper.BuildingType = _BuildingType;
				return this;
			}
			public bool hasBuildingType()
			{
				return pSuper._hasBuildingType;
			}
			public Builder clearBuildingType()
			{
				pSuper._hasBuildingType = false;
				return this;
			}
			public Builder setPreviousLevel(int _PreviousLevel)
			{
				pSuper.PreviousLevel = _PreviousLevel;
				return this;
			}
			public bool hasPreviousLevel()
			{
				return pSuper._hasPreviousLevel;
			}
			public Builder clearPreviousLevel()
			{
				pSuper._hasPreviousLevel = false;
				return this;
			}
			public Builder setNewLevel(int _NewLevel)
			{
				pSuper.NewLevel = _NewLevel;
				return this;
			}
			public bool hasNewLevel()
			{
				return pSuper._hasNewLevel;
			}
			public Builder clearNewLevel()
			{
				pSuper._hasNewLevel = false;
				return this;
			}
		}
	}
	
}
