/*
 * Carries a string Type and a float Amount, each with a set flag, and encodes them as protocol
 * buffer fields 1 and 2. Type travels as a length-delimited UTF-8 value through ProtocolParser,
 * and Amount as a four-byte fixed32 float through a BinaryReader or BinaryWriter on the same
 * stream. Both get methods throw when their flag is down, while the properties return whatever is
 * stored. The nested Builder edits the wrapped instance in place, so build returns that same
 * object.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;
using SilentOrbit.ProtocolBuffers;

namespace com.synelix.proto
{	
	[System.Serializable]
	public class ReportSmithRecord
	{
		
		public bool _hasType;
		private string _Type;
		public bool _hasAmount;
		private float _Amount;
		/// <summary>
		/// Type starts as null and both flags false, so both get methods throw until the fields are
		/// assigned.
		/// </summary>
		public ReportSmithRecord()
		{
		}
		
		public static ReportSmithRecord fromByteArray(byte[] bytes)
		{
			return ReportSmithRecord.Deserialize(bytes);
		}
		
		public static ReportSmithRecord.Builder newBuilder()
		{
			return new ReportSmithRecord.Builder(new ReportSmithRecord());
		}
		public ReportSmithRecord.Builder toBuilder()
		{
			return new ReportSmithRecord.Builder(this);
		}
		public byte[] toByteArray()
		{
			return ReportSmithRecord.SerializeToBytes(this);
		}
		
		public string Type
		{
			get { return _Type; }
			// Setting null still raises the flag, and Serialize then passes null to
			// Encoding.UTF8.GetBytes, which rejects it with an exception.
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
		public string getType()
		{
			// Throws a plain Exception when Type is unset, where the property would return null;
			// check hasType first.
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
		
		public static ReportSmithRecord Deserialize(Stream stream)
		{
			var instance = new ReportSmithRecord();
			Deserialize(stream, instance);
			return instance;
		}
		
		public static ReportSmithRecord DeserializeLengthDelimited(Stream stream)
		{
			ReportSmithRecord instance = new ReportSmithRecord();
			ReportSmithRecord.DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		
		public static ReportSmithRecord DeserializeLength(Stream stream, int length)
		{
			ReportSmithRecord instance = new ReportSmithRecord();
			ReportSmithRecord.DeserializeLength(stream, length, instance);
			return instance;
		}
		
		public static ReportSmithRecord Deserialize(byte[] buffer)
		{
			var instance = new ReportSmithRecord();
			using (MemoryStream ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		/// <summary>
		/// Merges into the given instance, leaving fields absent from the buffer untouched.
		/// </summary>
		public static ReportSmithRecord Deserialize(byte[] buffer, ReportSmithRecord instance)
		{
			using (MemoryStream ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		public static ReportSmithRecord Deserialize(Stream stream, ReportSmithRecord instance)
		{
			// BinaryReader and ProtocolParser read through the same stream position, so the four
			// float bytes are consumed in sequence with the other fields.
			BinaryReader br = new BinaryReader(stream);
			while (true)
			{
				int keyByte = stream.ReadByte();
				if(keyByte == -1){ break; }
				// Tag 10 is (1 << 3) | 2, meaning field 1 as a length-delimited value, and 21 is
				// field 2 as fixed32; other tags are skipped.
				switch(keyByte)
				{
					default:
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						if(key.Field == 0)
							throw new System.Exception("Invalid field id: 0, something went wrong in the stream");
						ProtocolParser.SkipKey(stream, key);
						continue;
					case 10:
					{
						// Reads the length-prefixed value of field 1; a repeated tag replaces the
						// earlier string.
						instance.Type = ProtocolParser.ReadString(stream);
						continue;
					}
					case 21:
					{
						instance.Amount = br.ReadSingle();
						
						continue;
					}
					
				}
				
			}
			
			return instance;
		}
		
		public static ReportSmithRecord DeserializeLengthDelimited(Stream stream, ReportSmithRecord instance)
		{
			BinaryReader br = new BinaryReader(stream);
			// Reads the varint body length first, then stops parsing exactly at Position + length.
			long length = ProtocolParser.ReadUInt32(stream);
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
					case 10:
					{
						instance.Type = ProtocolParser.ReadString(stream);
						continue;
					}
					case 21:
					{
						instance.Amount = br.ReadSingle();
						
						continue;
					}
					
				}
				
			}
			return instance;
		}
		
		public static ReportSmithRecord DeserializeLength(Stream stream, int length, ReportSmithRecord instance)
		{
			BinaryReader br = new BinaryReader(stream);
			// Uses the caller's byte count as the bound; a length of 0 leaves the instance as it
			// was.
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
					case 10:
					{
						instance.Type = ProtocolParser.ReadString(stream);
						continue;
					}
					case 21:
					{
						instance.Amount = br.ReadSingle();
						
						continue;
					}
					
				}
				
			}
			return instance;
		}
		
		public static void Serialize(Stream stream, ReportSmithRecord instance)
		{
			// Float bytes go through the writer and all other bytes go straight to the stream, so
			// they interleave in field order.
			BinaryWriter bw = new BinaryWriter(stream);
			
			using (MemoryStream ms = new MemoryStream())
			{
				if(instance.hasType())
				{
					stream.WriteByte(10);
					// The string is encoded to UTF-8 and written after its byte count; Type "ab"
					// produces 0A 02 61 62, and an empty string produces 0A 00, which still counts
					// as set.
					ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.Type));
				}
				if(instance.hasAmount())
				{
					stream.WriteByte(21);
					bw.Write(instance.Amount);
				}
			}
		}
		
		public static byte[] SerializeToBytes(ReportSmithRecord instance)
		{
			using (var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}
		/// <summary>
		/// The body length is written as a varint before the bytes, matching
		/// DeserializeLengthDelimited.
		/// </summary>
		public static void SerializeLengthDelimited(Stream stream, ReportSmithRecord instance)
		{
			byte[] buffer = ReportSmithRecord.SerializeToBytes(instance);
			uint length = (uint)buffer.Length;
			ProtocolParser.WriteUInt32(stream, length);
			stream.Write(buffer, 0, buffer.Length);
		}
		
		public class Builder
		{
			/// <summary>
			/// The instance under construction, shared rather than copied.
			/// </summary>
			ReportSmithRecord pSuper;
			public Builder(ReportSmithRecord _pSuper)
			{
				this.pSuper = _pSuper;
			}
			public ReportSmithRecord build()
			{
				return pSuper;
			}
			public byte[] toByteArray()
			{
				return ReportSmithRecord.SerializeToBytes(pSuper);
			}
			public Builder setType(string _Type)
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
				// Lowers only the flag, so Serialize skips Type and getType throws, while _Type
				// keeps the old string.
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
		}
	}
	
}
