/*
 * Pairs an Id with a RuneCount as two optional integers and moves them through protocol buffer
 * wire format using ProtocolParser. A property setter stores the value and sets its presence flag,
 * and Serialize emits a field only when that flag is set. Every deserialize overload fills the
 * fields through those same setters, so any field that is read is marked present.
 */
using System;
using System.IO;
using SilentOrbit.ProtocolBuffers;
namespace com.synelix.proto
{
	#region Messages
	[System.Serializable]
	public class BattleReceivedRunes
	{

		/// <summary>
		/// Public flags: code that sets _hasRuneCount to false directly hides the value from
		/// Serialize, while RuneCount still returns it.
		/// </summary>
		public bool _hasId;
		private int _Id;
		public bool _hasRuneCount;
		private int _RuneCount;

		public BattleReceivedRunes ()
		{
		}

		public static BattleReceivedRunes fromByteArray (byte[] bytes)
		{
			return BattleReceivedRunes.Deserialize(bytes);
		}

		public static BattleReceivedRunes.Builder newBuilder ()
		{
			return new BattleReceivedRunes.Builder(new BattleReceivedRunes());
		}

		public BattleReceivedRunes.Builder toBuilder()
		{
			return new BattleReceivedRunes.Builder(this);
		}

		public byte[] toByteArray ()
		{
			return BattleReceivedRunes.SerializeToBytes(this);
		}

		/// <summary>
		/// Builder setters return the builder for chaining and write into pSuper immediately; there
		/// is no separate draft state to discard.
		/// </summary>
		public class Builder
		{
			private BattleReceivedRunes pSuper;

			public Builder(BattleReceivedRunes _pSuper)
			{
				pSuper = _pSuper;
			}

			public BattleReceivedRunes build ()
			{
				return pSuper;
			}

			public byte[] toByteArray ()
			{
				return BattleReceivedRunes.SerializeToBytes(pSuper);
			}

			public BattleReceivedRunes.Builder setId (int _Id)
			{
				pSuper.Id = _Id;
				return this;
			}

			public bool hasId()
			{
				return pSuper._hasId;
			}

			public BattleReceivedRunes.Builder clearId ()
			{
				pSuper._hasId = false;
				return this;
			}

			public BattleReceivedRunes.Builder setRuneCount (int _RuneCount)
			{
				pSuper.RuneCount = _RuneCount;
				return this;
			}

			public bool hasRuneCount()
			{
				return pSuper._hasRuneCount;
			}

			/// <summary>
			/// Clearing affects only serialization; getRuneCount keeps returning the last stored
			/// count.
			/// </summary>
			public BattleReceivedRunes.Builder clearRuneCount ()
			{
				pSuper._hasRuneCount = false;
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

		public int getId ()
		{
			return _Id;
		}
			
		public int RuneCount
		{
			get { return _RuneCount; }
			set {	_RuneCount = value;
				_hasRuneCount = true; }
		}
		public bool hasRuneCount ()
		{
			return _hasRuneCount;
		}

		public int getRuneCount ()
		{
			return _RuneCount;
		}

		/// <summary>
		/// Starts from a fresh instance, so every field missing from the stream stays unset with
		/// value 0.
		/// </summary>
		public static BattleReceivedRunes Deserialize(Stream stream)
		{
			BattleReceivedRunes instance = new BattleReceivedRunes();
			BattleReceivedRunes.Deserialize(stream, instance);
			return instance;
		}

		
		public static BattleReceivedRunes DeserializeLengthDelimited(Stream stream)
		{
			BattleReceivedRunes instance = new BattleReceivedRunes();
			BattleReceivedRunes.DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		
		public static BattleReceivedRunes DeserializeLength(Stream stream, int length)
		{
			BattleReceivedRunes instance = new BattleReceivedRunes();
			BattleReceivedRunes.DeserializeLength(stream, length, instance);
			return instance;
		}

		/// <summary>
		/// fromByteArray lands here; the whole buffer is taken as one message, and an empty array
		/// yields an instance with nothing set.
		/// </summary>
		public static BattleReceivedRunes Deserialize(byte[] buffer)
		{
			BattleReceivedRunes instance = new BattleReceivedRunes();
			using (var ms = new MemoryStream(buffer))
				BattleReceivedRunes.Deserialize(ms, instance);
			return instance;
		}

		public static BattleReceivedRunes Deserialize(byte[] buffer, BattleReceivedRunes instance)
		{
			using (var ms = new MemoryStream(buffer))
				BattleReceivedRunes.Deserialize(ms, instance);
			return instance;
		}

		public static BattleReceivedRunes Deserialize(Stream stream, BattleReceivedRunes instance)
		{
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
				switch (keyByte)
				{
					case 8:
						// Values above int.MaxValue keep only their low 32 bits, so 4294967297
						// (2^32 + 1) becomes 1.
						instance.Id = (int)ProtocolParser.ReadUInt64(stream);
						continue;

					case 16:
						instance.RuneCount = (int)ProtocolParser.ReadUInt64(stream);
						continue;

					// Unrecognized keys are skipped rather than rejected, so input that carries
					// extra fields still parses; a key with field 0 throws.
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


		public static BattleReceivedRunes DeserializeLengthDelimited(Stream stream, BattleReceivedRunes instance)
		{
			// The length prefix is read as an unsigned 32-bit varint and offset by the current
			// position to get the end of the body.
			long limit = ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
			while (true)
			{
				// The end check runs before each key, so a body of length 0 returns at once and
				// the stream is left just after it.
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
						instance.RuneCount = (int)ProtocolParser.ReadUInt64(stream);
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
		
		public static BattleReceivedRunes DeserializeLength(Stream stream, int length, BattleReceivedRunes instance)
		{
			// A negative length puts the limit behind the current position, so the first check
			// throws InvalidOperationException.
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
						instance.RuneCount = (int)ProtocolParser.ReadUInt64(stream);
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
		/// Id 12 alone serializes to 08 0C; with RuneCount 0 flagged as well, 10 00 follows, since
		/// the flag, not a nonzero value, triggers output.
		/// </summary>
		public static void Serialize(Stream stream, BattleReceivedRunes instance)
		{
			using (var ms = new MemoryStream(128))
			{
				if (instance.hasId())
				{
					stream.WriteByte(8);
					ProtocolParser.WriteUInt64(stream, (ulong)instance.Id);
				}
				if (instance.hasRuneCount())
				{
					stream.WriteByte(16);
					ProtocolParser.WriteUInt64(stream, (ulong)instance.RuneCount);
				}
				
			}
		}

		public static byte[] SerializeToBytes(BattleReceivedRunes instance)
		{
			using (var ms = new MemoryStream())
			{
				BattleReceivedRunes.Serialize(ms, instance);
				return ms.ToArray();
			}
		}

		/// <summary>
		/// The length prefix lets several messages share one stream, and DeserializeLengthDelimited
		/// reads them back one by one.
		/// </summary>
		public static void SerializeLengthDelimited(Stream stream, BattleReceivedRunes instance)
		{
			var data = BattleReceivedRunes.SerializeToBytes(instance);
			ProtocolParser.WriteUInt32(stream, (uint)data.Length);
			stream.Write(data, 0, data.Length);
		}
	}
	#endregion

}
