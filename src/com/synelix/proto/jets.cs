/*
 * Two protocol-buffer message classes, MonsterAttack and CapturedGems, hold field values with a
 * presence flag for each field. The SilentOrbit ProtocolParser helpers convert them to and from
 * the protobuf wire format. A setter stores a value and raises its flag, and Serialize writes a
 * field only when its flag is set, except field 1 of each message, which is always written. The
 * Deserialize family reads key bytes in a loop and sends each value through the same setters, so
 * every field found on the wire comes out flagged. The three read variants differ only in where
 * they stop: at end of stream, at a varint length prefix, or at a length the caller gives. Each
 * nested Builder holds one message by reference, so its set, add and clear calls change that
 * object directly, and build returns the same object.
 */
using System;
using System.IO;
using System.Collections.Generic;
using SilentOrbit.ProtocolBuffers;
namespace com.synelix.proto
{
    /// <summary>
    /// One attack report. Fields 1 to 7 are scalars held as int, though their field comments name
    /// uint64, and fields 8 to 10 are repeated nested records kept in lists.
    /// </summary>
    [global::System.Serializable]
    public class MonsterAttack
    {
        /// <summary>
        /// The flag is public so the Builder and the deserializers can set or clear it directly.
        /// getId throws while the flag is false, but Serialize writes Id without checking it.
        /// </summary>
        public bool _hasId;
        /// <summary>
        /// *
        ///Unique ID of the player
        /// </summary>
        private int _Id=default(int);
        /// <summary>
        /// Failed defaults to false, so only this flag tells an explicit false apart from a field
        /// that was never set.
        /// </summary>
        public bool _hasFailed;
        /// <summary>
        /// *
        ///Player or boss fails?
        /// </summary>
        private bool _Failed=default(bool);
        /// <summary>
        /// This flag is raised by the MonsterId setter and by the read loops when key 24 appears.
        /// It decides whether Serialize writes field 3.
        /// </summary>
        public bool _hasMonsterId;
        /// <summary>
        /// *
        ///Monster ID
        /// </summary>
        private int _MonsterId=default(int);
        /// <summary>
        /// Raised on any assignment, including 0, so a Damage of zero that was set on purpose is
        /// still written.
        /// </summary>
        public bool _hasDamage;
        /// <summary>
        /// *
        ///Total damage at the boss for the attack
        /// </summary>
        private int _Damage=default(int);
        /// <summary>
        /// The same rule as the other scalar flags: a true flag means field 5 is written, and a
        /// false flag means it is left out even if _NumAttack holds a value.
        /// </summary>
        public bool _hasNumAttack;
        /// <summary>
        /// *
        ///Attack number on the boss
        /// </summary>
        private int _NumAttack=default(int);
        /// <summary>
        /// Controls whether field 6 appears in Serialize output. Clearing it through the Builder
        /// does not reset the stored number.
        /// </summary>
        public bool _hasMonsterHealth;
        /// <summary>
        /// *
        ///Current health of the boss
        /// </summary>
        private int _MonsterHealth=default(int);
        /// <summary>
        /// The flag for field 7 works like the other scalar flags: the setter or the read loop
        /// raises it, and the Builder's clear call drops it.
        /// </summary>
        public bool _hasSpentEnergy;
        /// <summary>
        /// *
        ///величина потраченной энергии
        /// </summary>
        private int _SpentEnergy=default(int);
        /// <summary>
        /// For the lists, this flag decides whether Serialize looks at the list at all, so items
        /// added straight to the list without the flag are not written.
        /// </summary>
        public bool _hasPrizes;
        /// <summary>
        /// *
        ///Получаемые призы
        /// </summary>
        private List<global::com.synelix.proto.PremiumItemPrizes> _Prizes = new List<global::com.synelix.proto.PremiumItemPrizes>();
        /// <summary>
        /// The presence flag for field 9. It is raised together with each Add made by the Builder
        /// or the deserializers.
        /// </summary>
        public bool _hasBonusesItem;
        /// <summary>
        /// *
        ///Бонусы приходящие от предметов ловца
        /// </summary>
        private List<global::com.synelix.proto.ReportBonusRecord> _BonusesItem = new List<global::com.synelix.proto.ReportBonusRecord>();
        /// <summary>
        /// The presence flag for field 10, with the same rule: a list that has items but no flag
        /// produces no output.
        /// </summary>
        public bool _hasBonusesScience;
        /// <summary>
        /// *
        ///Бонусы приходящие от изучения наук
        /// </summary>
        private List<global::com.synelix.proto.ReportBonusRecord> _BonusesScience = new List<global::com.synelix.proto.ReportBonusRecord>();

        public MonsterAttack()
        {
        }

        /// <summary>
        /// Reads the whole array as one message with no length prefix, through Deserialize(byte[]).
        /// </summary>
        public static global::com.synelix.proto.MonsterAttack fromByteArray(byte[] bytes)
        {
            return global::com.synelix.proto.MonsterAttack.Deserialize(bytes);
        }

        /// <summary>
        /// The builder starts from a new, empty message, and build later returns that same object.
        /// </summary>
        public static global::com.synelix.proto.MonsterAttack.Builder newBuilder()
        {
            return new com.synelix.proto.MonsterAttack.Builder(new com.synelix.proto.MonsterAttack());
        }

        /// <summary>
        /// Wraps this instance itself, not a copy, so every builder call changes this object.
        /// </summary>
        public global::com.synelix.proto.MonsterAttack.Builder toBuilder()
        {
            return new com.synelix.proto.MonsterAttack.Builder(this);
        }

        /// <summary>
        /// Gives the same bytes as SerializeToBytes, with no length prefix.
        /// </summary>
        public byte[] toByteArray()
        {
            return com.synelix.proto.MonsterAttack.SerializeToBytes(this);
        }

        //optional uint64 Id = 1
        /// <summary>
        /// *
        ///Unique ID of the player
        /// </summary>
        public int Id
        {
            get { return _Id; }
            // Every setter in both classes follows this pattern: store the value, then mark it
            // present. Writing 0 therefore still counts as set.
            set
            {
                _Id = value;
                _hasId = true;
            }
        }
        public bool hasId()
        {
            return _hasId;
        }
        /// <summary>
        /// Unlike the other getters, this one rejects an unset value with a plain Exception instead
        /// of returning 0. Check hasId first.
        /// </summary>
        public int getId()
        {
            if (!_hasId)
            {
                throw new global::System.Exception();
            }
            return _Id;
        }

        //optional bool Failed = 2
        /// <summary>
        /// *
        ///Player or boss fails?
        /// </summary>
        public bool Failed
        {
            get { return _Failed; }
            set
            {
                _Failed = value;
                _hasFailed = true;
            }
        }
        public bool hasFailed()
        {
            return _hasFailed;
        }
        /// <summary>
        /// Returns false both when the field is unset and when it was set to false. Use hasFailed
        /// to tell the two apart.
        /// </summary>
        public bool getFailed()
        {
            return _Failed;
        }

        //optional uint64 MonsterId = 3
        /// <summary>
        /// *
        ///Monster ID
        /// </summary>
        public int MonsterId
        {
            get { return _MonsterId; }
            set
            {
                _MonsterId = value;
                _hasMonsterId = true;
            }
        }
        public bool hasMonsterId()
        {
            return _hasMonsterId;
        }
        /// <summary>
        /// Returns 0 when the field was never set. There is no presence check, unlike getId.
        /// </summary>
        public int getMonsterId()
        {
            return _MonsterId;
        }

        //optional uint64 Damage = 4
        /// <summary>
        /// *
        ///Total damage at the boss for the attack
        /// </summary>
        public int Damage
        {
            get { return _Damage; }
            set
            {
                _Damage = value;
                _hasDamage = true;
            }
        }
        public bool hasDamage()
        {
            return _hasDamage;
        }
        public int getDamage()
        {
            return _Damage;
        }

        //optional uint64 NumAttack = 5
        /// <summary>
        /// *
        ///Attack number on the boss
        /// </summary>
        public int NumAttack
        {
            get { return _NumAttack; }
            set
            {
                _NumAttack = value;
                _hasNumAttack = true;
            }
        }
        public bool hasNumAttack()
        {
            return _hasNumAttack;
        }
        public int getNumAttack()
        {
            return _NumAttack;
        }

        //optional uint64 MonsterHealth = 6
        /// <summary>
        /// *
        ///Current health of the boss
        /// </summary>
        public int MonsterHealth
        {
            get { return _MonsterHealth; }
            set
            {
                _MonsterHealth = value;
                _hasMonsterHealth = true;
            }
        }
        public bool hasMonsterHealth()
        {
            return _hasMonsterHealth;
        }
        public int getMonsterHealth()
        {
            return _MonsterHealth;
        }

        //optional uint64 SpentEnergy = 7
        /// <summary>
        /// *
        ///величина потраченной энергии
        /// </summary>
        public int SpentEnergy
        {
            get { return _SpentEnergy; }
            set
            {
                _SpentEnergy = value;
                _hasSpentEnergy = true;
            }
        }
        public bool hasSpentEnergy()
        {
            return _hasSpentEnergy;
        }
        public int getSpentEnergy()
        {
            return _SpentEnergy;
        }

        //repeated PremiumItemPrizes Prizes = 8
        /// <summary>
        /// *
        ///Получаемые призы
        /// </summary>
        public List<global::com.synelix.proto.PremiumItemPrizes> Prizes
        {
            // Returns the live list. Items added through it do change the message, but they do not
            // raise _hasPrizes.
            get { return _Prizes; }
            // Assigning replaces the list reference without copying. Null is accepted, which is
            // why the deserializers rebuild missing lists before adding to them.
            set
            {
                _Prizes = value;
                _hasPrizes = true;
            }
        }
        public bool hasPrizes()
        {
            return _hasPrizes;
        }
        /// <summary>
        /// Gives the same live list as the property. A caller that adds items here must also make
        /// sure hasPrizes is true, or Serialize skips them.
        /// </summary>
        public List<global::com.synelix.proto.PremiumItemPrizes> getPrizes()
        {
            return _Prizes;
        }

        //repeated ReportBonusRecord BonusesItem = 9
        /// <summary>
        /// *
        ///Бонусы приходящие от предметов ловца
        /// </summary>
        public List<global::com.synelix.proto.ReportBonusRecord> BonusesItem
        {
            get { return _BonusesItem; }
            set
            {
                _BonusesItem = value;
                _hasBonusesItem = true;
            }
        }
        public bool hasBonusesItem()
        {
            return _hasBonusesItem;
        }
        /// <summary>
        /// Returns the live BonusesItem list. Adding to it does not raise the flag, so those items
        /// are written only if the flag is already set.
        /// </summary>
        public List<global::com.synelix.proto.ReportBonusRecord> getBonusesItem()
        {
            return _BonusesItem;
        }

        //repeated ReportBonusRecord BonusesScience = 10
        /// <summary>
        /// *
        ///Бонусы приходящие от изучения наук
        /// </summary>
        public List<global::com.synelix.proto.ReportBonusRecord> BonusesScience
        {
            get { return _BonusesScience; }
            set
            {
                _BonusesScience = value;
                _hasBonusesScience = true;
            }
        }
        public bool hasBonusesScience()
        {
            return _hasBonusesScience;
        }
        /// <summary>
        /// Returns the live BonusesScience list, under the same flag rule as getBonusesItem.
        /// </summary>
        public List<global::com.synelix.proto.ReportBonusRecord> getBonusesScience()
        {
            return _BonusesScience;
        }

        /// <summary>
        /// Reads until the stream ends, so the stream must hold exactly one message with nothing
        /// after it.
        /// </summary>
        public static global::com.synelix.proto.MonsterAttack Deserialize(System.IO.Stream stream)
        {
            global::com.synelix.proto.MonsterAttack instance = new global::com.synelix.proto.MonsterAttack();
            Deserialize(stream, instance);
            return instance;
        }

        /// <summary>
        /// Expects a varint byte count before the message and stops exactly at the end of it,
        /// leaving any later bytes in the stream.
        /// </summary>
        public static global::com.synelix.proto.MonsterAttack DeserializeLengthDelimited(System.IO.Stream stream)
        {
            global::com.synelix.proto.MonsterAttack instance = new global::com.synelix.proto.MonsterAttack();
            DeserializeLengthDelimited(stream, instance);
            return instance;
        }

        /// <summary>
        /// The caller supplies the byte count instead of a prefix being read from the stream.
        /// </summary>
        public static global::com.synelix.proto.MonsterAttack DeserializeLength(System.IO.Stream stream, int length)
        {
            global::com.synelix.proto.MonsterAttack instance = new global::com.synelix.proto.MonsterAttack();
            DeserializeLength(stream, length, instance);
            return instance;
        }

        /// <summary>
        /// The MemoryStream is disposed after the read, and the returned instance keeps no
        /// reference to buffer.
        /// </summary>
        public static global::com.synelix.proto.MonsterAttack Deserialize(byte[] buffer)
        {
            global::com.synelix.proto.MonsterAttack instance = new global::com.synelix.proto.MonsterAttack();
            using (var ms = new global::System.IO.MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }

        /// <summary>
        /// Fills an existing instance. Scalars found in buffer overwrite the old values, but nested
        /// records are added to whatever the lists already hold, so reusing an instance merges the
        /// data instead of replacing it.
        /// </summary>
        public static global::com.synelix.proto.MonsterAttack Deserialize(byte[] buffer, global::com.synelix.proto.MonsterAttack instance)
        {
            using (var ms = new global::System.IO.MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }

        /// <summary>
        /// The main read loop. Each pass reads one key byte, matches single-byte keys of known
        /// fields directly, and sends anything else to ReadKey.
        /// </summary>
        public static global::com.synelix.proto.MonsterAttack Deserialize(System.IO.Stream stream, global::com.synelix.proto.MonsterAttack instance)
        {
            // A caller-supplied instance may have had its lists set to null through the property
            // setters. The loop adds to them, so they are restored first.
            if (instance.Prizes == null)
                instance.Prizes = new List<global::com.synelix.proto.PremiumItemPrizes>();
            if (instance.BonusesItem == null)
                instance.BonusesItem = new List<global::com.synelix.proto.ReportBonusRecord>();
            if (instance.BonusesScience == null)
                instance.BonusesScience = new List<global::com.synelix.proto.ReportBonusRecord>();
            while (true)
            {
                // ReadByte returns -1 only at end of stream, which here is the normal end of the
                // message, not an error.
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    break;
                switch (keyByte)
                {
                    // A key byte is the field number shifted left by three, combined by OR with
                    // the wire type. For example, 8 is (1 << 3) | 0, which is field 1 as a varint.
                    case 8:
                        // The varint is read as 64 bits and cast to int, keeping the low 32 bits
                        // unless the build enables checked arithmetic. For example, -1 is written
                        // as ulong 18446744073709551615 and reads back as -1.
                        instance.Id = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 16:
                        instance.Failed = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
                        continue;
                    case 24:
                        instance.MonsterId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 32:
                        instance.Damage = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 40:
                        instance.NumAttack = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 48:
                        instance.MonsterHealth = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 56:
                        instance.SpentEnergy = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    // 66 is (8 << 3) | 2, which is field 8 with wire type 2, the length-delimited
                    // type.
                    case 66:
                        // The nested reader consumes its own length prefix and exactly that many
                        // bytes, so the loop resumes at the next key.
                        instance.Prizes.Add(global::com.synelix.proto.PremiumItemPrizes.DeserializeLengthDelimited(stream));
                        // The flag is set directly because Add on the list bypasses the property
                        // setter that would otherwise raise it.
                        instance._hasPrizes = true;
                        continue;
                    case 74:
                        // 74 is (9 << 3) | 2. Each occurrence adds one more record, so repeated
                        // keys build up the list in wire order.
                        instance.BonusesItem.Add(global::com.synelix.proto.ReportBonusRecord.DeserializeLengthDelimited(stream));
                        instance._hasBonusesItem = true;
                        continue;
                    case 82:
                        instance.BonusesScience.Add(global::com.synelix.proto.ReportBonusRecord.DeserializeLengthDelimited(stream));
                        instance._hasBonusesScience = true;
                        continue;
                    // This branch handles keys not matched above: keys for field numbers 16 and
                    // up, which need two or more bytes, keys with an unexpected wire type, and
                    // unknown fields.
                    default:
                        // ReadKey takes the byte already read, pulls any further key bytes from
                        // the stream, and splits the key into field number and wire type.
                        global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                        switch (key.Field)
                        {
                            // Field number 0 is not valid in protobuf, so reaching it means the
                            // reader is out of step with the data.
                            case 0:
                                throw new global::System.Exception("Invalid field id: 0, something went wrong in the stream");
                            default:
                                // Unknown fields are skipped according to their wire type and
                                // dropped, so they are not kept for the next Serialize.
                                global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                                continue;
                        }
                }
            }

            return instance;
        }

        /// <summary>
        /// The field handling is the same as in the plain Deserialize, but the read is bounded by a
        /// prefix taken from the stream.
        /// </summary>
        public static global::com.synelix.proto.MonsterAttack DeserializeLengthDelimited(System.IO.Stream stream, global::com.synelix.proto.MonsterAttack instance)
        {
            if (instance.Prizes == null)
                instance.Prizes = new List<global::com.synelix.proto.PremiumItemPrizes>();
            if (instance.BonusesItem == null)
                instance.BonusesItem = new List<global::com.synelix.proto.ReportBonusRecord>();
            if (instance.BonusesScience == null)
                instance.BonusesScience = new List<global::com.synelix.proto.ReportBonusRecord>();
            // The prefix is a varint byte count, and adding Position after reading it gives the
            // absolute end offset. For example, a prefix byte at position 10 holding 5 leaves
            // Position at 11, so the limit is 16. Stream.Position must be readable here.
            long limit = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            limit += stream.Position;
            while (true)
            {
                // Checked before every key. Landing exactly on the limit ends the message.
                if (stream.Position >= limit)
                {
                    if (stream.Position == limit)
                        break;
                    // Position is past the limit, which means a field read crossed the declared
                    // boundary, so the data and the prefix disagree.
                    throw new global::System.InvalidOperationException("Read past max limit");
                }
                int keyByte = stream.ReadByte();
                switch (keyByte)
                {
                    // Here running out of bytes is an error, because the prefix promised more.
                    case -1:
                        throw new global::System.IO.EndOfStreamException();
                    case 8:
                        instance.Id = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 16:
                        instance.Failed = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
                        continue;
                    case 24:
                        instance.MonsterId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 32:
                        instance.Damage = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 40:
                        instance.NumAttack = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 48:
                        instance.MonsterHealth = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 56:
                        instance.SpentEnergy = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 66:
                        instance.Prizes.Add(global::com.synelix.proto.PremiumItemPrizes.DeserializeLengthDelimited(stream));
                        instance._hasPrizes = true;
                        continue;
                    case 74:
                        instance.BonusesItem.Add(global::com.synelix.proto.ReportBonusRecord.DeserializeLengthDelimited(stream));
                        instance._hasBonusesItem = true;
                        continue;
                    case 82:
                        instance.BonusesScience.Add(global::com.synelix.proto.ReportBonusRecord.DeserializeLengthDelimited(stream));
                        instance._hasBonusesScience = true;
                        continue;
                    default:
                        global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                        switch (key.Field)
                        {
                            case 0:
                                throw new global::System.Exception("Invalid field id: 0, something went wrong in the stream");
                            default:
                                global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                                continue;
                        }
                }
            }

            return instance;
        }

        /// <summary>
        /// Works like DeserializeLengthDelimited, except that length comes from the caller and the
        /// limit is counted from the current Position.
        /// </summary>
        public static global::com.synelix.proto.MonsterAttack DeserializeLength(System.IO.Stream stream, int length, global::com.synelix.proto.MonsterAttack instance)
        {
            if (instance.Prizes == null)
                instance.Prizes = new List<global::com.synelix.proto.PremiumItemPrizes>();
            if (instance.BonusesItem == null)
                instance.BonusesItem = new List<global::com.synelix.proto.ReportBonusRecord>();
            if (instance.BonusesScience == null)
                instance.BonusesScience = new List<global::com.synelix.proto.ReportBonusRecord>();
            // For example, Position 20 and length 7 give a limit of 27, and reading stops when
            // Position reaches 27.
            long limit = stream.Position + length;
            while (true)
            {
                if (stream.Position >= limit)
                {
                    if (stream.Position == limit)
                        break;
                    throw new global::System.InvalidOperationException("Read past max limit");
                }
                int keyByte = stream.ReadByte();
                switch (keyByte)
                {
                    case -1:
                        // End of stream before the limit means the caller's length was larger than
                        // the data available.
                        throw new global::System.IO.EndOfStreamException();
                    case 8:
                        instance.Id = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 16:
                        instance.Failed = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
                        continue;
                    case 24:
                        instance.MonsterId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 32:
                        instance.Damage = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 40:
                        instance.NumAttack = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 48:
                        instance.MonsterHealth = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 56:
                        instance.SpentEnergy = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 66:
                        instance.Prizes.Add(global::com.synelix.proto.PremiumItemPrizes.DeserializeLengthDelimited(stream));
                        instance._hasPrizes = true;
                        continue;
                    case 74:
                        instance.BonusesItem.Add(global::com.synelix.proto.ReportBonusRecord.DeserializeLengthDelimited(stream));
                        instance._hasBonusesItem = true;
                        continue;
                    case 82:
                        instance.BonusesScience.Add(global::com.synelix.proto.ReportBonusRecord.DeserializeLengthDelimited(stream));
                        instance._hasBonusesScience = true;
                        continue;
                    default:
                        global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                        switch (key.Field)
                        {
                            case 0:
                                throw new global::System.Exception("Invalid field id: 0, something went wrong in the stream");
                            default:
                                global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                                continue;
                        }
                }
            }

            return instance;
        }

        /// <summary>
        /// Writes the fields in number order, each as a key byte followed by its value. Nested
        /// records pass through the scratch stream ms so their length can be written before their
        /// bytes.
        /// </summary>
        public static void Serialize(System.IO.Stream stream, global::com.synelix.proto.MonsterAttack instance)
        {
            // One scratch buffer is reused for every nested element. 128 is only its starting
            // capacity, and it grows as needed.
            using (var ms = new global::System.IO.MemoryStream(128))
            {
                // Field 1 is written here with no hasId check, so an Id that was never set goes
                // out as 0.
                stream.WriteByte(8);
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.Id);
                // The remaining scalars are written only when flagged, so a cleared field is left
                // out even though its old value is still in memory.
                if (instance.hasFailed())
                {
                    stream.WriteByte(16);
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBool(stream, instance.Failed);
                }
                if (instance.hasMonsterId())
                {
                    stream.WriteByte(24);
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.MonsterId);
                }
                if (instance.hasDamage())
                {
                    stream.WriteByte(32);
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.Damage);
                }
                if (instance.hasNumAttack())
                {
                    stream.WriteByte(40);
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.NumAttack);
                }
                if (instance.hasMonsterHealth())
                {
                    stream.WriteByte(48);
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.MonsterHealth);
                }
                if (instance.hasSpentEnergy())
                {
                    stream.WriteByte(56);
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.SpentEnergy);
                }
                // Each element becomes its own key, length and payload record. A flagged list with
                // no elements writes nothing.
                if (instance.hasPrizes())
                    foreach (var element in instance.Prizes)
                    {
                        stream.WriteByte(66);
                        // Setting the length to zero before each element keeps the previous
                        // element's bytes out of this one.
                        ms.SetLength(0);
                        global::com.synelix.proto.PremiumItemPrizes.Serialize(ms, element);
                        // GetBuffer returns the whole backing array, which can be longer than the
                        // data, so only ms.Length bytes are copied out.
                        var msbuf = ms.GetBuffer();
                        // The length prefix comes before the payload, matching what
                        // DeserializeLengthDelimited expects when reading.
                        global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)ms.Length);
                        stream.Write(msbuf, 0, (int)ms.Length);
                    }
                if (instance.hasBonusesItem())
                    foreach (var element in instance.BonusesItem)
                    {
                        stream.WriteByte(74);
                        ms.SetLength(0);
                        global::com.synelix.proto.ReportBonusRecord.Serialize(ms, element);
                        var msbuf = ms.GetBuffer();
                        global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)ms.Length);
                        stream.Write(msbuf, 0, (int)ms.Length);
                    }
                if (instance.hasBonusesScience())
                    foreach (var element in instance.BonusesScience)
                    {
                        stream.WriteByte(82);
                        ms.SetLength(0);
                        global::com.synelix.proto.ReportBonusRecord.Serialize(ms, element);
                        var msbuf = ms.GetBuffer();
                        global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)ms.Length);
                        stream.Write(msbuf, 0, (int)ms.Length);
                    }
            }
        }

        /// <summary>
        /// ToArray copies only the written bytes, not the spare capacity. The result has no length
        /// prefix.
        /// </summary>
        public static byte[] SerializeToBytes(global::com.synelix.proto.MonsterAttack instance)
        {
            System.IO.MemoryStream ms = new System.IO.MemoryStream();
            com.synelix.proto.MonsterAttack.Serialize(ms, instance);
            return ms.ToArray();
        }

        /// <summary>
        /// Writes a varint byte count and then the message, the form DeserializeLengthDelimited
        /// reads back. The message is serialized to an array first because its size must be known
        /// before anything is written.
        /// </summary>
        public static void SerializeLengthDelimited(System.IO.Stream stream, global::com.synelix.proto.MonsterAttack instance)
        {
            byte[] data = com.synelix.proto.MonsterAttack.SerializeToBytes(instance);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
            stream.Write(data, 0, data.Length);
        }

        /// <summary>
        /// A chainable wrapper over one MonsterAttack. Each method returns this builder so calls
        /// can be chained, and none of them copies the message.
        /// </summary>
        public class Builder
        {
            private global::com.synelix.proto.MonsterAttack pSuper;

            public Builder(global::com.synelix.proto.MonsterAttack _pSuper)
            {
                this.pSuper = _pSuper;
            }

            /// <summary>
            /// Performs no validation and no copy, so later builder calls still change the returned
            /// object.
            /// </summary>
            public global::com.synelix.proto.MonsterAttack build()
            {
                return pSuper;
            }

            public byte[] toByteArray()
            {
                return global::com.synelix.proto.MonsterAttack.SerializeToBytes(pSuper);
            }

            //optional uint64 Id = 1
            public global::com.synelix.proto.MonsterAttack.Builder setId(int _Id)
            {
                // Goes through the property setter, so the presence flag is raised as well.
                pSuper.Id = _Id;
                return this;
            }
            public bool hasId()
            {
                return pSuper._hasId;
            }
            public global::com.synelix.proto.MonsterAttack.Builder clearId()
            {
                // Only the flag is reset. The old value stays in the field and the Id property
                // still returns it, while getId now throws.
                pSuper._hasId = false;
                return this;
            }

            //optional bool Failed = 2
            public global::com.synelix.proto.MonsterAttack.Builder setFailed(bool _Failed)
            {
                pSuper.Failed = _Failed;
                return this;
            }
            public bool hasFailed()
            {
                return pSuper._hasFailed;
            }
            public global::com.synelix.proto.MonsterAttack.Builder clearFailed()
            {
                // Failed then drops out of Serialize output, though the property still returns the
                // last stored bool.
                pSuper._hasFailed = false;
                return this;
            }

            //optional uint64 MonsterId = 3
            public global::com.synelix.proto.MonsterAttack.Builder setMonsterId(int _MonsterId)
            {
                pSuper.MonsterId = _MonsterId;
                return this;
            }
            public bool hasMonsterId()
            {
                return pSuper._hasMonsterId;
            }
            public global::com.synelix.proto.MonsterAttack.Builder clearMonsterId()
            {
                // After this call hasMonsterId is false and field 3 is not written, but
                // getMonsterId still returns the previous number.
                pSuper._hasMonsterId = false;
                return this;
            }

            //optional uint64 Damage = 4
            public global::com.synelix.proto.MonsterAttack.Builder setDamage(int _Damage)
            {
                pSuper.Damage = _Damage;
                return this;
            }
            public bool hasDamage()
            {
                return pSuper._hasDamage;
            }
            public global::com.synelix.proto.MonsterAttack.Builder clearDamage()
            {
                pSuper._hasDamage = false;
                return this;
            }

            //optional uint64 NumAttack = 5
            public global::com.synelix.proto.MonsterAttack.Builder setNumAttack(int _NumAttack)
            {
                pSuper.NumAttack = _NumAttack;
                return this;
            }
            public bool hasNumAttack()
            {
                return pSuper._hasNumAttack;
            }
            public global::com.synelix.proto.MonsterAttack.Builder clearNumAttack()
            {
                pSuper._hasNumAttack = false;
                return this;
            }

            //optional uint64 MonsterHealth = 6
            public global::com.synelix.proto.MonsterAttack.Builder setMonsterHealth(int _MonsterHealth)
            {
                pSuper.MonsterHealth = _MonsterHealth;
                return this;
            }
            public bool hasMonsterHealth()
            {
                return pSuper._hasMonsterHealth;
            }
            public global::com.synelix.proto.MonsterAttack.Builder clearMonsterHealth()
            {
                pSuper._hasMonsterHealth = false;
                return this;
            }

            //optional uint64 SpentEnergy = 7
            public global::com.synelix.proto.MonsterAttack.Builder setSpentEnergy(int _SpentEnergy)
            {
                pSuper.SpentEnergy = _SpentEnergy;
                return this;
            }
            public bool hasSpentEnergy()
            {
                return pSuper._hasSpentEnergy;
            }
            public global::com.synelix.proto.MonsterAttack.Builder clearSpentEnergy()
            {
                pSuper._hasSpentEnergy = false;
                return this;
            }

            //repeated PremiumItemPrizes Prizes = 8
            public global::com.synelix.proto.MonsterAttack.Builder addPrizes(global::com.synelix.proto.PremiumItemPrizes msg)
            {
                // Adds to the live list and raises the flag by hand, because List.Add does not go
                // through the property setter.
                pSuper.Prizes.Add(msg);
                pSuper._hasPrizes = true;
                return this;
            }
            public bool hasPrizes()
            {
                return pSuper._hasPrizes;
            }
            /// <summary>
            /// Empties the list and resets the flag, so a later addPrizes writes only the new
            /// element.
            /// </summary>
            public global::com.synelix.proto.MonsterAttack.Builder clearPrizes()
            {
                pSuper.Prizes.Clear();
                pSuper._hasPrizes = false;
                return this;
            }

            //repeated ReportBonusRecord BonusesItem = 9
            public global::com.synelix.proto.MonsterAttack.Builder addBonusesItem(global::com.synelix.proto.ReportBonusRecord msg)
            {
                // Each call adds one record, written later as a separate field-9 entry in the
                // order added.
                pSuper.BonusesItem.Add(msg);
                pSuper._hasBonusesItem = true;
                return this;
            }
            public bool hasBonusesItem()
            {
                return pSuper._hasBonusesItem;
            }
            /// <summary>
            /// As with clearPrizes, the list is emptied and the flag reset.
            /// </summary>
            public global::com.synelix.proto.MonsterAttack.Builder clearBonusesItem()
            {
                pSuper.BonusesItem.Clear();
                pSuper._hasBonusesItem = false;
                return this;
            }

            //repeated ReportBonusRecord BonusesScience = 10
            public global::com.synelix.proto.MonsterAttack.Builder addBonusesScience(global::com.synelix.proto.ReportBonusRecord msg)
            {
                pSuper.BonusesScience.Add(msg);
                pSuper._hasBonusesScience = true;
                return this;
            }
            public bool hasBonusesScience()
            {
                return pSuper._hasBonusesScience;
            }
            /// <summary>
            /// Same rule: the list is emptied and the flag reset.
            /// </summary>
            public global::com.synelix.proto.MonsterAttack.Builder clearBonusesScience()
            {
                pSuper.BonusesScience.Clear();
                pSuper._hasBonusesScience = false;
                return this;
            }

        }
    }

    /// <summary>
    /// A gem record holding a type and a count, both int32 according to the field comments. It is
    /// handled the same way as MonsterAttack but has no nested lists.
    /// </summary>
    [global::System.Serializable]
    public class CapturedGems
    {
        /// <summary>
        /// getType throws while this is false, but Serialize writes Type without checking it.
        /// </summary>
        public bool _hasType;
        /// <summary>
        /// *
        ///Тип драгоценности
        /// </summary>
        private int _Type=default(int);
        /// <summary>
        /// A Count of 0 and an absent Count look the same through getCount. Only this flag tells
        /// them apart, and Serialize checks it.
        /// </summary>
        public bool _hasCount;
        /// <summary>
        /// *
        ///Количество захваченных драгоценностей
        /// </summary>
        private int _Count=default(int);

        public CapturedGems()
        {
        }

        /// <summary>
        /// Reads the array as one message with no length prefix.
        /// </summary>
        public static global::com.synelix.proto.CapturedGems fromByteArray(byte[] bytes)
        {
            return global::com.synelix.proto.CapturedGems.Deserialize(bytes);
        }

        public static global::com.synelix.proto.CapturedGems.Builder newBuilder()
        {
            return new com.synelix.proto.CapturedGems.Builder(new com.synelix.proto.CapturedGems());
        }

        /// <summary>
        /// The builder edits this object in place.
        /// </summary>
        public global::com.synelix.proto.CapturedGems.Builder toBuilder()
        {
            return new com.synelix.proto.CapturedGems.Builder(this);
        }

        public byte[] toByteArray()
        {
            return com.synelix.proto.CapturedGems.SerializeToBytes(this);
        }

        //optional int32 Type = 1
        /// <summary>
        /// *
        ///Тип драгоценности
        /// </summary>
        public int Type
        {
            get { return _Type; }
            set
            {
                _Type = value;
                _hasType = true;
            }
        }
        public bool hasType()
        {
            return _hasType;
        }
        /// <summary>
        /// Throws a plain Exception when Type was never set, whereas getCount returns 0 in that
        /// case.
        /// </summary>
        public int getType()
        {
            if (!_hasType)
            {
                throw new global::System.Exception();
            }
            return _Type;
        }

        //optional int32 Count = 2
        /// <summary>
        /// *
        ///Количество захваченных драгоценностей
        /// </summary>
        public int Count
        {
            get { return _Count; }
            set
            {
                _Count = value;
                _hasCount = true;
            }
        }
        public bool hasCount()
        {
            return _hasCount;
        }
        public int getCount()
        {
            return _Count;
        }

        public static global::com.synelix.proto.CapturedGems Deserialize(System.IO.Stream stream)
        {
            global::com.synelix.proto.CapturedGems instance = new global::com.synelix.proto.CapturedGems();
            Deserialize(stream, instance);
            return instance;
        }

        public static global::com.synelix.proto.CapturedGems DeserializeLengthDelimited(System.IO.Stream stream)
        {
            global::com.synelix.proto.CapturedGems instance = new global::com.synelix.proto.CapturedGems();
            DeserializeLengthDelimited(stream, instance);
            return instance;
        }

        public static global::com.synelix.proto.CapturedGems DeserializeLength(System.IO.Stream stream, int length)
        {
            global::com.synelix.proto.CapturedGems instance = new global::com.synelix.proto.CapturedGems();
            DeserializeLength(stream, length, instance);
            return instance;
        }

        public static global::com.synelix.proto.CapturedGems Deserialize(byte[] buffer)
        {
            global::com.synelix.proto.CapturedGems instance = new global::com.synelix.proto.CapturedGems();
            using (var ms = new global::System.IO.MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }

        public static global::com.synelix.proto.CapturedGems Deserialize(byte[] buffer, global::com.synelix.proto.CapturedGems instance)
        {
            using (var ms = new global::System.IO.MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }

        /// <summary>
        /// There are no lists to restore, so this goes straight into the key loop, reading until
        /// the stream ends.
        /// </summary>
        public static global::com.synelix.proto.CapturedGems Deserialize(System.IO.Stream stream, global::com.synelix.proto.CapturedGems instance)
        {
            while (true)
            {
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    break;
                switch (keyByte)
                {
                    // Key 8 is field 1 as a varint, and 16 is field 2 as a varint.
                    case 8:
                        // int32 values travel as varints. The 64-bit read is cast down to int, so
                        // a negative Type written as a 10-byte varint comes back as the same
                        // value.
                        instance.Type = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 16:
                        instance.Count = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    default:
                        // Multi-byte and unknown keys go through ReadKey, field 0 is rejected, and
                        // other unknown fields are skipped.
                        global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                        switch (key.Field)
                        {
                            case 0:
                                throw new global::System.Exception("Invalid field id: 0, something went wrong in the stream");
                            default:
                                global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                                continue;
                        }
                }
            }

            return instance;
        }

        public static global::com.synelix.proto.CapturedGems DeserializeLengthDelimited(System.IO.Stream stream, global::com.synelix.proto.CapturedGems instance)
        {
            // limit is the absolute end offset: the prefix value plus Position after the prefix
            // has been read.
            long limit = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            limit += stream.Position;
            while (true)
            {
                if (stream.Position >= limit)
                {
                    if (stream.Position == limit)
                        break;
                    throw new global::System.InvalidOperationException("Read past max limit");
                }
                int keyByte = stream.ReadByte();
                switch (keyByte)
                {
                    // End of stream before the limit means the prefix overstated the message size.
                    case -1:
                        throw new global::System.IO.EndOfStreamException();
                    case 8:
                        instance.Type = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 16:
                        instance.Count = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    default:
                        global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                        switch (key.Field)
                        {
                            case 0:
                                throw new global::System.Exception("Invalid field id: 0, something went wrong in the stream");
                            default:
                                global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                                continue;
                        }
                }
            }

            return instance;
        }

        public static global::com.synelix.proto.CapturedGems DeserializeLength(System.IO.Stream stream, int length, global::com.synelix.proto.CapturedGems instance)
        {
            // The limit is counted from where the stream stands when this method is called.
            long limit = stream.Position + length;
            while (true)
            {
                if (stream.Position >= limit)
                {
                    if (stream.Position == limit)
                        break;
                    throw new global::System.InvalidOperationException("Read past max limit");
                }
                int keyByte = stream.ReadByte();
                switch (keyByte)
                {
                    case -1:
                        throw new global::System.IO.EndOfStreamException();
                    case 8:
                        instance.Type = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 16:
                        instance.Count = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    default:
                        global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                        switch (key.Field)
                        {
                            case 0:
                                throw new global::System.Exception("Invalid field id: 0, something went wrong in the stream");
                            default:
                                global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                                continue;
                        }
                }
            }

            return instance;
        }

        /// <summary>
        /// Type is written whatever hasType says, and Count only when it is flagged.
        /// </summary>
        public static void Serialize(System.IO.Stream stream, global::com.synelix.proto.CapturedGems instance)
        {
            using (var ms = new global::System.IO.MemoryStream(128))
            {
                stream.WriteByte(8);
                // Casting int to ulong sign-extends, so a negative Type becomes a 10-byte varint
                // and a non-negative one stays short.
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.Type);
                if (instance.hasCount())
                {
                    stream.WriteByte(16);
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.Count);
                }
            }
        }

        /// <summary>
        /// The result has no length prefix, so read it back with Deserialize(byte[]), not a
        /// length-delimited reader.
        /// </summary>
        public static byte[] SerializeToBytes(global::com.synelix.proto.CapturedGems instance)
        {
            System.IO.MemoryStream ms = new System.IO.MemoryStream();
            com.synelix.proto.CapturedGems.Serialize(ms, instance);
            return ms.ToArray();
        }

        /// <summary>
        /// Writes the byte count and then the bytes, so that DeserializeLengthDelimited can read it
        /// back.
        /// </summary>
        public static void SerializeLengthDelimited(System.IO.Stream stream, global::com.synelix.proto.CapturedGems instance)
        {
            byte[] data = com.synelix.proto.CapturedGems.SerializeToBytes(instance);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
            stream.Write(data, 0, data.Length);
        }

        /// <summary>
        /// A chainable wrapper holding the same CapturedGems reference it was given.
        /// </summary>
        public class Builder
        {
            private global::com.synelix.proto.CapturedGems pSuper;

            public Builder(global::com.synelix.proto.CapturedGems _pSuper)
            {
                this.pSuper = _pSuper;
            }

            /// <summary>
            /// Returns the wrapped object itself.
            /// </summary>
            public global::com.synelix.proto.CapturedGems build()
            {
                return pSuper;
            }

            public byte[] toByteArray()
            {
                return global::com.synelix.proto.CapturedGems.SerializeToBytes(pSuper);
            }

            //optional int32 Type = 1
            public global::com.synelix.proto.CapturedGems.Builder setType(int _Type)
            {
                pSuper.Type = _Type;
                return this;
            }
            public bool hasType()
            {
                return pSuper._hasType;
            }
            public global::com.synelix.proto.CapturedGems.Builder clearType()
            {
                // Clears only the flag. The old Type value remains, but getType now throws.
                pSuper._hasType = false;
                return this;
            }

            //optional int32 Count = 2
            public global::com.synelix.proto.CapturedGems.Builder setCount(int _Count)
            {
                pSuper.Count = _Count;
                return this;
            }
            public bool hasCount()
            {
                return pSuper._hasCount;
            }
            public global::com.synelix.proto.CapturedGems.Builder clearCount()
            {
                // Count then drops out of Serialize output, while the stored number is kept.
                pSuper._hasCount = false;
                return this;
            }

        }
    }

}
