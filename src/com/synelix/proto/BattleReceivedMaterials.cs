/*
 * Carries two optional integers, Id and MaterialCount, each with a presence flag, and reads and
 * writes them in protocol buffer wire format via ProtocolParser. Unlike BattleHeroDetails,
 * Serialize writes each field only when it is flagged, so an instance with nothing set serializes
 * to zero bytes. The Builder, the property setters and every Deserialize overload all feed the
 * same fields. The Deserialize paths differ only in how they find the end of the message.
 */
using System;
using System.IO;
using SilentOrbit.ProtocolBuffers;
namespace com.synelix.proto
{
	#region Messages
	[System.Serializable]
	public class BattleReceivedMaterials
	{

		/// <summary>
		/// The flags are public; setting a property raises its flag, and clearing through the
		/// Builder lowers it without resetting the value.
		/// </summary>
		public bool _hasId;
		private int _Id;
		public bool _hasMaterialCount;
		private int _MaterialCount;

		public BattleReceivedMaterials ()
		{
		}

		public static BattleReceivedMaterials fromByteArray (byte[] bytes)
		{
			return BattleReceivedMaterials.Deserialize(bytes);
		}

		public static BattleReceivedMaterials.Builder newBuilder ()
		{
			return new BattleReceivedMaterials.Builder(new BattleReceivedMaterials());
		}

		public BattleReceivedMaterials.Builder toBuilder()
		{
			return new BattleReceivedMaterials.Builder(this);
		}

		public byte[] toByteArray ()
		{
			return BattleReceivedMaterials.SerializeToBytes(this);
		}

		/// <summary>
		/// newBuilder makes a fresh instance and toBuilder reuses this one; either way, build
		/// returns the edited object itself, not a copy.
		/// </summary>
		public class Builder
		{
			private BattleReceivedMaterials pSuper;

			public Builder(BattleReceivedMaterials _pSuper)
			{
				pSuper = _pSuper;
			}

			public BattleReceivedMaterials build ()
			{
				return pSuper;
			}

			public byte[] toByteArray ()
			{
				return BattleReceivedMaterials.SerializeToBytes(pSuper);
			}

			public BattleReceivedMaterials.Builder setId (int _Id)
			{
				pSuper.Id = _Id;
				return this;
			}

			public bool hasId()
			{
				return pSuper._hasId;
			}

			public BattleReceivedMaterials.Builder clearId ()
			{
				pSuper._hasId = false;
				return this;
			}

			public BattleReceivedMaterials.Builder setMaterialCount (int _MaterialCount)
			{
				pSuper.MaterialCount = _MaterialCount;
				return this;
			}

			public bool hasMaterialCount()
			{
				return pSuper._hasMaterialCount;
			}

			public BattleReceivedMaterials.Builder clearMaterialCount ()
			{
				pSuper._hasMaterialCount = false;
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
		/// Returns 0 on a fresh instance rather than throwing; check hasId to tell an unset Id from
		/// a real 0.
		/// </summary>
		public int getId ()
		{
			return _Id;
		}
			
		public int MaterialCount
		{
			get { return _MaterialCount; }
			set {	_MaterialCount = value;
				_hasMaterialCount = true; }
		}
		public bool hasMaterialCount ()
		{
			return _hasMaterialCount;
		}

		public int getMaterialCount ()
		{
			return _MaterialCount;
		}

		public static BattleReceivedMaterials Deserialize(Stream stream)
		{
			BattleReceivedMaterials instance = new BattleReceivedMaterials();
			BattleReceivedMaterials.Deserialize(stream, instance);
			return instance;
		}

		
		public static BattleReceivedMaterials DeserializeLengthDelimited(Stream stream)
		{
			BattleReceivedMaterials instance = new BattleReceivedMaterials();
			BattleReceivedMaterials.DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		
		public static BattleReceivedMaterials DeserializeLength(Stream stream, int length)
		{
			BattleReceivedMaterials instance = new BattleReceivedMaterials();
			BattleReceivedMaterials.DeserializeLength(stream, length, instance);
			return instance;
		}

		public static BattleReceivedMaterials Deserialize(byte[] buffer)
		{
			BattleReceivedMaterials instance = new BattleReceivedMaterials();
			using (var ms = new MemoryStream(buffer))
				BattleReceivedMaterials.Deserialize(ms, instance);
			return instance;
		}

		/// <summary>
		/// Merges into an existing instance: only fields present in the buffer are overwritten, so
		/// the other fields keep their earlier values and flags.
		/// </summary>
		public static BattleReceivedMaterials Deserialize(byte[] buffer, BattleReceivedMaterials instance)
		{
			using (var ms = new MemoryStream(buffer))
				BattleReceivedMaterials.Deserialize(ms, instance);
			return instance;
		}

		/// <summary>
		/// Runs until end of stream, so the stream must hold just this message; concatenated
		/// messages would be merged into one instance.
		/// </summary>
		public static BattleReceivedMaterials Deserialize(Stream stream, BattleReceivedMaterials instance)
		{
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
				switch (keyByte)
				{
					// Key 8 is field 1 and key 16 is field 2, both with varint wire type; any
					// other byte, such as 24, goes to the default branch and is skipped.
					case 8:
						instance.Id = (int)ProtocolParser.ReadUInt64(stream);
						continue;

					case 16:
						instance.MaterialCount = (int)ProtocolParser.ReadUInt64(stream);
						continue;

					// ReadKey completes a possibly multi-byte key from this byte, and SkipKey
					// discards its payload by wire type; field 0 is rejected as corrupt input.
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


		public static BattleReceivedMaterials DeserializeLengthDelimited(Stream stream, BattleReceivedMaterials instance)
		{
			// Example: a one-byte prefix of 4 leaves Position at 1, so the limit is 5 and the loop
			// ends after bytes 1 to 4; a shorter stream throws EndOfStreamException.
			long limit = ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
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
						instance.MaterialCount = (int)ProtocolParser.ReadUInt64(stream);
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
		
		public static BattleReceivedMaterials DeserializeLength(Stream stream, int length, BattleReceivedMaterials instance)
		{
			// Same bounded loop, but the caller supplies the length; a length of 0 returns the
			// instance unchanged without reading.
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
						instance.MaterialCount = (int)ProtocolParser.ReadUInt64(stream);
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
		/// Id 7 with MaterialCount 2 gives 08 07 10 02; an empty instance writes nothing.
		/// </summary>
		public static void Serialize(Stream stream, BattleReceivedMaterials instance)
		{
			using (var ms = new MemoryStream(128))
			{
				if (instance.hasId())
				{
					stream.WriteByte(8);
					ProtocolParser.WriteUInt64(stream, (ulong)instance.Id);
				}
				if (instance.hasMaterialCount())
				{
					stream.WriteByte(16);
					ProtocolParser.WriteUInt64(stream, (ulong)instance.MaterialCount);
				}
				
			}
		}

		public static byte[] SerializeToBytes(BattleReceivedMaterials instance)
		{
			using (var ms = new MemoryStream())
			{
				BattleReceivedMaterials.Serialize(ms, instance);
				return ms.ToArray();
			}
		}

		/// <summary>
		/// Writes the varint byte count and then the body, so an empty instance produces a single
		/// 00 byte.
		/// </summary>
		public static void SerializeLengthDelimited(Stream stream, BattleReceivedMaterials instance)
		{
			var data = BattleReceivedMaterials.SerializeToBytes(instance);
			ProtocolParser.WriteUInt32(stream, (uint)data.Length);
			stream.Write(data, 0, data.Length);
		}
	}
	#endregion

}
