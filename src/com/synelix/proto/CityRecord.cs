/*
 * Holds one city's data as a protocol buffer message. Each field is a private value with a public
 * has-flag; a property setter stores the value and raises the flag, and getters read it back, a
 * few of them throwing when the flag is down. A nested Builder wraps an existing instance and
 * changes it in place through chained set and clear calls. The static Deserialize family reads
 * wire-format bytes into an instance, stopping at end of stream, at a leading length prefix, or at
 * a caller-given length, and merges nested ResourceRecord sub-messages. Serialize writes the
 * fields back in field-number order, and SerializeToBytes and SerializeLengthDelimited wrap it for
 * byte arrays and framed streams.
 */
using System;
using System.Text;
using System.IO;
using SilentOrbit.ProtocolBuffers;

namespace com.synelix.proto
{
    /// <summary>
    /// The attribute marks the type for .NET serialization; the protocol buffer reading and writing
    /// below does not use it. A fresh instance has every flag false, numeric fields at zero, Name
    /// and both ResourceRecord references null, the three JSON strings empty, and CellCoordinates
    /// at its initializer value.
    /// </summary>
    [global::System.Serializable]
    public class CityRecord
    {
        /// <summary>
        /// Backing value for field 1. It only counts as present while _hasId is true, because getId
        /// refuses to return it otherwise.
        /// </summary>
        private int _Id;
        /// <summary>
        /// Assigning through this property is how the Builder and every deserializer mark field 1
        /// present. The getter returns the raw value even when the flag is down, so it yields 0 for
        /// a record where getId would throw.
        /// </summary>
        public int Id
        {
            get { return _Id; }
            set { _Id = value; _hasId = true; }
        }
        /// <summary>
        /// Public, so callers as well as Builder.clearId can lower it directly. Lowering it leaves
        /// _Id untouched, so a stale number is still held and still returned by the Id property.
        /// </summary>
        public bool _hasId;

        public bool hasId()
        {
            return _hasId;
        }

        /// <summary>
        /// Strict accessor for field 1: throws a bare System.Exception with no message when the
        /// field was never set or has been cleared. Callers that cannot be sure the field is
        /// present should test hasId first.
        /// </summary>
        public int getId()
        {
            if (!_hasId)
                throw new global::System.Exception();
            return _Id;
        }

        /// <summary>
        /// Name starts as null, unlike the JSON strings further down, which start empty. Serialize
        /// writes field 2 on every call and throws ArgumentNullException while this is still null.
        /// </summary>
        private string _Name;
        public string Name
        {
            get { return _Name; }
            set { _Name = value; _hasName = true; }
        }
        public bool _hasName;

        public bool hasName()
        {
            return _hasName;
        }

        /// <summary>
        /// Checks only the flag: after clearName it throws even though _Name may still hold the
        /// earlier string, and after Name = null it returns null without throwing, since the setter
        /// raised the flag.
        /// </summary>
        public string getName()
        {
            if (!_hasName)
                throw new global::System.Exception();
            return _Name;
        }

        /// <summary>
        /// Field 3. Like Id it is written by Serialize whether or not its flag is set, so a record
        /// that never had State assigned still goes out with 0.
        /// </summary>
        private int _State;
        public int State
        {
            get { return _State; }
            set { _State = value; _hasState = true; }
        }
        public bool _hasState;

        public bool hasState()
        {
            return _hasState;
        }

        public int getState()
        {
            if (!_hasState)
                throw new global::System.Exception();
            return _State;
        }

        /// <summary>
        /// Field 4 starts at this initializer value rather than 0, so the property and
        /// getCellCoordinates return it until something assigns the field. The flag stays false
        /// meanwhile, and Serialize leaves field 4 out in that state.
        /// </summary>
        private int _CellCoordinates = 9000900;
        public int CellCoordinates
        {
            get { return _CellCoordinates; }
            set { _CellCoordinates = value; _hasCellCoordinates = true; }
        }
        public bool _hasCellCoordinates;

        public bool hasCellCoordinates()
        {
            return _hasCellCoordinates;
        }

        /// <summary>
        /// No flag check, unlike getId: it returns the initializer value or the last assigned one,
        /// and only hasCellCoordinates tells whether the value was actually set.
        /// </summary>
        public int getCellCoordinates()
        {
            return _CellCoordinates;
        }

        private int _UserId;
        public int UserId
        {
            get { return _UserId; }
            set { _UserId = value; _hasUserId = true; }
        }
        public bool _hasUserId;

        public bool hasUserId()
        {
            return _hasUserId;
        }

        /// <summary>
        /// Returns the stored value without a flag check, so an unset field reads as 0; hasUserId
        /// is the only way to tell an explicit zero from absence.
        /// </summary>
        public int getUserId()
        {
            return _UserId;
        }

        private int _ClanId;
        public int ClanId
        {
            get { return _ClanId; }
            set { _ClanId = value; _hasClanId = true; }
        }
        public bool _hasClanId;

        public bool hasClanId()
        {
            return _hasClanId;
        }

        public int getClanId()
        {
            return _ClanId;
        }

        private int _Religion;
        public int Religion
        {
            get { return _Religion; }
            set { _Religion = value; _hasReligion = true; }
        }
        public bool _hasReligion;

        public bool hasReligion()
        {
            return _hasReligion;
        }

        public int getReligion()
        {
            return _Religion;
        }

        /// <summary>
        /// Nested sub-message for field 10. When this reference is already non-null, the
        /// deserializers merge incoming bytes into the existing object instead of replacing it, so
        /// an instance reused for several reads accumulates resource values.
        /// </summary>
        private ResourceRecord _Resources;
        public ResourceRecord Resources
        {
            get { return _Resources; }
            set { _Resources = value; _hasResources = true; }
        }
        public bool _hasResources;

        public bool hasResources()
        {
            return _hasResources;
        }

        /// <summary>
        /// Throws only when the flag is down. Because the property setter raises the flag even for
        /// a null assignment, this can return null without throwing.
        /// </summary>
        public ResourceRecord getResources()
        {
            if (!_hasResources)
                throw new global::System.Exception();
            return _Resources;
        }

        /// <summary>
        /// Field 11, handled exactly like Resources: same getter rule, same merge-on-read
        /// behaviour, and serialized as a length-prefixed sub-message.
        /// </summary>
        private ResourceRecord _MaxResources;
        public ResourceRecord MaxResources
        {
            get { return _MaxResources; }
            set { _MaxResources = value; _hasMaxResources = true; }
        }
        public bool _hasMaxResources;

        public bool hasMaxResources()
        {
            return _hasMaxResources;
        }

        public ResourceRecord getMaxResources()
        {
            if (!_hasMaxResources)
                throw new global::System.Exception();
            return _MaxResources;
        }

        /// <summary>
        /// Field 12, a 64-bit varint. The (ulong) cast on write and the (long) cast on read
        /// round-trip any long, including negative values, which occupy ten bytes on the wire.
        /// </summary>
        private long _ResourcesTimestamp;
        public long ResourcesTimestamp
        {
            get { return _ResourcesTimestamp; }
            set { _ResourcesTimestamp = value; _hasResourcesTimestamp = true; }
        }
        public bool _hasResourcesTimestamp;

        public bool hasResourcesTimestamp()
        {
            return _hasResourcesTimestamp;
        }

        public long getResourcesTimestamp()
        {
            return _ResourcesTimestamp;
        }

        /// <summary>
        /// Field 13, a float carried as a fixed 32-bit value rather than a varint; reader and
        /// writer move it as four raw bytes through BinaryReader and BinaryWriter.
        /// </summary>
        private float _GivenEssence;
        public float GivenEssence
        {
            get { return _GivenEssence; }
            set { _GivenEssence = value; _hasGivenEssence = true; }
        }
        public bool _hasGivenEssence;

        public bool hasGivenEssence()
        {
            return _hasGivenEssence;
        }

        public float getGivenEssence()
        {
            return _GivenEssence;
        }

        private float _MaxGivenEssence;
        public float MaxGivenEssence
        {
            get { return _MaxGivenEssence; }
            set { _MaxGivenEssence = value; _hasMaxGivenEssence = true; }
        }
        public bool _hasMaxGivenEssence;

        public bool hasMaxGivenEssence()
        {
            return _hasMaxGivenEssence;
        }

        public float getMaxGivenEssence()
        {
            return _MaxGivenEssence;
        }

        /// <summary>
        /// Field 15, the highest field number whose key still fits in a single byte (15 × 8 = 120);
        /// every field after it needs a two-byte key.
        /// </summary>
        private int _Upkeep;
        public int Upkeep
        {
            get { return _Upkeep; }
            set { _Upkeep = value; _hasUpkeep = true; }
        }
        public bool _hasUpkeep;

        public bool hasUpkeep()
        {
            return _hasUpkeep;
        }

        public int getUpkeep()
        {
            return _Upkeep;
        }

        private int _UpkeepMax;
        public int UpkeepMax
        {
            get { return _UpkeepMax; }
            set { _UpkeepMax = value; _hasUpkeepMax = true; }
        }
        public bool _hasUpkeepMax;

        public bool hasUpkeepMax()
        {
            return _hasUpkeepMax;
        }

        public int getUpkeepMax()
        {
            return _UpkeepMax;
        }

        private int _Population;
        public int Population
        {
            get { return _Population; }
            set { _Population = value; _hasPopulation = true; }
        }
        public bool _hasPopulation;

        public bool hasPopulation()
        {
            return _hasPopulation;
        }

        public int getPopulation()
        {
            return _Population;
        }

        private int _RealPopulation;
        public int RealPopulation
        {
            get { return _RealPopulation; }
            set { _RealPopulation = value; _hasRealPopulation = true; }
        }
        public bool _hasRealPopulation;

        public bool hasRealPopulation()
        {
            return _hasRealPopulation;
        }

        public int getRealPopulation()
        {
            return _RealPopulation;
        }

        private int _CultureProductivity;
        public int CultureProductivity
        {
            get { return _CultureProductivity; }
            set { _CultureProductivity = value; _hasCultureProductivity = true; }
        }
        public bool _hasCultureProductivity;

        public bool hasCultureProductivity()
        {
            return _hasCultureProductivity;
        }

        public int getCultureProductivity()
        {
            return _CultureProductivity;
        }

        private int _CarriageCount;
        public int CarriageCount
        {
            get { return _CarriageCount; }
            set { _CarriageCount = value; _hasCarriageCount = true; }
        }
        public bool _hasCarriageCount;

        public bool hasCarriageCount()
        {
            return _hasCarriageCount;
        }

        public int getCarriageCount()
        {
            return _CarriageCount;
        }

        private int _CarriageMax;
        public int CarriageMax
        {
            get { return _CarriageMax; }
            set { _CarriageMax = value; _hasCarriageMax = true; }
        }
        public bool _hasCarriageMax;

        public bool hasCarriageMax()
        {
            return _hasCarriageMax;
        }

        public int getCarriageMax()
        {
            return _CarriageMax;
        }

        /// <summary>
        /// Field 22, the other fixed 32-bit float besides GivenEssence and MaxGivenEssence; its
        /// field number is above 15, so its key takes two bytes on the wire.
        /// </summary>
        private float _Approval;
        public float Approval
        {
            get { return _Approval; }
            set { _Approval = value; _hasApproval = true; }
        }
        public bool _hasApproval;

        public bool hasApproval()
        {
            return _hasApproval;
        }

        public float getApproval()
        {
            return _Approval;
        }

        private int _Power;
        public int Power
        {
            get { return _Power; }
            set { _Power = value; _hasPower = true; }
        }
        public bool _hasPower;

        public bool hasPower()
        {
            return _hasPower;
        }

        public int getPower()
        {
            return _Power;
        }

        private int _Slot1;
        public int Slot1
        {
            get { return _Slot1; }
            set { _Slot1 = value; _hasSlot1 = true; }
        }
        public bool _hasSlot1;

        public bool hasSlot1()
        {
            return _hasSlot1;
        }

        public int getSlot1()
        {
            return _Slot1;
        }

        private int _Slot2;
        public int Slot2
        {
            get { return _Slot2; }
            set { _Slot2 = value; _hasSlot2 = true; }
        }
        public bool _hasSlot2;

        public bool hasSlot2()
        {
            return _hasSlot2;
        }

        public int getSlot2()
        {
            return _Slot2;
        }

        private int _TempleLevel;
        public int TempleLevel
        {
            get { return _TempleLevel; }
            set { _TempleLevel = value; _hasTempleLevel = true; }
        }
        public bool _hasTempleLevel;

        public bool hasTempleLevel()
        {
            return _hasTempleLevel;
        }

        public int getTempleLevel()
        {
            return _TempleLevel;
        }

        private int _ReligiousHero;
        public int ReligiousHero
        {
            get { return _ReligiousHero; }
            set { _ReligiousHero = value; _hasReligiousHero = true; }
        }
        public bool _hasReligiousHero;

        public bool hasReligiousHero()
        {
            return _hasReligiousHero;
        }

        public int getReligiousHero()
        {
            return _ReligiousHero;
        }

        private int _ReligiousHeroInCity;
        public int ReligiousHeroInCity
        {
            get { return _ReligiousHeroInCity; }
            set { _ReligiousHeroInCity = value; _hasReligiousHeroInCity = true; }
        }
        public bool _hasReligiousHeroInCity;

        public bool hasReligiousHeroInCity()
        {
            return _hasReligiousHeroInCity;
        }

        public int getReligiousHeroInCity()
        {
            return _ReligiousHeroInCity;
        }

        /// <summary>
        /// The three JSON fields default to an empty string, so reading one before any assignment
        /// yields empty text. The content is carried as an opaque string and is not parsed or
        /// checked here.
        /// </summary>
        private string _GarbageInfoJson = string.Empty;
        public string GarbageInfoJson
        {
            get { return _GarbageInfoJson; }
            // Assigning null still raises the flag; Serialize then passes null to
            // Encoding.UTF8.GetBytes, which throws ArgumentNullException, so a JSON field marked
            // present must hold a string.
            set { _GarbageInfoJson = value; _hasGarbageInfoJson = true; }
        }
        public bool _hasGarbageInfoJson;

        public bool hasGarbageInfoJson()
        {
            return _hasGarbageInfoJson;
        }

        public string getGarbageInfoJson()
        {
            return _GarbageInfoJson;
        }

        private string _GemsJson = string.Empty;
        public string GemsJson
        {
            get { return _GemsJson; }
            set { _GemsJson = value; _hasGemsJson = true; }
        }
        public bool _hasGemsJson;

        public bool hasGemsJson()
        {
            return _hasGemsJson;
        }

        public string getGemsJson()
        {
            return _GemsJson;
        }

        private string _HeroesJson = string.Empty;
        public string HeroesJson
        {
            get { return _HeroesJson; }
            set { _HeroesJson = value; _hasHeroesJson = true; }
        }
        public bool _hasHeroesJson;

        public bool hasHeroesJson()
        {
            return _hasHeroesJson;
        }

        public string getHeroesJson()
        {
            return _HeroesJson;
        }

        /// <summary>
        /// Field 32, the first whose two-byte key ends in 2 instead of 1; the value is a long
        /// carried as a varint.
        /// </summary>
        private long _LastAttackTime;
        public long LastAttackTime
        {
            get { return _LastAttackTime; }
            set { _LastAttackTime = value; _hasLastAttackTime = true; }
        }
        public bool _hasLastAttackTime;

        public bool hasLastAttackTime()
        {
            return _hasLastAttackTime;
        }

        public long getLastAttackTime()
        {
            return _LastAttackTime;
        }

        private long _LastCaptureTime;
        public long LastCaptureTime
        {
            get { return _LastCaptureTime; }
            set { _LastCaptureTime = value; _hasLastCaptureTime = true; }
        }
        public bool _hasLastCaptureTime;

        public bool hasLastCaptureTime()
        {
            return _hasLastCaptureTime;
        }

        public long getLastCaptureTime()
        {
            return _LastCaptureTime;
        }

        private long _LastTroopUpdate;
        public long LastTroopUpdate
        {
            get { return _LastTroopUpdate; }
            set { _LastTroopUpdate = value; _hasLastTroopUpdate = true; }
        }
        public bool _hasLastTroopUpdate;

        public bool hasLastTroopUpdate()
        {
            return _hasLastTroopUpdate;
        }

        public long getLastTroopUpdate()
        {
            return _LastTroopUpdate;
        }

        private int _AtkFlag;
        public int AtkFlag
        {
            get { return _AtkFlag; }
            set { _AtkFlag = value; _hasAtkFlag = true; }
        }
        public bool _hasAtkFlag;

        public bool hasAtkFlag()
        {
            return _hasAtkFlag;
        }

        public int getAtkFlag()
        {
            return _AtkFlag;
        }

        private int _Rating;
        public int Rating
        {
            get { return _Rating; }
            set { _Rating = value; _hasRating = true; }
        }
        public bool _hasRating;

        public bool hasRating()
        {
            return _hasRating;
        }

        public int getRating()
        {
            return _Rating;
        }

        private int _AttackRating;
        public int AttackRating
        {
            get { return _AttackRating; }
            set { _AttackRating = value; _hasAttackRating = true; }
        }
        public bool _hasAttackRating;

        public bool hasAttackRating()
        {
            return _hasAttackRating;
        }

        public int getAttackRating()
        {
            return _AttackRating;
        }

        /// <summary>
        /// Field 38, the highest field number this class reads or writes; higher numbers in
        /// incoming data are skipped.
        /// </summary>
        private int _ZombieLevel;
        public int ZombieLevel
        {
            get { return _ZombieLevel; }
            set { _ZombieLevel = value; _hasZombieLevel = true; }
        }
        public bool _hasZombieLevel;

        public bool hasZombieLevel()
        {
            return _hasZombieLevel;
        }

        public int getZombieLevel()
        {
            return _ZombieLevel;
        }
    
        /// <summary>
        /// Parses a complete byte array as one message, reading until the array ends. It expects no
        /// length prefix, so it pairs with toByteArray and SerializeToBytes, not with
        /// SerializeLengthDelimited.
        /// </summary>
        public static CityRecord fromByteArray(byte[] bytes)
        {
            return CityRecord.Deserialize(bytes);
        }
    
        /// <summary>
        /// Starts a builder over a fresh record created here, so the builder is that record's only
        /// holder until build hands it out.
        /// </summary>
        public static Builder newBuilder()
        {
            return new Builder(new CityRecord());
        }
    
        /// <summary>
        /// Returns a builder over this same instance, not a copy, so every set or clear call made
        /// through it changes this record immediately.
        /// </summary>
        public Builder toBuilder()
        {
            return new Builder(this);
        }

        /// <summary>
        /// Produces the unframed wire bytes through SerializeToBytes, so it fails under the same
        /// conditions, such as a null Name.
        /// </summary>
        public byte[] toByteArray()
        {
            return SerializeToBytes(this);
        }
    
        /// <summary>
        /// Chained mutator over one CityRecord. Set calls go through the record's properties and so
        /// raise the matching flags; clear calls lower only the flags. The builder keeps its
        /// reference after build, so calls made later still change the record already returned.
        /// </summary>
        public class Builder
        {
            /// <summary>
            /// The record being built, shared by reference with whoever supplied it to the
            /// constructor.
            /// </summary>
            private CityRecord pSuper;
    
            public Builder (CityRecord _pSuper)
            {
                this.pSuper = _pSuper;
            }
    
            /// <summary>
            /// Returns the wrapped record itself with no validation; a record with a null Name
            /// passes here and fails only when it is serialized.
            /// </summary>
            public CityRecord build()
            {
                return pSuper;
            }

            /// <summary>
            /// Serializes the wrapped record as it stands, without calling build; the output equals
            /// build().toByteArray().
            /// </summary>
            public byte[] toByteArray()
            {
                return SerializeToBytes(pSuper);
            }
    
            
            /// <summary>
            /// Assigns through the Id property so _hasId is raised; returning this lets calls
            /// chain, as in newBuilder().setId(5).setName("x").build().
            /// </summary>
            public Builder setId (int _Id) {
                pSuper.Id = _Id;
                return this;
            }
            
            /// <summary>
            /// Reads the same flag as CityRecord.hasId, so it reflects changes made through the
            /// record as well as through this builder.
            /// </summary>
            public bool hasId ()
            {
                return pSuper._hasId;
            }
            
            /// <summary>
            /// Lowers only the flag. The stored number stays, getId then throws, and Serialize
            /// still writes field 1 with that number because Id is written on every call.
            /// </summary>
            public Builder clearId ()
            {
                pSuper._hasId = false;
                return this;
            }
            
            public Builder setName (string _Name) {
                pSuper.Name = _Name;
                return this;
            }
            
            public bool hasName ()
            {
                return pSuper._hasName;
            }
            
            /// <summary>
            /// After this getName throws, but Serialize still writes field 2 from the retained
            /// string and only throws if that string is itself null.
            /// </summary>
            public Builder clearName ()
            {
                pSuper._hasName = false;
                return this;
            }
            
            public Builder setState (int _State) {
                pSuper.State = _State;
                return this;
            }
            
            public bool hasState ()
            {
                return pSuper._hasState;
            }
            
            public Builder clearState ()
            {
                pSuper._hasState = false;
                return this;
            }
            
            public Builder setCellCoordinates (int _CellCoordinates) {
                pSuper.CellCoordinates = _CellCoordinates;
                return this;
            }
            
            public bool hasCellCoordinates ()
            {
                return pSuper._hasCellCoordinates;
            }
            
            /// <summary>
            /// Lowering the flag drops field 4 from Serialize output, while the property keeps
            /// returning the last assigned value rather than the initializer.
            /// </summary>
            public Builder clearCellCoordinates ()
            {
                pSuper._hasCellCoordinates = false;
                return this;
            }
            
            public Builder setUserId (int _UserId) {
                pSuper.UserId = _UserId;
                return this;
            }
            
            public bool hasUserId ()
            {
                return pSuper._hasUserId;
            }
            
            public Builder clearUserId ()
            {
                pSuper._hasUserId = false;
                return this;
            }
            
            public Builder setClanId (int _ClanId) {
                pSuper.ClanId = _ClanId;
                return this;
            }
            
            public bool hasClanId ()
            {
                return pSuper._hasClanId;
            }
            
            public Builder clearClanId ()
            {
                pSuper._hasClanId = false;
                return this;
            }
            
            public Builder setReligion (int _Religion) {
                pSuper.Religion = _Religion;
                return this;
            }
            
            public bool hasReligion ()
            {
                return pSuper._hasReligion;
            }
            
            public Builder clearReligion ()
            {
                pSuper._hasReligion = false;
                return this;
            }
            
            /// <summary>
            /// Stores the given object by reference, so later changes to it show up in this record
            /// and in its serialized bytes.
            /// </summary>
            public Builder setResources (ResourceRecord _Resources) {
                pSuper.Resources = _Resources;
                return this;
            }
            
            public bool hasResources ()
            {
                return pSuper._hasResources;
            }
            
            /// <summary>
            /// Lowers the flag but keeps the reference, so a later deserialize that meets field 10
            /// merges into the old object and, on that merge path, leaves the flag down.
            /// </summary>
            public Builder clearResources ()
            {
                pSuper._hasResources = false;
                return this;
            }
            
            public Builder setMaxResources (ResourceRecord _MaxResources) {
                pSuper.MaxResources = _MaxResources;
                return this;
            }
            
            public bool hasMaxResources ()
            {
                return pSuper._hasMaxResources;
            }
            
            public Builder clearMaxResources ()
            {
                pSuper._hasMaxResources = false;
                return this;
            }
            
            public Builder setResourcesTimestamp (long _ResourcesTimestamp) {
                pSuper.ResourcesTimestamp = _ResourcesTimestamp;
                return this;
            }
            
            public bool hasResourcesTimestamp ()
            {
                return pSuper._hasResourcesTimestamp;
            }
            
            public Builder clearResourcesTimestamp ()
            {
                pSuper._hasResourcesTimestamp = false;
                return this;
            }
            
            public Builder setGivenEssence (float _GivenEssence) {
                pSuper.GivenEssence = _GivenEssence;
                return this;
            }
            
            public bool hasGivenEssence ()
            {
                return pSuper._hasGivenEssence;
            }
            
            public Builder clearGivenEssence ()
            {
                pSuper._hasGivenEssence = false;
                return this;
            }
            
            public Builder setMaxGivenEssence (float _MaxGivenEssence) {
                pSuper.MaxGivenEssence = _MaxGivenEssence;
                return this;
            }
            
            public bool hasMaxGivenEssence ()
            {
                return pSuper._hasMaxGivenEssence;
            }
            
            public Builder clearMaxGivenEssence ()
            {
                pSuper._hasMaxGivenEssence = false;
                return this;
            }
            
            public Builder setUpkeep (int _Upkeep) {
                pSuper.Upkeep = _Upkeep;
                return this;
            }
            
            public bool hasUpkeep ()
            {
                return pSuper._hasUpkeep;
            }
            
            public Builder clearUpkeep ()
            {
                pSuper._hasUpkeep = false;
                return this;
            }
            
            public Builder setUpkeepMax (int _UpkeepMax) {
                pSuper.UpkeepMax = _UpkeepMax;
                return this;
            }
            
            public bool hasUpkeepMax ()
            {
                return pSuper._hasUpkeepMax;
            }
            
            public Builder clearUpkeepMax ()
            {
                pSuper._hasUpkeepMax = false;
                return this;
            }
            
            public Builder setPopulation (int _Population) {
                pSuper.Population = _Population;
                return this;
            }
            
            public bool hasPopulation ()
            {
                return pSuper._hasPopulation;
            }
            
            public Builder clearPopulation ()
            {
                pSuper._hasPopulation = false;
                return this;
            }
            
            public Builder setRealPopulation (int _RealPopulation) {
                pSuper.RealPopulation = _RealPopulation;
                return this;
            }
            
            public bool hasRealPopulation ()
            {
                return pSuper._hasRealPopulation;
            }
            
            public Builder clearRealPopulation ()
            {
                pSuper._hasRealPopulation = false;
                return this;
            }
            
            public Builder setCultureProductivity (int _CultureProductivity) {
                pSuper.CultureProductivity = _CultureProductivity;
                return this;
            }
            
            public bool hasCultureProductivity ()
            {
                return pSuper._hasCultureProductivity;
            }
            
            public Builder clearCultureProductivity ()
            {
                pSuper._hasCultureProductivity = false;
                return this;
            }
            
            public Builder setCarriageCount (int _CarriageCount) {
                pSuper.CarriageCount = _CarriageCount;
                return this;
            }
            
            public bool hasCarriageCount ()
            {
                return pSuper._hasCarriageCount;
            }
            
            public Builder clearCarriageCount ()
            {
                pSuper._hasCarriageCount = false;
                return this;
            }
            
            public Builder setCarriageMax (int _CarriageMax) {
                pSuper.CarriageMax = _CarriageMax;
                return this;
            }
            
            public bool hasCarriageMax ()
            {
                return pSuper._hasCarriageMax;
            }
            
            public Builder clearCarriageMax ()
            {
                pSuper._hasCarriageMax = false;
                return this;
            }
            
            public Builder setApproval (float _Approval) {
                pSuper.Approval = _Approval;
                return this;
            }
            
            public bool hasApproval ()
            {
                return pSuper._hasApproval;
            }
            
            public Builder clearApproval ()
            {
                pSuper._hasApproval = false;
                return this;
            }
            
            public Builder setPower (int _Power) {
                pSuper.Power = _Power;
                return this;
            }
            
            public bool hasPower ()
            {
                return pSuper._hasPower;
            }
            
            public Builder clearPower ()
            {
                pSuper._hasPower = false;
                return this;
            }
            
            public Builder setSlot1 (int _Slot1) {
                pSuper.Slot1 = _Slot1;
                return this;
            }
            
            public bool hasSlot1 ()
            {
                return pSuper._hasSlot1;
            }
            
            public Builder clearSlot1 ()
            {
                pSuper._hasSlot1 = false;
                return this;
            }
            
            public Builder setSlot2 (int _Slot2) {
                pSuper.Slot2 = _Slot2;
                return this;
            }
            
            public bool hasSlot2 ()
            {
                return pSuper._hasSlot2;
            }
            
            public Builder clearSlot2 ()
            {
                pSuper._hasSlot2 = false;
                return this;
            }
            
            public Builder setTempleLevel (int _TempleLevel) {
                pSuper.TempleLevel = _TempleLevel;
                return this;
            }
            
            public bool hasTempleLevel ()
            {
                return pSuper._hasTempleLevel;
            }
            
            public Builder clearTempleLevel ()
            {
                pSuper._hasTempleLevel = false;
                return this;
            }
            
            public Builder setReligiousHero (int _ReligiousHero) {
                pSuper.ReligiousHero = _ReligiousHero;
                return this;
            }
            
            public bool hasReligiousHero ()
            {
                return pSuper._hasReligiousHero;
            }
            
            public Builder clearReligiousHero ()
            {
                pSuper._hasReligiousHero = false;
                return this;
            }
            
            public Builder setReligiousHeroInCity (int _ReligiousHeroInCity) {
                pSuper.ReligiousHeroInCity = _ReligiousHeroInCity;
                return this;
            }
            
            public bool hasReligiousHeroInCity ()
            {
                return pSuper._hasReligiousHeroInCity;
            }
            
            public Builder clearReligiousHeroInCity ()
            {
                pSuper._hasReligiousHeroInCity = false;
                return this;
            }
            
            public Builder setGarbageInfoJson (string _GarbageInfoJson) {
                pSuper.GarbageInfoJson = _GarbageInfoJson;
                return this;
            }
            
            public bool hasGarbageInfoJson ()
            {
                return pSuper._hasGarbageInfoJson;
            }
            
            public Builder clearGarbageInfoJson ()
            {
                pSuper._hasGarbageInfoJson = false;
                return this;
            }
            
            public Builder setGemsJson (string _GemsJson) {
                pSuper.GemsJson = _GemsJson;
                return this;
            }
            
            public bool hasGemsJson ()
            {
                return pSuper._hasGemsJson;
            }
            
            public Builder clearGemsJson ()
            {
                pSuper._hasGemsJson = false;
                return this;
            }
            
            public Builder setHeroesJson (string _HeroesJson) {
                pSuper.HeroesJson = _HeroesJson;
                return this;
            }
            
            public bool hasHeroesJson ()
            {
                return pSuper._hasHeroesJson;
            }
            
            public Builder clearHeroesJson ()
            {
                pSuper._hasHeroesJson = false;
                return this;
            }
            
            public Builder setLastAttackTime (long _LastAttackTime) {
                pSuper.LastAttackTime = _LastAttackTime;
                return this;
            }
            
            public bool hasLastAttackTime ()
            {
                return pSuper._hasLastAttackTime;
            }
            
            public Builder clearLastAttackTime ()
            {
                pSuper._hasLastAttackTime = false;
                return this;
            }
            
            public Builder setLastCaptureTime (long _LastCaptureTime) {
                pSuper.LastCaptureTime = _LastCaptureTime;
                return this;
            }
            
            public bool hasLastCaptureTime ()
            {
                return pSuper._hasLastCaptureTime;
            }
            
            public Builder clearLastCaptureTime ()
            {
                pSuper._hasLastCaptureTime = false;
                return this;
            }
            
            public Builder setLastTroopUpdate (long _LastTroopUpdate) {
                pSuper.LastTroopUpdate = _LastTroopUpdate;
                return this;
            }
            
            public bool hasLastTroopUpdate ()
            {
                return pSuper._hasLastTroopUpdate;
            }
            
            public Builder clearLastTroopUpdate ()
            {
                pSuper._hasLastTroopUpdate = false;
                return this;
            }
            
            public Builder setAtkFlag (int _AtkFlag) {
                pSuper.AtkFlag = _AtkFlag;
                return this;
            }
            
            public bool hasAtkFlag ()
            {
                return pSuper._hasAtkFlag;
            }
            
            public Builder clearAtkFlag ()
            {
                pSuper._hasAtkFlag = false;
                return this;
            }
            
            public Builder setRating (int _Rating) {
                pSuper.Rating = _Rating;
                return this;
            }
            
            public bool hasRating ()
            {
                return pSuper._hasRating;
            }
            
            public Builder clearRating ()
            {
                pSuper._hasRating = false;
                return this;
            }
            
            public Builder setAttackRating (int _AttackRating) {
                pSuper.AttackRating = _AttackRating;
                return this;
            }
            
            public bool hasAttackRating ()
            {
                return pSuper._hasAttackRating;
            }
            
            public Builder clearAttackRating ()
            {
                pSuper._hasAttackRating = false;
                return this;
            }
            
            public Builder setZombieLevel (int _ZombieLevel) {
                pSuper.ZombieLevel = _ZombieLevel;
                return this;
            }
            
            public bool hasZombieLevel ()
            {
                return pSuper._hasZombieLevel;
            }
            
            public Builder clearZombieLevel ()
            {
                pSuper._hasZombieLevel = false;
                return this;
            }
            
            
        }
        /// <summary>
        /// Reads until the stream reports end, so the stream must hold exactly one unframed
        /// message; bytes of a following message would be merged into this one.
        /// </summary>
        public static CityRecord Deserialize(Stream stream)
        {
            CityRecord instance = new CityRecord();
            Deserialize(stream, instance);
            return instance;
        }
        
        /// <summary>
        /// Expects a varint byte count ahead of the message, as SerializeLengthDelimited writes, so
        /// several records can follow one another in one stream and each read stops at its own end.
        /// </summary>
        public static CityRecord DeserializeLengthDelimited(Stream stream)
        {
            CityRecord instance = new CityRecord();
            DeserializeLengthDelimited(stream, instance);
            return instance;
        }
        
        /// <summary>
        /// For callers that know the byte count from elsewhere; reads exactly length bytes and
        /// needs a stream that reports Position.
        /// </summary>
        public static CityRecord DeserializeLength(Stream stream, int length)
        {
            CityRecord instance = new CityRecord();
            DeserializeLength(stream, length, instance);
            return instance;
        }
        
        /// <summary>
        /// Wraps the array in a MemoryStream that is disposed afterwards; the whole array is
        /// consumed as one unframed message.
        /// </summary>
        public static CityRecord Deserialize(byte[] buffer)
        {
            CityRecord instance = new CityRecord();
            using (var ms = new MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }

        /// <summary>
        /// Merges into an existing instance: fields present in the buffer overwrite, absent fields
        /// keep their values and flags, and ResourceRecord sub-messages merge into the objects
        /// already held.
        /// </summary>
        public static CityRecord Deserialize(byte[] buffer, CityRecord instance)
        {
            using (var ms = new MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }

        /// <summary>
        /// Key loop for an unframed message. Each pass reads one key byte; keys of fields up to 15
        /// fit in one byte and are matched raw in the first switch, where the byte also fixes the
        /// wire type. Any other byte goes to ReadKey, which completes the key and yields field
        /// number and wire type for the second switch. A field seen twice overwrites the earlier
        /// scalar value.
        /// </summary>
        public static CityRecord Deserialize(Stream stream, CityRecord instance)
        {
            // Used only for the fixed 32-bit floats; it reads from the same stream, so it advances
            // the same position as the ProtocolParser calls. It is not disposed, as disposing a
            // BinaryReader closes the stream beneath it.
            BinaryReader br = new BinaryReader(stream);
            int keyByte;
            while (true)
            {
                // A return of -1 means end of stream, which is the normal exit for this overload;
                // an empty stream therefore yields an instance with nothing set.
                keyByte = stream.ReadByte();
                if (keyByte == -1)
                break;

                // A raw key byte is field number × 8 + wire type. For example 8 is field 1 with
                // wire type 0 (varint), 18 is field 2 with wire type 2 (length-delimited), and 109
                // is 13 × 8 + 5, field 13 as fixed 32-bit.
                switch (keyByte)
                {
                    case 8:
                    
                        // The varint is read as 64 bits and truncated to int. A negative Id,
                        // written as the ten-byte varint of its sign-extended ulong, comes back as
                        // the same negative number after this cast.
                        instance.Id = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                        
                    case 18:
                    
                        // ReadString takes a varint byte count and then that many UTF-8 bytes, the
                        // layout WriteBytes produces in Serialize.
                        instance.Name = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                        continue;
                        
                    case 24:
                    
                        instance.State = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                        
                    case 32:
                    
                        instance.CellCoordinates = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                        
                    case 40:
                    
                        instance.UserId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                        
                    case 48:
                    
                        instance.ClanId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                        
                    case 56:
                    
                        instance.Religion = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                        
                    // 82 is 10 × 8 + 2, field 10 length-delimited. Field numbers 8 and 9 have no
                    // case in either switch, so their keys reach ReadKey and are skipped.
                    case 82:
                        // When Resources is already set, the sub-message is merged into that
                        // object; otherwise a new one is created and assigning it through the
                        // property raises the flag. The merge path does not touch the flag.
                        if (instance.Resources == null)
                        {
                            instance.Resources = global::com.synelix.proto.ResourceRecord.DeserializeLengthDelimited(stream);
                        }
                        else
                        {
                            global::com.synelix.proto.ResourceRecord.DeserializeLengthDelimited(stream, instance.Resources);
                        }
                        continue;
                    case 90:
                        if (instance.MaxResources == null)
                        {
                            instance.MaxResources = global::com.synelix.proto.ResourceRecord.DeserializeLengthDelimited(stream);
                        }
                        else
                        {
                            global::com.synelix.proto.ResourceRecord.DeserializeLengthDelimited(stream, instance.MaxResources);
                        }
                        continue;
                        
                    case 96:
                    
                        // Cast to long, so values beyond int range keep their full 64 bits.
                        instance.ResourcesTimestamp = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                        
					case 109:
                    
                        // Reads the four little-endian bytes that BinaryWriter.Write(float)
                        // produces, which is the fixed 32-bit layout protocol buffers use for
                        // floats.
                        instance.GivenEssence = br.ReadSingle();
                        continue;
					case 117:
                    
                        instance.MaxGivenEssence = br.ReadSingle();
                        continue;
                        
                    // 120 is 15 × 8 + 0. The next field number would give 128, which already needs
                    // the varint continuation bit and so cannot be matched as a single raw byte.
                    case 120:
                    
                        instance.Upkeep = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                }
                
                // Control reaches here only for a byte not matched above. ReadKey takes that
                // already consumed first byte and reads any continuation bytes; for example 0x80
                // 0x01 decode to 128, field 16 with wire type 0.
                var key = ProtocolParser.ReadKey((byte)keyByte, stream);
                // These cases are decoded field numbers, not raw key bytes: case 18 here is
                // RealPopulation even though key byte 18 above is Name, and 24 and 32 likewise
                // mean different things in the two switches.
                switch (key.Field)
                {
                    // Field number 0 never occurs in a valid message, so a zero key, such as one
                    // read from padding or a misaligned position, aborts parsing here.
                    case 0:
						throw new global::System.Exception("Invalid field id: 0, something went wrong in the stream");
                        
                    case 16:
						// Each case first checks that the wire type is the one Serialize writes
						// for that field before reading the value.
						if(key.WireType != Wire.Varint)
							break;
                        instance.UpkeepMax = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                        
                    case 17:
						if(key.WireType != Wire.Varint)
							break;
                        instance.Population = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                        
                    case 18:
						if(key.WireType != Wire.Varint)
							break;
                        instance.RealPopulation = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                        
                    case 19:
						if(key.WireType != Wire.Varint)
							break;
                        instance.CultureProductivity = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                        
                    case 20:
						if(key.WireType != Wire.Varint)
							break;
                        instance.CarriageCount = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                        
                    case 21:
						if(key.WireType != Wire.Varint)
							break;
                        instance.CarriageMax = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                        
                    // Field 22 expects wire type 5, and the float is then read with the
                    // BinaryReader just like GivenEssence.
                    case 22:
						if(key.WireType != Wire.Fixed32)
							break;
                        instance.Approval = br.ReadSingle();
                        continue;
                    case 23:
						if(key.WireType != Wire.Varint)
							break;
                        instance.Power = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                        
                    case 24:
						if(key.WireType != Wire.Varint)
							break;
                        instance.Slot1 = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                        
                    case 25:
						if(key.WireType != Wire.Varint)
							break;
                        instance.Slot2 = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                        
                    case 26:
						if(key.WireType != Wire.Varint)
							break;
                        instance.TempleLevel = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                        
                    case 27:
						if(key.WireType != Wire.Varint)
							break;
                        instance.ReligiousHero = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                        
                    case 28:
						if(key.WireType != Wire.Varint)
							break;
                        instance.ReligiousHeroInCity = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    // Fields 29 to 31 are strings and require wire type 2 before ReadString
                    // consumes their length and bytes.
                    case 29:
						if(key.WireType != Wire.LengthDelimited)
							break;
                        instance.GarbageInfoJson = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                        continue;
                    case 30:
						if(key.WireType != Wire.LengthDelimited)
							break;
                        instance.GemsJson = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                        continue;
                    case 31:
						if(key.WireType != Wire.LengthDelimited)
							break;
                        instance.HeroesJson = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                        continue;
                        
                    // Field 32's key is the two bytes 0x80 0x02, which ReadKey decodes to 256 = 32
                    // × 8 + 0.
                    case 32:
						if(key.WireType != Wire.Varint)
							break;
                        instance.LastAttackTime = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                        
                    case 33:
						if(key.WireType != Wire.Varint)
							break;
                        instance.LastCaptureTime = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                        
                    case 34:
						if(key.WireType != Wire.Varint)
							break;
                        instance.LastTroopUpdate = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                        
                    case 35:
						if(key.WireType != Wire.Varint)
							break;
                        instance.AtkFlag = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                        
                    case 36:
						if(key.WireType != Wire.Varint)
							break;
                        instance.Rating = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                        
                    case 37:
						if(key.WireType != Wire.Varint)
							break;
                        instance.AttackRating = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                        
                    // 38 × 8 = 304, which travels as 0xB0 0x02: the low seven bits 48 with the
                    // continuation bit give 176, then 304 >> 7 = 2.
                    case 38:
						if(key.WireType != Wire.Varint)
							break;
                        instance.ZombieLevel = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;

                    // Unknown fields, including 8, 9 and anything above 38, are consumed by
                    // SkipKey according to their wire type, so messages carrying extra fields
                    // still parse; the break leaves the switch and the loop reads the next key.
                    default:
                        ProtocolParser.SkipKey(stream, key);
                        break;
                }
            }
            
            
            return instance;
        }
        
        /// <summary>
        /// Same key handling as the unframed reader, but bounded by a leading varint length instead
        /// of by end of stream.
        /// </summary>
        public static CityRecord DeserializeLengthDelimited(Stream stream, CityRecord instance)
        {
            BinaryReader br = new BinaryReader(stream);
            // The length is read as an unsigned 32-bit varint and held in a long, so the sum on
            // the next line is computed in long arithmetic.
            long limit = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            // Adding Position after the prefix has been consumed makes limit the absolute offset
            // just past the message. Example: a one-byte prefix 5 read at offset 10 leaves
            // Position at 11, so limit is 16.
            limit += stream.Position;
            while (true)
            {
                // Stopping exactly on limit is the normal exit. Landing beyond it means the last
                // value ran across the boundary, and that is reported as an exception rather than
                // accepted.
                if (stream.Position >= limit)
                {
                    if (stream.Position == limit)
                        break;
                    else
                        throw new InvalidOperationException("Read past max limit");
                }
				// Unlike the unframed reader, running out of bytes before limit throws
				// EndOfStreamException, because the prefix promised more data.
				int keyByte = stream.ReadByte();
				if(keyByte == -1)
					throw new global::System.IO.EndOfStreamException();

                switch (keyByte)
                {
                    case 8:
                    
                        instance.Id = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                        
                    case 18:
                    
                        instance.Name = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                        continue;
                        
                    case 24:
                    
                        instance.State = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                        
                    case 32:
                    
                        instance.CellCoordinates = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                        
                    case 40:
                    
                        instance.UserId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                        
                    case 48:
                    
                        instance.ClanId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                        
                    case 56:
                    
                        instance.Religion = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                        
                    // Nested records carry their own length prefix, so
                    // ResourceRecord.DeserializeLengthDelimited stops at its own boundary and
                    // leaves Position where this loop's limit check expects it.
                    case 82:
                        if (instance.Resources == null)
                        {
                            instance.Resources = global::com.synelix.proto.ResourceRecord.DeserializeLengthDelimited(stream);
                        }
                        else
                        {
                            global::com.synelix.proto.ResourceRecord.DeserializeLengthDelimited(stream, instance.Resources);
                        }
                        continue;
                    case 90:
                        if (instance.MaxResources == null)
                        {
                            instance.MaxResources = global::com.synelix.proto.ResourceRecord.DeserializeLengthDelimited(stream);
                        }
                        else
                        {
                            global::com.synelix.proto.ResourceRecord.DeserializeLengthDelimited(stream, instance.MaxResources);
                        }
                        continue;
                        
                    case 96:
                    
                        instance.ResourcesTimestamp = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                        
					case 109:
                    
                        instance.GivenEssence = br.ReadSingle();
                        continue;
					case 117:
                    
                        instance.MaxGivenEssence = br.ReadSingle();
                        continue;
                        
                    case 120:
                    
                        instance.Upkeep = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                }
                
                var key = ProtocolParser.ReadKey((byte)keyByte, stream);
                switch (key.Field)
                {
                    case 0:
						throw new global::System.Exception("Invalid field id: 0, something went wrong in the stream");
                        
                    case 16:
						if(key.WireType != Wire.Varint)
							break;
                        instance.UpkeepMax = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                        
                    case 17:
						if(key.WireType != Wire.Varint)
							break;
                        instance.Population = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                        
                    case 18:
						if(key.WireType != Wire.Varint)
							break;
                        instance.RealPopulation = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                        
                    case 19:
						if(key.WireType != Wire.Varint)
							break;
                        instance.CultureProductivity = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                        
                    case 20:
						if(key.WireType != Wire.Varint)
							break;
                        instance.CarriageCount = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                        
                    case 21:
						if(key.WireType != Wire.Varint)
							break;
                        instance.CarriageMax = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                        
                    case 22:
						if(key.WireType != Wire.Fixed32)
							break;
                        instance.Approval = br.ReadSingle();
                        continue;
                    case 23:
						if(key.WireType != Wire.Varint)
							break;
                        instance.Power = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                        
                    case 24:
						if(key.WireType != Wire.Varint)
							break;
                        instance.Slot1 = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                        
                    case 25:
						if(key.WireType != Wire.Varint)
							break;
                        instance.Slot2 = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                        
                    case 26:
						if(key.WireType != Wire.Varint)
							break;
                        instance.TempleLevel = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                        
                    case 27:
						if(key.WireType != Wire.Varint)
							break;
                        instance.ReligiousHero = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                        
                    case 28:
						if(key.WireType != Wire.Varint)
							break;
                        instance.ReligiousHeroInCity = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 29:
						if(key.WireType != Wire.LengthDelimited)
							break;
                        instance.GarbageInfoJson = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                        continue;
                    case 30:
						if(key.WireType != Wire.LengthDelimited)
							break;
                        instance.GemsJson = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                        continue;
                    case 31:
						if(key.WireType != Wire.LengthDelimited)
							break;
                        instance.HeroesJson = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                        continue;
                        
                    case 32:
						if(key.WireType != Wire.Varint)
							break;
                        instance.LastAttackTime = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                        
                    case 33:
						if(key.WireType != Wire.Varint)
							break;
                        instance.LastCaptureTime = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                        
                    case 34:
						if(key.WireType != Wire.Varint)
							break;
                        instance.LastTroopUpdate = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                        
                    case 35:
						if(key.WireType != Wire.Varint)
							break;
                        instance.AtkFlag = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                        
                    case 36:
						if(key.WireType != Wire.Varint)
							break;
                        instance.Rating = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                        
                    case 37:
						if(key.WireType != Wire.Varint)
							break;
                        instance.AttackRating = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                        
                    case 38:
						if(key.WireType != Wire.Varint)
							break;
                        instance.ZombieLevel = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;

                    default:
                        ProtocolParser.SkipKey(stream, key);
                        break;
                }
            }
            
            
            return instance;
        }
        
        /// <summary>
        /// Bounded like the length-delimited reader, but the caller supplies the byte count and no
        /// prefix is read. A length of 0 exits on the first check and leaves the instance
        /// unchanged.
        /// </summary>
        public static CityRecord DeserializeLength(Stream stream, int length, CityRecord instance)
        {
            BinaryReader br = new BinaryReader(stream);
            // Example: length 20 at Position 100 gives limit 120; a value that starts at 118 and
            // ends at 122 trips the past-limit exception on the next pass.
            long limit = stream.Position + length;
            while (true)
            {
                if (stream.Position >= limit)
                {
                    if (stream.Position == limit)
                        break;
                    else
                        throw new InvalidOperationException("Read past max limit");
                }
				int keyByte = stream.ReadByte();
				if(keyByte == -1)
					throw new global::System.IO.EndOfStreamException();

                switch (keyByte)
                {
                    case 8:
                    
                        instance.Id = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                        
                    case 18:
                    
                        instance.Name = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                        continue;
                        
                    case 24:
                    
                        instance.State = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                        
                    case 32:
                    
                        instance.CellCoordinates = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                        
                    case 40:
                    
                        instance.UserId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                        
                    case 48:
                    
                        instance.ClanId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                        
                    case 56:
                    
                        instance.Religion = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                        
                    case 82:
                        if (instance.Resources == null)
                        {
                            instance.Resources = global::com.synelix.proto.ResourceRecord.DeserializeLengthDelimited(stream);
                        }
                        else
                        {
                            global::com.synelix.proto.ResourceRecord.DeserializeLengthDelimited(stream, instance.Resources);
                        }
                        continue;
                    case 90:
                        if (instance.MaxResources == null)
                        {
                            instance.MaxResources = global::com.synelix.proto.ResourceRecord.DeserializeLengthDelimited(stream);
                        }
                        else
                        {
                            global::com.synelix.proto.ResourceRecord.DeserializeLengthDelimited(stream, instance.MaxResources);
                        }
                        continue;
                        
                    case 96:
                    
                        instance.ResourcesTimestamp = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                        
					case 109:
                    
                        instance.GivenEssence = br.ReadSingle();
                        continue;
					case 117:
                    
                        instance.MaxGivenEssence = br.ReadSingle();
                        continue;
                        
                    case 120:
                    
                        instance.Upkeep = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                }
                
                var key = ProtocolParser.ReadKey((byte)keyByte, stream);
                switch (key.Field)
                {
                    case 0:
						throw new global::System.Exception("Invalid field id: 0, something went wrong in the stream");
                        
                    case 16:
						if(key.WireType != Wire.Varint)
							break;
                        instance.UpkeepMax = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                        
                    case 17:
						if(key.WireType != Wire.Varint)
							break;
                        instance.Population = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                        
                    case 18:
						if(key.WireType != Wire.Varint)
							break;
                        instance.RealPopulation = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                        
                    case 19:
						if(key.WireType != Wire.Varint)
							break;
                        instance.CultureProductivity = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                        
                    case 20:
						if(key.WireType != Wire.Varint)
							break;
                        instance.CarriageCount = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                        
                    case 21:
						if(key.WireType != Wire.Varint)
							break;
                        instance.CarriageMax = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                        
                    case 22:
						if(key.WireType != Wire.Fixed32)
							break;
                        instance.Approval = br.ReadSingle();
                        continue;
                    case 23:
						if(key.WireType != Wire.Varint)
							break;
                        instance.Power = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                        
                    case 24:
						if(key.WireType != Wire.Varint)
							break;
                        instance.Slot1 = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                        
                    case 25:
						if(key.WireType != Wire.Varint)
							break;
                        instance.Slot2 = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                        
                    case 26:
						if(key.WireType != Wire.Varint)
							break;
                        instance.TempleLevel = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                        
                    case 27:
						if(key.WireType != Wire.Varint)
							break;
                        instance.ReligiousHero = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                        
                    case 28:
						if(key.WireType != Wire.Varint)
							break;
                        instance.ReligiousHeroInCity = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 29:
						if(key.WireType != Wire.LengthDelimited)
							break;
                        instance.GarbageInfoJson = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                        continue;
                    case 30:
						if(key.WireType != Wire.LengthDelimited)
							break;
                        instance.GemsJson = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                        continue;
                    case 31:
						if(key.WireType != Wire.LengthDelimited)
							break;
                        instance.HeroesJson = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                        continue;
                        
                    case 32:
						if(key.WireType != Wire.Varint)
							break;
                        instance.LastAttackTime = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                        
                    case 33:
						if(key.WireType != Wire.Varint)
							break;
                        instance.LastCaptureTime = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                        
                    case 34:
						if(key.WireType != Wire.Varint)
							break;
                        instance.LastTroopUpdate = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                        
                    case 35:
						if(key.WireType != Wire.Varint)
							break;
                        instance.AtkFlag = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                        
                    case 36:
						if(key.WireType != Wire.Varint)
							break;
                        instance.Rating = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                        
                    case 37:
						if(key.WireType != Wire.Varint)
							break;
                        instance.AttackRating = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                        
                    case 38:
						if(key.WireType != Wire.Varint)
							break;
                        instance.ZombieLevel = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;

                    default:
                        ProtocolParser.SkipKey(stream, key);
                        break;
                }
            }
            
            
            return instance;
        }

        /// <summary>
        /// Writes fields in ascending field-number order straight to the target stream. Id, Name
        /// and State go out on every call whatever their flags; every other field is written only
        /// when its has-flag is true. Keys are literal bytes, one for fields up to 15 and two after
        /// that. Sub-messages are rendered into the scratch stream first so their length can
        /// precede their bytes.
        /// </summary>
        public static void Serialize(Stream stream, CityRecord instance)
        {
            // Writes the fixed 32-bit floats as four little-endian bytes into the same stream,
            // between the direct WriteByte calls. It is not disposed, since disposing a
            // BinaryWriter closes the stream beneath it.
            BinaryWriter bw = new BinaryWriter(stream);
            // Scratch buffer shared by Resources and MaxResources; it starts at capacity 0 and
            // only grows when a sub-message is written, and the using block releases it at the
            // end.
            using (var ms = new MemoryStream(0))
            {
                    // Key 8, field 1 as a varint. The (ulong) cast sign-extends a negative int, so
                    // -1 goes out as ten bytes.
                    stream.WriteByte((byte)8);
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.Id);
                    
                    // Name is the only field checked for null. The throw happens after field 1 is
                    // already in the stream, so a failed call leaves a partial message in the
                    // target.
                    if(instance.Name == null)
                        throw new global::System.ArgumentNullException("Name", "Required by proto specification.");
                    // Key 18, field 2 length-delimited. WriteBytes puts the varint byte count
                    // before the UTF-8 bytes, so "ab" becomes 0x02 followed by the two characters.
                    stream.WriteByte((byte)18);
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.Name));
                    
                    // Key 24, field 3, written even when State was never set, so every serialized
                    // record carries it.
                    stream.WriteByte((byte)24);
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.State);
                    
                    // From here each field is guarded by its flag, so a cleared field is omitted
                    // even though its value is still held in the record.
                    if (instance.hasCellCoordinates())
                    {
                        stream.WriteByte((byte)32);
                        global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.CellCoordinates);
                    }
                    
                    if (instance.hasUserId())
                    {
                        stream.WriteByte((byte)40);
                        global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.UserId);
                    }
                    
                    if (instance.hasClanId())
                    {
                        stream.WriteByte((byte)48);
                        global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.ClanId);
                    }
                    
                    if (instance.hasReligion())
                    {
                        stream.WriteByte((byte)56);
                        global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.Religion);
                    }
                    // Key 82 is written first; the sub-message is then rendered into ms to learn
                    // its size, and the size and bytes follow.
                    if (instance.hasResources())
                    {
                        
                        stream.WriteByte((byte)82);
                        // Resets the scratch stream so bytes from the earlier sub-message do not
                        // carry over; shrinking the length to 0 also brings Position back to 0.
                        ms.SetLength(0);
                        global::com.synelix.proto.ResourceRecord.Serialize(ms, instance.Resources);
                        // The length is taken before anything is copied; a 12-byte sub-message
                        // produces the single byte 12 followed by those 12 bytes.
                        uint msLength = (uint)ms.Length;
                        global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, msLength);
                        // GetBuffer returns the internal array, which can be longer than the data
                        // written, so only msLength bytes are copied out.
                        stream.Write(ms.GetBuffer(), 0, (int)msLength);
                    }
                    
                    if (instance.hasMaxResources())
                    {
                        
                        stream.WriteByte((byte)90);
                        ms.SetLength(0);
                        global::com.synelix.proto.ResourceRecord.Serialize(ms, instance.MaxResources);
                        uint msLength = (uint)ms.Length;
                        global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, msLength);
                        stream.Write(ms.GetBuffer(), 0, (int)msLength);
                    }
                    
                    if (instance.hasResourcesTimestamp())
                    {
                        stream.WriteByte((byte)96);
                        global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.ResourcesTimestamp);
                    }
                    
					// Key 109 is followed by exactly four bytes, with no length prefix and no
					// varint.
					if(instance.hasGivenEssence())
					{
                        stream.WriteByte((byte)109);
						bw.Write(instance.GivenEssence);
					}
					if(instance.hasMaxGivenEssence())
					{
                        stream.WriteByte((byte)117);
						bw.Write(instance.MaxGivenEssence);
					}
					
                    if (instance.hasUpkeep())
                    {
                        stream.WriteByte((byte)120);
                        global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.Upkeep);
                    }
                    
                    if (instance.hasUpkeepMax())
                    {
                        
                        // Field 16 needs a two-byte key: 16 × 8 = 128, written as its low seven
                        // bits with the continuation bit set (0x80), then 128 >> 7 = 1.
                        stream.WriteByte((byte)128);
                        
                        stream.WriteByte((byte)1);
                        
                        global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.UpkeepMax);
                    }
                    
                    if (instance.hasPopulation())
                    {
                        
                        stream.WriteByte((byte)136);
                        
                        stream.WriteByte((byte)1);
                        
                        global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.Population);
                    }
                    
                    if (instance.hasRealPopulation())
                    {
                        
                        stream.WriteByte((byte)144);
                        
                        stream.WriteByte((byte)1);
                        
                        global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.RealPopulation);
                    }
                    
                    if (instance.hasCultureProductivity())
                    {
                        
                        stream.WriteByte((byte)152);
                        
                        stream.WriteByte((byte)1);
                        
                        global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.CultureProductivity);
                    }
                    
                    if (instance.hasCarriageCount())
                    {
                        
                        stream.WriteByte((byte)160);
                        
                        stream.WriteByte((byte)1);
                        
                        global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.CarriageCount);
                    }
                    
                    if (instance.hasCarriageMax())
                    {
                        
                        stream.WriteByte((byte)168);
                        
                        stream.WriteByte((byte)1);
                        
                        global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.CarriageMax);
                    }
                    
					if(instance.hasApproval())
					{
                        // 22 × 8 + 5 = 181; its low seven bits are 53, which with the continuation
                        // bit give 181, and 181 >> 7 = 1 follows.
                        stream.WriteByte((byte)181);
                        
                        stream.WriteByte((byte)1);
						bw.Write(instance.Approval);
					}
					
                    if (instance.hasPower())
                    {
                        
                        stream.WriteByte((byte)184);
                        
                        stream.WriteByte((byte)1);
                        
                        global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.Power);
                    }
                    
                    if (instance.hasSlot1())
                    {
                        
                        stream.WriteByte((byte)192);
                        
                        stream.WriteByte((byte)1);
                        
                        global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.Slot1);
                    }
                    
                    if (instance.hasSlot2())
                    {
                        
                        stream.WriteByte((byte)200);
                        
                        stream.WriteByte((byte)1);
                        
                        global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.Slot2);
                    }
                    
                    if (instance.hasTempleLevel())
                    {
                        
                        stream.WriteByte((byte)208);
                        
                        stream.WriteByte((byte)1);
                        
                        global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.TempleLevel);
                    }
                    
                    if (instance.hasReligiousHero())
                    {
                        
                        stream.WriteByte((byte)216);
                        
                        stream.WriteByte((byte)1);
                        
                        global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.ReligiousHero);
                    }
                    
                    if (instance.hasReligiousHeroInCity())
                    {
                        
                        stream.WriteByte((byte)224);                        
                        stream.WriteByte((byte)1);                        
                        global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.ReligiousHeroInCity);
                    }                    
                    // Keys 234/1, 242/1 and 250/1 are fields 29, 30 and 31 with wire type 2. Each
                    // string goes through Encoding.UTF8.GetBytes, which throws on null.
                    if (instance.hasGarbageInfoJson()) {                        
                        stream.WriteByte((byte)234);                        
                        stream.WriteByte((byte)1);                        
                        global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.GarbageInfoJson));
                    }                    
                    if (instance.hasGemsJson()) {                        
                        stream.WriteByte((byte)242);                        
                        stream.WriteByte((byte)1);                        
                        global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.GemsJson));
                    }                    
                    if (instance.hasHeroesJson()) {                        
                        stream.WriteByte((byte)250);                        
                        stream.WriteByte((byte)1);                        
                        global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.HeroesJson));
                    }
                    
                    if (instance.hasLastAttackTime())
                    {
                        
                        // From field 32 the second key byte becomes 2: 32 × 8 = 256, whose low
                        // seven bits are 0, giving 0x80 and then 256 >> 7 = 2.
                        stream.WriteByte((byte)128);
                        
                        stream.WriteByte((byte)2);
                        
                        // The long is cast to ulong; a negative time is sign-extended to a
                        // ten-byte varint and comes back intact through the (long) cast in the
                        // readers.
                        global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.LastAttackTime);
                    }
                    
                    if (instance.hasLastCaptureTime())
                    {
                        
                        stream.WriteByte((byte)136);
                        
                        stream.WriteByte((byte)2);
                        
                        global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.LastCaptureTime);
                    }
                    
                    if (instance.hasLastTroopUpdate())
                    {
                        
                        stream.WriteByte((byte)144);
                        
                        stream.WriteByte((byte)2);
                        
                        global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.LastTroopUpdate);
                    }
                    
                    if (instance.hasAtkFlag())
                    {
                        
                        stream.WriteByte((byte)152);
                        
                        stream.WriteByte((byte)2);
                        
                        global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.AtkFlag);
                    }
                    
                    if (instance.hasRating())
                    {
                        
                        stream.WriteByte((byte)160);
                        
                        stream.WriteByte((byte)2);
                        
                        global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.Rating);
                    }
                    
                    if (instance.hasAttackRating())
                    {
                        
                        stream.WriteByte((byte)168);
                        
                        stream.WriteByte((byte)2);
                        
                        global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.AttackRating);
                    }
                    
                    if (instance.hasZombieLevel())
                    {
                        
                        stream.WriteByte((byte)176);
                        
                        stream.WriteByte((byte)2);
                        
                        global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.ZombieLevel);
                    }
            }
        }
        
        /// <summary>
        /// Renders into a growable MemoryStream and returns ToArray, a copy trimmed to the bytes
        /// written, so the array length equals the message size.
        /// </summary>
        public static byte[] SerializeToBytes(CityRecord instance)
        {
            MemoryStream ms = new MemoryStream();
            Serialize(ms, instance);
            return ms.ToArray();
        }
        
        /// <summary>
        /// Frames one message with a varint byte count so DeserializeLengthDelimited can find its
        /// end. The message is built fully in memory first, because its size must be known before
        /// the prefix can be written.
        /// </summary>
        public static void SerializeLengthDelimited(Stream stream, CityRecord instance)
        {
            byte[] buffer = SerializeToBytes(instance);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
			stream.Write(buffer, 0, buffer.Length);
        }
    }
}
