/*
 * Holds one record with scalar values, two nested resource records, four repeated lists and a JSON
 * text field, and converts it to and from the protocol buffers wire format through the SilentOrbit
 * ProtocolParser helpers. Each field is stored as a private value plus a public presence flag;
 * property setters and the Builder set that flag, and Serialize writes only flagged fields, except
 * Id. The Deserialize overloads all funnel into ReadField, either until the stream ends or until a
 * byte limit. Reading into an existing instance merges: scalars are overwritten, nested records
 * are merged into, and repeated entries are appended.
 */
#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace com.synelix.proto
{

    /// <summary>
    /// Every property setter marks its field present even when the value equals the default, so
    /// assigning Id = 0 or an empty list still counts as set.
    /// </summary>
    [global::System.Serializable]
    public class ResourcePointRecord
    {

        private int _Id;
        public bool _hasId;
        public int Id
        {
            get { return _Id; }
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
        /// Throws a bare Exception when Id was never set, as do getGainRes, getRemainRes and
        /// getCapacity; the other getters return the stored value (0, empty list or empty string)
        /// without checking the flag.
        /// </summary>
        public int getId()
        {
            if (!_hasId)
            {
                throw new global::System.Exception();
            }
            return _Id;
        }

        private long _Time;
        public bool _hasTime;
        public long Time
        {
            get { return _Time; }
            set
            {
                _Time = value;
                _hasTime = true;
            }
        }
        public bool hasTime()
        {
            return _hasTime;
        }
        public long getTime()
        {
            return _Time;
        }

        private com.synelix.proto.ResourceRecord _GainRes;
        public bool _hasGainRes;
        public com.synelix.proto.ResourceRecord GainRes
        {
            get { return _GainRes; }
            set
            {
                _GainRes = value;
                _hasGainRes = true;
            }
        }
        public bool hasGainRes()
        {
            return _hasGainRes;
        }
        public com.synelix.proto.ResourceRecord getGainRes()
        {
            if (!_hasGainRes)
            {
                throw new global::System.Exception();
            }
            return _GainRes;
        }

        private com.synelix.proto.ResourceRecord _RemainRes;
        public bool _hasRemainRes;
        public com.synelix.proto.ResourceRecord RemainRes
        {
            get { return _RemainRes; }
            set
            {
                _RemainRes = value;
                _hasRemainRes = true;
            }
        }
        public bool hasRemainRes()
        {
            return _hasRemainRes;
        }
        public com.synelix.proto.ResourceRecord getRemainRes()
        {
            if (!_hasRemainRes)
            {
                throw new global::System.Exception();
            }
            return _RemainRes;
        }

        /// <summary>
        /// Lists start empty rather than null, so ReadField and the Builder can Add to them
        /// directly; replacing a list through the property marks the field present.
        /// </summary>
        private global::System.Collections.Generic.List<com.synelix.proto.ResourcePointTroops> _Troops = new global::System.Collections.Generic.List<com.synelix.proto.ResourcePointTroops>();
        public bool _hasTroops;
        public global::System.Collections.Generic.List<com.synelix.proto.ResourcePointTroops> Troops
        {
            get { return _Troops; }
            set
            {
                _Troops = value;
                _hasTroops = true;
            }
        }
        public bool hasTroops()
        {
            return _hasTroops;
        }
        public global::System.Collections.Generic.List<com.synelix.proto.ResourcePointTroops> getTroops()
        {
            return _Troops;
        }

        private int _AttackerCityId;
        public bool _hasAttackerCityId;
        public int AttackerCityId
        {
            get { return _AttackerCityId; }
            set
            {
                _AttackerCityId = value;
                _hasAttackerCityId = true;
            }
        }
        public bool hasAttackerCityId()
        {
            return _hasAttackerCityId;
        }
        public int getAttackerCityId()
        {
            return _AttackerCityId;
        }

        private global::System.Collections.Generic.List<com.synelix.proto.ReportBonusRecord> _Bonuses = new global::System.Collections.Generic.List<com.synelix.proto.ReportBonusRecord>();
        public bool _hasBonuses;
        public global::System.Collections.Generic.List<com.synelix.proto.ReportBonusRecord> Bonuses
        {
            get { return _Bonuses; }
            set
            {
                _Bonuses = value;
                _hasBonuses = true;
            }
        }
        public bool hasBonuses()
        {
            return _hasBonuses;
        }
        public global::System.Collections.Generic.List<com.synelix.proto.ReportBonusRecord> getBonuses()
        {
            return _Bonuses;
        }

        private int _Capacity;
        public bool _hasCapacity;
        public int Capacity
        {
            get { return _Capacity; }
            set
            {
                _Capacity = value;
                _hasCapacity = true;
            }
        }
        public bool hasCapacity()
        {
            return _hasCapacity;
        }
        public int getCapacity()
        {
            if (!_hasCapacity)
            {
                throw new global::System.Exception();
            }
            return _Capacity;
        }

        private global::System.Collections.Generic.List<com.synelix.proto.BattleReceivedRunes> _ReceivedRunes = new global::System.Collections.Generic.List<com.synelix.proto.BattleReceivedRunes>();
        public bool _hasReceivedRunes;
        public global::System.Collections.Generic.List<com.synelix.proto.BattleReceivedRunes> ReceivedRunes
        {
            get { return _ReceivedRunes; }
            set
            {
                _ReceivedRunes = value;
                _hasReceivedRunes = true;
            }
        }
        public bool hasReceivedRunes()
        {
            return _hasReceivedRunes;
        }
        public global::System.Collections.Generic.List<com.synelix.proto.BattleReceivedRunes> getReceivedRunes()
        {
            return _ReceivedRunes;
        }

        /// <summary>
        /// Starts as an empty string; setting null marks the field present, and then Serialize's
        /// UTF8.GetBytes call throws ArgumentNullException.
        /// </summary>
        private string _FlagsJson = string.Empty;
        public bool _hasFlagsJson;
        public string FlagsJson
        {
            get { return _FlagsJson; }
            set
            {
                _FlagsJson = value;
                _hasFlagsJson = true;
            }
        }
        public bool hasFlagsJson()
        {
            return _hasFlagsJson;
        }
        public string getFlagsJson()
        {
            return _FlagsJson;
        }

        private global::System.Collections.Generic.List<com.synelix.proto.PremiumItemPrizes> _Prizes = new global::System.Collections.Generic.List<com.synelix.proto.PremiumItemPrizes>();
        public bool _hasPrizes;
        public global::System.Collections.Generic.List<com.synelix.proto.PremiumItemPrizes> Prizes
        {
            get { return _Prizes; }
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
        public global::System.Collections.Generic.List<com.synelix.proto.PremiumItemPrizes> getPrizes()
        {
            return _Prizes;
        }
        /// <summary>
        /// Reads the whole array as one unprefixed message, the same as Deserialize(byte[]).
        /// </summary>
        public static com.synelix.proto.ResourcePointRecord fromByteArray(byte[] bytes)
        {
            return Deserialize(bytes);
        }


        public static Builder newBuilder()
        {
            return new Builder(new com.synelix.proto.ResourcePointRecord());
        }

        /// <summary>
        /// Wraps this same instance without copying it, so every Builder setter or clear call
        /// changes this object.
        /// </summary>
        public Builder toBuilder()
        {
            return new Builder(this);
        }

        public byte[] toByteArray()
        {
            return SerializeToBytes(this);
        }

        /// <summary>
        /// Reads fields until the stream reports end of data, so the stream must hold exactly one
        /// message with no length prefix.
        /// </summary>
        public static com.synelix.proto.ResourcePointRecord Deserialize(global::System.IO.Stream stream)
        {
            var instance = new com.synelix.proto.ResourcePointRecord();
            Deserialize(stream, instance);
            return instance;
        }

        /// <summary>
        /// Expects a varint byte count before the message, as written by SerializeLengthDelimited.
        /// </summary>
        public static com.synelix.proto.ResourcePointRecord DeserializeLengthDelimited(global::System.IO.Stream stream)
        {
            var instance = new com.synelix.proto.ResourcePointRecord();
            DeserializeLengthDelimited(stream, instance);
            return instance;
        }

        /// <summary>
        /// The caller supplies the byte count; reading stops at current Position plus length.
        /// </summary>
        public static com.synelix.proto.ResourcePointRecord DeserializeLength(global::System.IO.Stream stream, int length)
        {
            var instance = new com.synelix.proto.ResourcePointRecord();
            DeserializeLength(stream, length, instance);
            return instance;
        }

        public static com.synelix.proto.ResourcePointRecord Deserialize(byte[] buffer)
        {
            return Deserialize(buffer, new com.synelix.proto.ResourcePointRecord());
        }

        /// <summary>
        /// Fields read are merged into the given instance, which is also returned.
        /// </summary>
        public static com.synelix.proto.ResourcePointRecord Deserialize(byte[] buffer, com.synelix.proto.ResourcePointRecord instance)
        {
            using (var memory = new global::System.IO.MemoryStream(buffer))
            {
                Deserialize(memory, instance);
            }
            return instance;
        }

        public static com.synelix.proto.ResourcePointRecord Deserialize(global::System.IO.Stream stream, com.synelix.proto.ResourcePointRecord instance)
        {
            // Must run before reading, because the repeated-field cases in ReadField call Add on
            // the lists without a null check.
            EnsureLists(instance);
            int keyByte;
            // ReadByte returns -1 only at end of stream; any other value is the first byte of a
            // field key.
            while ((keyByte = stream.ReadByte()) != -1)
            {
                ReadField(stream, instance, keyByte);
            }
            return instance;
        }

        public static com.synelix.proto.ResourcePointRecord DeserializeLengthDelimited(global::System.IO.Stream stream, com.synelix.proto.ResourcePointRecord instance)
        {
            EnsureLists(instance);
            // The prefix is relative, so it is added to the current Position to get an absolute
            // end; the stream must therefore support Position. Example: prefix 12 read when
            // Position is 3 gives a limit of 15.
            long limit = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            limit += stream.Position;
            ReadUntil(stream, instance, limit);
            return instance;
        }

        public static com.synelix.proto.ResourcePointRecord DeserializeLength(global::System.IO.Stream stream, int length, com.synelix.proto.ResourcePointRecord instance)
        {
            EnsureLists(instance);
            long limit = stream.Position + length;
            ReadUntil(stream, instance, limit);
            return instance;
        }

        /// <summary>
        /// A null list is replaced through the property setter, which also sets that field's
        /// presence flag.
        /// </summary>
        private static void EnsureLists(com.synelix.proto.ResourcePointRecord instance)
        {
            if (instance.Troops == null)
            {
                instance.Troops = new global::System.Collections.Generic.List<com.synelix.proto.ResourcePointTroops>();
            }
            if (instance.Bonuses == null)
            {
                instance.Bonuses = new global::System.Collections.Generic.List<com.synelix.proto.ReportBonusRecord>();
            }
            if (instance.ReceivedRunes == null)
            {
                instance.ReceivedRunes = new global::System.Collections.Generic.List<com.synelix.proto.BattleReceivedRunes>();
            }
            if (instance.Prizes == null)
            {
                instance.Prizes = new global::System.Collections.Generic.List<com.synelix.proto.PremiumItemPrizes>();
            }
        }

        private static void ReadUntil(global::System.IO.Stream stream, com.synelix.proto.ResourcePointRecord instance, long limit)
        {
            // A nested field may read several bytes at once, so the loop compares Position against
            // the limit after each whole field.
            while (stream.Position < limit)
            {
                int keyByte = stream.ReadByte();
                // Hitting end of data before the limit means the length prefix promised more bytes
                // than the stream holds.
                if (keyByte == -1)
                {
                    throw new global::System.IO.EndOfStreamException();
                }
                ReadField(stream, instance, keyByte);
            }
            // A field whose encoded length ran past the limit leaves Position beyond it; that case
            // is rejected instead of being accepted silently.
            if (stream.Position != limit)
            {
                throw new global::System.InvalidOperationException("Read past max limit");
            }
        }

        /// <summary>
        /// Each case value is a full one-byte protocol buffers key, field number shifted left three
        /// bits OR wire type. For example 26 is field 3 with wire type 2 (length-delimited), and 48
        /// is field 6 with wire type 0 (varint).
        /// </summary>
        private static void ReadField(global::System.IO.Stream stream, com.synelix.proto.ResourcePointRecord instance, int keyByte)
        {
            switch (keyByte)
            {
                case 8:
                    // Truncating the 64-bit varint to int gives back negative values. Example: Id
                    // -1 is written as (ulong) 0xFFFFFFFFFFFFFFFF, and the (int) cast here keeps
                    // the low 32 bits, giving -1 again.
                    instance.Id = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                    return;
                case 16:
                    instance.Time = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                    return;
                case 26:
                    // If GainRes already exists, its fields are merged in place rather than
                    // replaced, so a repeated key 26 in one message combines both parts.
                    if (instance.GainRes == null)
                    {
                        instance.GainRes = com.synelix.proto.ResourceRecord.DeserializeLengthDelimited(stream);
                    }
                    else
                    {
                        com.synelix.proto.ResourceRecord.DeserializeLengthDelimited(stream, instance.GainRes);
                    }
                    return;
                case 34:
                    if (instance.RemainRes == null)
                    {
                        instance.RemainRes = com.synelix.proto.ResourceRecord.DeserializeLengthDelimited(stream);
                    }
                    else
                    {
                        com.synelix.proto.ResourceRecord.DeserializeLengthDelimited(stream, instance.RemainRes);
                    }
                    return;
                case 42:
                    // Each key-42 entry adds one element; the flag is set directly because Add
                    // bypasses the property setter.
                    instance.Troops.Add(com.synelix.proto.ResourcePointTroops.DeserializeLengthDelimited(stream));
                    instance._hasTroops = true;
                    return;
                case 48:
                    instance.AttackerCityId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                    return;
                case 58:
                    instance.Bonuses.Add(com.synelix.proto.ReportBonusRecord.DeserializeLengthDelimited(stream));
                    instance._hasBonuses = true;
                    return;
                case 64:
                    instance.Capacity = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                    return;
                case 74:
                    instance.ReceivedRunes.Add(com.synelix.proto.BattleReceivedRunes.DeserializeLengthDelimited(stream));
                    instance._hasReceivedRunes = true;
                    return;
                case 82:
                    instance.FlagsJson = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                    return;
                case 90:
                    instance.Prizes.Add(com.synelix.proto.PremiumItemPrizes.DeserializeLengthDelimited(stream));
                    instance._hasPrizes = true;
                    return;
            }

            // Keys not matched above, including keys longer than one byte (field numbers above
            // 15), are decoded in full from this first byte and skipped, so unknown fields do not
            // break parsing.
            global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
            // Field number 0 is not valid in protocol buffers, and reading one usually means the
            // stream is positioned wrongly.
            if (key.Field == 0)
            {
                throw new global::System.Exception("Invalid field id: 0, something went wrong in the stream");
            }
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
        }

        /// <summary>
        /// Writes fields in field-number order. Nested and repeated records are first serialized
        /// into the shared buffer, so that their byte length is known before the length prefix is
        /// written.
        /// </summary>
        public static void Serialize(global::System.IO.Stream stream, com.synelix.proto.ResourcePointRecord instance)
        {
            using (var buffer = new global::System.IO.MemoryStream(0))
            {
                // Id is written even when its presence flag is false, including after clearId, so
                // the output always carries field 1.
                stream.WriteByte(8);
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.Id);
                if (instance.hasTime())
                {
                    stream.WriteByte(16);
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.Time);
                }
                if (instance.hasGainRes())
                {
                    // The buffer is reused for every nested record; resetting its length drops the
                    // previous record's bytes so they are not counted or copied again.
                    buffer.SetLength(0);
                    com.synelix.proto.ResourceRecord.Serialize(buffer, instance.GainRes);
                    WriteNested(stream, buffer, 26);
                }
                if (instance.hasRemainRes())
                {
                    buffer.SetLength(0);
                    com.synelix.proto.ResourceRecord.Serialize(buffer, instance.RemainRes);
                    WriteNested(stream, buffer, 34);
                }
                if (instance.hasTroops())
                {
                    // Repeated records are written as one key, length and body per element, in
                    // list order; an empty list writes nothing even when flagged.
                    foreach (var troops in instance.Troops)
                    {
                        buffer.SetLength(0);
                        com.synelix.proto.ResourcePointTroops.Serialize(buffer, troops);
                        WriteNested(stream, buffer, 42);
                    }
                }
                if (instance.hasAttackerCityId())
                {
                    stream.WriteByte(48);
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.AttackerCityId);
                }
                if (instance.hasBonuses())
                {
                    foreach (var bonus in instance.Bonuses)
                    {
                        buffer.SetLength(0);
                        com.synelix.proto.ReportBonusRecord.Serialize(buffer, bonus);
                        WriteNested(stream, buffer, 58);
                    }
                }
                if (instance.hasCapacity())
                {
                    stream.WriteByte(64);
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.Capacity);
                }
                if (instance.hasReceivedRunes())
                {
                    foreach (var runes in instance.ReceivedRunes)
                    {
                        buffer.SetLength(0);
                        com.synelix.proto.BattleReceivedRunes.Serialize(buffer, runes);
                        WriteNested(stream, buffer, 74);
                    }
                }
                if (instance.hasFlagsJson())
                {
                    stream.WriteByte(82);
                    // The string goes out as its UTF-8 bytes under key 82, matching the ReadString
                    // call in ReadField.
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.FlagsJson));
                }
                if (instance.hasPrizes())
                {
                    foreach (var prize in instance.Prizes)
                    {
                        buffer.SetLength(0);
                        com.synelix.proto.PremiumItemPrizes.Serialize(buffer, prize);
                        WriteNested(stream, buffer, 90);
                    }
                }
            }
        }

        /// <summary>
        /// GetBuffer returns the whole internal array, which can be longer than the data, so only
        /// buffer.Length bytes are copied after the tag and the varint length.
        /// </summary>
        private static void WriteNested(global::System.IO.Stream stream, global::System.IO.MemoryStream buffer, byte tag)
        {
            uint length = (uint)buffer.Length;
            stream.WriteByte(tag);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, length);
            stream.Write(buffer.GetBuffer(), 0, (int)length);
        }

        /// <summary>
        /// ToArray copies only the bytes written, not the spare capacity of the MemoryStream.
        /// </summary>
        public static byte[] SerializeToBytes(com.synelix.proto.ResourcePointRecord instance)
        {
            var memory = new global::System.IO.MemoryStream();
            Serialize(memory, instance);
            return memory.ToArray();
        }

        /// <summary>
        /// The message is serialized in full first so that its byte count can go before it as a
        /// varint; DeserializeLengthDelimited reads this form.
        /// </summary>
        public static void SerializeLengthDelimited(global::System.IO.Stream stream, com.synelix.proto.ResourcePointRecord instance)
        {
            byte[] data = SerializeToBytes(instance);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
            stream.Write(data, 0, data.Length);
        }

        /// <summary>
        /// Fluent editor over a record instance: setters, add and clear methods change the wrapped
        /// record directly and return the Builder, so calls can be chained.
        /// </summary>
        public class Builder
        {
            private com.synelix.proto.ResourcePointRecord pSuper;

            public Builder(com.synelix.proto.ResourcePointRecord _pSuper)
            {
                this.pSuper = _pSuper;
            }

            /// <summary>
            /// Returns the wrapped instance itself, not a copy, so later calls on this Builder
            /// still change the returned record.
            /// </summary>
            public com.synelix.proto.ResourcePointRecord build() => pSuper;

            public byte[] toByteArray()
            {
                return com.synelix.proto.ResourcePointRecord.SerializeToBytes(pSuper);
            }


            public Builder setId(int _Id)
            {
                pSuper.Id = _Id;
                return this;
            }

            public bool hasId()
            {
                return pSuper._hasId;
            }


            /// <summary>
            /// Resets only the flag; Serialize still writes Id, because Id is the one field it
            /// writes without checking hasId.
            /// </summary>
            public Builder clearId()
            {
                pSuper._hasId = false;
                return this;
            }

            public Builder setTime(long _Time)
            {
                pSuper.Time = _Time;
                return this;
            }

            public bool hasTime()
            {
                return pSuper._hasTime;
            }


            public Builder clearTime()
            {
                pSuper._hasTime = false;
                return this;
            }

            public Builder setGainRes(com.synelix.proto.ResourceRecord _GainRes)
            {
                pSuper.GainRes = _GainRes;
                return this;
            }

            public bool hasGainRes()
            {
                return pSuper._hasGainRes;
            }


            public Builder clearGainRes()
            {
                pSuper._hasGainRes = false;
                return this;
            }

            public Builder setRemainRes(com.synelix.proto.ResourceRecord _RemainRes)
            {
                pSuper.RemainRes = _RemainRes;
                return this;
            }

            public bool hasRemainRes()
            {
                return pSuper._hasRemainRes;
            }


            public Builder clearRemainRes()
            {
                pSuper._hasRemainRes = false;
                return this;
            }

            /// <summary>
            /// Appends to the existing list, so a record from toBuilder keeps its earlier entries;
            /// clearTroops first to replace them.
            /// </summary>
            public Builder addTroops(com.synelix.proto.ResourcePointTroops msg)
            {
                pSuper.Troops.Add(msg);
                pSuper._hasTroops = true;
                return this;
            }

            public bool hasTroops()
            {
                return pSuper._hasTroops;
            }


            /// <summary>
            /// Empties the list and resets the flag, so a later addTroops writes only the new
            /// items. The other clear methods reset only the flag: the old value stays readable
            /// through the property.
            /// </summary>
            public Builder clearTroops()
            {
                pSuper.Troops.Clear();
                pSuper._hasTroops = false;
                return this;
            }

            public Builder setAttackerCityId(int _AttackerCityId)
            {
                pSuper.AttackerCityId = _AttackerCityId;
                return this;
            }

            public bool hasAttackerCityId()
            {
                return pSuper._hasAttackerCityId;
            }


            public Builder clearAttackerCityId()
            {
                pSuper._hasAttackerCityId = false;
                return this;
            }

            public Builder addBonuses(com.synelix.proto.ReportBonusRecord msg)
            {
                pSuper.Bonuses.Add(msg);
                pSuper._hasBonuses = true;
                return this;
            }

            public bool hasBonuses()
            {
                return pSuper._hasBonuses;
            }


            public Builder clearBonuses()
            {
                pSuper.Bonuses.Clear();
                pSuper._hasBonuses = false;
                return this;
            }

            public Builder setCapacity(int _Capacity)
            {
                pSuper.Capacity = _Capacity;
                return this;
            }

            public bool hasCapacity()
            {
                return pSuper._hasCapacity;
            }


            public Builder clearCapacity()
            {
                pSuper._hasCapacity = false;
                return this;
            }

            public Builder addReceivedRunes(com.synelix.proto.BattleReceivedRunes msg)
            {
                pSuper.ReceivedRunes.Add(msg);
                pSuper._hasReceivedRunes = true;
                return this;
            }

            public bool hasReceivedRunes()
            {
                return pSuper._hasReceivedRunes;
            }


            public Builder clearReceivedRunes()
            {
                pSuper.ReceivedRunes.Clear();
                pSuper._hasReceivedRunes = false;
                return this;
            }

            /// <summary>
            /// Passing null marks the field present, and Serialize then throws when it encodes the
            /// string.
            /// </summary>
            public Builder setFlagsJson(string _FlagsJson)
            {
                pSuper.FlagsJson = _FlagsJson;
                return this;
            }

            public bool hasFlagsJson()
            {
                return pSuper._hasFlagsJson;
            }


            public Builder clearFlagsJson()
            {
                pSuper._hasFlagsJson = false;
                return this;
            }

            public Builder addPrizes(com.synelix.proto.PremiumItemPrizes msg)
            {
                pSuper.Prizes.Add(msg);
                pSuper._hasPrizes = true;
                return this;
            }

            public bool hasPrizes()
            {
                return pSuper._hasPrizes;
            }


            public Builder clearPrizes()
            {
                pSuper.Prizes.Clear();
                pSuper._hasPrizes = false;
                return this;
            }
        }
    }

}
#pragma warning restore CS1591, CS0612, CS3021, IDE1006
