/*
 * Holds one battle record as a protocol-buffer message and converts it to and from the wire format
 * through the SilentOrbit ProtocolParser helpers. Each value has a public _has flag that its
 * property setter raises. Serialize writes optional scalars only when their flag is set, but
 * always writes Id and Time and requires the four nested messages to be non-null. The three
 * Deserialize loops read a key, dispatch on its field number and fill an instance through the same
 * setters, passing nested data to ResourceRecord, BattleRecordMember, BattleReceivedMaterials and
 * BattleReceivedRunes. The nested Builder wraps an existing instance rather than copying it, so
 * its set, add and clear calls change that instance directly.
 */
using SilentOrbit.ProtocolBuffers;
using System;
using System.Collections.Generic;
using System.IO;

namespace com.synelix.proto
{
	[System.Serializable]
	public class BattleRecord
	{
		
		
		/// <summary>
		/// Each value field below has a paired _has flag. The flags are public so Builder and the
		/// Deserialize loops can raise or clear them directly, and clearing a flag leaves the old
		/// value in place.
		/// </summary>
		public bool _hasId;
		private int _Id;
		public bool _hasTime;
		private long _Time;
		public bool _hasParentBattle;
		private int _ParentBattle;
		public bool _hasWonSide;
		private int _WonSide;
		public bool _hasMissionType;
		private int _MissionType;
		public bool _hasCityIsRuined;
		private int _CityIsRuined;
		public bool _hasApproval;
		private int _Approval;
		public bool _hasCaptured;
		private int _Captured;
		public bool _hasHappyNewYear;
		private int _HappyNewYear;
		public bool _hasCompanyPvp;
		private int _CompanyPvp;
		public bool _hasGainRes;
		private ResourceRecord _GainRes;
		public bool _hasAttacker;
		private BattleRecordMember _Attacker;
		public bool _hasDefender;
		private BattleRecordMember _Defender;
		public bool _hasWasRes;
		private ResourceRecord _WasRes;
		public bool _hasCapturedGemsJson;
		/// <summary>
		/// String fields start as an empty string rather than null, so their getters return a
		/// usable string for a record that never received them.
		/// </summary>
		private string _CapturedGemsJson = "";
		public bool _hasDiscoveredGemsJson;
		private string _DiscoveredGemsJson = "";
		public bool _hasHouseOfShadowLevel;
		private int _HouseOfShadowLevel;
		public bool _hasReceivedMaterials;
		/// <summary>
		/// The lists are created up front so Add in Builder and Deserialize works on a new
		/// instance. An empty list whose flag is unset contributes nothing to the encoding.
		/// </summary>
		private List<BattleReceivedMaterials> _ReceivedMaterials = new List<BattleReceivedMaterials>();
		public bool _hasReceivedRunes;
		private List<BattleReceivedRunes> _ReceivedRunes = new List<BattleReceivedRunes>();
		public bool _hasFlagsJson;
		private string _FlagsJson = "";
		public bool _hasHeroCaptured;
		bool _HeroCaptured;
		public bool _hasArmyId;
		private int _ArmyId;
		public BattleRecord()
		{
		}
		/// <summary>
		/// Same as Deserialize(byte[]): the whole array is parsed as one message with no length
		/// prefix.
		/// </summary>
		public static BattleRecord fromByteArray(byte[] bytes) {
				return BattleRecord.Deserialize(bytes);
		}
		
		/// <summary>
		/// Starts a Builder on a fresh, empty record; build() later hands back that same object.
		/// </summary>
		public static BattleRecord.Builder newBuilder() {
			return new BattleRecord.Builder( new BattleRecord() );
		}
		/// <summary>
		/// The builder wraps this instance itself, not a copy, so its setters change this record.
		/// </summary>
		public BattleRecord.Builder toBuilder() {
			return new BattleRecord.Builder(this);
		}
		/// <summary>
		/// Encodes through Serialize, so it throws ArgumentNullException when GainRes, Attacker,
		/// Defender or WasRes is null.
		/// </summary>
		public byte[] toByteArray() {
		return BattleRecord.SerializeToBytes(this); }
		
		
		/// <summary>
		/// Setting the property, even to 0, marks the field present; reading the property never
		/// checks the flag.
		/// </summary>
		public int Id { 
			get { return _Id; }
			set { _Id = value; _hasId = true; }
		}
		public bool hasId()
		{
			return _hasId;
		}
		/// <summary>
		/// Unlike the property, getId throws when the field is absent. getTime, getGainRes,
		/// getAttacker, getDefender and getWasRes do the same, while the other getters return the
		/// stored value or its default.
		/// </summary>
		public int getId()
		{
			if(!_hasId)
			{
				throw new global::System.Exception();
			}
			return _Id;
		}
		
		public long Time { 
			get { return _Time; }
			set { _Time = value; _hasTime = true; }
		}
		public bool hasTime()
		{
			return _hasTime;
		}
		public long getTime()
		{
			if(!_hasTime)
			{
				throw new global::System.Exception();
			}
			return _Time;
		}
		
		public int ParentBattle { 
			get { return _ParentBattle; }
			set { _ParentBattle = value; _hasParentBattle = true; }
		}
		public bool hasParentBattle()
		{
			return _hasParentBattle;
		}
		/// <summary>
		/// Returns 0 when ParentBattle was never set; call hasParentBattle to tell that from a real
		/// 0.
		/// </summary>
		public int getParentBattle()
		{
			return _ParentBattle;
		}
		
		public int WonSide { 
			get { return _WonSide; }
			set { _WonSide = value; _hasWonSide = true; }
		}
		public bool hasWonSide()
		{
			return _hasWonSide;
		}
		public int getWonSide()
		{
			return _WonSide;
		}
		
		public int MissionType { 
			get { return _MissionType; }
			set { _MissionType = value; _hasMissionType = true; }
		}
		public bool hasMissionType()
		{
			return _hasMissionType;
		}
		public int getMissionType()
		{
			return _MissionType;
		}
		
		public int CityIsRuined { 
			get { return _CityIsRuined; }
			set { _CityIsRuined = value; _hasCityIsRuined = true; }
		}
		public bool hasCityIsRuined()
		{
			return _hasCityIsRuined;
		}
		public int getCityIsRuined()
		{
			return _CityIsRuined;
		}
		
		public int Approval { 
			get { return _Approval; }
			set { _Approval = value; _hasApproval = true; }
		}
		public bool hasApproval()
		{
			return _hasApproval;
		}
		public int getApproval()
		{
			return _Approval;
		}
		
		public int Captured { 
			get { return _Captured; }
			set { _Captured = value; _hasCaptured = true; }
		}
		public bool hasCaptured()
		{
			return _hasCaptured;
		}
		public int getCaptured()
		{
			return _Captured;
		}
		
		public int HappyNewYear { 
			get { return _HappyNewYear; }
			set { _HappyNewYear = value; _hasHappyNewYear = true; }
		}
		public bool hasHappyNewYear()
		{
			return _hasHappyNewYear;
		}
		public int getHappyNewYear()
		{
			return _HappyNewYear;
		}
		
		public int CompanyPvp { 
			get { return _CompanyPvp; }
			set { _CompanyPvp = value; _hasCompanyPvp = true; }
		}
		public bool hasCompanyPvp()
		{
			return _hasCompanyPvp;
		}
		public int getCompanyPvp()
		{
			return _CompanyPvp;
		}
		
		/// <summary>
		/// Assigning null still sets _hasGainRes. Serialize tests this reference for null rather
		/// than testing the flag.
		/// </summary>
		public ResourceRecord GainRes { 
			get { return _GainRes; }
			set { _GainRes = value; _hasGainRes = true; }
		}
		public bool hasGainRes()
		{
			return _hasGainRes;
		}
		public ResourceRecord getGainRes()
		{
			if(!_hasGainRes)
			{
				throw new global::System.Exception();
			}
			return _GainRes;
		}
		
		public BattleRecordMember Attacker { 
			get { return _Attacker; }
			set { _Attacker = value; _hasAttacker = true; }
		}
		public bool hasAttacker()
		{
			return _hasAttacker;
		}
		public BattleRecordMember getAttacker()
		{
			if(!_hasAttacker)
			{
				throw new global::System.Exception();
			}
			return _Attacker;
		}
		
		public BattleRecordMember Defender { 
			get { return _Defender; }
			set { _Defender = value; _hasDefender = true; }
		}
		public bool hasDefender()
		{
			return _hasDefender;
		}
		public BattleRecordMember getDefender()
		{
			if(!_hasDefender)
			{
				throw new global::System.Exception();
			}
			return _Defender;
		}
		
		public ResourceRecord WasRes { 
			get { return _WasRes; }
			set { _WasRes = value; _hasWasRes = true; }
		}
		public bool hasWasRes()
		{
			return _hasWasRes;
		}
		public ResourceRecord getWasRes()
		{
			if(!_hasWasRes)
			{
				throw new global::System.Exception();
			}
			return _WasRes;
		}
		
		public string CapturedGemsJson { 
			get { return _CapturedGemsJson; }
			set { _CapturedGemsJson = value; _hasCapturedGemsJson = true; }
		}
		public bool hasCapturedGemsJson()
		{
			return _hasCapturedGemsJson;
		}
		public string getCapturedGemsJson()
		{
			return _CapturedGemsJson;
		}
		
		public string DiscoveredGemsJson { 
			get { return _DiscoveredGemsJson; }
			set { _DiscoveredGemsJson = value; _hasDiscoveredGemsJson = true; }
		}
		public bool hasDiscoveredGemsJson()
		{
			return _hasDiscoveredGemsJson;
		}
		public string getDiscoveredGemsJson()
		{
			return _DiscoveredGemsJson;
		}
		
		public int HouseOfShadowLevel { 
			get { return _HouseOfShadowLevel; }
			set { _HouseOfShadowLevel = value; _hasHouseOfShadowLevel = true; }
		}
		public bool hasHouseOfShadowLevel()
		{
			return _hasHouseOfShadowLevel;
		}
		public int getHouseOfShadowLevel()
		{
			return _HouseOfShadowLevel;
		}
		
		/// <summary>
		/// Replacing the list marks it present even when the new list is empty.
		/// </summary>
		public List<BattleReceivedMaterials> ReceivedMaterials { 
			get { return _ReceivedMaterials; }
			set { _ReceivedMaterials = value; _hasReceivedMaterials = true; }
		}
		public bool hasReceivedMaterials()
		{
			return _hasReceivedMaterials;
		}
		public List<BattleReceivedMaterials> getReceivedMaterials()
		{
			return _ReceivedMaterials;
		}
		
		public List<BattleReceivedRunes> ReceivedRunes { 
			get { return _ReceivedRunes; }
			set { _ReceivedRunes = value; _hasReceivedRunes = true; }
		}
		public bool hasReceivedRunes()
		{
			return _hasReceivedRunes;
		}
		public List<BattleReceivedRunes> getReceivedRunes()
		{
			return _ReceivedRunes;
		}
		
		public string FlagsJson { 
			get { return _FlagsJson; }
			set { _FlagsJson = value; _hasFlagsJson = true; }
		}
		public bool hasFlagsJson()
		{
			return _hasFlagsJson;
		}
		public string getFlagsJson()
		{
			return _FlagsJson;
		}
		
		public bool HeroCaptured { 
			get { return _HeroCaptured; }
			set { _HeroCaptured = value; _hasHeroCaptured = true; }
		}
		public bool hasHeroCaptured()
		{
			return _hasHeroCaptured;
		}
		public bool getHeroCaptured()
		{
			return _HeroCaptured;
		}
		
		public int ArmyId { 
			get { return _ArmyId; }
			set { _ArmyId = value; _hasArmyId = true; }
		}
		public bool hasArmyId()
		{
			return _hasArmyId;
		}
		public int getArmyId()
		{
			return _ArmyId;
		}
		
		/// <summary>
		/// Reads until the stream ends, so the stream must hold this one message and nothing after
		/// it.
		/// </summary>
		public static BattleRecord Deserialize(System.IO.Stream stream)
		{
			BattleRecord instance = new BattleRecord();
			BattleRecord.Deserialize(stream, instance);
			return instance;
		}
		/// <summary>
		/// Expects a varint byte count before the message, in the format SerializeLengthDelimited
		/// writes.
		/// </summary>
		public static BattleRecord DeserializeLengthDelimited(System.IO.Stream stream)
		{
			BattleRecord instance = new BattleRecord();
			BattleRecord.DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		/// <summary>
		/// For a caller that already knows the message size; no prefix is read from the stream.
		/// </summary>
		public static BattleRecord DeserializeLength(System.IO.Stream stream, int length)
		{
			BattleRecord instance = new BattleRecord();
			BattleRecord.DeserializeLength(stream, length, instance);
			return instance;
		}
		/// <summary>
		/// The MemoryStream covers the whole buffer, so every byte is parsed as part of this
		/// message.
		/// </summary>
		public static BattleRecord Deserialize(byte[] buffer)
		{
			BattleRecord instance = new BattleRecord();
			using (var ms = new System.IO.MemoryStream(buffer))
				BattleRecord.Deserialize(ms, instance);
			return instance;
		}
		/// <summary>
		/// Merges into an existing instance. Scalars present in the buffer overwrite old values,
		/// nested messages are filled in place, and repeated entries are appended to whatever the
		/// lists already hold.
		/// </summary>
		public static BattleRecord Deserialize(byte[] buffer, BattleRecord instance)
		{
			using (var ms = new System.IO.MemoryStream(buffer))
				BattleRecord.Deserialize(ms, instance);
			return instance;
		}
		public static BattleRecord Deserialize(System.IO.Stream stream, BattleRecord instance)
		{
			// Lists may have been set to null through the properties, and recreating them lets the
			// repeated-field cases call Add without a null check. Because this goes through the
			// setter, it also raises the _has flag for that list.
			if(instance.ReceivedMaterials == null)
				instance.ReceivedMaterials = new List<BattleReceivedMaterials>();
			if(instance.ReceivedRunes == null)
				instance.ReceivedRunes = new List<BattleReceivedRunes>();
			// Each pass reads one key and then its value. The loop stops only at end of stream or
			// when an exception is thrown.
			while (true)
			{
				// A -1 from ReadByte here, between fields, is taken as the normal end of the
				// message.
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
				// Keys for fields 1 to 15 fit in one byte, computed as field number times 8 plus
				// wire type, so those keys are matched on the raw byte. For example, 8 is field 1
				// as a varint (1*8+0) and 90 is field 11 as length-delimited (11*8+2).
				switch (keyByte)
				{
					case 8:
						// Varints are read as 64 bits and narrowed. A negative int written as ten
						// bytes, such as -1 sent as 0xFFFFFFFFFFFFFFFF, becomes -1 again after the
						// (int) cast.
						instance.Id = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 16:
						// Time keeps all 64 bits, so the cast to long restores any value Serialize
						// wrote.
						instance.Time = (long)ProtocolParser.ReadUInt64(stream);
						continue;
					case 24:
						instance.ParentBattle = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 32:
						instance.WonSide = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 40:
						instance.MissionType = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 48:
						instance.CityIsRuined = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 56:
						instance.Approval = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 64:
						instance.Captured = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 72:
						instance.HappyNewYear = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 80:
						instance.CompanyPvp = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 90:
						// A nested message that is already present is filled in place rather than
						// replaced. A repeated occurrence in the stream, or a reused instance,
						// therefore combines the old and new contents.
						if(instance.GainRes == null)
							instance.GainRes = ResourceRecord.DeserializeLengthDelimited(stream);
						else
							ResourceRecord.DeserializeLengthDelimited(stream, instance.GainRes);
						continue;
					case 98:
						if(instance.Attacker == null)
							instance.Attacker = BattleRecordMember.DeserializeLengthDelimited(stream);
						else
							BattleRecordMember.DeserializeLengthDelimited(stream, instance.Attacker);
						continue;
					case 106:
						if(instance.Defender == null)
							instance.Defender = BattleRecordMember.DeserializeLengthDelimited(stream);
						else
							BattleRecordMember.DeserializeLengthDelimited(stream, instance.Defender);
						continue;
					case 114:
						if(instance.WasRes == null)
							instance.WasRes = ResourceRecord.DeserializeLengthDelimited(stream);
						else
							ResourceRecord.DeserializeLengthDelimited(stream, instance.WasRes);
						continue;
					case 122:
						// 122 is field 15 as length-delimited (15*8+2), the last field whose key
						// fits in a single byte.
						instance.CapturedGemsJson = ProtocolParser.ReadString(stream);
						continue;
					default:
						// Any other byte starts a multi-byte or unexpected key. ReadKey takes the
						// byte already read, reads the rest, and returns the field number and wire
						// type.
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						switch (key.Field)
						{
							// A valid key never has field 0, so this case signals a stream that is
							// out of step.
							case 0:
								throw new global::System.Exception("Invalid field id: 0, something went wrong in the stream");
							// Fields 16 to 22 are handled here because their keys take two bytes.
							// Each is read only when the wire type matches the one Serialize
							// writes for it.
							case 16:
								if(key.WireType != Wire.LengthDelimited)
									break;
								instance.DiscoveredGemsJson = ProtocolParser.ReadString(stream);
								continue;
							case 17:
								if(key.WireType != Wire.Varint)
									break;
								instance.HouseOfShadowLevel = (int)ProtocolParser.ReadUInt64(stream);
								continue;
							case 18:
								if(key.WireType != Wire.LengthDelimited)
									break;
								// Each occurrence of field 18 is one list entry, parsed from its
								// own length prefix and appended. The flag is set directly because
								// Add does not go through the property setter.
								instance.ReceivedMaterials.Add(BattleReceivedMaterials.DeserializeLengthDelimited(stream));
								instance._hasReceivedMaterials = true;
								continue;
							case 19:
								if(key.WireType != Wire.LengthDelimited)
									break;
								instance.ReceivedRunes.Add(BattleReceivedRunes.DeserializeLengthDelimited(stream));
								instance._hasReceivedRunes = true;
								continue;
							case 20:
								if(key.WireType != Wire.LengthDelimited)
									break;
								instance.FlagsJson = ProtocolParser.ReadString(stream);
								continue;
							case 21:
								if(key.WireType != Wire.Varint)
									break;
								// HeroCaptured is encoded as a varint and read back with ReadBool.
								instance.HeroCaptured = ProtocolParser.ReadBool(stream);
								continue;
							case 22:
								if(key.WireType != Wire.Varint)
									break;
								instance.ArmyId = (int)ProtocolParser.ReadUInt64(stream);
								continue;
							default:
								// Unknown fields are skipped according to their wire type, so data
								// from fields this class doesn't know does not stop the parse.
								ProtocolParser.SkipKey(stream, key);
								break;
						}
						// This break only leaves the outer switch; the while loop then reads the
						// next key.
						break;
				}
			}
			
			
			return instance;
		}
		

		/// <summary>
		/// Handles fields the same way as Deserialize, but stops at a length prefix instead of at
		/// end of stream. It reads stream.Position, so the stream must support that property.
		/// </summary>
		public static BattleRecord DeserializeLengthDelimited(Stream stream, BattleRecord instance)
		{
			if(instance.ReceivedMaterials == null)
				instance.ReceivedMaterials = new List<BattleReceivedMaterials>();
			if(instance.ReceivedRunes == null)
				instance.ReceivedRunes = new List<BattleReceivedRunes>();
			long limit = ProtocolParser.ReadUInt32(stream);
			// The limit is measured from the position after the prefix. For example, a prefix of
			// 40 read ending at Position 100 gives a limit of 140, and parsing stops once Position
			// reaches 140.
			limit += stream.Position;
			while (stream.Position < limit)
			{
				int keyByte = stream.ReadByte();
				// Inside the bounded range, end of stream means the prefix promised more bytes
				// than exist, so this throws instead of ending quietly.
				if (keyByte == -1)
					throw new EndOfStreamException();
				switch (keyByte)
				{
					case 8:
						instance.Id = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 16:
						instance.Time = (long)ProtocolParser.ReadUInt64(stream);
						continue;
					case 24:
						instance.ParentBattle = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 32:
						instance.WonSide = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 40:
						instance.MissionType = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 48:
						instance.CityIsRuined = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 56:
						instance.Approval = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 64:
						instance.Captured = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 72:
						instance.HappyNewYear = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 80:
						instance.CompanyPvp = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 90:
						if(instance.GainRes == null)
							instance.GainRes = ResourceRecord.DeserializeLengthDelimited(stream);
						else
							ResourceRecord.DeserializeLengthDelimited(stream, instance.GainRes);
						continue;
					case 98:
						if(instance.Attacker == null)
							instance.Attacker = BattleRecordMember.DeserializeLengthDelimited(stream);
						else
							BattleRecordMember.DeserializeLengthDelimited(stream, instance.Attacker);
						continue;
					case 106:
						if(instance.Defender == null)
							instance.Defender = BattleRecordMember.DeserializeLengthDelimited(stream);
						else
							BattleRecordMember.DeserializeLengthDelimited(stream, instance.Defender);
						continue;
					case 114:
						if(instance.WasRes == null)
							instance.WasRes = ResourceRecord.DeserializeLengthDelimited(stream);
						else
							ResourceRecord.DeserializeLengthDelimited(stream, instance.WasRes);
						continue;
					case 122:
						instance.CapturedGemsJson = ProtocolParser.ReadString(stream);
						continue;
					default:
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						switch (key.Field)
						{
							case 0:
								throw new global::System.Exception("Invalid field id: 0, something went wrong in the stream");
							case 16:
								if(key.WireType != Wire.LengthDelimited)
									break;
								instance.DiscoveredGemsJson = ProtocolParser.ReadString(stream);
								continue;
							case 17:
								if(key.WireType != Wire.Varint)
									break;
								instance.HouseOfShadowLevel = (int)ProtocolParser.ReadUInt64(stream);
								continue;
							case 18:
								if(key.WireType != Wire.LengthDelimited)
									break;
								instance.ReceivedMaterials.Add(BattleReceivedMaterials.DeserializeLengthDelimited(stream));
								instance._hasReceivedMaterials = true;
								continue;
							case 19:
								if(key.WireType != Wire.LengthDelimited)
									break;
								instance.ReceivedRunes.Add(BattleReceivedRunes.DeserializeLengthDelimited(stream));
								instance._hasReceivedRunes = true;
								continue;
							case 20:
								if(key.WireType != Wire.LengthDelimited)
									break;
								instance.FlagsJson = ProtocolParser.ReadString(stream);
								continue;
							case 21:
								if(key.WireType != Wire.Varint)
									break;
								instance.HeroCaptured = ProtocolParser.ReadBool(stream);
								continue;
							case 22:
								if(key.WireType != Wire.Varint)
									break;
								instance.ArmyId = (int)ProtocolParser.ReadUInt64(stream);
								continue;
							default:
								ProtocolParser.SkipKey(stream, key);
								break;
						}
						break;
				}
			}
			
			// A last field whose value runs past the limit leaves Position beyond it. That case is
			// rejected here instead of being accepted as a complete message.
			if(stream.Position != limit)
				throw new global::System.InvalidOperationException("Read past max limit");
			
			return instance;
		}
		
		/// <summary>
		/// Like DeserializeLengthDelimited, but the byte count comes from the caller instead of
		/// from the stream.
		/// </summary>
		public static BattleRecord DeserializeLength(Stream stream, int length, BattleRecord instance)
		{
			if(instance.ReceivedMaterials == null)
				instance.ReceivedMaterials = new List<BattleReceivedMaterials>();
			if(instance.ReceivedRunes == null)
				instance.ReceivedRunes = new List<BattleReceivedRunes>();
			// For example, length 25 at Position 300 parses bytes 300 to 324 and must finish
			// exactly at 325.
			long limit = stream.Position + length;
			while (stream.Position < limit)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new EndOfStreamException();
				switch (keyByte)
				{
					case 8:
						instance.Id = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 16:
						instance.Time = (long)ProtocolParser.ReadUInt64(stream);
						continue;
					case 24:
						instance.ParentBattle = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 32:
						instance.WonSide = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 40:
						instance.MissionType = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 48:
						instance.CityIsRuined = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 56:
						instance.Approval = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 64:
						instance.Captured = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 72:
						instance.HappyNewYear = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 80:
						instance.CompanyPvp = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 90:
						if(instance.GainRes == null)
							instance.GainRes = ResourceRecord.DeserializeLengthDelimited(stream);
						else
							ResourceRecord.DeserializeLengthDelimited(stream, instance.GainRes);
						continue;
					case 98:
						if(instance.Attacker == null)
							instance.Attacker = BattleRecordMember.DeserializeLengthDelimited(stream);
						else
							BattleRecordMember.DeserializeLengthDelimited(stream, instance.Attacker);
						continue;
					case 106:
						if(instance.Defender == null)
							instance.Defender = BattleRecordMember.DeserializeLengthDelimited(stream);
						else
							BattleRecordMember.DeserializeLengthDelimited(stream, instance.Defender);
						continue;
					case 114:
						if(instance.WasRes == null)
							instance.WasRes = ResourceRecord.DeserializeLengthDelimited(stream);
						else
							ResourceRecord.DeserializeLengthDelimited(stream, instance.WasRes);
						continue;
					case 122:
						instance.CapturedGemsJson = ProtocolParser.ReadString(stream);
						continue;
					default:
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						switch (key.Field)
						{
							case 0:
								throw new global::System.Exception("Invalid field id: 0, something went wrong in the stream");
							case 16:
								if(key.WireType != Wire.LengthDelimited)
									break;
								instance.DiscoveredGemsJson = ProtocolParser.ReadString(stream);
								continue;
							case 17:
								if(key.WireType != Wire.Varint)
									break;
								instance.HouseOfShadowLevel = (int)ProtocolParser.ReadUInt64(stream);
								continue;
							case 18:
								if(key.WireType != Wire.LengthDelimited)
									break;
								instance.ReceivedMaterials.Add(BattleReceivedMaterials.DeserializeLengthDelimited(stream));
								instance._hasReceivedMaterials = true;
								continue;
							case 19:
								if(key.WireType != Wire.LengthDelimited)
									break;
								instance.ReceivedRunes.Add(BattleReceivedRunes.DeserializeLengthDelimited(stream));
								instance._hasReceivedRunes = true;
								continue;
							case 20:
								if(key.WireType != Wire.LengthDelimited)
									break;
								instance.FlagsJson = ProtocolParser.ReadString(stream);
								continue;
							case 21:
								if(key.WireType != Wire.Varint)
									break;
								instance.HeroCaptured = ProtocolParser.ReadBool(stream);
								continue;
							case 22:
								if(key.WireType != Wire.Varint)
									break;
								instance.ArmyId = (int)ProtocolParser.ReadUInt64(stream);
								continue;
							default:
								ProtocolParser.SkipKey(stream, key);
								break;
						}
						break;
				}
			}
			
			if(stream.Position != limit)
				throw new global::System.InvalidOperationException("Read past max limit");
			
			return instance;
		}
		
		/// <summary>
		/// Writes fields in ascending field-number order. If a required nested message is null, the
		/// ArgumentNullException comes partway through, after the earlier fields are already on the
		/// stream.
		/// </summary>
		public static void Serialize(System.IO.Stream stream, BattleRecord instance)
		{
			// One scratch MemoryStream is reused for every nested message. Each message is encoded
			// into it first so that its byte length can be written as a prefix ahead of its bytes.
			using (var msField = new MemoryStream(0))
			{
				stream.WriteByte(8);
				// Id and Time are written whatever their flags say. Casting an int to ulong
				// sign-extends, so a negative Id takes ten varint bytes, and Deserialize's (int)
				// cast recovers it.
				ProtocolParser.WriteUInt64(stream, (ulong)instance.Id);
				stream.WriteByte(16);
				ProtocolParser.WriteUInt64(stream, (ulong)instance.Time);
				// Optional scalars are skipped when their flag is clear, so a cleared field is
				// left out even though its value stays in the object.
				if(instance.hasParentBattle())
				{
					stream.WriteByte(24);
					ProtocolParser.WriteUInt64(stream, (ulong)instance.ParentBattle);
				}
				if(instance.hasWonSide())
				{
					stream.WriteByte(32);
					ProtocolParser.WriteUInt64(stream, (ulong)instance.WonSide);
				}
				if(instance.hasMissionType())
				{
					stream.WriteByte(40);
					ProtocolParser.WriteUInt64(stream, (ulong)instance.MissionType);
				}
				if(instance.hasCityIsRuined())
				{
					stream.WriteByte(48);
					ProtocolParser.WriteUInt64(stream, (ulong)instance.CityIsRuined);
				}
				if(instance.hasApproval())
				{
					stream.WriteByte(56);
					ProtocolParser.WriteUInt64(stream, (ulong)instance.Approval);
				}
				if(instance.hasCaptured())
				{
					stream.WriteByte(64);
					ProtocolParser.WriteUInt64(stream, (ulong)instance.Captured);
				}
				if(instance.hasHappyNewYear())
				{
					stream.WriteByte(72);
					ProtocolParser.WriteUInt64(stream, (ulong)instance.HappyNewYear);
				}
				if(instance.hasCompanyPvp())
				{
					stream.WriteByte(80);
					ProtocolParser.WriteUInt64(stream, (ulong)instance.CompanyPvp);
				}
				// Required nested messages are checked by reference, not by _hasGainRes, so
				// clearGainRes alone does not stop GainRes from being written.
				if(instance.GainRes == null)
					throw new global::System.ArgumentNullException("GainRes", "Required by proto specification.");
				stream.WriteByte(90);
				
				// SetLength(0) resets the scratch stream before each use so that no bytes from the
				// previous message are included.
				msField.SetLength(0);
				ResourceRecord.Serialize(msField, instance.GainRes);
				uint msFieldLength = (uint)msField.Length;
				ProtocolParser.WriteUInt32(stream, msFieldLength);
				// GetBuffer returns the internal array, which can be longer than the data, so only
				// msFieldLength bytes are copied.
				stream.Write(msField.GetBuffer(), 0, (int)msFieldLength);
				if(instance.Attacker == null)
					throw new global::System.ArgumentNullException("Attacker", "Required by proto specification.");
				stream.WriteByte(98);
				
				msField.SetLength(0);
				BattleRecordMember.Serialize(msField, instance.Attacker);
				uint AttackerLength = (uint)msField.Length;
				ProtocolParser.WriteUInt32(stream, AttackerLength);
				stream.Write(msField.GetBuffer(), 0, (int)AttackerLength);
				if(instance.Defender == null)
					throw new global::System.ArgumentNullException("Defender", "Required by proto specification.");
				stream.WriteByte(106);
				
				msField.SetLength(0);
				BattleRecordMember.Serialize(msField, instance.Defender);
				uint DefenderLength = (uint)msField.Length;
				ProtocolParser.WriteUInt32(stream, DefenderLength);
				stream.Write(msField.GetBuffer(), 0, (int)DefenderLength);
				if(instance.WasRes == null)
					throw new global::System.ArgumentNullException("WasRes", "Required by proto specification.");
				stream.WriteByte(114);
				
				msField.SetLength(0);
				ResourceRecord.Serialize(msField, instance.WasRes);
				uint WasResLength = (uint)msField.Length;
				ProtocolParser.WriteUInt32(stream, WasResLength);
				stream.Write(msField.GetBuffer(), 0, (int)WasResLength);
				// Strings are written as UTF-8 bytes with a length prefix through WriteBytes.
				if(instance.hasCapturedGemsJson())
				{
					stream.WriteByte(122);
					ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.CapturedGemsJson));
				}
				if(instance.hasDiscoveredGemsJson())
				{
					// Field 16 needs a two-byte key: 16*8+2 is 130, which as a varint is 0x82
					// 0x01, hence 130 and then 1. The later fields follow the same pattern; for
					// example, field 17 as a varint is 136 and then 1.
					stream.WriteByte(130);
					stream.WriteByte(1);
					ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.DiscoveredGemsJson));
				}
				if(instance.hasHouseOfShadowLevel())
				{
					stream.WriteByte(136);
					stream.WriteByte(1);
					ProtocolParser.WriteUInt64(stream, (ulong)instance.HouseOfShadowLevel);
				}
				// Each list entry is written as its own field-18 record with its own length, which
				// is how Deserialize rebuilds the list by appending.
				if(instance.hasReceivedMaterials())
					foreach(var element in instance.ReceivedMaterials)
					{
						stream.WriteByte(146);
						stream.WriteByte(1);
						msField.SetLength(0);
						BattleReceivedMaterials.Serialize(msField, element);
						uint ReceivedMaterialsLength = (uint)msField.Length;
						ProtocolParser.WriteUInt32(stream, ReceivedMaterialsLength);
						stream.Write(msField.GetBuffer(), 0, (int)ReceivedMaterialsLength);
					}
				if(instance.hasReceivedRunes())
					foreach(var element in instance.ReceivedRunes)
					{
						// Field 19 as length-delimited gives 19*8+2 = 154, followed by the
						// continuation byte 1.
						stream.WriteByte(154);
						stream.WriteByte(1);
						msField.SetLength(0);
						BattleReceivedRunes.Serialize(msField, element);
						uint ReceivedRunesLength = (uint)msField.Length;
						ProtocolParser.WriteUInt32(stream, ReceivedRunesLength);
						stream.Write(msField.GetBuffer(), 0, (int)ReceivedRunesLength);
					}
				if(instance.hasFlagsJson())
				{
					stream.WriteByte(162);
					stream.WriteByte(1);
					ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.FlagsJson));
				}
				if(instance.hasHeroCaptured())
				{
					stream.WriteByte(168);
					stream.WriteByte(1);
					ProtocolParser.WriteBool(stream, instance.HeroCaptured);
				}
				if(instance.hasArmyId())
				{
					// ArmyId is field 22 as a varint, so its key is 22*8+0 = 176, followed by 1.
					stream.WriteByte(176);
					stream.WriteByte(1);
					ProtocolParser.WriteUInt64(stream, (ulong)instance.ArmyId);
				}
			}
		}
		/// <summary>
		/// Encodes into a growable MemoryStream and returns a copy trimmed to the written length
		/// through ToArray.
		/// </summary>
		public static byte[] SerializeToBytes(BattleRecord instance)
		{
			System.IO.MemoryStream ms = new System.IO.MemoryStream();
			BattleRecord.Serialize(ms, instance);
			return ms.ToArray();
		}
		/// <summary>
		/// Encodes the whole message first because the length prefix must come before it.
		/// DeserializeLengthDelimited reads this format back.
		/// </summary>
		public static void SerializeLengthDelimited(System.IO.Stream stream, BattleRecord instance)
		{
			byte[] buffer = BattleRecord.SerializeToBytes(instance);
			uint length = (uint)buffer.Length;
			ProtocolParser.WriteUInt32(stream, length);
			stream.Write(buffer, 0, buffer.Length);
		}

		/// <summary>
		/// Chainable setters over one BattleRecord; each set, add and clear method returns the
		/// builder.
		/// </summary>
		public class Builder
		{
			/// <summary>
			/// The record being edited. It is shared with whoever passed it in, so build() and the
			/// original reference see the same changes.
			/// </summary>
			BattleRecord result;
			
			public Builder(BattleRecord instance)
			{
				result = instance;
			}
			
			/// <summary>
			/// Returns the wrapped object, not a copy, without checking that required fields are
			/// present. Later builder calls still change it.
			/// </summary>
			public BattleRecord build()
			{
				return result;
			}
			
			public byte[] toByteArray()
			{
				return BattleRecord.SerializeToBytes( result );
			}
			
			
			/// <summary>
			/// The setters go through the record's properties, so each one marks its field present.
			/// </summary>
			public Builder setId(int val)
			{
				result.Id = val;
				return this;
			}
			public bool hasId()
			{
				return result.hasId();
			}
			/// <summary>
			/// The clear methods for scalars and strings only reset the flag; the old value stays
			/// and the property still returns it. Serialize writes Id whatever this flag says.
			/// </summary>
			public Builder clearId()
			{
				result._hasId = false;
				return this;
			}
			
			public Builder setTime(long val)
			{
				result.Time = val;
				return this;
			}
			public bool hasTime()
			{
				return result.hasTime();
			}
			public Builder clearTime()
			{
				result._hasTime = false;
				return this;
			}
			
			public Builder setParentBattle(int val)
			{
				result.ParentBattle = val;
				return this;
			}
			public bool hasParentBattle()
			{
				return result.hasParentBattle();
			}
			public Builder clearParentBattle()
			{
				result._hasParentBattle = false;
				return this;
			}
			
			public Builder setWonSide(int val)
			{
				result.WonSide = val;
				return this;
			}
			public bool hasWonSide()
			{
				return result.hasWonSide();
			}
			public Builder clearWonSide()
			{
				result._hasWonSide = false;
				return this;
			}
			
			public Builder setMissionType(int val)
			{
				result.MissionType = val;
				return this;
			}
			public bool hasMissionType()
			{
				return result.hasMissionType();
			}
			public Builder clearMissionType()
			{
				result._hasMissionType = false;
				return this;
			}
			
			public Builder setCityIsRuined(int val)
			{
				result.CityIsRuined = val;
				return this;
			}
			public bool hasCityIsRuined()
			{
				return result.hasCityIsRuined();
			}
			public Builder clearCityIsRuined()
			{
				result._hasCityIsRuined = false;
				return this;
			}
			
			public Builder setApproval(int val)
			{
				result.Approval = val;
				return this;
			}
			public bool hasApproval()
			{
				return result.hasApproval();
			}
			public Builder clearApproval()
			{
				result._hasApproval = false;
				return this;
			}
			
			public Builder setCaptured(int val)
			{
				result.Captured = val;
				return this;
			}
			public bool hasCaptured()
			{
				return result.hasCaptured();
			}
			public Builder clearCaptured()
			{
				result._hasCaptured = false;
				return this;
			}
			
			public Builder setHappyNewYear(int val)
			{
				result.HappyNewYear = val;
				return this;
			}
			public bool hasHappyNewYear()
			{
				return result.hasHappyNewYear();
			}
			public Builder clearHappyNewYear()
			{
				result._hasHappyNewYear = false;
				return this;
			}
			
			public Builder setCompanyPvp(int val)
			{
				result.CompanyPvp = val;
				return this;
			}
			public bool hasCompanyPvp()
			{
				return result.hasCompanyPvp();
			}
			public Builder clearCompanyPvp()
			{
				result._hasCompanyPvp = false;
				return this;
			}
			
			public Builder setGainRes(ResourceRecord val)
			{
				result.GainRes = val;
				return this;
			}
			public bool hasGainRes()
			{
				return result.hasGainRes();
			}
			/// <summary>
			/// Only the flag is reset. The ResourceRecord stays referenced and is still serialized,
			/// because Serialize checks for null and not for the flag.
			/// </summary>
			public Builder clearGainRes()
			{
				result._hasGainRes = false;
				return this;
			}
			
			public Builder setAttacker(BattleRecordMember val)
			{
				result.Attacker = val;
				return this;
			}
			public bool hasAttacker()
			{
				return result.hasAttacker();
			}
			public Builder clearAttacker()
			{
				result._hasAttacker = false;
				return this;
			}
			
			public Builder setDefender(BattleRecordMember val)
			{
				result.Defender = val;
				return this;
			}
			public bool hasDefender()
			{
				return result.hasDefender();
			}
			public Builder clearDefender()
			{
				result._hasDefender = false;
				return this;
			}
			
			public Builder setWasRes(ResourceRecord val)
			{
				result.WasRes = val;
				return this;
			}
			public bool hasWasRes()
			{
				return result.hasWasRes();
			}
			public Builder clearWasRes()
			{
				result._hasWasRes = false;
				return this;
			}
			
			public Builder setCapturedGemsJson(string val)
			{
				result.CapturedGemsJson = val;
				return this;
			}
			public bool hasCapturedGemsJson()
			{
				return result.hasCapturedGemsJson();
			}
			public Builder clearCapturedGemsJson()
			{
				result._hasCapturedGemsJson = false;
				return this;
			}
			
			public Builder setDiscoveredGemsJson(string val)
			{
				result.DiscoveredGemsJson = val;
				return this;
			}
			public bool hasDiscoveredGemsJson()
			{
				return result.hasDiscoveredGemsJson();
			}
			public Builder clearDiscoveredGemsJson()
			{
				result._hasDiscoveredGemsJson = false;
				return this;
			}
			
			public Builder setHouseOfShadowLevel(int val)
			{
				result.HouseOfShadowLevel = val;
				return this;
			}
			public bool hasHouseOfShadowLevel()
			{
				return result.hasHouseOfShadowLevel();
			}
			public Builder clearHouseOfShadowLevel()
			{
				result._hasHouseOfShadowLevel = false;
				return this;
			}
			
			public Builder addReceivedMaterials(BattleReceivedMaterials val)
			{
				// This appends to the existing list. clearReceivedMaterials empties it first.
				result.ReceivedMaterials.Add(val);
				result._hasReceivedMaterials = true;
				return this;
			}
			public bool hasReceivedMaterials()
			{
				return result.hasReceivedMaterials();
			}
			/// <summary>
			/// Unlike the scalar clears, this empties the list as well as resetting the flag.
			/// </summary>
			public Builder clearReceivedMaterials()
			{
				result.ReceivedMaterials.Clear();
				result._hasReceivedMaterials = false;
				return this;
			}
			
			/// <summary>
			/// Appends one rune entry; each entry becomes a separate field-19 record when
			/// serialized.
			/// </summary>
			public Builder addReceivedRunes(BattleReceivedRunes val)
			{
				result.ReceivedRunes.Add(val);
				result._hasReceivedRunes = true;
				return this;
			}
			public bool hasReceivedRunes()
			{
				return result.hasReceivedRunes();
			}
			public Builder clearReceivedRunes()
			{
				result.ReceivedRunes.Clear();
				result._hasReceivedRunes = false;
				return this;
			}
			
			public Builder setFlagsJson(string val)
			{
				result.FlagsJson = val;
				return this;
			}
			public bool hasFlagsJson()
			{
				return result.hasFlagsJson();
			}
			public Builder clearFlagsJson()
			{
				result._hasFlagsJson = false;
				return this;
			}
			
			public Builder setHeroCaptured(bool val)
			{
				result.HeroCaptured = val;
				return this;
			}
			public bool hasHeroCaptured()
			{
				return result.hasHeroCaptured();
			}
			/// <summary>
			/// After this call Serialize leaves out HeroCaptured, but the HeroCaptured property
			/// still returns the last value set.
			/// </summary>
			public Builder clearHeroCaptured()
			{
				result._hasHeroCaptured = false;
				return this;
			}
			
			public Builder setArmyId(int val)
			{
				result.ArmyId = val;
				return this;
			}
			public bool hasArmyId()
			{
				return result.hasArmyId();
			}
			/// <summary>
			/// Resets only the presence flag, so field 22 is no longer written while the ArmyId
			/// value remains.
			/// </summary>
			public Builder clearArmyId()
			{
				result._hasArmyId = false;
				return this;
			}
		}
	}
	
}
