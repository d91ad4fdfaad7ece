/*
 * Holds one participant's entry in a battle report as a Protocol Buffers message, with a public
 * presence flag beside each field that the property setters raise and that decides what gets
 * written. Bytes come in through fromByteArray or the Deserialize family, which decode tag by tag
 * into an instance, and go out through toByteArray, SerializeToBytes or SerializeLengthDelimited,
 * which all end in Serialize. Nested messages are encoded and decoded through the
 * SilentOrbit.ProtocolBuffers parser and the sibling message types' own Serialize and
 * DeserializeLengthDelimited methods. The Builder wraps one instance and changes it in place, so
 * the builder and the message share all state. Info must be non-null before any serialization
 * succeeds.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System;
namespace com.synelix.proto {
	/// <summary>
	/// Marks the type for .NET runtime serialization, which covers the private values and the
	/// public flags alike; it has no part in the protobuf encoding below.
	/// </summary>
	[global::System.Serializable]
	public class BattleRecordMember {
		/// <summary>
		/// The presence flags are public so that the Builder and the decoders can raise or drop
		/// them without going through a property. A false flag keeps the field out of Serialize
		/// even when its value is nonzero.
		/// </summary>
		public bool _hasCityId;
		private int _CityId;
		public bool _hasAttack;
		private int _Attack;
		public bool _hasPoints;
		private int _Points;
		public bool _hasSecondaryPoints;
		private int _SecondaryPoints;
		public bool _hasTroopsFood;
		private int _TroopsFood;
		public bool _hasHeroJson;
		/// <summary>
		/// Starts as an empty string rather than null, so getHeroJson returns a usable string
		/// before anything is assigned or decoded.
		/// </summary>
		private string _HeroJson = string.Empty;
		public bool _hasTroops;
		/// <summary>
		/// Each repeated member is created up front, so the Builder's add methods can append
		/// straight away; the list is replaced only when a caller assigns a new one through the
		/// property.
		/// </summary>
		private System.Collections.Generic.List<BattleRecordMemberTroop> _Troops = new System.Collections.Generic.List<BattleRecordMemberTroop>();
		public bool _hasDestruction;
		private System.Collections.Generic.List<BattleRecordMemberDestruction> _Destruction = new System.Collections.Generic.List<BattleRecordMemberDestruction>();
		public bool _hasScoutBuildings;
		private System.Collections.Generic.List<BattleRecordMemberScoutBuilding> _ScoutBuildings = new System.Collections.Generic.List<BattleRecordMemberScoutBuilding>();
		public bool _hasScoutSciences;
		private System.Collections.Generic.List<BattleRecordMemberScoutScience> _ScoutSciences = new System.Collections.Generic.List<BattleRecordMemberScoutScience>();
		public bool _hasBonuses;
		private System.Collections.Generic.List<ReportBonusRecord> _Bonuses = new System.Collections.Generic.List<ReportBonusRecord>();
		public bool _hasInfo;
		/// <summary>
		/// Stays null until assigned or decoded; Serialize refuses to write the message while it is
		/// null.
		/// </summary>
		private UserReportDetail _Info;
		public bool _hasHeroDetails;
		/// <summary>
		/// Optional nested message, written only when hasHeroDetails is true.
		/// </summary>
		private BattleHeroDetails _HeroDetails;
		public bool _hasBonusesBuilding;
		private System.Collections.Generic.List<ReportBonusRecord> _BonusesBuilding = new System.Collections.Generic.List<ReportBonusRecord>();
		public bool _hasBonusesItem;
		private System.Collections.Generic.List<ReportBonusRecord> _BonusesItem = new System.Collections.Generic.List<ReportBonusRecord>();
		public bool _hasBonusesPremium;
		private System.Collections.Generic.List<ReportBonusRecord> _BonusesPremium = new System.Collections.Generic.List<ReportBonusRecord>();
		public bool _hasBonusesScience;
		private System.Collections.Generic.List<ReportBonusRecord> _BonusesScience = new System.Collections.Generic.List<ReportBonusRecord>();
		public bool _hasBonusesTalent;
		private System.Collections.Generic.List<ReportBonusRecord> _BonusesTalent = new System.Collections.Generic.List<ReportBonusRecord>();
		public bool _hasBonusesVip;
		private System.Collections.Generic.List<ReportBonusRecord> _BonusesVip = new System.Collections.Generic.List<ReportBonusRecord>();
		public bool _hasScoutBonuses;
		private System.Collections.Generic.List<ReportBonusRecord> _ScoutBonuses = new System.Collections.Generic.List<ReportBonusRecord>();
		public bool _hasArmyId;
		private int _ArmyId;
		public bool _hasBonusesRoom;
		private System.Collections.Generic.List<ReportBonusRecord> _BonusesRoom = new System.Collections.Generic.List<ReportBonusRecord>();
		public bool _hasBonusesCitadel;
		private System.Collections.Generic.List<ReportBonusRecord> _BonusesCitadel = new System.Collections.Generic.List<ReportBonusRecord>();
		public bool _hasBonusClan;
		private int _BonusClan;
		public bool _hasBonusesSmith;
		private System.Collections.Generic.List<ReportSmithRecord> _BonusesSmith = new System.Collections.Generic.List<ReportSmithRecord>();
		public BattleRecordMember() {
		}
		/// <summary>
		/// Decodes the whole buffer as one message, because the buffer-based Deserialize reads
		/// until the MemoryStream runs out; bytes of a following message in the same buffer would
		/// be parsed as more fields of this one.
		/// </summary>
		public static BattleRecordMember fromByteArray(byte[] bytes) {
			return Deserialize(bytes);
		}
		/// <summary>
		/// Create a builder
		/// </summary>
		public static BattleRecordMember.Builder newBuilder() {
			// The builder gets a fresh instance, so nothing is marked present until a setter or
			// add method runs.
			return new BattleRecordMember.Builder(new BattleRecordMember());
		}
		/// <summary>
		/// Create a builder with a copy of the current values
		/// </summary>
		public BattleRecordMember.Builder toBuilder() {
			// Passes this very instance, not a copy: every set, add or clear on the returned
			// builder changes this object, and build() hands the same object back.
			return new BattleRecordMember.Builder(this);
		}
		/// <summary>
		/// Convenience method to serialize to byte array without a stream
		/// </summary>
		public byte[] toByteArray() {
			// Any exception from Serialize, such as the ArgumentNullException for a null Info,
			// reaches the caller and no array is returned.
			return SerializeToBytes(this);
		}
		/// <summary>
		/// The setter raises the flag on every assignment, even of 0, so a deliberately set zero is
		/// still written; the getter never looks at the flag.
		/// </summary>
		public int CityId {
			get { return _CityId; }
			set {
				_CityId = value;
				_hasCityId = true;
			}
		}
		public bool hasCityId() { return _hasCityId; }
		 /// <summary>
		 /// Returns the stored value whether or not the flag is set, so after clearCityId it still
		 /// reads the old number.
		 /// </summary>
		 public int getCityId() {
			 return _CityId;
		 }
		public int Attack {
			get { return _Attack; }
			set {
				_Attack = value;
				_hasAttack = true;
			}
		}
		public bool hasAttack() { return _hasAttack; }
		 public int getAttack() {
			 return _Attack;
		 }
		public int Points {
			get { return _Points; }
			set {
				_Points = value;
				_hasPoints = true;
			}
		}
		public bool hasPoints() { return _hasPoints; }
		 public int getPoints() {
			 return _Points;
		 }
		public int SecondaryPoints {
			get { return _SecondaryPoints; }
			set {
				_SecondaryPoints = value;
				_hasSecondaryPoints = true;
			}
		}
		public bool hasSecondaryPoints() { return _hasSecondaryPoints; }
		 public int getSecondaryPoints() {
			 return _SecondaryPoints;
		 }
		public int TroopsFood {
			get { return _TroopsFood; }
			set {
				_TroopsFood = value;
				_hasTroopsFood = true;
			}
		}
		public bool hasTroopsFood() { return _hasTroopsFood; }
		 public int getTroopsFood() {
			 return _TroopsFood;
		 }
		/// <summary>
		/// Null is accepted here, but Serialize hands the string to Encoding.UTF8.GetBytes, which
		/// throws ArgumentNullException for null.
		/// </summary>
		public string HeroJson {
			get { return _HeroJson; }
			set {
				_HeroJson = value;
				_hasHeroJson = true;
			}
		}
		public bool hasHeroJson() { return _hasHeroJson; }
		 public string getHeroJson() {
			 return _HeroJson;
		 }
		/// <summary>
		/// Assigning any list raises hasTroops, even an empty one; an empty list with the flag set
		/// writes no bytes, so it decodes back as absent.
		/// </summary>
		public List<BattleRecordMemberTroop> Troops {
			get { return _Troops; }
			set {
				_Troops = value;
				_hasTroops = true;
			}
		}
		public bool hasTroops() { return _hasTroops; }
		 /// <summary>
		 /// Returns the live list, not a copy. Items added to it directly do not raise _hasTroops,
		 /// so on a fresh instance Serialize skips them until addTroops, the property setter or
		 /// decoding raises the flag.
		 /// </summary>
		 public List<BattleRecordMemberTroop> getTroops() {
			 return  Troops;
		 }
		public List<BattleRecordMemberDestruction> Destruction {
			get { return _Destruction; }
			set {
				_Destruction = value;
				_hasDestruction = true;
			}
		}
		public bool hasDestruction() { return _hasDestruction; }
		 public List<BattleRecordMemberDestruction> getDestruction() {
			 return  Destruction;
		 }
		public List<BattleRecordMemberScoutBuilding> ScoutBuildings {
			get { return _ScoutBuildings; }
			set {
				_ScoutBuildings = value;
				_hasScoutBuildings = true;
			}
		}
		public bool hasScoutBuildings() { return _hasScoutBuildings; }
		 public List<BattleRecordMemberScoutBuilding> getScoutBuildings() {
			 return  ScoutBuildings;
		 }
		public List<BattleRecordMemberScoutScience> ScoutSciences {
			get { return _ScoutSciences; }
			set {
				_ScoutSciences = value;
				_hasScoutSciences = true;
			}
		}
		public bool hasScoutSciences() { return _hasScoutSciences; }
		 public List<BattleRecordMemberScoutScience> getScoutSciences() {
			 return  ScoutSciences;
		 }
		/// <summary>
		/// This and the other ReportBonusRecord lists share one element type but travel under
		/// different field numbers, so the list a record lands in depends only on the tag it was
		/// read under.
		/// </summary>
		public List<ReportBonusRecord> Bonuses {
			get { return _Bonuses; }
			set {
				_Bonuses = value;
				_hasBonuses = true;
			}
		}
		public bool hasBonuses() { return _hasBonuses; }
		 public List<ReportBonusRecord> getBonuses() {
			 return  Bonuses;
		 }
		/// <summary>
		/// Info is the one member Serialize treats as required, and it tests the reference for null
		/// rather than hasInfo, so a dropped flag does not stop a non-null Info from being written.
		/// </summary>
		public UserReportDetail Info {
			get { return _Info; }
			set {
				_Info = value;
				_hasInfo = true;
			}
		}
		public bool hasInfo() { return _hasInfo; }
		 /// <summary>
		 /// Unlike the integer getters, this throws a plain Exception when the flag is false
		 /// instead of returning null, so check hasInfo first on decoded messages that may lack
		 /// field 13.
		 /// </summary>
		 public UserReportDetail getInfo() {
			if (!_hasInfo) {
				throw new global::System.Exception();
			}
			 return _Info;
		 }
		public BattleHeroDetails HeroDetails {
			get { return _HeroDetails; }
			set {
				_HeroDetails = value;
				_hasHeroDetails = true;
			}
		}
		public bool hasHeroDetails() { return _hasHeroDetails; }
		 /// <summary>
		 /// Same guard as getInfo: throws unless hasHeroDetails, even though HeroDetails itself is
		 /// optional when serializing.
		 /// </summary>
		 public BattleHeroDetails getHeroDetails() {
			if (!_hasHeroDetails) {
				throw new global::System.Exception();
			}
			 return _HeroDetails;
		 }
		public List<ReportBonusRecord> BonusesBuilding {
			get { return _BonusesBuilding; }
			set {
				_BonusesBuilding = value;
				_hasBonusesBuilding = true;
			}
		}
		public bool hasBonusesBuilding() { return _hasBonusesBuilding; }
		 public List<ReportBonusRecord> getBonusesBuilding() {
			 return  BonusesBuilding;
		 }
		public List<ReportBonusRecord> BonusesItem {
			get { return _BonusesItem; }
			set {
				_BonusesItem = value;
				_hasBonusesItem = true;
			}
		}
		public bool hasBonusesItem() { return _hasBonusesItem; }
		 public List<ReportBonusRecord> getBonusesItem() {
			 return  BonusesItem;
		 }
		public List<ReportBonusRecord> BonusesPremium {
			get { return _BonusesPremium; }
			set {
				_BonusesPremium = value;
				_hasBonusesPremium = true;
			}
		}
		public bool hasBonusesPremium() { return _hasBonusesPremium; }
		 public List<ReportBonusRecord> getBonusesPremium() {
			 return  BonusesPremium;
		 }
		public List<ReportBonusRecord> BonusesScience {
			get { return _BonusesScience; }
			set {
				_BonusesScience = value;
				_hasBonusesScience = true;
			}
		}
		public bool hasBonusesScience() { return _hasBonusesScience; }
		 public List<ReportBonusRecord> getBonusesScience() {
			 return  BonusesScience;
		 }
		public List<ReportBonusRecord> BonusesTalent {
			get { return _BonusesTalent; }
			set {
				_BonusesTalent = value;
				_hasBonusesTalent = true;
			}
		}
		public bool hasBonusesTalent() { return _hasBonusesTalent; }
		 public List<ReportBonusRecord> getBonusesTalent() {
			 return  BonusesTalent;
		 }
		public List<ReportBonusRecord> BonusesVip {
			get { return _BonusesVip; }
			set {
				_BonusesVip = value;
				_hasBonusesVip = true;
			}
		}
		public bool hasBonusesVip() { return _hasBonusesVip; }
		 public List<ReportBonusRecord> getBonusesVip() {
			 return  BonusesVip;
		 }
		public List<ReportBonusRecord> ScoutBonuses {
			get { return _ScoutBonuses; }
			set {
				_ScoutBonuses = value;
				_hasScoutBonuses = true;
			}
		}
		public bool hasScoutBonuses() { return _hasScoutBonuses; }
		 public List<ReportBonusRecord> getScoutBonuses() {
			 return  ScoutBonuses;
		 }
		/// <summary>
		/// ArmyId and BonusClan are the only scalars numbered above 15, so their tags take two
		/// bytes on the wire and are decoded through ReadKey rather than a single-byte case.
		/// </summary>
		public int ArmyId {
			get { return _ArmyId; }
			set {
				_ArmyId = value;
				_hasArmyId = true;
			}
		}
		public bool hasArmyId() { return _hasArmyId; }
		 public int getArmyId() {
			 return _ArmyId;
		 }
		public List<ReportBonusRecord> BonusesRoom {
			get { return _BonusesRoom; }
			set {
				_BonusesRoom = value;
				_hasBonusesRoom = true;
			}
		}
		public bool hasBonusesRoom() { return _hasBonusesRoom; }
		 public List<ReportBonusRecord> getBonusesRoom() {
			 return  BonusesRoom;
		 }
		public List<ReportBonusRecord> BonusesCitadel {
			get { return _BonusesCitadel; }
			set {
				_BonusesCitadel = value;
				_hasBonusesCitadel = true;
			}
		}
		public bool hasBonusesCitadel() { return _hasBonusesCitadel; }
		 public List<ReportBonusRecord> getBonusesCitadel() {
			 return  BonusesCitadel;
		 }
		public int BonusClan {
			get { return _BonusClan; }
			set {
				_BonusClan = value;
				_hasBonusClan = true;
			}
		}
		public bool hasBonusClan() { return _hasBonusClan; }
		 public int getBonusClan() {
			 return _BonusClan;
		 }
		/// <summary>
		/// The one list of ReportSmithRecord; at field 26 it is the highest field number this
		/// message reads or writes.
		/// </summary>
		public List<ReportSmithRecord> BonusesSmith {
			get { return _BonusesSmith; }
			set {
				_BonusesSmith = value;
				_hasBonusesSmith = true;
			}
		}
		public bool hasBonusesSmith() { return _hasBonusesSmith; }
		 public List<ReportSmithRecord> getBonusesSmith() {
			 return  BonusesSmith;
		 }
		/// <summary>
		/// Reads to the end of the stream, so the stream must hold exactly this one message; a
		/// message sitting among others needs DeserializeLengthDelimited or DeserializeLength.
		/// </summary>
		public static BattleRecordMember Deserialize(global::System.IO.Stream stream) {
			BattleRecordMember instance = new BattleRecordMember();
			Deserialize(stream, instance);
			return instance;
		}
		/// <summary>
		/// Expects a varint byte count before the fields, the layout that SerializeLengthDelimited
		/// produces.
		/// </summary>
		public static BattleRecordMember DeserializeLengthDelimited(global::System.IO.Stream stream) {
			BattleRecordMember instance = new BattleRecordMember();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		/// <summary>
		/// The caller supplies the byte count; no length prefix is read from the stream.
		/// </summary>
		public static BattleRecordMember DeserializeLength(global::System.IO.Stream stream, int length) {
			BattleRecordMember instance = new BattleRecordMember();
			DeserializeLength(stream, length, instance);
			return instance;
		}
		/// <summary>
		/// The MemoryStream is disposed once decoding ends; the returned instance keeps no
		/// reference to it.
		/// </summary>
		public static BattleRecordMember Deserialize(byte[] buffer) {
			BattleRecordMember instance = new BattleRecordMember();
			using (global::System.IO.MemoryStream stream = new global::System.IO.MemoryStream(buffer))
				Deserialize(stream, instance);
			return instance;
		}
		/// <summary>
		/// Decodes into an existing instance: scalars are overwritten, Info and HeroDetails are
		/// merged into, and every list is appended to, so reusing one instance for two buffers
		/// accumulates list items from both.
		/// </summary>
		public static BattleRecordMember Deserialize(byte[] buffer, BattleRecordMember instance) {
			using (global::System.IO.MemoryStream stream = new global::System.IO.MemoryStream(buffer))
				Deserialize(stream, instance);
			return instance;
		}
		/// <summary>
		/// Runs until ReadByte returns -1 where the next tag would start; unlike the two bounded
		/// variants there is no byte limit, so the message ends only with the stream.
		/// </summary>
		public static BattleRecordMember Deserialize(global::System.IO.Stream stream, BattleRecordMember instance) {
			// A caller may have assigned null to a list property, so each list is recreated before
			// any Add. Recreating goes through the property setter and so raises that list's flag,
			// but an empty list still serializes to nothing.
			if(instance.Troops == null)
				instance.Troops = new System.Collections.Generic.List<BattleRecordMemberTroop>();
			if(instance.Destruction == null)
				instance.Destruction = new System.Collections.Generic.List<BattleRecordMemberDestruction>();
			if(instance.ScoutBuildings == null)
				instance.ScoutBuildings = new System.Collections.Generic.List<BattleRecordMemberScoutBuilding>();
			if(instance.ScoutSciences == null)
				instance.ScoutSciences = new System.Collections.Generic.List<BattleRecordMemberScoutScience>();
			if(instance.Bonuses == null)
				instance.Bonuses = new System.Collections.Generic.List<ReportBonusRecord>();
			if(instance.BonusesBuilding == null)
				instance.BonusesBuilding = new System.Collections.Generic.List<ReportBonusRecord>();
			if(instance.BonusesItem == null)
				instance.BonusesItem = new System.Collections.Generic.List<ReportBonusRecord>();
			if(instance.BonusesPremium == null)
				instance.BonusesPremium = new System.Collections.Generic.List<ReportBonusRecord>();
			if(instance.BonusesScience == null)
				instance.BonusesScience = new System.Collections.Generic.List<ReportBonusRecord>();
			if(instance.BonusesTalent == null)
				instance.BonusesTalent = new System.Collections.Generic.List<ReportBonusRecord>();
			if(instance.BonusesVip == null)
				instance.BonusesVip = new System.Collections.Generic.List<ReportBonusRecord>();
			if(instance.ScoutBonuses == null)
				instance.ScoutBonuses = new System.Collections.Generic.List<ReportBonusRecord>();
			if(instance.BonusesRoom == null)
				instance.BonusesRoom = new System.Collections.Generic.List<ReportBonusRecord>();
			if(instance.BonusesCitadel == null)
				instance.BonusesCitadel = new System.Collections.Generic.List<ReportBonusRecord>();
			if(instance.BonusesSmith == null)
				instance.BonusesSmith = new System.Collections.Generic.List<ReportSmithRecord>();
			while (true)
			{
				// For fields 1 to 15 the whole tag, (field << 3) | wire type, fits in one byte and
				// is matched directly; for example 50 is (6 << 3) | 2, field 6 with wire type 2
				// (length-delimited).
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
				break;
				switch (keyByte) {
					// 8, 16, 24, 32 and 40 are fields 1 to 5 with wire type 0 (varint). Each value
					// is read as a 64-bit varint and cast to int, which keeps the low 32 bits in
					// the default unchecked context, so a negative int that Serialize
					// sign-extended to ten bytes reads back as the same negative number.
					case 8:
						instance.CityId = (int) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 16:
						instance.Attack = (int) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 24:
						instance.Points = (int) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 32:
						instance.SecondaryPoints = (int) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 40:
						instance.TroopsFood = (int) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 50:
						// Field 6 is a length-prefixed string; the setter raises its flag even
						// when the decoded string is empty.
						instance.HeroJson = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
						continue;
					case 66:
						// Tag 66 is (8 << 3) | 2. Each occurrence carries one element, so repeated
						// elements arrive as repeated tags and are appended in stream order; the
						// flag is set directly because Add on the list does not touch it.
						instance.Troops.Add(BattleRecordMemberTroop.DeserializeLengthDelimited(stream));
						instance._hasTroops = true;
						continue;
					case 74:
						instance.Destruction.Add(BattleRecordMemberDestruction.DeserializeLengthDelimited(stream));
						instance._hasDestruction = true;
						continue;
					case 82:
						instance.ScoutBuildings.Add(BattleRecordMemberScoutBuilding.DeserializeLengthDelimited(stream));
						instance._hasScoutBuildings = true;
						continue;
					case 90:
						instance.ScoutSciences.Add(BattleRecordMemberScoutScience.DeserializeLengthDelimited(stream));
						instance._hasScoutSciences = true;
						continue;
					case 98:
						instance.Bonuses.Add(ReportBonusRecord.DeserializeLengthDelimited(stream));
						instance._hasBonuses = true;
						continue;
					case 106:
						// Tag 106 is field 13. A second occurrence merges into the existing Info
						// rather than replacing it, following the protobuf rule for a singular
						// embedded message seen twice; only the first occurrence goes through the
						// setter and raises the flag.
						if (instance.Info == null) {
							instance.Info = UserReportDetail.DeserializeLengthDelimited(stream);
						} else {
							global::com.synelix.proto.UserReportDetail.DeserializeLengthDelimited(stream, instance.Info);
						}
						continue;
					case 114:
						// Tag 114 is field 14, handled with the same merge rule as Info.
						if (instance.HeroDetails == null) {
							instance.HeroDetails = BattleHeroDetails.DeserializeLengthDelimited(stream);
						} else {
							global::com.synelix.proto.BattleHeroDetails.DeserializeLengthDelimited(stream, instance.HeroDetails);
						}
						continue;
					case 122:
						// Tag 122 is (15 << 3) | 2, the last field whose tag fits in one byte.
						instance.BonusesBuilding.Add(ReportBonusRecord.DeserializeLengthDelimited(stream));
						instance._hasBonusesBuilding = true;
						continue;
				// Any other first byte, including the first byte of a two-byte tag for fields 16
				// and up, goes to ReadKey together with the rest of the key. For example bytes 130
				// then 1 give (130 & 127) | (1 << 7) = 130, which is field 130 >> 3 = 16 with wire
				// type 130 & 7 = 2.
				default:
					SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
					switch (key.Field) {
						// Protobuf never uses field number 0, so a zero here means the stream is
						// misaligned or corrupt, and decoding stops with an exception.
						case 0:
							throw new global::System.Exception("Invalid field id: 0, something went wrong in the stream");
						// Fields 16 to 21, 23, 24 and 26 are lists appended one element per
						// occurrence, each read when the key carries wire type 2.
						case 16:
							if (key.WireType == SilentOrbit.ProtocolBuffers.Wire.LengthDelimited) {
								instance.BonusesItem.Add(ReportBonusRecord.DeserializeLengthDelimited(stream));
								instance._hasBonusesItem = true;
								continue;
							}
							break;
						case 17:
							if (key.WireType == SilentOrbit.ProtocolBuffers.Wire.LengthDelimited) {
								instance.BonusesPremium.Add(ReportBonusRecord.DeserializeLengthDelimited(stream));
								instance._hasBonusesPremium = true;
								continue;
							}
							break;
						case 18:
							if (key.WireType == SilentOrbit.ProtocolBuffers.Wire.LengthDelimited) {
								instance.BonusesScience.Add(ReportBonusRecord.DeserializeLengthDelimited(stream));
								instance._hasBonusesScience = true;
								continue;
							}
							break;
						case 19:
							if (key.WireType == SilentOrbit.ProtocolBuffers.Wire.LengthDelimited) {
								instance.BonusesTalent.Add(ReportBonusRecord.DeserializeLengthDelimited(stream));
								instance._hasBonusesTalent = true;
								continue;
							}
							break;
						case 20:
							if (key.WireType == SilentOrbit.ProtocolBuffers.Wire.LengthDelimited) {
								instance.BonusesVip.Add(ReportBonusRecord.DeserializeLengthDelimited(stream));
								instance._hasBonusesVip = true;
								continue;
							}
							break;
						case 21:
							if (key.WireType == SilentOrbit.ProtocolBuffers.Wire.LengthDelimited) {
								instance.ScoutBonuses.Add(ReportBonusRecord.DeserializeLengthDelimited(stream));
								instance._hasScoutBonuses = true;
								continue;
							}
							break;
						case 22:
							// Field 22 arrives as tag bytes 176 then 1, since (22 << 3) | 0 = 176
							// needs a second varint byte; the value is cast to int like the
							// single-byte scalars.
							if (key.WireType == SilentOrbit.ProtocolBuffers.Wire.Varint) {
								instance.ArmyId = (int) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
								continue;
							}
							break;
						case 23:
							if (key.WireType == SilentOrbit.ProtocolBuffers.Wire.LengthDelimited) {
								instance.BonusesRoom.Add(ReportBonusRecord.DeserializeLengthDelimited(stream));
								instance._hasBonusesRoom = true;
								continue;
							}
							break;
						case 24:
							if (key.WireType == SilentOrbit.ProtocolBuffers.Wire.LengthDelimited) {
								instance.BonusesCitadel.Add(ReportBonusRecord.DeserializeLengthDelimited(stream));
								instance._hasBonusesCitadel = true;
								continue;
							}
							break;
						case 25:
							// Field 25 arrives as tag bytes 200 then 1, from (25 << 3) | 0 = 200.
							if (key.WireType == SilentOrbit.ProtocolBuffers.Wire.Varint) {
								instance.BonusClan = (int) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
								continue;
							}
							break;
						case 26:
							if (key.WireType == SilentOrbit.ProtocolBuffers.Wire.LengthDelimited) {
								instance.BonusesSmith.Add(ReportSmithRecord.DeserializeLengthDelimited(stream));
								instance._hasBonusesSmith = true;
								continue;
							}
							break;
						// Fields this class does not know, and low-numbered known fields seen with
						// an unexpected wire type (say tag 10, field 1 as wire type 2), are passed
						// to SkipKey, which uses the wire type to step over the payload.
						default:
							SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
							break;
					}
					// Leaves only the outer switch; the while loop then reads the next tag.
					break;
				}
			}

			return instance;
		}
		/// <summary>
		/// Reads a varint length prefix, then decodes fields until the stream position reaches the
		/// end of that span. The stream's Position must be readable, since both the limit and the
		/// loop check depend on it.
		/// </summary>
		public static BattleRecordMember DeserializeLengthDelimited(global::System.IO.Stream stream, BattleRecordMember instance) {
			if(instance.Troops == null)
				instance.Troops = new System.Collections.Generic.List<BattleRecordMemberTroop>();
			if(instance.Destruction == null)
				instance.Destruction = new System.Collections.Generic.List<BattleRecordMemberDestruction>();
			if(instance.ScoutBuildings == null)
				instance.ScoutBuildings = new System.Collections.Generic.List<BattleRecordMemberScoutBuilding>();
			if(instance.ScoutSciences == null)
				instance.ScoutSciences = new System.Collections.Generic.List<BattleRecordMemberScoutScience>();
			if(instance.Bonuses == null)
				instance.Bonuses = new System.Collections.Generic.List<ReportBonusRecord>();
			if(instance.BonusesBuilding == null)
				instance.BonusesBuilding = new System.Collections.Generic.List<ReportBonusRecord>();
			if(instance.BonusesItem == null)
				instance.BonusesItem = new System.Collections.Generic.List<ReportBonusRecord>();
			if(instance.BonusesPremium == null)
				instance.BonusesPremium = new System.Collections.Generic.List<ReportBonusRecord>();
			if(instance.BonusesScience == null)
				instance.BonusesScience = new System.Collections.Generic.List<ReportBonusRecord>();
			if(instance.BonusesTalent == null)
				instance.BonusesTalent = new System.Collections.Generic.List<ReportBonusRecord>();
			if(instance.BonusesVip == null)
				instance.BonusesVip = new System.Collections.Generic.List<ReportBonusRecord>();
			if(instance.ScoutBonuses == null)
				instance.ScoutBonuses = new System.Collections.Generic.List<ReportBonusRecord>();
			if(instance.BonusesRoom == null)
				instance.BonusesRoom = new System.Collections.Generic.List<ReportBonusRecord>();
			if(instance.BonusesCitadel == null)
				instance.BonusesCitadel = new System.Collections.Generic.List<ReportBonusRecord>();
			if(instance.BonusesSmith == null)
				instance.BonusesSmith = new System.Collections.Generic.List<ReportSmithRecord>();
			// The limit is an absolute stream position: a prefix of 20, with Position at 101 after
			// the prefix, gives a limit of 121, and decoding stops exactly at 121.
			long limit = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
			limit+=stream.Position;
			while (true)
			{
				// Landing exactly on the limit ends the message; passing it means the last field
				// ran beyond the declared length, so the data is rejected rather than eating into
				// the next message's bytes.
				if (stream.Position >= limit)
				{
					if (stream.Position == limit)
						break;
					else
						throw new global::System.InvalidOperationException("Read past max limit");
				}
				// Inside a bounded message, running out of stream before the limit means the
				// prefix promised more bytes than exist, so this is an error rather than a normal
				// end.
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new System.IO.EndOfStreamException();
				// Tag handling here repeats Deserialize(stream, instance); a change to any field's
				// number or type has to be made in all three decoders and in Serialize.
				switch (keyByte) {
					case 8:
						instance.CityId = (int) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 16:
						instance.Attack = (int) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 24:
						instance.Points = (int) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 32:
						instance.SecondaryPoints = (int) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 40:
						instance.TroopsFood = (int) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 50:
						instance.HeroJson = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
						continue;
					case 66:
						instance.Troops.Add(BattleRecordMemberTroop.DeserializeLengthDelimited(stream));
						instance._hasTroops = true;
						continue;
					case 74:
						instance.Destruction.Add(BattleRecordMemberDestruction.DeserializeLengthDelimited(stream));
						instance._hasDestruction = true;
						continue;
					case 82:
						instance.ScoutBuildings.Add(BattleRecordMemberScoutBuilding.DeserializeLengthDelimited(stream));
						instance._hasScoutBuildings = true;
						continue;
					case 90:
						instance.ScoutSciences.Add(BattleRecordMemberScoutScience.DeserializeLengthDelimited(stream));
						instance._hasScoutSciences = true;
						continue;
					case 98:
						instance.Bonuses.Add(ReportBonusRecord.DeserializeLengthDelimited(stream));
						instance._hasBonuses = true;
						continue;
					case 106:
						// As in the unbounded decoder, a repeated field 13 merges into the
						// existing Info. Wire type 2 means the nested message is length-delimited,
						// so it is consumed in full before the next limit check.
						if (instance.Info == null) {
							instance.Info = UserReportDetail.DeserializeLengthDelimited(stream);
						} else {
							global::com.synelix.proto.UserReportDetail.DeserializeLengthDelimited(stream, instance.Info);
						}
						continue;
					case 114:
						if (instance.HeroDetails == null) {
							instance.HeroDetails = BattleHeroDetails.DeserializeLengthDelimited(stream);
						} else {
							global::com.synelix.proto.BattleHeroDetails.DeserializeLengthDelimited(stream, instance.HeroDetails);
						}
						continue;
					case 122:
						instance.BonusesBuilding.Add(ReportBonusRecord.DeserializeLengthDelimited(stream));
						instance._hasBonusesBuilding = true;
						continue;
				default:
					// ReadKey finishes any tag longer than one byte, as in the unbounded decoder;
					// the limit check only runs again after the whole field has been read.
					SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
					switch (key.Field) {
						case 0:
							throw new global::System.Exception("Invalid field id: 0, something went wrong in the stream");
						case 16:
							if (key.WireType == SilentOrbit.ProtocolBuffers.Wire.LengthDelimited) {
								instance.BonusesItem.Add(ReportBonusRecord.DeserializeLengthDelimited(stream));
								instance._hasBonusesItem = true;
								continue;
							}
							break;
						case 17:
							if (key.WireType == SilentOrbit.ProtocolBuffers.Wire.LengthDelimited) {
								instance.BonusesPremium.Add(ReportBonusRecord.DeserializeLengthDelimited(stream));
								instance._hasBonusesPremium = true;
								continue;
							}
							break;
						case 18:
							if (key.WireType == SilentOrbit.ProtocolBuffers.Wire.LengthDelimited) {
								instance.BonusesScience.Add(ReportBonusRecord.DeserializeLengthDelimited(stream));
								instance._hasBonusesScience = true;
								continue;
							}
							break;
						case 19:
							if (key.WireType == SilentOrbit.ProtocolBuffers.Wire.LengthDelimited) {
								instance.BonusesTalent.Add(ReportBonusRecord.DeserializeLengthDelimited(stream));
								instance._hasBonusesTalent = true;
								continue;
							}
							break;
						case 20:
							if (key.WireType == SilentOrbit.ProtocolBuffers.Wire.LengthDelimited) {
								instance.BonusesVip.Add(ReportBonusRecord.DeserializeLengthDelimited(stream));
								instance._hasBonusesVip = true;
								continue;
							}
							break;
						case 21:
							if (key.WireType == SilentOrbit.ProtocolBuffers.Wire.LengthDelimited) {
								instance.ScoutBonuses.Add(ReportBonusRecord.DeserializeLengthDelimited(stream));
								instance._hasScoutBonuses = true;
								continue;
							}
							break;
						case 22:
							if (key.WireType == SilentOrbit.ProtocolBuffers.Wire.Varint) {
								instance.ArmyId = (int) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
								continue;
							}
							break;
						case 23:
							if (key.WireType == SilentOrbit.ProtocolBuffers.Wire.LengthDelimited) {
								instance.BonusesRoom.Add(ReportBonusRecord.DeserializeLengthDelimited(stream));
								instance._hasBonusesRoom = true;
								continue;
							}
							break;
						case 24:
							if (key.WireType == SilentOrbit.ProtocolBuffers.Wire.LengthDelimited) {
								instance.BonusesCitadel.Add(ReportBonusRecord.DeserializeLengthDelimited(stream));
								instance._hasBonusesCitadel = true;
								continue;
							}
							break;
						case 25:
							if (key.WireType == SilentOrbit.ProtocolBuffers.Wire.Varint) {
								instance.BonusClan = (int) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
								continue;
							}
							break;
						case 26:
							if (key.WireType == SilentOrbit.ProtocolBuffers.Wire.LengthDelimited) {
								instance.BonusesSmith.Add(ReportSmithRecord.DeserializeLengthDelimited(stream));
								instance._hasBonusesSmith = true;
								continue;
							}
							break;
						default:
							SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
							break;
					}
					break;
				}
			}

			return instance;
		}
		/// <summary>
		/// Works like DeserializeLengthDelimited except that the byte count comes from the caller.
		/// A length of 0 ends the loop at once and leaves only the list recreation above, and a
		/// negative length puts the limit behind Position and throws InvalidOperationException.
		/// </summary>
		public static BattleRecordMember DeserializeLength(global::System.IO.Stream stream, int length, BattleRecordMember instance) {
			if(instance.Troops == null)
				instance.Troops = new System.Collections.Generic.List<BattleRecordMemberTroop>();
			if(instance.Destruction == null)
				instance.Destruction = new System.Collections.Generic.List<BattleRecordMemberDestruction>();
			if(instance.ScoutBuildings == null)
				instance.ScoutBuildings = new System.Collections.Generic.List<BattleRecordMemberScoutBuilding>();
			if(instance.ScoutSciences == null)
				instance.ScoutSciences = new System.Collections.Generic.List<BattleRecordMemberScoutScience>();
			if(instance.Bonuses == null)
				instance.Bonuses = new System.Collections.Generic.List<ReportBonusRecord>();
			if(instance.BonusesBuilding == null)
				instance.BonusesBuilding = new System.Collections.Generic.List<ReportBonusRecord>();
			if(instance.BonusesItem == null)
				instance.BonusesItem = new System.Collections.Generic.List<ReportBonusRecord>();
			if(instance.BonusesPremium == null)
				instance.BonusesPremium = new System.Collections.Generic.List<ReportBonusRecord>();
			if(instance.BonusesScience == null)
				instance.BonusesScience = new System.Collections.Generic.List<ReportBonusRecord>();
			if(instance.BonusesTalent == null)
				instance.BonusesTalent = new System.Collections.Generic.List<ReportBonusRecord>();
			if(instance.BonusesVip == null)
				instance.BonusesVip = new System.Collections.Generic.List<ReportBonusRecord>();
			if(instance.ScoutBonuses == null)
				instance.ScoutBonuses = new System.Collections.Generic.List<ReportBonusRecord>();
			if(instance.BonusesRoom == null)
				instance.BonusesRoom = new System.Collections.Generic.List<ReportBonusRecord>();
			if(instance.BonusesCitadel == null)
				instance.BonusesCitadel = new System.Collections.Generic.List<ReportBonusRecord>();
			if(instance.BonusesSmith == null)
				instance.BonusesSmith = new System.Collections.Generic.List<ReportSmithRecord>();
			// For example, Position 40 and length 12 give a limit of 52.
			long limit = stream.Position + length;
			while (true)
			{
				if (stream.Position >= limit)
				{
					if (stream.Position == limit)
						break;
					else
						throw new global::System.InvalidOperationException("Read past max limit");
				}
				// A stream shorter than the given length ends here with EndOfStreamException.
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new System.IO.EndOfStreamException();
				switch (keyByte) {
					case 8:
						instance.CityId = (int) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 16:
						instance.Attack = (int) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 24:
						instance.Points = (int) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 32:
						instance.SecondaryPoints = (int) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 40:
						instance.TroopsFood = (int) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 50:
						instance.HeroJson = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
						continue;
					case 66:
						instance.Troops.Add(BattleRecordMemberTroop.DeserializeLengthDelimited(stream));
						instance._hasTroops = true;
						continue;
					case 74:
						instance.Destruction.Add(BattleRecordMemberDestruction.DeserializeLengthDelimited(stream));
						instance._hasDestruction = true;
						continue;
					case 82:
						instance.ScoutBuildings.Add(BattleRecordMemberScoutBuilding.DeserializeLengthDelimited(stream));
						instance._hasScoutBuildings = true;
						continue;
					case 90:
						instance.ScoutSciences.Add(BattleRecordMemberScoutScience.DeserializeLengthDelimited(stream));
						instance._hasScoutSciences = true;
						continue;
					case 98:
						instance.Bonuses.Add(ReportBonusRecord.DeserializeLengthDelimited(stream));
						instance._hasBonuses = true;
						continue;
					case 106:
						if (instance.Info == null) {
							instance.Info = UserReportDetail.DeserializeLengthDelimited(stream);
						} else {
							global::com.synelix.proto.UserReportDetail.DeserializeLengthDelimited(stream, instance.Info);
						}
						continue;
					case 114:
						if (instance.HeroDetails == null) {
							instance.HeroDetails = BattleHeroDetails.DeserializeLengthDelimited(stream);
						} else {
							global::com.synelix.proto.BattleHeroDetails.DeserializeLengthDelimited(stream, instance.HeroDetails);
						}
						continue;
					case 122:
						instance.BonusesBuilding.Add(ReportBonusRecord.DeserializeLengthDelimited(stream));
						instance._hasBonusesBuilding = true;
						continue;
				default:
					SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
					switch (key.Field) {
						// Same field-0 rejection as the other decoders.
						case 0:
							throw new global::System.Exception("Invalid field id: 0, something went wrong in the stream");
						case 16:
							if (key.WireType == SilentOrbit.ProtocolBuffers.Wire.LengthDelimited) {
								instance.BonusesItem.Add(ReportBonusRecord.DeserializeLengthDelimited(stream));
								instance._hasBonusesItem = true;
								continue;
							}
							break;
						case 17:
							if (key.WireType == SilentOrbit.ProtocolBuffers.Wire.LengthDelimited) {
								instance.BonusesPremium.Add(ReportBonusRecord.DeserializeLengthDelimited(stream));
								instance._hasBonusesPremium = true;
								continue;
							}
							break;
						case 18:
							if (key.WireType == SilentOrbit.ProtocolBuffers.Wire.LengthDelimited) {
								instance.BonusesScience.Add(ReportBonusRecord.DeserializeLengthDelimited(stream));
								instance._hasBonusesScience = true;
								continue;
							}
							break;
						case 19:
							if (key.WireType == SilentOrbit.ProtocolBuffers.Wire.LengthDelimited) {
								instance.BonusesTalent.Add(ReportBonusRecord.DeserializeLengthDelimited(stream));
								instance._hasBonusesTalent = true;
								continue;
							}
							break;
						case 20:
							if (key.WireType == SilentOrbit.ProtocolBuffers.Wire.LengthDelimited) {
								instance.BonusesVip.Add(ReportBonusRecord.DeserializeLengthDelimited(stream));
								instance._hasBonusesVip = true;
								continue;
							}
							break;
						case 21:
							if (key.WireType == SilentOrbit.ProtocolBuffers.Wire.LengthDelimited) {
								instance.ScoutBonuses.Add(ReportBonusRecord.DeserializeLengthDelimited(stream));
								instance._hasScoutBonuses = true;
								continue;
							}
							break;
						case 22:
							if (key.WireType == SilentOrbit.ProtocolBuffers.Wire.Varint) {
								instance.ArmyId = (int) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
								continue;
							}
							break;
						case 23:
							if (key.WireType == SilentOrbit.ProtocolBuffers.Wire.LengthDelimited) {
								instance.BonusesRoom.Add(ReportBonusRecord.DeserializeLengthDelimited(stream));
								instance._hasBonusesRoom = true;
								continue;
							}
							break;
						case 24:
							if (key.WireType == SilentOrbit.ProtocolBuffers.Wire.LengthDelimited) {
								instance.BonusesCitadel.Add(ReportBonusRecord.DeserializeLengthDelimited(stream));
								instance._hasBonusesCitadel = true;
								continue;
							}
							break;
						case 25:
							if (key.WireType == SilentOrbit.ProtocolBuffers.Wire.Varint) {
								instance.BonusClan = (int) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
								continue;
							}
							break;
						case 26:
							if (key.WireType == SilentOrbit.ProtocolBuffers.Wire.LengthDelimited) {
								instance.BonusesSmith.Add(ReportSmithRecord.DeserializeLengthDelimited(stream));
								instance._hasBonusesSmith = true;
								continue;
							}
							break;
						default:
							SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
							break;
					}
					break;
				}
			}

			return instance;
		}

		/// <summary>
		/// Writes fields in ascending field-number order, each only when its presence flag is set,
		/// except Info, which is always written and must be non-null. memStream is one scratch
		/// buffer reused for every nested message, because a nested message must be fully encoded
		/// before its byte length, which precedes it, is known.
		/// </summary>
		public static void Serialize(global::System.IO.Stream stream, BattleRecordMember instance) {
			// The scratch buffer belongs to this call and is disposed on return; none of it is
			// exposed to callers.
			using(var memStream = new global::System.IO.MemoryStream())
			{
				if (instance.hasCityId()) {
					// Tag byte 8 is field 1 as a varint. Casting the int to ulong sign-extends, so
					// a negative value such as -1 becomes 2^64 - 1 and takes ten varint bytes
					// rather than five.
					stream.WriteByte(8);
					SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong) instance.CityId);
				}
				if (instance.hasAttack()) {
					stream.WriteByte(16);
					SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong) instance.Attack);
				}
				if (instance.hasPoints()) {
					stream.WriteByte(24);
					SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong) instance.Points);
				}
				if (instance.hasSecondaryPoints()) {
					stream.WriteByte(32);
					SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong) instance.SecondaryPoints);
				}
				if (instance.hasTroopsFood()) {
					stream.WriteByte(40);
					SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong) instance.TroopsFood);
				}
				if (instance.hasHeroJson()) {
					stream.WriteByte(50);
					// The string goes out as its UTF-8 bytes behind a length prefix; the prefix
					// counts bytes, not characters, so non-ASCII text gives a prefix larger than
					// HeroJson.Length.
					SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.HeroJson));
				}
				if (instance.hasTroops()) {
					// Each element gets its own tag and length prefix, the same
					// one-element-per-tag layout that the decoders append from.
					foreach (var i in instance.Troops) {
						stream.WriteByte(66);
						// SetLength(0) empties the scratch buffer while keeping its storage, so
						// each element is encoded from offset 0.
						memStream.SetLength(0);
						BattleRecordMemberTroop.Serialize(memStream, i);
						// The element's byte count is known only after encoding it, which is why
						// the prefix is written after encoding into the scratch buffer but before
						// the bytes are copied out.
						int msgLength = (int)memStream.Length;
						SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)msgLength);
						// GetBuffer returns the MemoryStream's internal array, which can be longer
						// than the data, so only msgLength bytes are copied.
						stream.Write(memStream.GetBuffer(), 0, msgLength);
					}
				}
				if (instance.hasDestruction()) {
					foreach (var i in instance.Destruction) {
						stream.WriteByte(74);
						memStream.SetLength(0);
						BattleRecordMemberDestruction.Serialize(memStream, i);
						int msgLength = (int)memStream.Length;
						SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)msgLength);
						stream.Write(memStream.GetBuffer(), 0, msgLength);
					}
				}
				if (instance.hasScoutBuildings()) {
					foreach (var i in instance.ScoutBuildings) {
						stream.WriteByte(82);
						memStream.SetLength(0);
						BattleRecordMemberScoutBuilding.Serialize(memStream, i);
						int msgLength = (int)memStream.Length;
						SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)msgLength);
						stream.Write(memStream.GetBuffer(), 0, msgLength);
					}
				}
				if (instance.hasScoutSciences()) {
					foreach (var i in instance.ScoutSciences) {
						stream.WriteByte(90);
						memStream.SetLength(0);
						BattleRecordMemberScoutScience.Serialize(memStream, i);
						int msgLength = (int)memStream.Length;
						SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)msgLength);
						stream.Write(memStream.GetBuffer(), 0, msgLength);
					}
				}
				if (instance.hasBonuses()) {
					foreach (var i in instance.Bonuses) {
						stream.WriteByte(98);
						memStream.SetLength(0);
						ReportBonusRecord.Serialize(memStream, i);
						int msgLength = (int)memStream.Length;
						SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)msgLength);
						stream.Write(memStream.GetBuffer(), 0, msgLength);
					}
				}
				// Checked by reference, not by hasInfo. A null Info aborts with
				// ArgumentNullException after fields 1 to 12 have already been written to the
				// target stream, so that stream is left holding a partial message.
				if (instance.Info == null) {
					throw new global::System.ArgumentNullException("Info", "Required by proto specification.");
				}
				// 106 is (13 << 3) | 2, field 13 as length-delimited.
				stream.WriteByte(106);
				memStream.SetLength(0);
				global::com.synelix.proto.UserReportDetail.Serialize(memStream, instance.Info);
				int infoLength = (int)memStream.Length;
				SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)infoLength);
				stream.Write(memStream.GetBuffer(), 0, infoLength);
				// HeroDetails follows the flag, unlike Info, so clearHeroDetails keeps field 14
				// out of the output.
				if (instance.hasHeroDetails()) {
					stream.WriteByte(114);
					memStream.SetLength(0);
					BattleHeroDetails.Serialize(memStream, instance.HeroDetails);
					int msgLength = (int)memStream.Length;
					SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)msgLength);
					stream.Write(memStream.GetBuffer(), 0, msgLength);
				}
				if (instance.hasBonusesBuilding()) {
					foreach (var i in instance.BonusesBuilding) {
						// 122 is field 15, the last tag that fits in one byte.
						stream.WriteByte(122);
						memStream.SetLength(0);
						ReportBonusRecord.Serialize(memStream, i);
						int msgLength = (int)memStream.Length;
						SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)msgLength);
						stream.Write(memStream.GetBuffer(), 0, msgLength);
					}
				}
				if (instance.hasBonusesItem()) {
					foreach (var i in instance.BonusesItem) {
						// From field 16 on, a tag takes two varint bytes: (16 << 3) | 2 = 130 is
						// written as its low seven bits, 2, with the continuation bit set, giving
						// 130, then 130 >> 7 = 1.
						stream.WriteByte(130);
						stream.WriteByte(1);
						memStream.SetLength(0);
						ReportBonusRecord.Serialize(memStream, i);
						int msgLength = (int)memStream.Length;
						SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)msgLength);
						stream.Write(memStream.GetBuffer(), 0, msgLength);
					}
				}
				if (instance.hasBonusesPremium()) {
					foreach (var i in instance.BonusesPremium) {
						// Field 17 uses the same two-byte scheme: (17 << 3) | 2 = 138, giving
						// bytes 138 then 1.
						stream.WriteByte(138);
						stream.WriteByte(1);
						memStream.SetLength(0);
						ReportBonusRecord.Serialize(memStream, i);
						int msgLength = (int)memStream.Length;
						SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)msgLength);
						stream.Write(memStream.GetBuffer(), 0, msgLength);
					}
				}
				if (instance.hasBonusesScience()) {
					foreach (var i in instance.BonusesScience) {
						stream.WriteByte(146);
						stream.WriteByte(1);
						memStream.SetLength(0);
						ReportBonusRecord.Serialize(memStream, i);
						int msgLength = (int)memStream.Length;
						SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)msgLength);
						stream.Write(memStream.GetBuffer(), 0, msgLength);
					}
				}
				if (instance.hasBonusesTalent()) {
					foreach (var i in instance.BonusesTalent) {
						// Field 19: (19 << 3) | 2 = 154, giving bytes 154 then 1.
						stream.WriteByte(154);
						stream.WriteByte(1);
						memStream.SetLength(0);
						ReportBonusRecord.Serialize(memStream, i);
						int msgLength = (int)memStream.Length;
						SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)msgLength);
						stream.Write(memStream.GetBuffer(), 0, msgLength);
					}
				}
				if (instance.hasBonusesVip()) {
					foreach (var i in instance.BonusesVip) {
						stream.WriteByte(162);
						stream.WriteByte(1);
						memStream.SetLength(0);
						ReportBonusRecord.Serialize(memStream, i);
						int msgLength = (int)memStream.Length;
						SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)msgLength);
						stream.Write(memStream.GetBuffer(), 0, msgLength);
					}
				}
				if (instance.hasScoutBonuses()) {
					foreach (var i in instance.ScoutBonuses) {
						// Field 21: (21 << 3) | 2 = 170, giving bytes 170 then 1.
						stream.WriteByte(170);
						stream.WriteByte(1);
						memStream.SetLength(0);
						ReportBonusRecord.Serialize(memStream, i);
						int msgLength = (int)memStream.Length;
						SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)msgLength);
						stream.Write(memStream.GetBuffer(), 0, msgLength);
					}
				}
				if (instance.hasArmyId()) {
					// Field 22 as a varint: (22 << 3) | 0 = 176, giving bytes 176 then 1; the int
					// is widened to ulong before the write, like every integer here.
					stream.WriteByte(176);
					stream.WriteByte(1);
					SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong) instance.ArmyId);
				}
				if (instance.hasBonusesRoom()) {
					foreach (var i in instance.BonusesRoom) {
						stream.WriteByte(186);
						stream.WriteByte(1);
						memStream.SetLength(0);
						ReportBonusRecord.Serialize(memStream, i);
						int msgLength = (int)memStream.Length;
						SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)msgLength);
						stream.Write(memStream.GetBuffer(), 0, msgLength);
					}
				}
				if (instance.hasBonusesCitadel()) {
					foreach (var i in instance.BonusesCitadel) {
						// Field 24: (24 << 3) | 2 = 194, giving bytes 194 then 1.
						stream.WriteByte(194);
						stream.WriteByte(1);
						memStream.SetLength(0);
						ReportBonusRecord.Serialize(memStream, i);
						int msgLength = (int)memStream.Length;
						SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)msgLength);
						stream.Write(memStream.GetBuffer(), 0, msgLength);
					}
				}
				if (instance.hasBonusClan()) {
					// Field 25 as a varint: (25 << 3) | 0 = 200, giving bytes 200 then 1.
					stream.WriteByte(200);
					stream.WriteByte(1);
					SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong) instance.BonusClan);
				}
				if (instance.hasBonusesSmith()) {
					foreach (var i in instance.BonusesSmith) {
						// Field 26: (26 << 3) | 2 = 210, giving bytes 210 then 1; the elements are
						// ReportSmithRecord, encoded by that type's Serialize.
						stream.WriteByte(210);
						stream.WriteByte(1);
						memStream.SetLength(0);
						ReportSmithRecord.Serialize(memStream, i);
						int msgLength = (int)memStream.Length;
						SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)msgLength);
						stream.Write(memStream.GetBuffer(), 0, msgLength);
					}
				}
			}
		}

		/// <summary>
		/// Encodes into a growable MemoryStream and returns ToArray, an array sized to exactly the
		/// bytes written; an exception from Serialize propagates and no array is returned.
		/// </summary>
		public static byte[] SerializeToBytes(BattleRecordMember instance) {
			System.IO.MemoryStream stream = new System.IO.MemoryStream();
			Serialize(stream, instance);
			return stream.ToArray();
		}
		/// <summary>
		/// The whole message is encoded into a byte array first, because the varint length prefix
		/// comes before the body and is not known until encoding ends. The result is the layout
		/// DeserializeLengthDelimited reads.
		/// </summary>
		public static void SerializeLengthDelimited(global::System.IO.Stream stream, BattleRecordMember instance) {
			byte[] protobuf = BattleRecordMember.SerializeToBytes(instance);
			SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint) protobuf.Length);
			stream.Write(protobuf, 0, protobuf.Length);
		}
		/// <summary>
		/// Fluent wrapper over one BattleRecordMember. It holds a reference, not a copy, so its
		/// changes show through every other reference to that instance, and build() can be called
		/// any number of times and returns the same object each time.
		/// </summary>
		public class Builder {
			/// <summary>
			/// The wrapped instance. The constructor does not check it for null, and every method
			/// dereferences it.
			/// </summary>
			private com.synelix.proto.BattleRecordMember pSuper;
			public Builder(com.synelix.proto.BattleRecordMember _pSuper) {
				pSuper = _pSuper;
			}

			/// <summary>
			/// Build this instance and return it
			/// </summary>
			public com.synelix.proto.BattleRecordMember build()
			{
				// No validation happens here; a null Info only shows up when the result is
				// serialized.
				return pSuper;
			}
			/// <summary>
			/// Build this instance and return the byte array
			/// </summary>
			public byte[] toByteArray()
			{
				// Serializes the current state and leaves the builder usable; later calls keep
				// changing the same instance.
				return BattleRecordMember.SerializeToBytes(pSuper);
			}
			/// <summary>
			/// Goes through the property setter, so the flag is raised; returns this for chaining.
			/// </summary>
			public com.synelix.proto.BattleRecordMember.Builder setCityId(int _CityId) {
				pSuper.CityId = _CityId;
				return this;
			}
			public bool hasCityId() {
				return pSuper._hasCityId;
			}
			public com.synelix.proto.BattleRecordMember.Builder clearCityId() {
				// Drops only the flag: _CityId keeps its old value, which getCityId still returns,
				// while Serialize leaves the field out. The other scalar clear methods behave the
				// same way.
				pSuper._hasCityId = false;
				return this;
			}
			public com.synelix.proto.BattleRecordMember.Builder setAttack(int _Attack) {
				pSuper.Attack = _Attack;
				return this;
			}
			public bool hasAttack() {
				return pSuper._hasAttack;
			}
			public com.synelix.proto.BattleRecordMember.Builder clearAttack() {
				pSuper._hasAttack = false;
				return this;
			}
			public com.synelix.proto.BattleRecordMember.Builder setPoints(int _Points) {
				pSuper.Points = _Points;
				return this;
			}
			public bool hasPoints() {
				return pSuper._hasPoints;
			}
			public com.synelix.proto.BattleRecordMember.Builder clearPoints() {
				pSuper._hasPoints = false;
				return this;
			}
			public com.synelix.proto.BattleRecordMember.Builder setSecondaryPoints(int _SecondaryPoints) {
				pSuper.SecondaryPoints = _SecondaryPoints;
				return this;
			}
			public bool hasSecondaryPoints() {
				return pSuper._hasSecondaryPoints;
			}
			public com.synelix.proto.BattleRecordMember.Builder clearSecondaryPoints() {
				pSuper._hasSecondaryPoints = false;
				return this;
			}
			public com.synelix.proto.BattleRecordMember.Builder setTroopsFood(int _TroopsFood) {
				pSuper.TroopsFood = _TroopsFood;
				return this;
			}
			public bool hasTroopsFood() {
				return pSuper._hasTroopsFood;
			}
			public com.synelix.proto.BattleRecordMember.Builder clearTroopsFood() {
				pSuper._hasTroopsFood = false;
				return this;
			}
			public com.synelix.proto.BattleRecordMember.Builder setHeroJson(string _HeroJson) {
				// Null is accepted here and raises the flag, but serializing then fails in
				// Encoding.UTF8.GetBytes.
				pSuper.HeroJson = _HeroJson;
				return this;
			}
			public bool hasHeroJson() {
				return pSuper._hasHeroJson;
			}
			public com.synelix.proto.BattleRecordMember.Builder clearHeroJson() {
				pSuper._hasHeroJson = false;
				return this;
			}
			public com.synelix.proto.BattleRecordMember.Builder addTroops(com.synelix.proto.BattleRecordMemberTroop msg) {
				// Appends msg as given, with no null check, and raises the flag; the same element
				// may be added more than once, and each occurrence is written.
				pSuper.Troops.Add(msg);
				pSuper._hasTroops = true;
				return this;
			}
			public bool hasTroops() {
				return pSuper._hasTroops;
			}
			/// <summary>
			/// Empties the list and resets the flag, so a later addTroops writes only the new
			/// elements. Every list's clear method behaves this way.
			/// </summary>
			public com.synelix.proto.BattleRecordMember.Builder clearTroops() {
				pSuper.Troops.Clear();
				pSuper._hasTroops = false;
				return this;
			}
			public com.synelix.proto.BattleRecordMember.Builder addDestruction(com.synelix.proto.BattleRecordMemberDestruction msg) {
				pSuper.Destruction.Add(msg);
				pSuper._hasDestruction = true;
				return this;
			}
			public bool hasDestruction() {
				return pSuper._hasDestruction;
			}
			public com.synelix.proto.BattleRecordMember.Builder clearDestruction() {
				pSuper.Destruction.Clear();
				pSuper._hasDestruction = false;
				return this;
			}
			public com.synelix.proto.BattleRecordMember.Builder addScoutBuildings(com.synelix.proto.BattleRecordMemberScoutBuilding msg) {
				pSuper.ScoutBuildings.Add(msg);
				pSuper._hasScoutBuildings = true;
				return this;
			}
			public bool hasScoutBuildings() {
				return pSuper._hasScoutBuildings;
			}
			public com.synelix.proto.BattleRecordMember.Builder clearScoutBuildings() {
				pSuper.ScoutBuildings.Clear();
				pSuper._hasScoutBuildings = false;
				return this;
			}
			public com.synelix.proto.BattleRecordMember.Builder addScoutSciences(com.synelix.proto.BattleRecordMemberScoutScience msg) {
				pSuper.ScoutSciences.Add(msg);
				pSuper._hasScoutSciences = true;
				return this;
			}
			public bool hasScoutSciences() {
				return pSuper._hasScoutSciences;
			}
			public com.synelix.proto.BattleRecordMember.Builder clearScoutSciences() {
				pSuper.ScoutSciences.Clear();
				pSuper._hasScoutSciences = false;
				return this;
			}
			public com.synelix.proto.BattleRecordMember.Builder addBonuses(com.synelix.proto.ReportBonusRecord msg) {
				pSuper.Bonuses.Add(msg);
				pSuper._hasBonuses = true;
				return this;
			}
			public bool hasBonuses() {
				return pSuper._hasBonuses;
			}
			public com.synelix.proto.BattleRecordMember.Builder clearBonuses() {
				pSuper.Bonuses.Clear();
				pSuper._hasBonuses = false;
				return this;
			}
			public com.synelix.proto.BattleRecordMember.Builder setInfo(com.synelix.proto.UserReportDetail _Info) {
				// Passing null still raises hasInfo but leaves Info null, so getInfo returns null
				// and Serialize throws.
				pSuper.Info = _Info;
				return this;
			}
			public bool hasInfo() {
				return pSuper._hasInfo;
			}
			public com.synelix.proto.BattleRecordMember.Builder clearInfo() {
				// Drops only the flag: getInfo then throws, yet Serialize still writes a non-null
				// Info because it tests the reference rather than the flag.
				pSuper._hasInfo = false;
				return this;
			}
			public com.synelix.proto.BattleRecordMember.Builder setHeroDetails(com.synelix.proto.BattleHeroDetails _HeroDetails) {
				pSuper.HeroDetails = _HeroDetails;
				return this;
			}
			public bool hasHeroDetails() {
				return pSuper._hasHeroDetails;
			}
			public com.synelix.proto.BattleRecordMember.Builder clearHeroDetails() {
				// Unlike clearInfo, this does stop field 14 from being written, because Serialize
				// checks hasHeroDetails.
				pSuper._hasHeroDetails = false;
				return this;
			}
			public com.synelix.proto.BattleRecordMember.Builder addBonusesBuilding(com.synelix.proto.ReportBonusRecord msg) {
				pSuper.BonusesBuilding.Add(msg);
				pSuper._hasBonusesBuilding = true;
				return this;
			}
			public bool hasBonusesBuilding() {
				return pSuper._hasBonusesBuilding;
			}
			public com.synelix.proto.BattleRecordMember.Builder clearBonusesBuilding() {
				pSuper.BonusesBuilding.Clear();
				pSuper._hasBonusesBuilding = false;
				return this;
			}
			public com.synelix.proto.BattleRecordMember.Builder addBonusesItem(com.synelix.proto.ReportBonusRecord msg) {
				pSuper.BonusesItem.Add(msg);
				pSuper._hasBonusesItem = true;
				return this;
			}
			public bool hasBonusesItem() {
				return pSuper._hasBonusesItem;
			}
			public com.synelix.proto.BattleRecordMember.Builder clearBonusesItem() {
				pSuper.BonusesItem.Clear();
				pSuper._hasBonusesItem = false;
				return this;
			}
			public com.synelix.proto.BattleRecordMember.Builder addBonusesPremium(com.synelix.proto.ReportBonusRecord msg) {
				pSuper.BonusesPremium.Add(msg);
				pSuper._hasBonusesPremium = true;
				return this;
			}
			public bool hasBonusesPremium() {
				return pSuper._hasBonusesPremium;
			}
			public com.synelix.proto.BattleRecordMember.Builder clearBonusesPremium() {
				pSuper.BonusesPremium.Clear();
				pSuper._hasBonusesPremium = false;
				return this;
			}
			public com.synelix.proto.BattleRecordMember.Builder addBonusesScience(com.synelix.proto.ReportBonusRecord msg) {
				pSuper.BonusesScience.Add(msg);
				pSuper._hasBonusesScience = true;
				return this;
			}
			public bool hasBonusesScience() {
				return pSuper._hasBonusesScience;
			}
			public com.synelix.proto.BattleRecordMember.Builder clearBonusesScience() {
				pSuper.BonusesScience.Clear();
				pSuper._hasBonusesScience = false;
				return this;
			}
			public com.synelix.proto.BattleRecordMember.Builder addBonusesTalent(com.synelix.proto.ReportBonusRecord msg) {
				pSuper.BonusesTalent.Add(msg);
				pSuper._hasBonusesTalent = true;
				return this;
			}
			public bool hasBonusesTalent() {
				return pSuper._hasBonusesTalent;
			}
			public com.synelix.proto.BattleRecordMember.Builder clearBonusesTalent() {
				pSuper.BonusesTalent.Clear();
				pSuper._hasBonusesTalent = false;
				return this;
			}
			public com.synelix.proto.BattleRecordMember.Builder addBonusesVip(com.synelix.proto.ReportBonusRecord msg) {
				pSuper.BonusesVip.Add(msg);
				pSuper._hasBonusesVip = true;
				return this;
			}
			public bool hasBonusesVip() {
				return pSuper._hasBonusesVip;
			}
			public com.synelix.proto.BattleRecordMember.Builder clearBonusesVip() {
				pSuper.BonusesVip.Clear();
				pSuper._hasBonusesVip = false;
				return this;
			}
			public com.synelix.proto.BattleRecordMember.Builder addScoutBonuses(com.synelix.proto.ReportBonusRecord msg) {
				pSuper.ScoutBonuses.Add(msg);
				pSuper._hasScoutBonuses = true;
				return this;
			}
			public bool hasScoutBonuses() {
				return pSuper._hasScoutBonuses;
			}
			public com.synelix.proto.BattleRecordMember.Builder clearScoutBonuses() {
				pSuper.ScoutBonuses.Clear();
				pSuper._hasScoutBonuses = false;
				return this;
			}
			public com.synelix.proto.BattleRecordMember.Builder setArmyId(int _ArmyId) {
				// ArmyId is written under a two-byte tag, field 22, when this flag is raised.
				pSuper.ArmyId = _ArmyId;
				return this;
			}
			public bool hasArmyId() {
				return pSuper._hasArmyId;
			}
			public com.synelix.proto.BattleRecordMember.Builder clearArmyId() {
				pSuper._hasArmyId = false;
				return this;
			}
			public com.synelix.proto.BattleRecordMember.Builder addBonusesRoom(com.synelix.proto.ReportBonusRecord msg) {
				pSuper.BonusesRoom.Add(msg);
				pSuper._hasBonusesRoom = true;
				return this;
			}
			public bool hasBonusesRoom() {
				return pSuper._hasBonusesRoom;
			}
			public com.synelix.proto.BattleRecordMember.Builder clearBonusesRoom() {
				pSuper.BonusesRoom.Clear();
				pSuper._hasBonusesRoom = false;
				return this;
			}
			public com.synelix.proto.BattleRecordMember.Builder addBonusesCitadel(com.synelix.proto.ReportBonusRecord msg) {
				pSuper.BonusesCitadel.Add(msg);
				pSuper._hasBonusesCitadel = true;
				return this;
			}
			public bool hasBonusesCitadel() {
				return pSuper._hasBonusesCitadel;
			}
			public com.synelix.proto.BattleRecordMember.Builder clearBonusesCitadel() {
				pSuper.BonusesCitadel.Clear();
				pSuper._hasBonusesCitadel = false;
				return this;
			}
			public com.synelix.proto.BattleRecordMember.Builder setBonusClan(int _BonusClan) {
				// BonusClan is written under a two-byte tag, field 25, when this flag is raised.
				pSuper.BonusClan = _BonusClan;
				return this;
			}
			public bool hasBonusClan() {
				return pSuper._hasBonusClan;
			}
			public com.synelix.proto.BattleRecordMember.Builder clearBonusClan() {
				pSuper._hasBonusClan = false;
				return this;
			}
			public com.synelix.proto.BattleRecordMember.Builder addBonusesSmith(com.synelix.proto.ReportSmithRecord msg) {
				// The only add method taking ReportSmithRecord; elements go out under field 26 in
				// the order they were added.
				pSuper.BonusesSmith.Add(msg);
				pSuper._hasBonusesSmith = true;
				return this;
			}
			public bool hasBonusesSmith() {
				return pSuper._hasBonusesSmith;
			}
			public com.synelix.proto.BattleRecordMember.Builder clearBonusesSmith() {
				pSuper.BonusesSmith.Clear();
				pSuper._hasBonusesSmith = false;
				return this;
			}
		}

	}
	
}
