/*
 * Holds five optional fields of a protocol-buffer message, each paired with a public presence flag
 * that its property setter raises, and converts the message to and from the wire format with the
 * ProtocolParser helpers. Serialize writes only the flagged fields, and writes each nested
 * ReportBonusRecord as a length-prefixed submessage. The three Deserialize variants share one
 * decoding loop and differ only in where they stop: at the end of the stream, at a varint length
 * prefix, or at a byte count the caller gives. Builder wraps one instance instead of copying it,
 * so a builder from toBuilder changes the original object, and build returns that same object.
 */
using System.Collections.Generic;
using System.IO;
using SilentOrbit.ProtocolBuffers;

namespace com.synelix.proto {

	[System.Serializable]
	public class BattleFailReport {
		/// <summary>
		/// The presence flags are public so that Builder and the Deserialize loops can set or clear
		/// them directly. Serialize checks only these flags, never whether a value differs from its
		/// default.
		/// </summary>
		public bool _hasAttackerCityId;
		private int _AttackerCityId;
		public bool _hasDefenderCityId;
		private int _DefenderCityId;
		public bool _hasBonuses;
		public bool _hasTroopCount;
		private int _TroopCount;
		public bool _hasMissionType;
		private int _MissionType;
		/// <summary>
		/// Starts as an empty list so that addBonuses and the readers can append without a null
		/// check. Only the Bonuses setter can make it null.
		/// </summary>
		private List<ReportBonusRecord> _Bonuses = new List<ReportBonusRecord>();

		public BattleFailReport() {
		}

		public static BattleFailReport fromByteArray(byte[] bytes) {
			return Deserialize(bytes);
		}

		public static BattleFailReport.Builder newBuilder() {
			return new BattleFailReport.Builder(new BattleFailReport());
		}

		public BattleFailReport.Builder toBuilder() {
			return new BattleFailReport.Builder(this);
		}

		public byte[] toByteArray() {
			return SerializeToBytes(this);
		}

		public int AttackerCityId {
			get { return _AttackerCityId; }
			set {
				_AttackerCityId = value;
				_hasAttackerCityId = true;
			}
		}

		public bool hasAttackerCityId() {
			return _hasAttackerCityId;
		}

		public int getAttackerCityId() {
			return _AttackerCityId;
		}

		public int DefenderCityId {
			get { return _DefenderCityId; }
			set {
				_DefenderCityId = value;
				_hasDefenderCityId = true;
			}
		}

		public bool hasDefenderCityId() {
			return _hasDefenderCityId;
		}

		public int getDefenderCityId() {
			return _DefenderCityId;
		}

		/// <summary>
		/// Assigning any list, even an empty one, raises the flag. A flagged empty list serializes
		/// to no bytes.
		/// </summary>
		public List<ReportBonusRecord> Bonuses {
			get { return _Bonuses; }
			set {
				_Bonuses = value;
				_hasBonuses = true;
			}
		}

		public bool hasBonuses() {
			return _hasBonuses;
		}

		public List<ReportBonusRecord> getBonuses() {
			return _Bonuses;
		}

		public int TroopCount {
			get { return _TroopCount; }
			set {
				_TroopCount = value;
				_hasTroopCount = true;
			}
		}

		public bool hasTroopCount() {
			return _hasTroopCount;
		}

		public int getTroopCount() {
			return _TroopCount;
		}

		public int MissionType {
			get { return _MissionType; }
			set {
				_MissionType = value;
				_hasMissionType = true;
			}
		}

		public bool hasMissionType() {
			return _hasMissionType;
		}

		public int getMissionType() {
			return _MissionType;
		}

		/// <summary>
		/// Reads until the stream ends, so the message must be the last data in the stream.
		/// </summary>
		public static BattleFailReport Deserialize(Stream stream) {
			BattleFailReport result = new BattleFailReport();
			Deserialize(stream, result);
			return result;
		}

		public static BattleFailReport DeserializeLengthDelimited(Stream stream) {
			BattleFailReport result = new BattleFailReport();
			DeserializeLengthDelimited(stream, result);
			return result;
		}

		public static BattleFailReport DeserializeLength(Stream stream, int length) {
			BattleFailReport result = new BattleFailReport();
			DeserializeLength(stream, length, result);
			return result;
		}

		public static BattleFailReport Deserialize(byte[] buffer) {
			BattleFailReport result = new BattleFailReport();
			using (MemoryStream memoryStream = new MemoryStream(buffer)) {
				Deserialize(memoryStream, result);
			}
			return result;
		}

		public static BattleFailReport Deserialize(byte[] buffer, BattleFailReport instance) {
			using (MemoryStream memoryStream = new MemoryStream(buffer)) {
				Deserialize(memoryStream, instance);
			}
			return instance;
		}

		/// <summary>
		/// Merges into an existing instance. Scalars found in the data overwrite the current
		/// values, and bonus entries are appended to the list already held.
		/// </summary>
		public static BattleFailReport Deserialize(Stream stream, BattleFailReport instance) {
			// Replacing a null list goes through the setter, which also raises the presence flag
			// even if no bonus entry follows.
			if (instance.Bonuses == null) {
				instance.Bonuses = new List<ReportBonusRecord>();
			}
			while (true) {
				// Each key byte is (field << 3) | wire type. So 8, 16, 32 and 40 are varint fields
				// 1, 2, 4 and 5, and 26 is length-delimited field 3. For example, key 8 followed
				// by 0xAC 0x02 sets AttackerCityId to 300.
				int keyByte = stream.ReadByte();
				if (keyByte == -1) {
					break;
				}
				switch (keyByte) {
				case 8:
					// The varint is read as 64 bits and truncated to int, which turns a
					// sign-extended negative value back into the same negative int.
					instance.AttackerCityId = (int)ProtocolParser.ReadUInt64(stream);
					continue;
				case 16:
					instance.DefenderCityId = (int)ProtocolParser.ReadUInt64(stream);
					continue;
				case 26:
					instance.Bonuses.Add(ReportBonusRecord.DeserializeLengthDelimited(stream));
					instance._hasBonuses = true;
					continue;
				case 32:
					instance.TroopCount = (int)ProtocolParser.ReadUInt64(stream);
					continue;
				case 40:
					instance.MissionType = (int)ProtocolParser.ReadUInt64(stream);
					continue;
				}
				// Any other byte starts a key the switch does not handle, possibly a multi-byte
				// key for a high field number. ReadKey finishes decoding it and SkipKey discards
				// its value by wire type.
				Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
				// Field number 0 cannot occur in valid protocol-buffer data, so it means the input
				// is corrupt or the reader is misaligned.
				if (key.Field == 0u) {
					throw new System.Exception("Invalid field id: 0, something went wrong in the stream");
				}
				ProtocolParser.SkipKey(stream, key);
			}
			return instance;
		}

		public static BattleFailReport DeserializeLengthDelimited(Stream stream, BattleFailReport instance) {
			if (instance.Bonuses == null) {
				instance.Bonuses = new List<ReportBonusRecord>();
			}
			// The varint length prefix becomes an absolute end offset. For example, a prefix of 12
			// that leaves Position at 5 gives a limit of 17.
			long limit = ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
			while (true) {
				// Stopping exactly at the limit ends the message. Landing past it means a field
				// overran the declared length, so the read is rejected.
				if (stream.Position >= limit) {
					if (stream.Position == limit) {
						break;
					}
					throw new System.InvalidOperationException("Read past max limit");
				}
				int keyByte = stream.ReadByte();
				// Unlike the unbounded reader, running out of data before the limit is an error
				// here.
				if (keyByte == -1) {
					throw new EndOfStreamException();
				}
				switch (keyByte) {
				case 8:
					instance.AttackerCityId = (int)ProtocolParser.ReadUInt64(stream);
					continue;
				case 16:
					instance.DefenderCityId = (int)ProtocolParser.ReadUInt64(stream);
					continue;
				case 26:
					instance.Bonuses.Add(ReportBonusRecord.DeserializeLengthDelimited(stream));
					instance._hasBonuses = true;
					continue;
				case 32:
					instance.TroopCount = (int)ProtocolParser.ReadUInt64(stream);
					continue;
				case 40:
					instance.MissionType = (int)ProtocolParser.ReadUInt64(stream);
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

		public static BattleFailReport DeserializeLength(Stream stream, int length, BattleFailReport instance) {
			if (instance.Bonuses == null) {
				instance.Bonuses = new List<ReportBonusRecord>();
			}
			// Runs the same bounded loop, but the caller supplies the byte count in place of a
			// prefix from the stream.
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
				case 8:
					instance.AttackerCityId = (int)ProtocolParser.ReadUInt64(stream);
					continue;
				case 16:
					instance.DefenderCityId = (int)ProtocolParser.ReadUInt64(stream);
					continue;
				case 26:
					instance.Bonuses.Add(ReportBonusRecord.DeserializeLengthDelimited(stream));
					instance._hasBonuses = true;
					continue;
				case 32:
					instance.TroopCount = (int)ProtocolParser.ReadUInt64(stream);
					continue;
				case 40:
					instance.MissionType = (int)ProtocolParser.ReadUInt64(stream);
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
		/// Writes the fields in ascending field-number order, using the same key bytes the readers
		/// switch on. Unflagged fields are left out entirely.
		/// </summary>
		public static void Serialize(Stream stream, BattleFailReport instance) {
			// One scratch buffer is reused for every nested record, because a record's length must
			// be known before its prefix is written.
			using (MemoryStream messageBuffer = new MemoryStream(0)) {
				if (instance.hasAttackerCityId()) {
					stream.WriteByte(8);
					// Casting to ulong sign-extends a negative int, so -1 is written as a ten-byte
					// varint.
					ProtocolParser.WriteUInt64(stream, (ulong)instance.AttackerCityId);
				}
				if (instance.hasDefenderCityId()) {
					stream.WriteByte(16);
					ProtocolParser.WriteUInt64(stream, (ulong)instance.DefenderCityId);
				}
				if (instance.hasBonuses()) {
					foreach (ReportBonusRecord bonus in instance.Bonuses) {
						stream.WriteByte(26);
						messageBuffer.SetLength(0L);
						ReportBonusRecord.Serialize(messageBuffer, bonus);
						uint messageLength = (uint)messageBuffer.Length;
						ProtocolParser.WriteUInt32(stream, messageLength);
						// GetBuffer returns the whole backing array, which can be longer than the
						// data, so only messageLength bytes are copied.
						stream.Write(messageBuffer.GetBuffer(), 0, (int)messageLength);
					}
				}
				if (instance.hasTroopCount()) {
					stream.WriteByte(32);
					ProtocolParser.WriteUInt64(stream, (ulong)instance.TroopCount);
				}
				if (instance.hasMissionType()) {
					stream.WriteByte(40);
					ProtocolParser.WriteUInt64(stream, (ulong)instance.MissionType);
				}
			}
		}

		/// <summary>
		/// ToArray copies just the written bytes, giving a message with no length prefix.
		/// </summary>
		public static byte[] SerializeToBytes(BattleFailReport instance) {
			MemoryStream memoryStream = new MemoryStream();
			Serialize(memoryStream, instance);
			return memoryStream.ToArray();
		}

		/// <summary>
		/// Writes the body's byte count as a varint ahead of the body, the form
		/// DeserializeLengthDelimited reads back.
		/// </summary>
		public static void SerializeLengthDelimited(Stream stream, BattleFailReport instance) {
			byte[] data = SerializeToBytes(instance);
			ProtocolParser.WriteUInt32(stream, (uint)data.Length);
			stream.Write(data, 0, data.Length);
		}

		public class Builder {
			private BattleFailReport pSuper;

			public Builder(BattleFailReport _pSuper) {
				pSuper = _pSuper;
			}

			public BattleFailReport build() {
				return pSuper;
			}

			public byte[] toByteArray() {
				return BattleFailReport.SerializeToBytes(pSuper);
			}

			public BattleFailReport.Builder setAttackerCityId(int _AttackerCityId) {
				pSuper.AttackerCityId = _AttackerCityId;
				return this;
			}

			public bool hasAttackerCityId() {
				return pSuper._hasAttackerCityId;
			}

			public BattleFailReport.Builder clearAttackerCityId() {
				// Only the flag is reset. The stored value stays and the getter still returns it,
				// but Serialize leaves the field out.
				pSuper._hasAttackerCityId = false;
				return this;
			}

			public BattleFailReport.Builder setDefenderCityId(int _DefenderCityId) {
				pSuper.DefenderCityId = _DefenderCityId;
				return this;
			}

			public bool hasDefenderCityId() {
				return pSuper._hasDefenderCityId;
			}

			public BattleFailReport.Builder clearDefenderCityId() {
				pSuper._hasDefenderCityId = false;
				return this;
			}

			/// <summary>
			/// Appends to the list already held. A clearBonuses empties it first.
			/// </summary>
			public BattleFailReport.Builder addBonuses(ReportBonusRecord msg) {
				pSuper.Bonuses.Add(msg);
				pSuper._hasBonuses = true;
				return this;
			}

			public bool hasBonuses() {
				return pSuper._hasBonuses;
			}

			/// <summary>
			/// Empties the list and resets the flag.
			/// </summary>
			public BattleFailReport.Builder clearBonuses() {
				pSuper.Bonuses.Clear();
				pSuper._hasBonuses = false;
				return this;
			}

			public BattleFailReport.Builder setTroopCount(int _TroopCount) {
				pSuper.TroopCount = _TroopCount;
				return this;
			}

			public bool hasTroopCount() {
				return pSuper._hasTroopCount;
			}

			public BattleFailReport.Builder clearTroopCount() {
				pSuper._hasTroopCount = false;
				return this;
			}

			public BattleFailReport.Builder setMissionType(int _MissionType) {
				pSuper.MissionType = _MissionType;
				return this;
			}

			public bool hasMissionType() {
				return pSuper._hasMissionType;
			}

			public BattleFailReport.Builder clearMissionType() {
				pSuper._hasMissionType = false;
				return this;
			}
		}
	}
}
