/*
 * Models a protocol-buffer message of 28 fields: integers, strings, two nested messages and six
 * repeated lists, each paired with a public presence flag. Every property setter stores its value
 * and raises that flag. Serialize writes only flagged fields, in ascending field order, as tag
 * bytes followed by varints, UTF-8 strings or length-prefixed nested messages built through
 * SilentOrbit's ProtocolParser. Each Deserialize overload funnels into one of three parsing loops
 * that match tag bytes and assign through the same setters, so flags end up matching what arrived
 * on the wire. Builder wraps one instance and edits it in place, and its clear methods lower
 * flags.
 */
using System;
using System.Text;
using System.IO;
using System.Collections.Generic;
using SilentOrbit.ProtocolBuffers;
namespace com.synelix.proto
{
	/// <summary>
	/// The Serializable attribute lets runtime serializers that honor it copy every field, presence
	/// flags included, so a copy keeps the distinction between set and unset values.
	/// </summary>
	[global::System.Serializable]
	public class UserReportDetail
	{
		/// <summary>
		/// Each public _has flag records whether its value was assigned by a setter, a builder or
		/// the wire. Serialize checks only these flags, so a value left at its default is still
		/// written while its flag is true, and a changed value is omitted once its flag is lowered.
		/// </summary>
		public bool _hasUserId;
		private int _UserId;
		#region Parameters
		/// <summary>
		/// This non-empty default is what UserName returns before any assignment. It is not
		/// serialized unless something raises _hasUserName.
		/// </summary>
		private string _UserName = "\u003F";
		public bool _hasUserName;
		/// <summary>
		/// UserNameId is a separate integer field (field 3), independent of the UserName string;
		/// the class keeps no link between the two values.
		/// </summary>
		public bool _hasUserNameId;
		private int _UserNameId;
		public bool _hasUserAvatar;
		private int _UserAvatar;
		/// <summary>
		/// Unlike UserName and CityName, ClanName defaults to an empty string, so an unset clan
		/// name reads back as empty rather than as a placeholder.
		/// </summary>
		private string _ClanName = "";
		public bool _hasClanName;
		/// <summary>
		/// Same one-character default as UserName, returned until CityName is set or read from the
		/// wire.
		/// </summary>
		private string _CityName = "\u003F";
		public bool _hasCityName;
		public bool _hasCityNameId;
		private int _CityNameId;
		/// <summary>
		/// Non-zero default returned by MapCoords while _hasMapCoords is false. A caller that reads
		/// only the getter cannot tell this default from a received value, so hasMapCoords is the
		/// reliable check.
		/// </summary>
		private int _MapCoords = 9000900;
		public bool _hasMapCoords;
		/// <summary>
		/// CityState starts at 1 rather than 0, so an unset state and an explicit 1 look alike
		/// unless the flag is checked.
		/// </summary>
		private int _CityState = 1;
		public bool _hasCityState;
		public bool _hasUserVip;
		private int _UserVip;
		public bool _hasUserTitle;
		private int _UserTitle;
		public bool _hasClanId;
		private int _ClanId;
		public bool _hasClanAvatar;
		private int _ClanAvatar;
		public bool _hasCityId;
		private int _CityId;
		public bool _hasInitArmyId;
		private int _InitArmyId;
		/// <summary>
		/// Each repeated field starts as an empty, non-null list, so the builder add methods and
		/// the parsing loops can append to a fresh instance without first creating the list.
		/// </summary>
		private List<proto.CapturedGems> _CapturedGems = new List<proto.CapturedGems>();
		public bool _hasCapturedGems;
		public bool _hasGainRes;
		/// <summary>
		/// Null until GainRes is assigned or parsed. getGainRes refuses to return it while the flag
		/// is false.
		/// </summary>
		private proto.ResourceRecord _GainRes;
		private List<proto.BattleRecordMemberTroop> _Troops = new List<proto.BattleRecordMemberTroop>();
		public bool _hasTroops;
		private List<proto.ReportBonusRecord> _BonusesBuilding = new List<proto.ReportBonusRecord>();
		public bool _hasBonusesBuilding;
		private List<proto.BattleRecordMemberDestruction> _Destruction = new List<proto.BattleRecordMemberDestruction>();
		public bool _hasDestruction;
		/// <summary>
		/// Armies holds whole nested member records, while ArmyId (field 22) is a single integer
		/// stored separately. Nothing here keeps the two consistent.
		/// </summary>
		private List<proto.BattleRecordMember> _Armies = new List<proto.BattleRecordMember>();
		public bool _hasArmies;
		public bool _hasArmyId;
		private int _ArmyId;
		public bool _hasHeroDetails;
		/// <summary>
		/// Null until HeroDetails is assigned or parsed, and guarded by getHeroDetails the same way
		/// as _GainRes.
		/// </summary>
		private proto.BattleHeroDetails _HeroDetails;
		private List<proto.ReportBonusRecord> _BonusesRoom = new List<proto.ReportBonusRecord>();
		public bool _hasBonusesRoom;
		public bool _hasUserGender;
		private int _UserGender;
		public bool _hasCityMainBuildingLevel;
		private int _CityMainBuildingLevel;
		public bool _hasClanBattleRole;
		private int _ClanBattleRole;
		public bool _hasUserCapital;
		private int _UserCapital;
		#endregion
		/// <summary>
		/// A new instance keeps the field initializers above with every flag false, so serializing
		/// it at once produces zero bytes.
		/// </summary>
		public UserReportDetail()
		{
		}
		
		/// <summary>
		/// Delegates to Deserialize(byte[]), which treats the whole array as one message with no
		/// length prefix. Trailing bytes would be parsed as more fields.
		/// </summary>
		public static proto.UserReportDetail fromByteArray(byte[] bytes)
		{
			return UserReportDetail.Deserialize(bytes);
		}
		
		/// <summary>
		/// Starts a builder on a fresh, empty instance. build() later returns that same object, not
		/// a copy.
		/// </summary>
		public static proto.UserReportDetail.Builder newBuilder()
		{
			return new proto.UserReportDetail.Builder(new proto.UserReportDetail());
		}
		
		/// <summary>
		/// The builder wraps this very instance, so every set, add or clear through it changes this
		/// object immediately.
		/// </summary>
		public proto.UserReportDetail.Builder toBuilder()
		{
			return new proto.UserReportDetail.Builder(this);
		}
		
		/// <summary>
		/// Encodes only the flagged fields into a new array of exactly the written length.
		/// </summary>
		public byte[] toByteArray()
		{
			return proto.UserReportDetail.SerializeToBytes(this);
		}
		
		/// <summary>
		/// The setter raises the flag even for 0. After UserId = 0, field 1 is serialized as the
		/// bytes 8, 0, whereas an untouched instance writes nothing for it.
		/// </summary>
		public int UserId
		{
			get { return _UserId; }
			set { _UserId = value; _hasUserId = true; }
		}
		
		/// <summary>
		/// Returns true if UserId has been set or deserialized
		/// </summary>
		public bool hasUserId()
		{
			return _hasUserId;
		}
		
		/// <summary>
		/// Returns the stored value whether or not the flag is set, so an unset field reads as 0.
		/// Unlike getGainRes, it never throws.
		/// </summary>
		public int getUserId()
		{
			return _UserId;
		}
		
		/// <summary>
		/// The getter returns the placeholder default while unset. The setter marks the field
		/// present for any string it receives.
		/// </summary>
		public string UserName
		{
			get { return _UserName; }
			set { _UserName = value; _hasUserName = true; }
		}
		
		/// <summary>
		/// Returns true if UserName has been set or deserialized
		/// </summary>
		public bool hasUserName()
		{
			return _hasUserName;
		}
		
		public string getUserName()
		{
			return _UserName;
		}
		
		public int UserNameId
		{
			get { return _UserNameId; }
			set { _UserNameId = value; _hasUserNameId = true; }
		}
		
		/// <summary>
		/// Returns true if UserNameId has been set or deserialized
		/// </summary>
		public bool hasUserNameId()
		{
			return _hasUserNameId;
		}
		
		public int getUserNameId()
		{
			return _UserNameId;
		}
		
		public int UserAvatar
		{
			get { return _UserAvatar; }
			set { _UserAvatar = value; _hasUserAvatar = true; }
		}
		
		/// <summary>
		/// Returns true if UserAvatar has been set or deserialized
		/// </summary>
		public bool hasUserAvatar()
		{
			return _hasUserAvatar;
		}
		
		public int getUserAvatar()
		{
			return _UserAvatar;
		}
		
		/// <summary>
		/// Setting ClanName to an empty string still raises the flag, so Serialize writes tag 42
		/// with a zero length prefix. That is not the same as leaving the field unset.
		/// </summary>
		public string ClanName
		{
			get { return _ClanName; }
			set { _ClanName = value; _hasClanName = true; }
		}
		
		/// <summary>
		/// Returns true if ClanName has been set or deserialized
		/// </summary>
		public bool hasClanName()
		{
			return _hasClanName;
		}
		
		public string getClanName()
		{
			return _ClanName;
		}
		
		public string CityName
		{
			get { return _CityName; }
			set { _CityName = value; _hasCityName = true; }
		}
		
		/// <summary>
		/// Returns true if CityName has been set or deserialized
		/// </summary>
		public bool hasCityName()
		{
			return _hasCityName;
		}
		
		public string getCityName()
		{
			return _CityName;
		}
		
		public int CityNameId
		{
			get { return _CityNameId; }
			set { _CityNameId = value; _hasCityNameId = true; }
		}
		
		/// <summary>
		/// Returns true if CityNameId has been set or deserialized
		/// </summary>
		public bool hasCityNameId()
		{
			return _hasCityNameId;
		}
		
		public int getCityNameId()
		{
			return _CityNameId;
		}
		
		/// <summary>
		/// Assigning the same value as the default still raises the flag, so the value is then
		/// written explicitly.
		/// </summary>
		public int MapCoords
		{
			get { return _MapCoords; }
			set { _MapCoords = value; _hasMapCoords = true; }
		}
		
		/// <summary>
		/// Returns true if MapCoords has been set or deserialized
		/// </summary>
		public bool hasMapCoords()
		{
			return _hasMapCoords;
		}
		
		public int getMapCoords()
		{
			return _MapCoords;
		}
		
		/// <summary>
		/// As with MapCoords, the getter hides whether 1 came from the default or from the wire.
		/// </summary>
		public int CityState
		{
			get { return _CityState; }
			set { _CityState = value; _hasCityState = true; }
		}
		
		/// <summary>
		/// Returns true if CityState has been set or deserialized
		/// </summary>
		public bool hasCityState()
		{
			return _hasCityState;
		}
		
		public int getCityState()
		{
			return _CityState;
		}
		
		public int UserVip
		{
			get { return _UserVip; }
			set { _UserVip = value; _hasUserVip = true; }
		}
		
		/// <summary>
		/// Returns true if UserVip has been set or deserialized
		/// </summary>
		public bool hasUserVip()
		{
			return _hasUserVip;
		}
		
		public int getUserVip()
		{
			return _UserVip;
		}
		
		public int UserTitle
		{
			get { return _UserTitle; }
			set { _UserTitle = value; _hasUserTitle = true; }
		}
		
		/// <summary>
		/// Returns true if UserTitle has been set or deserialized
		/// </summary>
		public bool hasUserTitle()
		{
			return _hasUserTitle;
		}
		
		public int getUserTitle()
		{
			return _UserTitle;
		}
		
		public int ClanId
		{
			get { return _ClanId; }
			set { _ClanId = value; _hasClanId = true; }
		}
		
		/// <summary>
		/// Returns true if ClanId has been set or deserialized
		/// </summary>
		public bool hasClanId()
		{
			return _hasClanId;
		}
		
		public int getClanId()
		{
			return _ClanId;
		}
		
		public int ClanAvatar
		{
			get { return _ClanAvatar; }
			set { _ClanAvatar = value; _hasClanAvatar = true; }
		}
		
		/// <summary>
		/// Returns true if ClanAvatar has been set or deserialized
		/// </summary>
		public bool hasClanAvatar()
		{
			return _hasClanAvatar;
		}
		
		public int getClanAvatar()
		{
			return _ClanAvatar;
		}
		
		public int CityId
		{
			get { return _CityId; }
			set { _CityId = value; _hasCityId = true; }
		}
		
		/// <summary>
		/// Returns true if CityId has been set or deserialized
		/// </summary>
		public bool hasCityId()
		{
			return _hasCityId;
		}
		
		public int getCityId()
		{
			return _CityId;
		}
		
		/// <summary>
		/// InitArmyId is field 15, the highest number whose tag (120) still fits in one byte.
		/// </summary>
		public int InitArmyId
		{
			get { return _InitArmyId; }
			set { _InitArmyId = value; _hasInitArmyId = true; }
		}
		
		/// <summary>
		/// Returns true if InitArmyId has been set or deserialized
		/// </summary>
		public bool hasInitArmyId()
		{
			return _hasInitArmyId;
		}
		
		public int getInitArmyId()
		{
			return _InitArmyId;
		}
		
		/// <summary>
		/// The setter swaps the whole list reference and raises the flag even when the new list is
		/// empty. Serialize then loops over zero items and writes nothing for field 16 despite the
		/// flag.
		/// </summary>
		public List<proto.CapturedGems> CapturedGems
		{
			get { return _CapturedGems; }
			set { _CapturedGems = value; _hasCapturedGems = true; }
		}
		
		/// <summary>
		/// Returns true if CapturedGems has been set or deserialized
		/// </summary>
		public bool hasCapturedGems()
		{
			return _hasCapturedGems;
		}
		
		public List<proto.CapturedGems> getCapturedGems()
		{
			return _CapturedGems;
		}
		
		/// <summary>
		/// The getter returns whatever reference is stored, including a stale object after
		/// clearGainRes, because clearing lowers only the flag.
		/// </summary>
		public proto.ResourceRecord GainRes
		{
			get { return _GainRes; }
			set { _GainRes = value; _hasGainRes = true; }
		}
		
		/// <summary>
		/// Returns true if GainRes has been set or deserialized
		/// </summary>
		public bool hasGainRes()
		{
			return _hasGainRes;
		}
		
		/// <summary>
		/// Throws a plain Exception whenever _hasGainRes is false, unlike the property, which just
		/// returns the stored reference. Callers use this form when an absent nested record must be
		/// treated as an error.
		/// </summary>
		public proto.ResourceRecord getGainRes()
		{
			if (!_hasGainRes) {
				throw new global::System.Exception();
			}
			return _GainRes;
		}
		
		/// <summary>
		/// Replacing the list through this setter drops any elements appended earlier. Elements
		/// parsed later are added to the new list.
		/// </summary>
		public List<proto.BattleRecordMemberTroop> Troops
		{
			get { return _Troops; }
			set { _Troops = value; _hasTroops = true; }
		}
		
		/// <summary>
		/// Returns true if Troops has been set or deserialized
		/// </summary>
		public bool hasTroops()
		{
			return _hasTroops;
		}
		
		public List<proto.BattleRecordMemberTroop> getTroops()
		{
			return _Troops;
		}
		
		/// <summary>
		/// BonusesBuilding (field 19) and BonusesRoom (field 24) share the element type
		/// ReportBonusRecord but are kept apart on the wire by their field numbers.
		/// </summary>
		public List<proto.ReportBonusRecord> BonusesBuilding
		{
			get { return _BonusesBuilding; }
			set { _BonusesBuilding = value; _hasBonusesBuilding = true; }
		}
		
		/// <summary>
		/// Returns true if BonusesBuilding has been set or deserialized
		/// </summary>
		public bool hasBonusesBuilding()
		{
			return _hasBonusesBuilding;
		}
		
		public List<proto.ReportBonusRecord> getBonusesBuilding()
		{
			return _BonusesBuilding;
		}
		
		public List<proto.BattleRecordMemberDestruction> Destruction
		{
			get { return _Destruction; }
			set { _Destruction = value; _hasDestruction = true; }
		}
		
		/// <summary>
		/// Returns true if Destruction has been set or deserialized
		/// </summary>
		public bool hasDestruction()
		{
			return _hasDestruction;
		}
		
		public List<proto.BattleRecordMemberDestruction> getDestruction()
		{
			return _Destruction;
		}
		
		public List<proto.BattleRecordMember> Armies
		{
			get { return _Armies; }
			set { _Armies = value; _hasArmies = true; }
		}
		
		/// <summary>
		/// Returns true if Armies has been set or deserialized
		/// </summary>
		public bool hasArmies()
		{
			return _hasArmies;
		}
		
		public List<proto.BattleRecordMember> getArmies()
		{
			return _Armies;
		}
		
		/// <summary>
		/// Field 22 has a number above 15, so its tag takes two bytes on the wire (176, 1).
		/// </summary>
		public int ArmyId
		{
			get { return _ArmyId; }
			set { _ArmyId = value; _hasArmyId = true; }
		}
		
		/// <summary>
		/// Returns true if ArmyId has been set or deserialized
		/// </summary>
		public bool hasArmyId()
		{
			return _hasArmyId;
		}
		
		public int getArmyId()
		{
			return _ArmyId;
		}
		
		/// <summary>
		/// Same pattern as GainRes: the property hands back the stored reference, while
		/// getHeroDetails enforces the flag.
		/// </summary>
		public proto.BattleHeroDetails HeroDetails
		{
			get { return _HeroDetails; }
			set { _HeroDetails = value; _hasHeroDetails = true; }
		}
		
		/// <summary>
		/// Returns true if HeroDetails has been set or deserialized
		/// </summary>
		public bool hasHeroDetails()
		{
			return _hasHeroDetails;
		}
		
		/// <summary>
		/// Throws when _hasHeroDetails is false, so calling hasHeroDetails first avoids the
		/// exception. After clearHeroDetails it throws even though the object is still referenced.
		/// </summary>
		public proto.BattleHeroDetails getHeroDetails()
		{
			if (!_hasHeroDetails) {
				throw new global::System.Exception();
			}
			return _HeroDetails;
		}
		
		/// <summary>
		/// Elements are appended in wire order and written back in list order, so their order
		/// survives a round trip.
		/// </summary>
		public List<proto.ReportBonusRecord> BonusesRoom
		{
			get { return _BonusesRoom; }
			set { _BonusesRoom = value; _hasBonusesRoom = true; }
		}
		
		/// <summary>
		/// Returns true if BonusesRoom has been set or deserialized
		/// </summary>
		public bool hasBonusesRoom()
		{
			return _hasBonusesRoom;
		}
		
		public List<proto.ReportBonusRecord> getBonusesRoom()
		{
			return _BonusesRoom;
		}
		
		public int UserGender
		{
			get { return _UserGender; }
			set { _UserGender = value; _hasUserGender = true; }
		}
		
		/// <summary>
		/// Returns true if UserGender has been set or deserialized
		/// </summary>
		public bool hasUserGender()
		{
			return _hasUserGender;
		}
		
		public int getUserGender()
		{
			return _UserGender;
		}
		
		/// <summary>
		/// Like every integer field, it is written as a varint, so values up to 127 take one byte
		/// after the two-byte tag and larger values take more.
		/// </summary>
		public int CityMainBuildingLevel
		{
			get { return _CityMainBuildingLevel; }
			set { _CityMainBuildingLevel = value; _hasCityMainBuildingLevel = true; }
		}
		
		/// <summary>
		/// Returns true if CityMainBuildingLevel has been set or deserialized
		/// </summary>
		public bool hasCityMainBuildingLevel()
		{
			return _hasCityMainBuildingLevel;
		}
		
		public int getCityMainBuildingLevel()
		{
			return _CityMainBuildingLevel;
		}
		
		public int ClanBattleRole
		{
			get { return _ClanBattleRole; }
			set { _ClanBattleRole = value; _hasClanBattleRole = true; }
		}
		
		/// <summary>
		/// Returns true if ClanBattleRole has been set or deserialized
		/// </summary>
		public bool hasClanBattleRole()
		{
			return _hasClanBattleRole;
		}
		
		public int getClanBattleRole()
		{
			return _ClanBattleRole;
		}
		
		/// <summary>
		/// UserCapital is the last field (28). Its tag bytes 224, 1 are the largest this class
		/// writes.
		/// </summary>
		public int UserCapital
		{
			get { return _UserCapital; }
			set { _UserCapital = value; _hasUserCapital = true; }
		}
		
		/// <summary>
		/// Returns true if UserCapital has been set or deserialized
		/// </summary>
		public bool hasUserCapital()
		{
			return _hasUserCapital;
		}
		
		public int getUserCapital()
		{
			return _UserCapital;
		}
		
		/// <summary>
		/// Parses from the current position to the end of the stream, so the stream must hold
		/// exactly one message. Bytes after it are read as more fields.
		/// </summary>
		public static proto.UserReportDetail Deserialize(Stream stream)
		{
			proto.UserReportDetail instance = new proto.UserReportDetail();
			Deserialize(stream, instance);
			return instance;
		}
		
		/// <summary>
		/// Expects a varint byte count before the message body and stops exactly there. Use this
		/// when several messages share one stream.
		/// </summary>
		public static proto.UserReportDetail DeserializeLengthDelimited(Stream stream)
		{
			proto.UserReportDetail instance = new proto.UserReportDetail();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		
		/// <summary>
		/// The caller supplies the body length, so no prefix is read. It suits a length that has
		/// already been decoded elsewhere.
		/// </summary>
		public static proto.UserReportDetail DeserializeLength(Stream stream, int length)
		{
			proto.UserReportDetail instance = new proto.UserReportDetail();
			DeserializeLength(stream, length, instance);
			return instance;
		}
		
		/// <summary>
		/// Wraps the array in a MemoryStream that is disposed once parsing ends. Parsing stops at
		/// the array's end.
		/// </summary>
		public static proto.UserReportDetail Deserialize(byte[] buffer)
		{
			proto.UserReportDetail instance = new proto.UserReportDetail();
			using (MemoryStream ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		/// <summary>
		/// Merges into an existing instance. Scalars present in the buffer overwrite old values,
		/// absent ones keep theirs, and repeated lists get the new elements appended after the old
		/// ones.
		/// </summary>
		public static proto.UserReportDetail Deserialize(byte[] buffer, proto.UserReportDetail instance)
		{
			using (MemoryStream ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		/// <summary>
		/// Core unbounded parser. Reads one key at a time until ReadByte reports end of stream,
		/// assigning each recognised field and skipping unknown ones.
		/// </summary>
		public static proto.UserReportDetail Deserialize(Stream stream, proto.UserReportDetail instance)
		{
			// The loops append straight to the private list fields, so any list set to null
			// through a property must be recreated first, or the first repeated element would hit
			// a null list.
			if (instance.CapturedGems == null)
				instance.CapturedGems = new List<proto.CapturedGems>();
			if (instance.Troops == null)
				instance.Troops = new List<proto.BattleRecordMemberTroop>();
			if (instance.BonusesBuilding == null)
				instance.BonusesBuilding = new List<proto.ReportBonusRecord>();
			if (instance.Destruction == null)
				instance.Destruction = new List<proto.BattleRecordMemberDestruction>();
			if (instance.Armies == null)
				instance.Armies = new List<proto.BattleRecordMember>();
			if (instance.BonusesRoom == null)
				instance.BonusesRoom = new List<proto.ReportBonusRecord>();
			// The only normal exit is end of stream. A truncated field in the middle of a value
			// surfaces from ProtocolParser instead of from this loop.
			while (true)
			{
				// ReadByte returns -1 only at end of stream. Every other value is one byte from 0
				// to 255, taken as the first byte of a key.
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
				// Under the protobuf key scheme (field << 3 | wire type), fields 1 to 15 produce
				// keys below 128 that fit in one byte, so those keys are matched directly. For
				// example, 8 is field 1 varint (1 << 3 | 0), 18 is field 2 length-delimited (2 <<
				// 3 | 2) and 120 is field 15 varint.
				switch (keyByte)
				{
						case 8:
							// The varint is read as 64 bits and cast to int. A negative int
							// written as a ten-byte sign-extended varint round-trips: -1 arrives
							// as 0xFFFFFFFFFFFFFFFF and the cast gives -1 again.
							instance.UserId = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						case 18:
							// ReadString reads a varint byte count and then that many UTF-8 bytes.
							// Assigning through the property raises _hasUserName.
							instance.UserName = ProtocolParser.ReadString(stream);
							continue;
						case 24:
							instance.UserNameId = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						case 32:
							instance.UserAvatar = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						case 42:
							instance.ClanName = ProtocolParser.ReadString(stream);
							continue;
						case 50:
							instance.CityName = ProtocolParser.ReadString(stream);
							continue;
						case 56:
							instance.CityNameId = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						case 64:
							instance.MapCoords = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						case 72:
							instance.CityState = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						case 80:
							instance.UserVip = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						case 88:
							instance.UserTitle = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						case 96:
							instance.ClanId = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						case 104:
							instance.ClanAvatar = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						case 112:
							instance.CityId = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						case 120:
							instance.InitArmyId = (int)ProtocolParser.ReadUInt64(stream);
							continue;
					// Any other first byte, including the first byte of a two-byte key for fields
					// 16 and up (130 followed by 1 for field 16), goes to ReadKey, which finishes
					// the varint and splits it into a field number and a wire type.
					default:
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						switch (key.Field)
						{
							// Field number 0 is never valid in the wire format, so reaching it
							// means the stream is misaligned or corrupt, and parsing stops with an
							// exception.
							case 0:
								throw new global::System.Exception("Invalid field id: 0, something went wrong in the stream");
							// Repeated message field. Each occurrence on the wire carries one
							// length-prefixed CapturedGems and appends it, so n occurrences add n
							// elements.
							case 16:
								if(key.WireType == Wire.LengthDelimited)
								{
										// The item is added through the private field, which
										// bypasses the property setter, so the flag has to be
										// raised by hand on the next line.
										instance._CapturedGems.Add(proto.CapturedGems.DeserializeLengthDelimited(stream));
										instance._hasCapturedGems = true;
									continue;
								}
								break;
							case 17:
								if(key.WireType == Wire.LengthDelimited)
								{
									// A second occurrence of field 17, or a GainRes already on a
									// reused instance, is merged into the existing object rather
									// than replacing it. This matches protobuf's merge rule for
									// embedded messages.
									if (instance.GainRes == null)
										instance.GainRes = proto.ResourceRecord.DeserializeLengthDelimited(stream);
									else
										proto.ResourceRecord.DeserializeLengthDelimited(stream, instance.GainRes);
									continue;
								}
								break;
							case 18:
								if(key.WireType == Wire.LengthDelimited)
								{
										instance._Troops.Add(proto.BattleRecordMemberTroop.DeserializeLengthDelimited(stream));
										instance._hasTroops = true;
									continue;
								}
								break;
							case 19:
								if(key.WireType == Wire.LengthDelimited)
								{
										instance._BonusesBuilding.Add(proto.ReportBonusRecord.DeserializeLengthDelimited(stream));
										instance._hasBonusesBuilding = true;
									continue;
								}
								break;
							case 20:
								if(key.WireType == Wire.LengthDelimited)
								{
										instance._Destruction.Add(proto.BattleRecordMemberDestruction.DeserializeLengthDelimited(stream));
										instance._hasDestruction = true;
									continue;
								}
								break;
							case 21:
								if(key.WireType == Wire.LengthDelimited)
								{
										instance._Armies.Add(proto.BattleRecordMember.DeserializeLengthDelimited(stream));
										instance._hasArmies = true;
									continue;
								}
								break;
							// Field 22 is accepted only as a varint. The wire type is checked here
							// because ReadKey has already separated it from the field number.
							case 22:
								if(key.WireType == Wire.Varint)
								{
									instance.ArmyId = (int)ProtocolParser.ReadUInt64(stream);
									continue;
								}
								break;
							case 23:
								if(key.WireType == Wire.LengthDelimited)
								{
									// Same merge rule as GainRes: an existing HeroDetails object
									// absorbs the new bytes in place.
									if (instance.HeroDetails == null)
										instance.HeroDetails = proto.BattleHeroDetails.DeserializeLengthDelimited(stream);
									else
										proto.BattleHeroDetails.DeserializeLengthDelimited(stream, instance.HeroDetails);
									continue;
								}
								break;
							case 24:
								if(key.WireType == Wire.LengthDelimited)
								{
										instance._BonusesRoom.Add(proto.ReportBonusRecord.DeserializeLengthDelimited(stream));
										instance._hasBonusesRoom = true;
									continue;
								}
								break;
							case 25:
								if(key.WireType == Wire.Varint)
								{
									instance.UserGender = (int)ProtocolParser.ReadUInt64(stream);
									continue;
								}
								break;
							case 26:
								if(key.WireType == Wire.Varint)
								{
									instance.CityMainBuildingLevel = (int)ProtocolParser.ReadUInt64(stream);
									continue;
								}
								break;
							case 27:
								if(key.WireType == Wire.Varint)
								{
									instance.ClanBattleRole = (int)ProtocolParser.ReadUInt64(stream);
									continue;
								}
								break;
							case 28:
								if(key.WireType == Wire.Varint)
								{
									instance.UserCapital = (int)ProtocolParser.ReadUInt64(stream);
									continue;
								}
								break;
							// Unknown field numbers are skipped by SkipKey according to their wire
							// type, so data with extra fields still parses. Fields 1 to 15 that
							// arrive under an unexpected wire type also land here, because this
							// inner switch has no cases for them.
							default:
								ProtocolParser.SkipKey(stream, key);
								break;
						}
						
						// Returns to the top of the read loop after the general path finishes.
						continue;
				}
			}
			
			// Returns the same instance it was given, so callers can chain or ignore the result.
			return instance;
		}
		
		/// <summary>
		/// Bounded parser. Reads a varint length prefix and then fields until the stream position
		/// reaches the end of that body, leaving later bytes for the caller.
		/// </summary>
		public static proto.UserReportDetail DeserializeLengthDelimited(Stream stream, proto.UserReportDetail instance)
		{
			// Recreates null lists for the same reason as the unbounded parser, since the loop
			// appends to the backing fields.
			if (instance.CapturedGems == null)
				instance.CapturedGems = new List<proto.CapturedGems>();
			if (instance.Troops == null)
				instance.Troops = new List<proto.BattleRecordMemberTroop>();
			if (instance.BonusesBuilding == null)
				instance.BonusesBuilding = new List<proto.ReportBonusRecord>();
			if (instance.Destruction == null)
				instance.Destruction = new List<proto.BattleRecordMemberDestruction>();
			if (instance.Armies == null)
				instance.Armies = new List<proto.BattleRecordMember>();
			if (instance.BonusesRoom == null)
				instance.BonusesRoom = new List<proto.ReportBonusRecord>();
			// The prefix is read as a 32-bit varint and widened to long so that adding the
			// position cannot overflow.
			long limit = ProtocolParser.ReadUInt32(stream);
			// Turns the relative length into an absolute position. With the prefix ending at
			// position 10 and a length of 40, the limit is 50. This needs a stream whose Position
			// can be read.
			limit += stream.Position;
			while (stream.Position < limit)
			{
				int keyByte = stream.ReadByte();
				// Inside a declared body, running out of bytes is an error, unlike the unbounded
				// parser, where end of stream is the normal stop.
				if (keyByte == -1)
					throw new System.IO.EndOfStreamException();
				switch (keyByte)
				{
						// Same single-byte key dispatch as the unbounded parser. Only the stop
						// condition and the checks around the loop differ.
						case 8:
							instance.UserId = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						case 18:
							instance.UserName = ProtocolParser.ReadString(stream);
							continue;
						case 24:
							instance.UserNameId = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						case 32:
							instance.UserAvatar = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						case 42:
							instance.ClanName = ProtocolParser.ReadString(stream);
							continue;
						case 50:
							instance.CityName = ProtocolParser.ReadString(stream);
							continue;
						case 56:
							instance.CityNameId = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						case 64:
							instance.MapCoords = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						case 72:
							instance.CityState = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						case 80:
							instance.UserVip = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						case 88:
							instance.UserTitle = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						case 96:
							instance.ClanId = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						case 104:
							instance.ClanAvatar = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						case 112:
							instance.CityId = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						case 120:
							instance.InitArmyId = (int)ProtocolParser.ReadUInt64(stream);
							continue;
					default:
						// Multi-byte keys and unexpected wire types take the general path, exactly
						// as in the unbounded parser.
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						switch (key.Field)
						{
							case 0:
								throw new global::System.Exception("Invalid field id: 0, something went wrong in the stream");
							case 16:
								if(key.WireType == Wire.LengthDelimited)
								{
										instance._CapturedGems.Add(proto.CapturedGems.DeserializeLengthDelimited(stream));
										instance._hasCapturedGems = true;
									continue;
								}
								break;
							case 17:
								if(key.WireType == Wire.LengthDelimited)
								{
									if (instance.GainRes == null)
										instance.GainRes = proto.ResourceRecord.DeserializeLengthDelimited(stream);
									else
										proto.ResourceRecord.DeserializeLengthDelimited(stream, instance.GainRes);
									continue;
								}
								break;
							case 18:
								if(key.WireType == Wire.LengthDelimited)
								{
										instance._Troops.Add(proto.BattleRecordMemberTroop.DeserializeLengthDelimited(stream));
										instance._hasTroops = true;
									continue;
								}
								break;
							case 19:
								if(key.WireType == Wire.LengthDelimited)
								{
										instance._BonusesBuilding.Add(proto.ReportBonusRecord.DeserializeLengthDelimited(stream));
										instance._hasBonusesBuilding = true;
									continue;
								}
								break;
							case 20:
								if(key.WireType == Wire.LengthDelimited)
								{
										instance._Destruction.Add(proto.BattleRecordMemberDestruction.DeserializeLengthDelimited(stream));
										instance._hasDestruction = true;
									continue;
								}
								break;
							case 21:
								if(key.WireType == Wire.LengthDelimited)
								{
										instance._Armies.Add(proto.BattleRecordMember.DeserializeLengthDelimited(stream));
										instance._hasArmies = true;
									continue;
								}
								break;
							case 22:
								if(key.WireType == Wire.Varint)
								{
									instance.ArmyId = (int)ProtocolParser.ReadUInt64(stream);
									continue;
								}
								break;
							case 23:
								if(key.WireType == Wire.LengthDelimited)
								{
									if (instance.HeroDetails == null)
										instance.HeroDetails = proto.BattleHeroDetails.DeserializeLengthDelimited(stream);
									else
										proto.BattleHeroDetails.DeserializeLengthDelimited(stream, instance.HeroDetails);
									continue;
								}
								break;
							case 24:
								if(key.WireType == Wire.LengthDelimited)
								{
										instance._BonusesRoom.Add(proto.ReportBonusRecord.DeserializeLengthDelimited(stream));
										instance._hasBonusesRoom = true;
									continue;
								}
								break;
							case 25:
								if(key.WireType == Wire.Varint)
								{
									instance.UserGender = (int)ProtocolParser.ReadUInt64(stream);
									continue;
								}
								break;
							case 26:
								if(key.WireType == Wire.Varint)
								{
									instance.CityMainBuildingLevel = (int)ProtocolParser.ReadUInt64(stream);
									continue;
								}
								break;
							case 27:
								if(key.WireType == Wire.Varint)
								{
									instance.ClanBattleRole = (int)ProtocolParser.ReadUInt64(stream);
									continue;
								}
								break;
							case 28:
								if(key.WireType == Wire.Varint)
								{
									instance.UserCapital = (int)ProtocolParser.ReadUInt64(stream);
									continue;
								}
								break;
							default:
								ProtocolParser.SkipKey(stream, key);
								break;
						}
						
						continue;
				}
			}
			
			// The loop checks the limit only between fields, so a final field that runs past the
			// end leaves Position beyond the limit. With a limit of 50 and a last string ending at
			// 53, this throws.
			if (stream.Position != limit)
				throw new global::System.InvalidOperationException("Read past max limit");
			return instance;
		}
		
		/// <summary>
		/// Same bounded loop as DeserializeLengthDelimited, but the caller provides the body
		/// length, so no prefix is consumed from the stream.
		/// </summary>
		public static proto.UserReportDetail DeserializeLength(Stream stream, int length, proto.UserReportDetail instance)
		{
			// Null lists are recreated before parsing, as in the other two loops.
			if (instance.CapturedGems == null)
				instance.CapturedGems = new List<proto.CapturedGems>();
			if (instance.Troops == null)
				instance.Troops = new List<proto.BattleRecordMemberTroop>();
			if (instance.BonusesBuilding == null)
				instance.BonusesBuilding = new List<proto.ReportBonusRecord>();
			if (instance.Destruction == null)
				instance.Destruction = new List<proto.BattleRecordMemberDestruction>();
			if (instance.Armies == null)
				instance.Armies = new List<proto.BattleRecordMember>();
			if (instance.BonusesRoom == null)
				instance.BonusesRoom = new List<proto.ReportBonusRecord>();
			// The limit is the current position plus the given length. Position 0 with length 25
			// stops reading at 25.
			long limit = stream.Position + length;
			while (stream.Position < limit)
			{
				int keyByte = stream.ReadByte();
				// Hitting end of stream before the limit throws rather than returning a partly
				// filled instance.
				if (keyByte == -1)
					throw new System.IO.EndOfStreamException();
				switch (keyByte)
				{
						case 8:
							instance.UserId = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						case 18:
							instance.UserName = ProtocolParser.ReadString(stream);
							continue;
						case 24:
							instance.UserNameId = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						case 32:
							instance.UserAvatar = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						case 42:
							instance.ClanName = ProtocolParser.ReadString(stream);
							continue;
						case 50:
							instance.CityName = ProtocolParser.ReadString(stream);
							continue;
						case 56:
							instance.CityNameId = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						case 64:
							instance.MapCoords = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						case 72:
							instance.CityState = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						case 80:
							instance.UserVip = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						case 88:
							instance.UserTitle = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						case 96:
							instance.ClanId = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						case 104:
							instance.ClanAvatar = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						case 112:
							instance.CityId = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						case 120:
							instance.InitArmyId = (int)ProtocolParser.ReadUInt64(stream);
							continue;
					default:
						// Two-byte keys and mismatched wire types go through ReadKey and are then
						// matched or skipped as in the other loops.
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						switch (key.Field)
						{
							case 0:
								throw new global::System.Exception("Invalid field id: 0, something went wrong in the stream");
							case 16:
								if(key.WireType == Wire.LengthDelimited)
								{
										instance._CapturedGems.Add(proto.CapturedGems.DeserializeLengthDelimited(stream));
										instance._hasCapturedGems = true;
									continue;
								}
								break;
							case 17:
								if(key.WireType == Wire.LengthDelimited)
								{
									if (instance.GainRes == null)
										instance.GainRes = proto.ResourceRecord.DeserializeLengthDelimited(stream);
									else
										proto.ResourceRecord.DeserializeLengthDelimited(stream, instance.GainRes);
									continue;
								}
								break;
							case 18:
								if(key.WireType == Wire.LengthDelimited)
								{
										instance._Troops.Add(proto.BattleRecordMemberTroop.DeserializeLengthDelimited(stream));
										instance._hasTroops = true;
									continue;
								}
								break;
							case 19:
								if(key.WireType == Wire.LengthDelimited)
								{
										instance._BonusesBuilding.Add(proto.ReportBonusRecord.DeserializeLengthDelimited(stream));
										instance._hasBonusesBuilding = true;
									continue;
								}
								break;
							case 20:
								if(key.WireType == Wire.LengthDelimited)
								{
										instance._Destruction.Add(proto.BattleRecordMemberDestruction.DeserializeLengthDelimited(stream));
										instance._hasDestruction = true;
									continue;
								}
								break;
							case 21:
								if(key.WireType == Wire.LengthDelimited)
								{
										instance._Armies.Add(proto.BattleRecordMember.DeserializeLengthDelimited(stream));
										instance._hasArmies = true;
									continue;
								}
								break;
							case 22:
								if(key.WireType == Wire.Varint)
								{
									instance.ArmyId = (int)ProtocolParser.ReadUInt64(stream);
									continue;
								}
								break;
							case 23:
								if(key.WireType == Wire.LengthDelimited)
								{
									if (instance.HeroDetails == null)
										instance.HeroDetails = proto.BattleHeroDetails.DeserializeLengthDelimited(stream);
									else
										proto.BattleHeroDetails.DeserializeLengthDelimited(stream, instance.HeroDetails);
									continue;
								}
								break;
							case 24:
								if(key.WireType == Wire.LengthDelimited)
								{
										instance._BonusesRoom.Add(proto.ReportBonusRecord.DeserializeLengthDelimited(stream));
										instance._hasBonusesRoom = true;
									continue;
								}
								break;
							case 25:
								if(key.WireType == Wire.Varint)
								{
									instance.UserGender = (int)ProtocolParser.ReadUInt64(stream);
									continue;
								}
								break;
							case 26:
								if(key.WireType == Wire.Varint)
								{
									instance.CityMainBuildingLevel = (int)ProtocolParser.ReadUInt64(stream);
									continue;
								}
								break;
							case 27:
								if(key.WireType == Wire.Varint)
								{
									instance.ClanBattleRole = (int)ProtocolParser.ReadUInt64(stream);
									continue;
								}
								break;
							case 28:
								if(key.WireType == Wire.Varint)
								{
									instance.UserCapital = (int)ProtocolParser.ReadUInt64(stream);
									continue;
								}
								break;
							default:
								ProtocolParser.SkipKey(stream, key);
								break;
						}
						
						continue;
				}
			}
			
			// Rejects a final field that overran the caller's length, which keeps later reads from
			// starting mid-field.
			if (stream.Position != limit)
				throw new global::System.InvalidOperationException("Read past max limit");
			return instance;
		}
		
		
		/// <summary>
		/// Writes flagged fields in ascending field number order. Scalars go straight to the target
		/// stream, while nested messages are staged in msField so their byte length is known before
		/// the body is written.
		/// </summary>
		public static void Serialize(Stream stream, proto.UserReportDetail instance)
		{
			// One scratch stream is reused for every nested message and disposed at the end. Each
			// use first truncates it to zero.
			using (MemoryStream msField = new MemoryStream())
			{
				if (instance.hasUserId())
				{
					// Key byte 8 is field 1 with the varint wire type, followed by the value as a
					// varint.
					stream.WriteByte(8);
					// Casting a negative int to ulong sign-extends it, so -1 is written as a
					// ten-byte varint. The parsers cast it back to -1.
					ProtocolParser.WriteUInt64(stream, (ulong)instance.UserId);
				}
				
				if (instance.hasUserName())
				{
					stream.WriteByte(18);
					// Strings are written as a varint byte count followed by their UTF-8 bytes, so
					// the count is in bytes, not characters. A two-character string with one
					// non-ASCII letter may need three bytes.
					ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.UserName));
				}
				
				if (instance.hasUserNameId())
				{
					stream.WriteByte(24);
					ProtocolParser.WriteUInt64(stream, (ulong)instance.UserNameId);
				}
				
				if (instance.hasUserAvatar())
				{
					stream.WriteByte(32);
					ProtocolParser.WriteUInt64(stream, (ulong)instance.UserAvatar);
				}
				
				if (instance.hasClanName())
				{
					stream.WriteByte(42);
					ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.ClanName));
				}
				
				if (instance.hasCityName())
				{
					stream.WriteByte(50);
					ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.CityName));
				}
				
				if (instance.hasCityNameId())
				{
					stream.WriteByte(56);
					ProtocolParser.WriteUInt64(stream, (ulong)instance.CityNameId);
				}
				
				if (instance.hasMapCoords())
				{
					stream.WriteByte(64);
					ProtocolParser.WriteUInt64(stream, (ulong)instance.MapCoords);
				}
				
				if (instance.hasCityState())
				{
					stream.WriteByte(72);
					ProtocolParser.WriteUInt64(stream, (ulong)instance.CityState);
				}
				
				if (instance.hasUserVip())
				{
					stream.WriteByte(80);
					ProtocolParser.WriteUInt64(stream, (ulong)instance.UserVip);
				}
				
				if (instance.hasUserTitle())
				{
					stream.WriteByte(88);
					ProtocolParser.WriteUInt64(stream, (ulong)instance.UserTitle);
				}
				
				if (instance.hasClanId())
				{
					stream.WriteByte(96);
					ProtocolParser.WriteUInt64(stream, (ulong)instance.ClanId);
				}
				
				if (instance.hasClanAvatar())
				{
					stream.WriteByte(104);
					ProtocolParser.WriteUInt64(stream, (ulong)instance.ClanAvatar);
				}
				
				if (instance.hasCityId())
				{
					stream.WriteByte(112);
					ProtocolParser.WriteUInt64(stream, (ulong)instance.CityId);
				}
				
				if (instance.hasInitArmyId())
				{
					stream.WriteByte(120);
					ProtocolParser.WriteUInt64(stream, (ulong)instance.InitArmyId);
				}
				
				// For a repeated field, each element gets its own key, length and body. A flagged
				// but empty list therefore writes nothing at all.
				if (instance.hasCapturedGems())
				{
					foreach (proto.CapturedGems item in instance.CapturedGems)
					{
						// The two bytes 130 and 1 are the varint of 130, which is 16 << 3 | 2: the
						// low seven bits give 2 with the continuation bit set (130), and the
						// second byte adds 1 × 128.
						stream.WriteByte(130);
						stream.WriteByte(1);
						// Truncating the scratch stream drops the previous element's bytes, so
						// each element's length covers only its own encoding.
						msField.SetLength(0);
						proto.CapturedGems.Serialize(msField, item);
						// The length has to be known before the body, which is why the element is
						// serialized into msField first and copied afterwards.
						uint msFieldLength = (uint)msField.Length;
						ProtocolParser.WriteUInt32(stream, msFieldLength);
						// GetBuffer returns the scratch stream's backing array, which can be
						// longer than its content. Only the first msFieldLength bytes are copied.
						stream.Write(msField.GetBuffer(), 0, (int)msFieldLength);
					}
				}
				
				if (instance.hasGainRes())
				{
					// 138, 1 encodes 138 = 17 << 3 | 2, a length-delimited key for the single
					// nested GainRes.
					stream.WriteByte(138);
					stream.WriteByte(1);
					// Uses the same staging steps as the repeated fields, but runs once, since
					// GainRes holds one object.
					msField.SetLength(0);
					proto.ResourceRecord.Serialize(msField, instance.GainRes);
					uint msFieldLength = (uint)msField.Length;
					ProtocolParser.WriteUInt32(stream, msFieldLength);
					stream.Write(msField.GetBuffer(), 0, (int)msFieldLength);
				}
				
				if (instance.hasTroops())
				{
					foreach (proto.BattleRecordMemberTroop item in instance.Troops)
					{
						// 146, 1 encodes field 18, length-delimited, once for each element of
						// Troops.
						stream.WriteByte(146);
						stream.WriteByte(1);
						msField.SetLength(0);
						proto.BattleRecordMemberTroop.Serialize(msField, item);
						uint msFieldLength = (uint)msField.Length;
						ProtocolParser.WriteUInt32(stream, msFieldLength);
						stream.Write(msField.GetBuffer(), 0, (int)msFieldLength);
					}
				}
				
				if (instance.hasBonusesBuilding())
				{
					foreach (proto.ReportBonusRecord item in instance.BonusesBuilding)
					{
						// 154, 1 encodes field 19, the building bonus list.
						stream.WriteByte(154);
						stream.WriteByte(1);
						msField.SetLength(0);
						proto.ReportBonusRecord.Serialize(msField, item);
						uint msFieldLength = (uint)msField.Length;
						ProtocolParser.WriteUInt32(stream, msFieldLength);
						stream.Write(msField.GetBuffer(), 0, (int)msFieldLength);
					}
				}
				
				if (instance.hasDestruction())
				{
					foreach (proto.BattleRecordMemberDestruction item in instance.Destruction)
					{
						// 162, 1 encodes field 20, one key per destruction record.
						stream.WriteByte(162);
						stream.WriteByte(1);
						msField.SetLength(0);
						proto.BattleRecordMemberDestruction.Serialize(msField, item);
						uint msFieldLength = (uint)msField.Length;
						ProtocolParser.WriteUInt32(stream, msFieldLength);
						stream.Write(msField.GetBuffer(), 0, (int)msFieldLength);
					}
				}
				
				if (instance.hasArmies())
				{
					foreach (proto.BattleRecordMember item in instance.Armies)
					{
						// 170, 1 encodes field 21. Each army member record is staged and
						// length-prefixed on its own.
						stream.WriteByte(170);
						stream.WriteByte(1);
						msField.SetLength(0);
						proto.BattleRecordMember.Serialize(msField, item);
						uint msFieldLength = (uint)msField.Length;
						ProtocolParser.WriteUInt32(stream, msFieldLength);
						stream.Write(msField.GetBuffer(), 0, (int)msFieldLength);
					}
				}
				
				if (instance.hasArmyId())
				{
					// 176, 1 encodes 176 = 22 << 3 | 0, a varint key. The integer follows directly
					// with no length prefix.
					stream.WriteByte(176);
					stream.WriteByte(1);
					ProtocolParser.WriteUInt64(stream, (ulong)instance.ArmyId);
				}
				
				if (instance.hasHeroDetails())
				{
					// 186, 1 encodes 186 = 23 << 3 | 2, the length-delimited key for HeroDetails.
					stream.WriteByte(186);
					stream.WriteByte(1);
					msField.SetLength(0);
					proto.BattleHeroDetails.Serialize(msField, instance.HeroDetails);
					uint msFieldLength = (uint)msField.Length;
					ProtocolParser.WriteUInt32(stream, msFieldLength);
					stream.Write(msField.GetBuffer(), 0, (int)msFieldLength);
				}
				
				if (instance.hasBonusesRoom())
				{
					foreach (proto.ReportBonusRecord item in instance.BonusesRoom)
					{
						// 194, 1 encodes field 24. Keeping this distinct from field 19 lets the
						// parser put each bonus record back in the right list.
						stream.WriteByte(194);
						stream.WriteByte(1);
						msField.SetLength(0);
						proto.ReportBonusRecord.Serialize(msField, item);
						uint msFieldLength = (uint)msField.Length;
						ProtocolParser.WriteUInt32(stream, msFieldLength);
						stream.Write(msField.GetBuffer(), 0, (int)msFieldLength);
					}
				}
				
				if (instance.hasUserGender())
				{
					// 200, 1 encodes field 25 as a varint.
					stream.WriteByte(200);
					stream.WriteByte(1);
					ProtocolParser.WriteUInt64(stream, (ulong)instance.UserGender);
				}
				
				if (instance.hasCityMainBuildingLevel())
				{
					// 208, 1 encodes field 26 as a varint.
					stream.WriteByte(208);
					stream.WriteByte(1);
					ProtocolParser.WriteUInt64(stream, (ulong)instance.CityMainBuildingLevel);
				}
				
				if (instance.hasClanBattleRole())
				{
					// 216, 1 encodes field 27 as a varint.
					stream.WriteByte(216);
					stream.WriteByte(1);
					ProtocolParser.WriteUInt64(stream, (ulong)instance.ClanBattleRole);
				}
				
				if (instance.hasUserCapital())
				{
					// 224, 1 encodes field 28 as a varint, the last field written.
					stream.WriteByte(224);
					stream.WriteByte(1);
					ProtocolParser.WriteUInt64(stream, (ulong)instance.UserCapital);
				}
			}
		}
		
		/// <summary>
		/// ToArray copies only the bytes written, not the stream's spare capacity. The stream is
		/// disposed after the copy.
		/// </summary>
		public static byte[] SerializeToBytes(proto.UserReportDetail instance)
		{
			using (MemoryStream ms = new MemoryStream())
			{
				proto.UserReportDetail.Serialize(ms, instance);
				return ms.ToArray();
			}
		}
		
		/// <summary>
		/// Writes a varint byte count and then the body, the format DeserializeLengthDelimited
		/// reads. A 300-byte body gets the prefix bytes 172, 2, because 300 is 2 × 128 + 44 and 44
		/// with the continuation bit set is 172.
		/// </summary>
		public static void SerializeLengthDelimited(Stream stream, proto.UserReportDetail instance)
		{
			byte[] buffer = SerializeToBytes(instance);
			ProtocolParser.WriteUInt32(stream, ((uint) buffer.Length));
			stream.Write(buffer, 0, buffer.Length);
		}
		
		/// <summary>
		/// Fluent wrapper around one message instance. It holds a reference, not a copy, so every
		/// builder call is seen at once by anyone else holding the same object.
		/// </summary>
		public class Builder
		{
			/// <summary>
			/// The wrapped instance. Builder methods set fields through its properties or write its
			/// public flags directly.
			/// </summary>
			private proto.UserReportDetail pSuper;
			public Builder(proto.UserReportDetail _pSuper)
			{
				this.pSuper = _pSuper;
			}
			
			/// <summary>
			/// Returns the wrapped object itself. Later builder calls keep changing that object, so
			/// a second build() returns the same reference.
			/// </summary>
			public proto.UserReportDetail build()
			{
				return pSuper;
			}
			
			/// <summary>
			/// Encodes the wrapped instance in its current state without ending the builder, so
			/// further edits are still possible.
			/// </summary>
			public byte[] toByteArray()
			{
				return proto.UserReportDetail.SerializeToBytes(this.pSuper);
			}
			
			/// <summary>
			/// Goes through the property, so the flag is raised even for 0. The builder is returned
			/// to allow chained calls.
			/// </summary>
			public proto.UserReportDetail.Builder setUserId(int _UserId)
			{
				this.pSuper.UserId = _UserId;
				return this;
			}
			
			/// <summary>
			/// Returns true if UserId has been set or deserialized
			/// </summary>
			public bool hasUserId()
			{
				// Reads the same flag that Serialize consults, so true here means field 1 will be
				// written.
				return pSuper.hasUserId();
			}
			
			/// <summary>
			/// Only the flag is lowered. The old value stays in the field and is still returned by
			/// UserId and getUserId, but Serialize now omits it.
			/// </summary>
			public proto.UserReportDetail.Builder clearUserId()
			{
				pSuper._hasUserId = false;
				return this;
			}
			
			public proto.UserReportDetail.Builder setUserName(string _UserName)
			{
				this.pSuper.UserName = _UserName;
				return this;
			}
			
			/// <summary>
			/// Returns true if UserName has been set or deserialized
			/// </summary>
			public bool hasUserName()
			{
				return pSuper.hasUserName();
			}
			
			/// <summary>
			/// The string stays stored and readable. Only its presence on the wire is removed.
			/// </summary>
			public proto.UserReportDetail.Builder clearUserName()
			{
				pSuper._hasUserName = false;
				return this;
			}
			
			public proto.UserReportDetail.Builder setUserNameId(int _UserNameId)
			{
				this.pSuper.UserNameId = _UserNameId;
				return this;
			}
			
			/// <summary>
			/// Returns true if UserNameId has been set or deserialized
			/// </summary>
			public bool hasUserNameId()
			{
				return pSuper.hasUserNameId();
			}
			
			public proto.UserReportDetail.Builder clearUserNameId()
			{
				pSuper._hasUserNameId = false;
				return this;
			}
			
			public proto.UserReportDetail.Builder setUserAvatar(int _UserAvatar)
			{
				this.pSuper.UserAvatar = _UserAvatar;
				return this;
			}
			
			/// <summary>
			/// Returns true if UserAvatar has been set or deserialized
			/// </summary>
			public bool hasUserAvatar()
			{
				return pSuper.hasUserAvatar();
			}
			
			public proto.UserReportDetail.Builder clearUserAvatar()
			{
				pSuper._hasUserAvatar = false;
				return this;
			}
			
			public proto.UserReportDetail.Builder setClanName(string _ClanName)
			{
				this.pSuper.ClanName = _ClanName;
				return this;
			}
			
			/// <summary>
			/// Returns true if ClanName has been set or deserialized
			/// </summary>
			public bool hasClanName()
			{
				return pSuper.hasClanName();
			}
			
			public proto.UserReportDetail.Builder clearClanName()
			{
				pSuper._hasClanName = false;
				return this;
			}
			
			public proto.UserReportDetail.Builder setCityName(string _CityName)
			{
				this.pSuper.CityName = _CityName;
				return this;
			}
			
			/// <summary>
			/// Returns true if CityName has been set or deserialized
			/// </summary>
			public bool hasCityName()
			{
				return pSuper.hasCityName();
			}
			
			public proto.UserReportDetail.Builder clearCityName()
			{
				pSuper._hasCityName = false;
				return this;
			}
			
			public proto.UserReportDetail.Builder setCityNameId(int _CityNameId)
			{
				this.pSuper.CityNameId = _CityNameId;
				return this;
			}
			
			/// <summary>
			/// Returns true if CityNameId has been set or deserialized
			/// </summary>
			public bool hasCityNameId()
			{
				return pSuper.hasCityNameId();
			}
			
			public proto.UserReportDetail.Builder clearCityNameId()
			{
				pSuper._hasCityNameId = false;
				return this;
			}
			
			public proto.UserReportDetail.Builder setMapCoords(int _MapCoords)
			{
				this.pSuper.MapCoords = _MapCoords;
				return this;
			}
			
			/// <summary>
			/// Returns true if MapCoords has been set or deserialized
			/// </summary>
			public bool hasMapCoords()
			{
				return pSuper.hasMapCoords();
			}
			
			/// <summary>
			/// Clearing does not restore the non-zero default. If MapCoords was set earlier, the
			/// getter keeps returning that value after the flag drops.
			/// </summary>
			public proto.UserReportDetail.Builder clearMapCoords()
			{
				pSuper._hasMapCoords = false;
				return this;
			}
			
			public proto.UserReportDetail.Builder setCityState(int _CityState)
			{
				this.pSuper.CityState = _CityState;
				return this;
			}
			
			/// <summary>
			/// Returns true if CityState has been set or deserialized
			/// </summary>
			public bool hasCityState()
			{
				return pSuper.hasCityState();
			}
			
			/// <summary>
			/// The getter keeps returning the last assigned value rather than going back to 1.
			/// </summary>
			public proto.UserReportDetail.Builder clearCityState()
			{
				pSuper._hasCityState = false;
				return this;
			}
			
			public proto.UserReportDetail.Builder setUserVip(int _UserVip)
			{
				this.pSuper.UserVip = _UserVip;
				return this;
			}
			
			/// <summary>
			/// Returns true if UserVip has been set or deserialized
			/// </summary>
			public bool hasUserVip()
			{
				return pSuper.hasUserVip();
			}
			
			public proto.UserReportDetail.Builder clearUserVip()
			{
				pSuper._hasUserVip = false;
				return this;
			}
			
			public proto.UserReportDetail.Builder setUserTitle(int _UserTitle)
			{
				this.pSuper.UserTitle = _UserTitle;
				return this;
			}
			
			/// <summary>
			/// Returns true if UserTitle has been set or deserialized
			/// </summary>
			public bool hasUserTitle()
			{
				return pSuper.hasUserTitle();
			}
			
			public proto.UserReportDetail.Builder clearUserTitle()
			{
				pSuper._hasUserTitle = false;
				return this;
			}
			
			public proto.UserReportDetail.Builder setClanId(int _ClanId)
			{
				this.pSuper.ClanId = _ClanId;
				return this;
			}
			
			/// <summary>
			/// Returns true if ClanId has been set or deserialized
			/// </summary>
			public bool hasClanId()
			{
				return pSuper.hasClanId();
			}
			
			public proto.UserReportDetail.Builder clearClanId()
			{
				pSuper._hasClanId = false;
				return this;
			}
			
			public proto.UserReportDetail.Builder setClanAvatar(int _ClanAvatar)
			{
				this.pSuper.ClanAvatar = _ClanAvatar;
				return this;
			}
			
			/// <summary>
			/// Returns true if ClanAvatar has been set or deserialized
			/// </summary>
			public bool hasClanAvatar()
			{
				return pSuper.hasClanAvatar();
			}
			
			public proto.UserReportDetail.Builder clearClanAvatar()
			{
				pSuper._hasClanAvatar = false;
				return this;
			}
			
			public proto.UserReportDetail.Builder setCityId(int _CityId)
			{
				this.pSuper.CityId = _CityId;
				return this;
			}
			
			/// <summary>
			/// Returns true if CityId has been set or deserialized
			/// </summary>
			public bool hasCityId()
			{
				return pSuper.hasCityId();
			}
			
			public proto.UserReportDetail.Builder clearCityId()
			{
				pSuper._hasCityId = false;
				return this;
			}
			
			public proto.UserReportDetail.Builder setInitArmyId(int _InitArmyId)
			{
				this.pSuper.InitArmyId = _InitArmyId;
				return this;
			}
			
			/// <summary>
			/// Returns true if InitArmyId has been set or deserialized
			/// </summary>
			public bool hasInitArmyId()
			{
				return pSuper.hasInitArmyId();
			}
			
			public proto.UserReportDetail.Builder clearInitArmyId()
			{
				pSuper._hasInitArmyId = false;
				return this;
			}
			
			/// <summary>
			/// Appends to the wrapped instance's current list and raises the flag, so even one add
			/// makes the field serializable.
			/// </summary>
			public proto.UserReportDetail.Builder addCapturedGems(proto.CapturedGems msg)
			{
				pSuper.CapturedGems.Add(msg);
				pSuper._hasCapturedGems = true;
				return this;
			}
			
			/// <summary>
			/// Returns true if CapturedGems has been set or deserialized
			/// </summary>
			public bool hasCapturedGems()
			{
				return pSuper.hasCapturedGems();
			}
			
			/// <summary>
			/// Empties the list and resets the flag, so a later add writes only the new items.
			/// </summary>
			public proto.UserReportDetail.Builder clearCapturedGems()
			{
				pSuper.CapturedGems.Clear();
				pSuper._hasCapturedGems = false;
				return this;
			}
			
			public proto.UserReportDetail.Builder setGainRes(proto.ResourceRecord _GainRes)
			{
				this.pSuper.GainRes = _GainRes;
				return this;
			}
			
			/// <summary>
			/// Returns true if GainRes has been set or deserialized
			/// </summary>
			public bool hasGainRes()
			{
				// Reads the flag field directly, which gives the same result as
				// pSuper.hasGainRes().
				return pSuper._hasGainRes;
			}
			
			/// <summary>
			/// Lowers the flag but keeps the reference. The property still returns the old object,
			/// while getGainRes now throws and Serialize skips field 17.
			/// </summary>
			public proto.UserReportDetail.Builder clearGainRes()
			{
				pSuper._hasGainRes = false;
				return this;
			}
			
			/// <summary>
			/// Each call adds one more element. Calling it twice with the same object writes that
			/// object twice.
			/// </summary>
			public proto.UserReportDetail.Builder addTroops(proto.BattleRecordMemberTroop msg)
			{
				pSuper.Troops.Add(msg);
				pSuper._hasTroops = true;
				return this;
			}
			
			/// <summary>
			/// Returns true if Troops has been set or deserialized
			/// </summary>
			public bool hasTroops()
			{
				return pSuper.hasTroops();
			}
			
			/// <summary>
			/// Empties the list as well as lowering the flag, so later adds start a new sequence
			/// instead of extending the old one.
			/// </summary>
			public proto.UserReportDetail.Builder clearTroops()
			{
				pSuper.Troops.Clear();
				pSuper._hasTroops = false;
				return this;
			}
			
			public proto.UserReportDetail.Builder addBonusesBuilding(proto.ReportBonusRecord msg)
			{
				pSuper.BonusesBuilding.Add(msg);
				pSuper._hasBonusesBuilding = true;
				return this;
			}
			
			/// <summary>
			/// Returns true if BonusesBuilding has been set or deserialized
			/// </summary>
			public bool hasBonusesBuilding()
			{
				return pSuper.hasBonusesBuilding();
			}
			
			/// <summary>
			/// Removes every element and the flag together, so a later add writes only the new
			/// items.
			/// </summary>
			public proto.UserReportDetail.Builder clearBonusesBuilding()
			{
				pSuper.BonusesBuilding.Clear();
				pSuper._hasBonusesBuilding = false;
				return this;
			}
			
			public proto.UserReportDetail.Builder addDestruction(proto.BattleRecordMemberDestruction msg)
			{
				pSuper.Destruction.Add(msg);
				pSuper._hasDestruction = true;
				return this;
			}
			
			/// <summary>
			/// Returns true if Destruction has been set or deserialized
			/// </summary>
			public bool hasDestruction()
			{
				return pSuper.hasDestruction();
			}
			
			/// <summary>
			/// As with the other repeated fields, clearing affects the shared list object, which
			/// any caller holding that list will also see emptied.
			/// </summary>
			public proto.UserReportDetail.Builder clearDestruction()
			{
				pSuper.Destruction.Clear();
				pSuper._hasDestruction = false;
				return this;
			}
			
			public proto.UserReportDetail.Builder addArmies(proto.BattleRecordMember msg)
			{
				pSuper.Armies.Add(msg);
				pSuper._hasArmies = true;
				return this;
			}
			
			/// <summary>
			/// Returns true if Armies has been set or deserialized
			/// </summary>
			public bool hasArmies()
			{
				return pSuper.hasArmies();
			}
			
			/// <summary>
			/// Any reference a caller took from Armies earlier is the same list and is emptied too.
			/// </summary>
			public proto.UserReportDetail.Builder clearArmies()
			{
				pSuper.Armies.Clear();
				pSuper._hasArmies = false;
				return this;
			}
			
			public proto.UserReportDetail.Builder setArmyId(int _ArmyId)
			{
				this.pSuper.ArmyId = _ArmyId;
				return this;
			}
			
			/// <summary>
			/// Returns true if ArmyId has been set or deserialized
			/// </summary>
			public bool hasArmyId()
			{
				return pSuper.hasArmyId();
			}
			
			/// <summary>
			/// Only the flag drops. ArmyId keeps its value until it is set again.
			/// </summary>
			public proto.UserReportDetail.Builder clearArmyId()
			{
				pSuper._hasArmyId = false;
				return this;
			}
			
			public proto.UserReportDetail.Builder setHeroDetails(proto.BattleHeroDetails _HeroDetails)
			{
				this.pSuper.HeroDetails = _HeroDetails;
				return this;
			}
			
			/// <summary>
			/// Returns true if HeroDetails has been set or deserialized
			/// </summary>
			public bool hasHeroDetails()
			{
				// Reads the flag field directly, which is equivalent to pSuper.hasHeroDetails().
				return pSuper._hasHeroDetails;
			}
			
			/// <summary>
			/// Keeps the object reference but hides it from Serialize, and getHeroDetails throws
			/// until HeroDetails is set again.
			/// </summary>
			public proto.UserReportDetail.Builder clearHeroDetails()
			{
				pSuper._hasHeroDetails = false;
				return this;
			}
			
			/// <summary>
			/// Adds to BonusesRoom only. Records meant for BonusesBuilding need addBonusesBuilding,
			/// because the two lists are written under different field numbers.
			/// </summary>
			public proto.UserReportDetail.Builder addBonusesRoom(proto.ReportBonusRecord msg)
			{
				pSuper.BonusesRoom.Add(msg);
				pSuper._hasBonusesRoom = true;
				return this;
			}
			
			/// <summary>
			/// Returns true if BonusesRoom has been set or deserialized
			/// </summary>
			public bool hasBonusesRoom()
			{
				return pSuper.hasBonusesRoom();
			}
			
			/// <summary>
			/// Empties the room bonus list and lowers its flag, leaving BonusesBuilding untouched.
			/// </summary>
			public proto.UserReportDetail.Builder clearBonusesRoom()
			{
				pSuper.BonusesRoom.Clear();
				pSuper._hasBonusesRoom = false;
				return this;
			}
			
			public proto.UserReportDetail.Builder setUserGender(int _UserGender)
			{
				this.pSuper.UserGender = _UserGender;
				return this;
			}
			
			/// <summary>
			/// Returns true if UserGender has been set or deserialized
			/// </summary>
			public bool hasUserGender()
			{
				return pSuper.hasUserGender();
			}
			
			/// <summary>
			/// Only the flag is reset. The stored integer remains readable through the getter.
			/// </summary>
			public proto.UserReportDetail.Builder clearUserGender()
			{
				pSuper._hasUserGender = false;
				return this;
			}
			
			public proto.UserReportDetail.Builder setCityMainBuildingLevel(int _CityMainBuildingLevel)
			{
				this.pSuper.CityMainBuildingLevel = _CityMainBuildingLevel;
				return this;
			}
			
			/// <summary>
			/// Returns true if CityMainBuildingLevel has been set or deserialized
			/// </summary>
			public bool hasCityMainBuildingLevel()
			{
				return pSuper.hasCityMainBuildingLevel();
			}
			
			/// <summary>
			/// Lowers the flag. The level value itself is kept.
			/// </summary>
			public proto.UserReportDetail.Builder clearCityMainBuildingLevel()
			{
				pSuper._hasCityMainBuildingLevel = false;
				return this;
			}
			
			public proto.UserReportDetail.Builder setClanBattleRole(int _ClanBattleRole)
			{
				this.pSuper.ClanBattleRole = _ClanBattleRole;
				return this;
			}
			
			/// <summary>
			/// Returns true if ClanBattleRole has been set or deserialized
			/// </summary>
			public bool hasClanBattleRole()
			{
				return pSuper.hasClanBattleRole();
			}
			
			/// <summary>
			/// Lowers the flag and leaves the stored role untouched.
			/// </summary>
			public proto.UserReportDetail.Builder clearClanBattleRole()
			{
				pSuper._hasClanBattleRole = false;
				return this;
			}
			
			public proto.UserReportDetail.Builder setUserCapital(int _UserCapital)
			{
				this.pSuper.UserCapital = _UserCapital;
				return this;
			}
			
			/// <summary>
			/// Returns true if UserCapital has been set or deserialized
			/// </summary>
			public bool hasUserCapital()
			{
				return pSuper.hasUserCapital();
			}
			
			/// <summary>
			/// Lowers the last field's flag. Like the other scalar clears, it leaves the stored
			/// value in place.
			/// </summary>
			public proto.UserReportDetail.Builder clearUserCapital()
			{
				pSuper._hasUserCapital = false;
				return this;
			}
		}
	}
}
