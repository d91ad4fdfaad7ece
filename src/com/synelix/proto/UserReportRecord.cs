/*
 * Moves one mail report between protobuf bytes and objects. Deserialize reads keys from a stream
 * into an instance, Serialize writes back the fields that are set, and toByteArray and the
 * byte-array Deserialize wrap both around a MemoryStream. Presence lives in the public _has flags
 * beside the private values: the property setters raise them, and the get methods only read.
 * Deserialize stores through the setters or raises the flag itself, so each field it reads is
 * marked for writing again. Nested messages are read and written by their own types'
 * length-delimited Deserialize and Serialize methods.
 */
using System.Collections.Generic;
using System.IO;
using SilentOrbit.ProtocolBuffers;
namespace com.synelix.proto
{
	#region Messages
	/// <summary>
	/// One report of the player's mail: the server's report id (field 1), the report type (2), its
	/// time (3), the winning side, 1 for the attacker (4), the attacker's and defender's details (5,
	/// 6), the battles fought (7, repeated), and by report type the resource point (8), the trade
	/// (9), the monster attack (10), the reinforcement (11) or the failed mission (12); then whether
	/// it was read (13) or deleted (14), and the side that won the battle (15). Every field is
	/// optional and written only while its flag is set; the property setters raise the flags.
	/// </summary>
	[System.Serializable]
	public class UserReportRecord
	{
		/// <summary>
		/// The flags are public, so a caller can clear one to leave its field out of Serialize
		/// without resetting the value.
		/// </summary>
		public bool _hasReportId;
		private int _ReportId;
		public bool _hasType;
		private int _Type;
		public bool _hasTime;
		private long _Time;
		public bool _hasWinner;
		private int _Winner;
		public bool _hasAttackerInfo;
		private UserReportDetail _AttackerInfo;
		public bool _hasDefenderInfo;
		private UserReportDetail _DefenderInfo;
		public bool _hasBattleRecords;
		/// <summary>
		/// The list starts empty with its flag down. Deserialize appends to it, so reading into a
		/// reused instance adds to the battles already there.
		/// </summary>
		private List<BattleRecord> _BattleRecords = new List<BattleRecord>();
		public bool _hasResourceRecord;
		private ResourcePointRecord _ResourceRecord;
		public bool _hasTradeRecord;
		private TradeRecord _TradeRecord;
		public bool _hasMonsterAttack;
		private MonsterAttack _MonsterAttack;
		public bool _hasReinforceReport;
		private ReportReinforceRecord _ReinforceReport;
		public bool _hasFailReport;
		private BattleFailReport _FailReport;
		public bool _hasRead;
		private int _Read;
		public bool _hasDeleted;
		private int _Deleted;
		public bool _hasWonSide;
		private int _WonSide;

		public int ReportId
		{
			get { return _ReportId; }
			// Any set raises the flag, even to 0 or to the same value, so the field is written
			// from then on.
			set { _ReportId = value; _hasReportId = true; }
		}
		public int getReportId()
		{
			return _ReportId;
		}
		public int Type
		{
			get { return _Type; }
			set { _Type = value; _hasType = true; }
		}
		public int getType()
		{
			return _Type;
		}
		public long Time
		{
			get { return _Time; }
			set { _Time = value; _hasTime = true; }
		}
		public long getTime()
		{
			return _Time;
		}
		public int Winner
		{
			get { return _Winner; }
			set { _Winner = value; _hasWinner = true; }
		}
		public int getWinner()
		{
			return _Winner;
		}
		public UserReportDetail AttackerInfo
		{
			get { return _AttackerInfo; }
			set { _AttackerInfo = value; _hasAttackerInfo = true; }
		}
		/// <summary>
		/// Reports the flag, not whether the value is null: after AttackerInfo = null this still
		/// returns true, while Serialize leaves the field out.
		/// </summary>
		public bool hasAttackerInfo()
		{
			return _hasAttackerInfo;
		}
		public UserReportDetail getAttackerInfo()
		{
			return _AttackerInfo;
		}
		public UserReportDetail DefenderInfo
		{
			get { return _DefenderInfo; }
			set { _DefenderInfo = value; _hasDefenderInfo = true; }
		}
		public UserReportDetail getDefenderInfo()
		{
			return _DefenderInfo;
		}
		public List<BattleRecord> BattleRecords
		{
			get { return _BattleRecords; }
			// Assigning raises the flag even for an empty list, which then writes no battles.
			set { _BattleRecords = value; _hasBattleRecords = true; }
		}
		public List<BattleRecord> getBattleRecords()
		{
			return _BattleRecords;
		}
		public ResourcePointRecord ResourceRecord
		{
			get { return _ResourceRecord; }
			set { _ResourceRecord = value; _hasResourceRecord = true; }
		}
		public TradeRecord TradeRecord
		{
			get { return _TradeRecord; }
			set { _TradeRecord = value; _hasTradeRecord = true; }
		}
		public MonsterAttack MonsterAttack
		{
			get { return _MonsterAttack; }
			set { _MonsterAttack = value; _hasMonsterAttack = true; }
		}
		public ReportReinforceRecord ReinforceReport
		{
			get { return _ReinforceReport; }
			set { _ReinforceReport = value; _hasReinforceReport = true; }
		}
		public BattleFailReport FailReport
		{
			get { return _FailReport; }
			set { _FailReport = value; _hasFailReport = true; }
		}
		public int Read
		{
			get { return _Read; }
			set { _Read = value; _hasRead = true; }
		}
		public int Deleted
		{
			get { return _Deleted; }
			set { _Deleted = value; _hasDeleted = true; }
		}
		public int WonSide
		{
			get { return _WonSide; }
			set { _WonSide = value; _hasWonSide = true; }
		}

		public byte[] toByteArray()
		{
			return UserReportRecord.SerializeToBytes(this);
		}

		public static UserReportRecord Deserialize(byte[] buffer)
		{
			UserReportRecord instance = new UserReportRecord();
			// The whole buffer is taken as one message, because the stream overload reads until
			// the stream ends.
			using (var ms = new MemoryStream(buffer))
				UserReportRecord.Deserialize(ms, instance);
			return instance;
		}

		/// <summary>
		/// Reads until the stream ends, so the stream must hold exactly this one message. A nested
		/// message that comes again is merged into the one already read; each battle adds a record.
		/// Unknown fields are skipped.
		/// </summary>
		public static UserReportRecord Deserialize(Stream stream, UserReportRecord instance)
		{
			while (true)
			{
				// Each case byte is a whole protobuf key, field number times 8 plus wire type,
				// which fits in one byte for fields 1 to 15. For example, 8 is field 1 as a varint
				// (1*8+0), 42 is field 5 length-delimited (5*8+2), and 120 is field 15 as a
				// varint.
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
				switch (keyByte)
				{
					case 8:
						// Varints are read as 64 bits and cast down. A negative int sent as ten
						// bytes comes back to its value, and larger numbers keep only their low 32
						// bits.
						instance.ReportId = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 16:
						instance.Type = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 24:
						instance.Time = (long)ProtocolParser.ReadUInt64(stream);
						continue;
					case 32:
						instance.Winner = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 42:
						// A repeated nested field is read into the object already held, so its
						// fields merge rather than replace. Going through the property the first
						// time also raises the flag.
						if (instance.AttackerInfo == null)
							instance.AttackerInfo = UserReportDetail.DeserializeLengthDelimited(stream);
						else
							UserReportDetail.DeserializeLengthDelimited(stream, instance.AttackerInfo);
						continue;
					case 50:
						if (instance.DefenderInfo == null)
							instance.DefenderInfo = UserReportDetail.DeserializeLengthDelimited(stream);
						else
							UserReportDetail.DeserializeLengthDelimited(stream, instance.DefenderInfo);
						continue;
					case 58:
						// The record goes straight into the private list, so the flag has to be
						// raised by hand.
						instance._BattleRecords.Add(BattleRecord.DeserializeLengthDelimited(stream));
						instance._hasBattleRecords = true;
						continue;
					case 66:
						if (instance.ResourceRecord == null)
							instance.ResourceRecord = ResourcePointRecord.DeserializeLengthDelimited(stream);
						else
							ResourcePointRecord.DeserializeLengthDelimited(stream, instance.ResourceRecord);
						continue;
					case 74:
						if (instance.TradeRecord == null)
							instance.TradeRecord = TradeRecord.DeserializeLengthDelimited(stream);
						else
							TradeRecord.DeserializeLengthDelimited(stream, instance.TradeRecord);
						continue;
					case 82:
						if (instance.MonsterAttack == null)
							instance.MonsterAttack = MonsterAttack.DeserializeLengthDelimited(stream);
						else
							MonsterAttack.DeserializeLengthDelimited(stream, instance.MonsterAttack);
						continue;
					case 90:
						if (instance.ReinforceReport == null)
							instance.ReinforceReport = ReportReinforceRecord.DeserializeLengthDelimited(stream);
						else
							ReportReinforceRecord.DeserializeLengthDelimited(stream, instance.ReinforceReport);
						continue;
					case 98:
						if (instance.FailReport == null)
							instance.FailReport = BattleFailReport.DeserializeLengthDelimited(stream);
						else
							BattleFailReport.DeserializeLengthDelimited(stream, instance.FailReport);
						continue;
					case 104:
						instance.Read = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 112:
						instance.Deleted = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 120:
						instance.WonSide = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					default:
						// Any other key is decoded by ReadKey from this first byte onward,
						// including fields above 15 whose keys take more than one byte, and then
						// skipped whole by its wire type. Field 0 is never valid, so it means the
						// reader has lost its place in the stream.
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						if (key.Field == 0)
							throw new global::System.Exception("Invalid field id: 0, something went wrong in the stream");
						ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}
			return instance;
		}

		/// <summary>
		/// Fields go out in field-number order. Each nested message is written to a scratch stream
		/// first, because its length comes before it; battles are written one key each, not packed.
		/// </summary>
		public static void Serialize(Stream stream, UserReportRecord instance)
		{
			// One scratch stream serves every nested field. SetLength(0) empties it before each
			// write, and GetBuffer returns its backing array without copying, so only the first
			// Length bytes are sent.
			using (var msField = new MemoryStream(0))
			{
				if (instance._hasReportId)
				{
					stream.WriteByte(8);
					// Casting an int to ulong sign-extends it: -1 goes out as 0xFFFFFFFFFFFFFFFF
					// in a ten-byte varint, and the int cast in Deserialize turns it back into -1.
					ProtocolParser.WriteUInt64(stream, (ulong)instance.ReportId);
				}
				if (instance._hasType)
				{
					stream.WriteByte(16);
					ProtocolParser.WriteUInt64(stream, (ulong)instance.Type);
				}
				if (instance._hasTime)
				{
					stream.WriteByte(24);
					ProtocolParser.WriteUInt64(stream, (ulong)instance.Time);
				}
				if (instance._hasWinner)
				{
					stream.WriteByte(32);
					ProtocolParser.WriteUInt64(stream, (ulong)instance.Winner);
				}
				// A nested field needs both its flag and a non-null value, so a raised flag over
				// null writes nothing.
				if (instance._hasAttackerInfo && instance.AttackerInfo != null)
				{
					stream.WriteByte(42);
					msField.SetLength(0);
					UserReportDetail.Serialize(msField, instance.AttackerInfo);
					// The prefix is the nested message's byte count as a varint: a 3-byte detail
					// goes out as 42, 3, then those three bytes.
					ProtocolParser.WriteUInt32(stream, (uint)msField.Length);
					stream.Write(msField.GetBuffer(), 0, (int)msField.Length);
				}
				if (instance._hasDefenderInfo && instance.DefenderInfo != null)
				{
					stream.WriteByte(50);
					msField.SetLength(0);
					UserReportDetail.Serialize(msField, instance.DefenderInfo);
					ProtocolParser.WriteUInt32(stream, (uint)msField.Length);
					stream.Write(msField.GetBuffer(), 0, (int)msField.Length);
				}
				if (instance._hasBattleRecords)
				{
					// Each battle gets its own key 58 and its own length prefix, so a reader
					// rebuilds the list one record at a time.
					foreach (BattleRecord item in instance.BattleRecords)
					{
						stream.WriteByte(58);
						msField.SetLength(0);
						BattleRecord.Serialize(msField, item);
						ProtocolParser.WriteUInt32(stream, (uint)msField.Length);
						stream.Write(msField.GetBuffer(), 0, (int)msField.Length);
					}
				}
				if (instance._hasResourceRecord && instance.ResourceRecord != null)
				{
					stream.WriteByte(66);
					msField.SetLength(0);
					ResourcePointRecord.Serialize(msField, instance.ResourceRecord);
					ProtocolParser.WriteUInt32(stream, (uint)msField.Length);
					stream.Write(msField.GetBuffer(), 0, (int)msField.Length);
				}
				if (instance._hasTradeRecord && instance.TradeRecord != null)
				{
					stream.WriteByte(74);
					msField.SetLength(0);
					TradeRecord.Serialize(msField, instance.TradeRecord);
					ProtocolParser.WriteUInt32(stream, (uint)msField.Length);
					stream.Write(msField.GetBuffer(), 0, (int)msField.Length);
				}
				if (instance._hasMonsterAttack && instance.MonsterAttack != null)
				{
					stream.WriteByte(82);
					msField.SetLength(0);
					MonsterAttack.Serialize(msField, instance.MonsterAttack);
					ProtocolParser.WriteUInt32(stream, (uint)msField.Length);
					stream.Write(msField.GetBuffer(), 0, (int)msField.Length);
				}
				if (instance._hasReinforceReport && instance.ReinforceReport != null)
				{
					stream.WriteByte(90);
					msField.SetLength(0);
					ReportReinforceRecord.Serialize(msField, instance.ReinforceReport);
					ProtocolParser.WriteUInt32(stream, (uint)msField.Length);
					stream.Write(msField.GetBuffer(), 0, (int)msField.Length);
				}
				if (instance._hasFailReport && instance.FailReport != null)
				{
					stream.WriteByte(98);
					msField.SetLength(0);
					BattleFailReport.Serialize(msField, instance.FailReport);
					ProtocolParser.WriteUInt32(stream, (uint)msField.Length);
					stream.Write(msField.GetBuffer(), 0, (int)msField.Length);
				}
				if (instance._hasRead)
				{
					// Read, Deleted and WonSide come after the nested fields to keep field order
					// 13, 14, 15.
					stream.WriteByte(104);
					ProtocolParser.WriteUInt64(stream, (ulong)instance.Read);
				}
				if (instance._hasDeleted)
				{
					stream.WriteByte(112);
					ProtocolParser.WriteUInt64(stream, (ulong)instance.Deleted);
				}
				if (instance._hasWonSide)
				{
					stream.WriteByte(120);
					ProtocolParser.WriteUInt64(stream, (ulong)instance.WonSide);
				}
			}
		}

		public static byte[] SerializeToBytes(UserReportRecord instance)
		{
			using (var ms = new MemoryStream())
			{
				UserReportRecord.Serialize(ms, instance);
				// ToArray copies only the bytes written, without the stream buffer's spare
				// capacity.
				return ms.ToArray();
			}
		}
	}
	#endregion

}
