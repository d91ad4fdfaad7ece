/*
 * Stores three optional integers (Id, Level, Exp), each with a presence flag, and converts them to
 * and from protocol buffer wire format through ProtocolParser. Property setters and the nested
 * Builder store a value and raise its flag. Serialize reads the flags to choose what to write,
 * except Id, which it always writes. The three Deserialize loops differ only in where they stop:
 * end of stream, a varint length prefix, or a caller-given byte count.
 */
using System;
using System.IO;
using SilentOrbit.ProtocolBuffers;
namespace com.synelix.proto
{
	#region Messages
	[System.Serializable]
	public class BattleHeroDetails
	{

		public bool _hasId;
		private int _Id;
		public bool _hasLevel;
		private int _Level;
		public bool _hasExp;
		private int _Exp;

		public BattleHeroDetails ()
		{
		}

		public static BattleHeroDetails fromByteArray (byte[] bytes)
		{
			return BattleHeroDetails.Deserialize(bytes);
		}

		public static BattleHeroDetails.Builder newBuilder ()
		{
			return new BattleHeroDetails.Builder(new BattleHeroDetails());
		}

		public BattleHeroDetails.Builder toBuilder()
		{
			return new BattleHeroDetails.Builder(this);
		}

		public byte[] toByteArray ()
		{
			return BattleHeroDetails.SerializeToBytes(this);
		}

		/// <summary>
		/// Wraps one instance without copying: setters write straight into it and build returns
		/// that same object, so later builder calls, or calls on a builder from toBuilder, change
		/// it.
		/// </summary>
		public class Builder
		{
			private BattleHeroDetails pSuper;

			public Builder(BattleHeroDetails _pSuper)
			{
				pSuper = _pSuper;
			}

			public BattleHeroDetails build ()
			{
				return pSuper;
			}

			public byte[] toByteArray ()
			{
				return BattleHeroDetails.SerializeToBytes(pSuper);
			}

			public BattleHeroDetails.Builder setId (int _Id)
			{
				pSuper.Id = _Id;
				return this;
			}

			public bool hasId()
			{
				return pSuper._hasId;
			}

			/// <summary>
			/// Only drops the flag; the stored Id stays, and Serialize still writes Id whatever the
			/// flag says.
			/// </summary>
			public BattleHeroDetails.Builder clearId ()
			{
				pSuper._hasId = false;
				return this;
			}

			public BattleHeroDetails.Builder setLevel (int _Level)
			{
				pSuper.Level = _Level;
				return this;
			}

			public bool hasLevel()
			{
				return pSuper._hasLevel;
			}

			public BattleHeroDetails.Builder clearLevel ()
			{
				pSuper._hasLevel = false;
				return this;
			}

			public BattleHeroDetails.Builder setExp (int _Exp)
			{
				pSuper.Exp = _Exp;
				return this;
			}

			public bool hasExp()
			{
				return pSuper._hasExp;
			}

			public BattleHeroDetails.Builder clearExp ()
			{
				pSuper._hasExp = false;
				return this;
			}
		}


			
		public int Id
		{
			get { return _Id; }
			set {	_Id = value;
				_hasId = true; }
		}
		public bool hasId ()
		{
			return _hasId;
		}

		/// <summary>
		/// Throws when Id is unset or cleared; getLevel and getExp instead return the stored value,
		/// which is 0 on a fresh instance.
		/// </summary>
		public int getId ()
		{
			if(!_hasId)
				throw new global::System.Exception();
			return _Id;
		}
			
		public int Level
		{
			get { return _Level; }
			set {	_Level = value;
				_hasLevel = true; }
		}
		public bool hasLevel ()
		{
			return _hasLevel;
		}

		public int getLevel ()
		{
			return _Level;
		}
			
		public int Exp
		{
			get { return _Exp; }
			set {	_Exp = value;
				_hasExp = true; }
		}
		public bool hasExp ()
		{
			return _hasExp;
		}

		public int getExp ()
		{
			return _Exp;
		}

		public static BattleHeroDetails Deserialize(Stream stream)
		{
			BattleHeroDetails instance = new BattleHeroDetails();
			BattleHeroDetails.Deserialize(stream, instance);
			return instance;
		}

		
		public static BattleHeroDetails DeserializeLengthDelimited(Stream stream)
		{
			BattleHeroDetails instance = new BattleHeroDetails();
			BattleHeroDetails.DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		
		public static BattleHeroDetails DeserializeLength(Stream stream, int length)
		{
			BattleHeroDetails instance = new BattleHeroDetails();
			BattleHeroDetails.DeserializeLength(stream, length, instance);
			return instance;
		}

		public static BattleHeroDetails Deserialize(byte[] buffer)
		{
			BattleHeroDetails instance = new BattleHeroDetails();
			using (var ms = new MemoryStream(buffer))
				BattleHeroDetails.Deserialize(ms, instance);
			return instance;
		}

		public static BattleHeroDetails Deserialize(byte[] buffer, BattleHeroDetails instance)
		{
			using (var ms = new MemoryStream(buffer))
				BattleHeroDetails.Deserialize(ms, instance);
			return instance;
		}

		/// <summary>
		/// Reads until ReadByte returns -1, consuming the rest of the stream. A repeated field
		/// keeps its last value, and fields absent from the input keep what the instance already
		/// held.
		/// </summary>
		public static BattleHeroDetails Deserialize(Stream stream, BattleHeroDetails instance)
		{
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
				switch (keyByte)
				{
					// A protobuf key is (field << 3) | wire type, so 8, 16 and 24 are fields 1, 2
					// and 3 encoded as varints; only one-byte keys can match here.
					case 8:
						// The 64-bit varint is cast to int, keeping the low 32 bits; -1 written as
						// (ulong)(-1) arrives as 0xFFFFFFFFFFFFFFFF and casts back to -1.
						instance.Id = (int)ProtocolParser.ReadUInt64(stream);
						continue;

					case 16:
						instance.Level = (int)ProtocolParser.ReadUInt64(stream);
						continue;

					case 24:
						instance.Exp = (int)ProtocolParser.ReadUInt64(stream);
						continue;

					// Other keys are parsed from this first byte and skipped by wire type, so
					// unknown fields are ignored; field number 0 is never valid and stops the
					// read.
					default:
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						uint field = key.Field;
						if (field == 0)
							throw new global::System.Exception("Invalid field id: 0, something went wrong in the stream");
						ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}
			return instance;
		}


		public static BattleHeroDetails DeserializeLengthDelimited(Stream stream, BattleHeroDetails instance)
		{
			// Turns the varint length prefix into an absolute end position; reading
			// Stream.Position needs a seekable stream.
			long limit = ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
			while (true)
			{
				// Stopping exactly at the limit leaves the stream at the next message; going past
				// it means a field overran the declared length.
				if(stream.Position == limit)
                    break;
				else if(stream.Position > limit)
					throw new global::System.InvalidOperationException("Read past max limit");

				int keyByte = stream.ReadByte();
                if (keyByte == -1)
					throw new System.IO.EndOfStreamException();
				switch (keyByte)
				{
					case 8:
						instance.Id = (int)ProtocolParser.ReadUInt64(stream);
						continue;

					case 16:
						instance.Level = (int)ProtocolParser.ReadUInt64(stream);
						continue;

					case 24:
						instance.Exp = (int)ProtocolParser.ReadUInt64(stream);
						continue;

					default:
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						uint field = key.Field;
						if (field == 0)
							throw new global::System.Exception("Invalid field id: 0, something went wrong in the stream");
						ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}
			return instance;
		}
		
		public static BattleHeroDetails DeserializeLength(Stream stream, int length, BattleHeroDetails instance)
		{
			long limit = stream.Position + length;
			while (true)
			{
				if(stream.Position == limit)
                    break;
				else if(stream.Position > limit)
					throw new global::System.InvalidOperationException("Read past max limit");

				int keyByte = stream.ReadByte();
                if (keyByte == -1)
					throw new System.IO.EndOfStreamException();
				switch (keyByte)
				{
					case 8:
						instance.Id = (int)ProtocolParser.ReadUInt64(stream);
						continue;

					case 16:
						instance.Level = (int)ProtocolParser.ReadUInt64(stream);
						continue;

					case 24:
						instance.Exp = (int)ProtocolParser.ReadUInt64(stream);
						continue;

					default:
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						uint field = key.Field;
						if (field == 0)
							throw new global::System.Exception("Invalid field id: 0, something went wrong in the stream");
						ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}
			return instance;
		}


		/// <summary>
		/// An unset Id goes out as 0 because it is written unconditionally; Level and Exp are
		/// written only when flagged.
		/// </summary>
		public static void Serialize(Stream stream, BattleHeroDetails instance)
		{
			using (var ms = new MemoryStream(128))
			{
				stream.WriteByte(8);
				// Example: Id 5, Level 3 and no Exp give 08 05 10 03; an Id of 300 takes two
				// varint bytes, AC 02.
				ProtocolParser.WriteUInt64(stream, (ulong)instance.Id);
				if (instance.hasLevel())
				{
					stream.WriteByte(16);
					ProtocolParser.WriteUInt64(stream, (ulong)instance.Level);
				}
				if (instance.hasExp())
				{
					stream.WriteByte(24);
					ProtocolParser.WriteUInt64(stream, (ulong)instance.Exp);
				}
				
			}
		}

		public static byte[] SerializeToBytes(BattleHeroDetails instance)
		{
			using (var ms = new MemoryStream())
			{
				BattleHeroDetails.Serialize(ms, instance);
				return ms.ToArray();
			}
		}

		public static void SerializeLengthDelimited(Stream stream, BattleHeroDetails instance)
		{
			// The body is built in its own buffer first so that its length can precede it as a
			// varint: a 4-byte body becomes 04 followed by those bytes.
			var data = BattleHeroDetails.SerializeToBytes(instance);
			ProtocolParser.WriteUInt32(stream, (uint)data.Length);
			stream.Write(data, 0, data.Length);
		}
	}
	#endregion

}
