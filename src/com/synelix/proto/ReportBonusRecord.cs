/*
 * Carries an integer Type, a float Amount and an integer PremiumItemId, each paired with a set
 * flag, and reads and writes them in protocol buffer wire format. Type and PremiumItemId travel as
 * varints through ProtocolParser, while Amount travels as a four-byte fixed32 float through a
 * BinaryReader or BinaryWriter wrapped around the same stream. getType and getAmount throw when
 * their flag is down, whereas getPremiumItemId and the properties return the stored value. The
 * nested Builder mutates the instance it wraps in place.
 */
using System;
using System.Linq;
using System.IO;
using SilentOrbit.ProtocolBuffers;

namespace com.synelix.proto
{	
	[System.Serializable]
	public class ReportBonusRecord
	{
		
		public bool _hasType;
		private int _Type;
		public bool _hasAmount;
		private float _Amount;
		public bool _hasPremiumItemId;
		private int _PremiumItemId;
		/// <summary>
		/// Starts with no flags set, so getType and getAmount throw until those fields are assigned
		/// or decoded.
		/// </summary>
		public ReportBonusRecord()
		{
		}
		
		public static ReportBonusRecord fromByteArray(byte[] bytes)
		{
			return ReportBonusRecord.Deserialize(bytes);
		}
		
		public static ReportBonusRecord.Builder newBuilder()
		{
			return new ReportBonusRecord.Builder(new ReportBonusRecord());
		}
		public ReportBonusRecord.Builder toBuilder()
		{
			return new ReportBonusRecord.Builder(this);
		}
		public byte[] toByteArray()
		{
			return ReportBonusRecord.SerializeToBytes(this);
		}
		
		public int Type
		{
			get { return _Type; }
			set { _Type = value; _hasType = true; }
		}
		
		
		/// <returns>
		/// true if property Type is set
		/// </returns>
		public bool hasType()
		{
			return _hasType;
		}
		
		/// <returns>
		/// Value of property Type; throws if it is not set
		/// </returns>
		public int getType()
		{
			// Throws a plain Exception with no message when Type is unset, while the Type property
			// returns 0 in the same state; call hasType first.
			if (!_hasType)
				throw new System.Exception();
			return _Type;
		}
		public float Amount
		{
			get { return _Amount; }
			set { _Amount = value; _hasAmount = true; }
		}
		
		
		/// <returns>
		/// true if property Amount is set
		/// </returns>
		public bool hasAmount()
		{
			return _hasAmount;
		}
		
		/// <returns>
		/// Value of property Amount; throws if it is not set
		/// </returns>
		public float getAmount()
		{
			if (!_hasAmount)
				throw new System.Exception();
			return _Amount;
		}
		public int PremiumItemId
		{
			get { return _PremiumItemId; }
			set { _PremiumItemId = value; _hasPremiumItemId = true; }
		}
		
		
		/// <returns>
		/// true if property PremiumItemId is set
		/// </returns>
		public bool hasPremiumItemId()
		{
			return _hasPremiumItemId;
		}
		
		/// <returns>
		/// Value of property PremiumItemId if it is set, otherwise default value
		/// </returns>
		public int getPremiumItemId()
		{
			// Unlike getType and getAmount, this returns 0 when the field is unset instead of
			// throwing.
			return _PremiumItemId;
		}
		
		public static ReportBonusRecord Deserialize(Stream stream)
		{
			var instance = new ReportBonusRecord();
			Deserialize(stream, instance);
			return instance;
		}
		
		public static ReportBonusRecord DeserializeLengthDelimited(Stream stream)
		{
			ReportBonusRecord instance = new ReportBonusRecord();
			ReportBonusRecord.DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		
		public static ReportBonusRecord DeserializeLength(Stream stream, int length)
		{
			ReportBonusRecord instance = new ReportBonusRecord();
			ReportBonusRecord.DeserializeLength(stream, length, instance);
			return instance;
		}
		
		public static ReportBonusRecord Deserialize(byte[] buffer)
		{
			var instance = new ReportBonusRecord();
			using (MemoryStream ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		/// <summary>
		/// Fields missing from the buffer keep their earlier values and flags in the given
		/// instance.
		/// </summary>
		public static ReportBonusRecord Deserialize(byte[] buffer, ReportBonusRecord instance)
		{
			using (MemoryStream ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		public static ReportBonusRecord Deserialize(Stream stream, ReportBonusRecord instance)
		{
			// The reader shares the stream's position with the ProtocolParser calls, and
			// ReadSingle consumes exactly four bytes, so the varint reads that follow stay
			// aligned.
			BinaryReader br = new BinaryReader(stream);
			while (true)
			{
				int keyByte = stream.ReadByte();
				if(keyByte == -1){ break; }
				// Tag 8 is field 1 as a varint, 21 is (2 << 3) | 5, meaning field 2 as fixed32,
				// and 24 is field 3 as a varint; any other tag is skipped.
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
						instance.Type = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					}
					case 21:
					{
						// Reads a four-byte little-endian IEEE 754 float; if fewer than four bytes
						// remain, BinaryReader throws EndOfStreamException.
						instance.Amount = br.ReadSingle();
						
						continue;
					}
					case 24:
					{
						instance.PremiumItemId = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					}
					
				}
				
			}
			
			return instance;
		}
		
		public static ReportBonusRecord DeserializeLengthDelimited(Stream stream, ReportBonusRecord instance)
		{
			BinaryReader br = new BinaryReader(stream);
			// The body length comes first as a varint, and the limit marks where this message
			// stops within a larger stream.
			long length = ProtocolParser.ReadUInt32(stream);
			long limit = stream.Position + length;
			while (true)
			{
				// Ends exactly at the limit; a float or varint that crosses it is treated as
				// corrupt data.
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
						instance.Type = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					}
					case 21:
					{
						instance.Amount = br.ReadSingle();
						
						continue;
					}
					case 24:
					{
						instance.PremiumItemId = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					}
					
				}
				
			}
			return instance;
		}
		
		public static ReportBonusRecord DeserializeLength(Stream stream, int length, ReportBonusRecord instance)
		{
			// Same bounded loop, with the byte count supplied by the caller instead of read from
			// the stream.
			BinaryReader br = new BinaryReader(stream);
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
						instance.Type = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					}
					case 21:
					{
						instance.Amount = br.ReadSingle();
						
						continue;
					}
					case 24:
					{
						instance.PremiumItemId = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					}
					
				}
				
			}
			return instance;
		}
		
		public static void Serialize(Stream stream, ReportBonusRecord instance)
		{
			// The writer wraps the target stream, so the float's four bytes land right after the
			// tag byte written directly; fields are written in the order Type, Amount,
			// PremiumItemId.
			BinaryWriter bw = new BinaryWriter(stream);
			
			using (MemoryStream ms = new MemoryStream())
			{
				if(instance.hasType())
				{
					stream.WriteByte(8);
					ProtocolParser.WriteUInt64(stream, ((ulong)instance.Type));
				}
				if(instance.hasAmount())
				{
					stream.WriteByte(21);
					// Writes four little-endian bytes; Amount = 1.0f produces the tag 15 (hex of
					// 21) followed by 00 00 80 3F.
					bw.Write(instance.Amount);
				}
				if(instance.hasPremiumItemId())
				{
					stream.WriteByte(24);
					// Negative ids are sign-extended to ulong and so take ten varint bytes.
					ProtocolParser.WriteUInt64(stream, ((ulong)instance.PremiumItemId));
				}
			}
		}
		
		public static byte[] SerializeToBytes(ReportBonusRecord instance)
		{
			using (var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}
		/// <summary>
		/// With Type = 2 and Amount = 1.0f, the body is 08 02 15 00 00 80 3F, seven bytes, so the
		/// output starts with the prefix 07.
		/// </summary>
		public static void SerializeLengthDelimited(Stream stream, ReportBonusRecord instance)
		{
			byte[] buffer = ReportBonusRecord.SerializeToBytes(instance);
			uint length = (uint)buffer.Length;
			ProtocolParser.WriteUInt32(stream, length);
			stream.Write(buffer, 0, buffer.Length);
		}
		
		public class Builder
		{
			/// <summary>
			/// The instance under construction; the builder's setters and clears act on it
			/// directly.
			/// </summary>
			ReportBonusRecord pSuper;
			public Builder(ReportBonusRecord _pSuper)
			{
				this.pSuper = _pSuper;
			}
			public ReportBonusRecord build()
			{
				return pSuper;
			}
			public byte[] toByteArray()
			{
				return ReportBonusRecord.SerializeToBytes(pSuper);
			}
			public Builder setType(int _Type)
			{
				pSuper.Type = _Type;
				return this;
			}
			public bool hasType()
			{
				return pSuper._hasType;
			}
			public Builder clearType()
			{
				// After this call getType throws again, although the Type property still returns
				// the old value.
				pSuper._hasType = false;
				return this;
			}
			public Builder setAmount(float _Amount)
			{
				pSuper.Amount = _Amount;
				return this;
			}
			public bool hasAmount()
			{
				return pSuper._hasAmount;
			}
			public Builder clearAmount()
			{
				pSuper._hasAmount = false;
				return this;
			}
			public Builder setPremiumItemId(int _PremiumItemId)
			{
				pSuper.PremiumItemId = _PremiumItemId;
				return this;
			}
			public bool hasPremiumItemId()
			{
				return pSuper._hasPremiumItemId;
			}
			public Builder clearPremiumItemId()
			{
				pSuper._hasPremiumItemId = false;
				return this;
			}
		}
	}
	
}
