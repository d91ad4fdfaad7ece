/*
 * Holds two repeated lists of ResourcePointTroops records and an optional hero level as a
 * protocol-buffer message, each with a public presence flag. Serialize writes the flagged fields,
 * and the three Deserialize variants decode them, stopping at the stream's end, at a varint length
 * prefix, or at a byte count the caller gives. Nested troop records go through the
 * ResourcePointTroops length-delimited reader and writer. Builder mutates the single instance it
 * wraps, and that instance is what build returns.
 */
using System.Collections.Generic;
using System.IO;
using SilentOrbit.ProtocolBuffers;

namespace com.synelix.proto {

	[System.Serializable]
	public class ReportReinforceRecord {
		/// <summary>
		/// The flags are public so that Builder and the readers can set them directly. Serialize
		/// writes a field only when its flag is set.
		/// </summary>
		public bool _hasTroops;
		public bool _hasComebackTroops;
		public bool _hasHeroLevel;
		private List<ResourcePointTroops> _Troops = new List<ResourcePointTroops>();
		private List<ResourcePointTroops> _ComebackTroops = new List<ResourcePointTroops>();
		/// <summary>
		/// HeroLevel reads as -1 until a value is set or decoded. Because the flag stays false in
		/// that case, Serialize does not write it.
		/// </summary>
		private int _HeroLevel = -1;

		public ReportReinforceRecord() {
		}

		public static ReportReinforceRecord fromByteArray(byte[] bytes) {
			return Deserialize(bytes);
		}

		public static ReportReinforceRecord.Builder newBuilder() {
			return new ReportReinforceRecord.Builder(new ReportReinforceRecord());
		}

		public ReportReinforceRecord.Builder toBuilder() {
			return new ReportReinforceRecord.Builder(this);
		}

		public byte[] toByteArray() {
			return SerializeToBytes(this);
		}

		public List<ResourcePointTroops> Troops {
			get { return _Troops; }
			set {
				_Troops = value;
				_hasTroops = true;
			}
		}

		public bool hasTroops() {
			return _hasTroops;
		}

		public List<ResourcePointTroops> getTroops() {
			return _Troops;
		}

		public List<ResourcePointTroops> ComebackTroops {
			get { return _ComebackTroops; }
			set {
				_ComebackTroops = value;
				_hasComebackTroops = true;
			}
		}

		public bool hasComebackTroops() {
			return _hasComebackTroops;
		}

		public List<ResourcePointTroops> getComebackTroops() {
			return _ComebackTroops;
		}

		/// <summary>
		/// Setting -1 explicitly raises the flag, so the value is then serialized as a ten-byte
		/// varint after sign extension to 64 bits.
		/// </summary>
		public int HeroLevel {
			get { return _HeroLevel; }
			set {
				_HeroLevel = value;
				_hasHeroLevel = true;
			}
		}

		public bool hasHeroLevel() {
			return _hasHeroLevel;
		}

		public int getHeroLevel() {
			return _HeroLevel;
		}

		public static ReportReinforceRecord Deserialize(Stream stream) {
			ReportReinforceRecord result = new ReportReinforceRecord();
			Deserialize(stream, result);
			return result;
		}

		public static ReportReinforceRecord DeserializeLengthDelimited(Stream stream) {
			ReportReinforceRecord result = new ReportReinforceRecord();
			DeserializeLengthDelimited(stream, result);
			return result;
		}

		public static ReportReinforceRecord DeserializeLength(Stream stream, int length) {
			ReportReinforceRecord result = new ReportReinforceRecord();
			DeserializeLength(stream, length, result);
			return result;
		}

		public static ReportReinforceRecord Deserialize(byte[] buffer) {
			ReportReinforceRecord result = new ReportReinforceRecord();
			using (MemoryStream memoryStream = new MemoryStream(buffer)) {
				Deserialize(memoryStream, result);
			}
			return result;
		}

		public static ReportReinforceRecord Deserialize(byte[] buffer, ReportReinforceRecord instance) {
			using (MemoryStream memoryStream = new MemoryStream(buffer)) {
				Deserialize(memoryStream, instance);
			}
			return instance;
		}

		/// <summary>
		/// Fills an existing instance. Decoded troop records are appended to whatever the lists
		/// already hold, and HeroLevel is overwritten only when the data contains it.
		/// </summary>
		public static ReportReinforceRecord Deserialize(Stream stream, ReportReinforceRecord instance) {
			// Restoring a null list goes through the setter, which raises the presence flag even
			// if no matching record follows.
			if (instance.Troops == null) {
				instance.Troops = new List<ResourcePointTroops>();
			}
			if (instance.ComebackTroops == null) {
				instance.ComebackTroops = new List<ResourcePointTroops>();
			}
			while (true) {
				// Key bytes follow (field << 3) | wire type. So 10 and 18 are length-delimited
				// fields 1 and 2, and 24 is varint field 3.
				int keyByte = stream.ReadByte();
				if (keyByte == -1) {
					break;
				}
				switch (keyByte) {
				case 10:
					instance.Troops.Add(ResourcePointTroops.DeserializeLengthDelimited(stream));
					instance._hasTroops = true;
					continue;
				case 18:
					instance.ComebackTroops.Add(ResourcePointTroops.DeserializeLengthDelimited(stream));
					instance._hasComebackTroops = true;
					continue;
				case 24:
					// The 64-bit varint is truncated to int, which restores a negative level that
					// was written sign-extended.
					instance.HeroLevel = (int)ProtocolParser.ReadUInt64(stream);
					continue;
				}
				// Other key bytes, including the first byte of a multi-byte key, are decoded fully
				// and their values skipped by wire type. Field 0 is rejected as invalid.
				Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
				if (key.Field == 0u) {
					throw new System.Exception("Invalid field id: 0, something went wrong in the stream");
				}
				ProtocolParser.SkipKey(stream, key);
			}
			return instance;
		}

		public static ReportReinforceRecord DeserializeLengthDelimited(Stream stream, ReportReinforceRecord instance) {
			if (instance.Troops == null) {
				instance.Troops = new List<ResourcePointTroops>();
			}
			if (instance.ComebackTroops == null) {
				instance.ComebackTroops = new List<ResourcePointTroops>();
			}
			// The length prefix plus the current position gives the end offset. For example, a
			// prefix of 20 that leaves Position at 3 yields a limit of 23.
			long limit = ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
			while (true) {
				// Reaching exactly the limit ends the record. Passing it means a field overran the
				// declared length.
				if (stream.Position >= limit) {
					if (stream.Position == limit) {
						break;
					}
					throw new System.InvalidOperationException("Read past max limit");
				}
				int keyByte = stream.ReadByte();
				// Running out of data before the limit is an error here, unlike in the unbounded
				// reader.
				if (keyByte == -1) {
					throw new EndOfStreamException();
				}
				switch (keyByte) {
				case 10:
					instance.Troops.Add(ResourcePointTroops.DeserializeLengthDelimited(stream));
					instance._hasTroops = true;
					continue;
				case 18:
					instance.ComebackTroops.Add(ResourcePointTroops.DeserializeLengthDelimited(stream));
					instance._hasComebackTroops = true;
					continue;
				case 24:
					instance.HeroLevel = (int)ProtocolParser.ReadUInt64(stream);
					continue;
				}
				Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
				if (key.Field == 0u) {
					throw new System.Exception("Invalid field id: 0, something went wrong in the stream");
				}
				ProtocolParser.SkipKey(stream, key);
			}
			return instance;
		}

		public static ReportReinforceRecord DeserializeLength(Stream stream, int length, ReportReinforceRecord instance) {
			if (instance.Troops == null) {
				instance.Troops = new List<ResourcePointTroops>();
			}
			if (instance.ComebackTroops == null) {
				instance.ComebackTroops = new List<ResourcePointTroops>();
			}
			// Runs the same bounded loop, but the byte count comes from the caller and not from
			// the stream.
			long limit = stream.Position + length;
			while (true) {
				if (stream.Position >= limit) {
					if (stream.Position == limit) {
						break;
					}
					throw new System.InvalidOperationException("Read past max limit");
				}
				int keyByte = stream.ReadByte();
				if (keyByte == -1) {
					throw new EndOfStreamException();
				}
				switch (keyByte) {
				case 10:
					instance.Troops.Add(ResourcePointTroops.DeserializeLengthDelimited(stream));
					instance._hasTroops = true;
					continue;
				case 18:
					instance.ComebackTroops.Add(ResourcePointTroops.DeserializeLengthDelimited(stream));
					instance._hasComebackTroops = true;
					continue;
				case 24:
					instance.HeroLevel = (int)ProtocolParser.ReadUInt64(stream);
					continue;
				}
				Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
				if (key.Field == 0u) {
					throw new System.Exception("Invalid field id: 0, something went wrong in the stream");
				}
				ProtocolParser.SkipKey(stream, key);
			}
			return instance;
		}

		/// <summary>
		/// Emits the troops, then the comeback troops, then the level. Each repeated entry gets its
		/// own key, varint length and body.
		/// </summary>
		public static void Serialize(Stream stream, ReportReinforceRecord instance) {
			// One scratch buffer is cleared and reused for each nested record, so that the
			// record's length is known before the prefix is written.
			using (MemoryStream messageBuffer = new MemoryStream(0)) {
				if (instance.hasTroops()) {
					foreach (ResourcePointTroops troops in instance.Troops) {
						stream.WriteByte(10);
						messageBuffer.SetLength(0L);
						ResourcePointTroops.Serialize(messageBuffer, troops);
						uint messageLength = (uint)messageBuffer.Length;
						ProtocolParser.WriteUInt32(stream, messageLength);
						// GetBuffer exposes the full backing array, so only the first
						// messageLength bytes are written.
						stream.Write(messageBuffer.GetBuffer(), 0, (int)messageLength);
					}
				}
				if (instance.hasComebackTroops()) {
					foreach (ResourcePointTroops comebackTroops in instance.ComebackTroops) {
						stream.WriteByte(18);
						messageBuffer.SetLength(0L);
						ResourcePointTroops.Serialize(messageBuffer, comebackTroops);
						uint messageLength = (uint)messageBuffer.Length;
						ProtocolParser.WriteUInt32(stream, messageLength);
						stream.Write(messageBuffer.GetBuffer(), 0, (int)messageLength);
					}
				}
				if (instance.hasHeroLevel()) {
					stream.WriteByte(24);
					ProtocolParser.WriteUInt64(stream, (ulong)instance.HeroLevel);
				}
			}
		}

		public static byte[] SerializeToBytes(ReportReinforceRecord instance) {
			MemoryStream memoryStream = new MemoryStream();
			Serialize(memoryStream, instance);
			return memoryStream.ToArray();
		}

		/// <summary>
		/// Writes a varint byte count before the body, matching what DeserializeLengthDelimited
		/// expects.
		/// </summary>
		public static void SerializeLengthDelimited(Stream stream, ReportReinforceRecord instance) {
			byte[] data = SerializeToBytes(instance);
			ProtocolParser.WriteUInt32(stream, (uint)data.Length);
			stream.Write(data, 0, data.Length);
		}

		public class Builder {
			private ReportReinforceRecord pSuper;

			public Builder(ReportReinforceRecord _pSuper) {
				pSuper = _pSuper;
			}

			public ReportReinforceRecord build() {
				return pSuper;
			}

			public byte[] toByteArray() {
				return ReportReinforceRecord.SerializeToBytes(pSuper);
			}

			public ReportReinforceRecord.Builder addTroops(ResourcePointTroops msg) {
				pSuper.Troops.Add(msg);
				pSuper._hasTroops = true;
				return this;
			}

			public bool hasTroops() {
				return pSuper._hasTroops;
			}

			/// <summary>
			/// Empties the list and resets the flag.
			/// </summary>
			public ReportReinforceRecord.Builder clearTroops() {
				pSuper.Troops.Clear();
				pSuper._hasTroops = false;
				return this;
			}

			public ReportReinforceRecord.Builder addComebackTroops(ResourcePointTroops msg) {
				pSuper.ComebackTroops.Add(msg);
				pSuper._hasComebackTroops = true;
				return this;
			}

			public bool hasComebackTroops() {
				return pSuper._hasComebackTroops;
			}

			public ReportReinforceRecord.Builder clearComebackTroops() {
				pSuper.ComebackTroops.Clear();
				pSuper._hasComebackTroops = false;
				return this;
			}

			public ReportReinforceRecord.Builder setHeroLevel(int _HeroLevel) {
				pSuper.HeroLevel = _HeroLevel;
				return this;
			}

			public bool hasHeroLevel() {
				return pSuper._hasHeroLevel;
			}

			public ReportReinforceRecord.Builder clearHeroLevel() {
				// Only the flag is reset. HeroLevel keeps its last value and does not return to
				// -1, but Serialize leaves it out.
				pSuper._hasHeroLevel = false;
				return this;
			}
		}
	}
}
