/*
 * Holds four optional integers, each with a flag recording whether it was set, and converts them
 * to and from protocol buffers wire format through the SilentOrbit ProtocolParser helpers. Setters
 * raise the flag, and Serialize writes only flagged values in field order, each as a one-byte key
 * plus a varint. The Deserialize overloads read keys until end of stream, until a length prefix is
 * used up, or until a given byte count is consumed, and they skip unknown fields. The Builder
 * wraps one instance directly, so its setters change that same object and build returns it.
 */
using System;
using System.IO;
using SilentOrbit.ProtocolBuffers;

namespace com.synelix.proto 
{ 
    [global::System.Serializable]
	public class BattleRecordMemberScoutBuilding {
        /// <summary>
        /// Public flag paired with the private value below. The setters raise it, the Builder clear
        /// methods lower it, and Serialize writes the field only while it is true. Every field of
        /// this class follows the same pattern.
        /// </summary>
        public bool _hasId;
        private int _Id;
        public bool _hasBattleId;
        private int _BattleId;
        public bool _hasBuildingType;
        private int _BuildingType;
        public bool _hasBuildingLevel;
        private int _BuildingLevel;
        public BattleRecordMemberScoutBuilding() {
        }
        /// <summary>
        /// Reads a whole buffer as one message with no length prefix. A field absent from the bytes
        /// stays at 0 with its flag false.
        /// </summary>
        public static BattleRecordMemberScoutBuilding fromByteArray(byte[] bytes) {
            return BattleRecordMemberScoutBuilding.Deserialize(bytes);
        }
        public static BattleRecordMemberScoutBuilding.Builder newBuilder() {
            // The Builder starts from a fresh instance, so every flag is false and nothing is
            // serialized until a setter runs.
            return new BattleRecordMemberScoutBuilding.Builder(new BattleRecordMemberScoutBuilding());
        }
        public BattleRecordMemberScoutBuilding.Builder toBuilder() {
            // The Builder gets this very object, not a copy, so Builder setters and clears change
            // this instance in place.
            return new BattleRecordMemberScoutBuilding.Builder(this);
        }
        public byte[] toByteArray() {
            return BattleRecordMemberScoutBuilding.SerializeToBytes(this);
        }
        
        /// <summary>
        /// Assigning any value, including 0, marks the field as present. An explicit 0 is therefore
        /// written by Serialize, while a field that was never set is not.
        /// </summary>
        public int Id {
            get {
                return _Id;
            }
            set {
                _Id = value;
                _hasId = true;
            }
        }
        public bool hasId() {
            return _hasId;
        }
        /// <summary>
        /// Returns the stored value without checking the flag, so 0 can mean either unset or set to
        /// 0; only hasId tells them apart.
        /// </summary>
        public int getId() {
            return _Id;
        }

        public int BattleId {
            get {
                return _BattleId;
            }
            set {
                _BattleId = value;
                _hasBattleId = true;
            }
        }
        public bool hasBattleId() {
            return _hasBattleId;
        }
        public int getBattleId() {
            return _BattleId;
        }

        public int BuildingType {
            get {
                return _BuildingType;
            }
            set {
                _BuildingType = value;
                _hasBuildingType = true;
            }
        }
        public bool hasBuildingType() {
            return _hasBuildingType;
        }
        public int getBuildingType() {
            return _BuildingType;
        }

        public int BuildingLevel {
            get {
                return _BuildingLevel;
            }
            set {
                _BuildingLevel = value;
                _hasBuildingLevel = true;
            }
        }
        public bool hasBuildingLevel() {
            return _hasBuildingLevel;
        }
        public int getBuildingLevel() {
            return _BuildingLevel;
        }
        /// <summary>
        /// Consumes the stream to its end, so it suits a stream that holds exactly one unprefixed
        /// message.
        /// </summary>
        public static BattleRecordMemberScoutBuilding Deserialize(Stream stream)
        {
            BattleRecordMemberScoutBuilding instance = new BattleRecordMemberScoutBuilding();
            Deserialize(stream, instance);
            return instance;
        }

        public static BattleRecordMemberScoutBuilding DeserializeLengthDelimited(Stream stream)
        {
            BattleRecordMemberScoutBuilding instance = new BattleRecordMemberScoutBuilding();
            DeserializeLengthDelimited(stream, instance);
            return instance;
        }

        /// <summary>
        /// Reads exactly length bytes from the current position, so the stream must support
        /// Position.
        /// </summary>
        public static BattleRecordMemberScoutBuilding DeserializeLength(Stream stream, int length)
        {
            BattleRecordMemberScoutBuilding instance = new BattleRecordMemberScoutBuilding();
            DeserializeLength(stream, length, instance);
            return instance;
        }

        /// <summary>
        /// Wraps the buffer in a MemoryStream and reads until its end. The stream is disposed
        /// before the instance is returned.
        /// </summary>
        public static BattleRecordMemberScoutBuilding Deserialize(byte[] buffer)
        {
            BattleRecordMemberScoutBuilding instance = new BattleRecordMemberScoutBuilding();
            using (MemoryStream stream = new MemoryStream(buffer))
            {
                Deserialize(stream, instance);
            }
            return instance;
        }

        /// <summary>
        /// Fills an existing instance. Fields missing from the buffer keep whatever value and flag
        /// the instance already had, which gives merge behavior.
        /// </summary>
        public static BattleRecordMemberScoutBuilding Deserialize(byte[] buffer, BattleRecordMemberScoutBuilding instance)
        {
            using (MemoryStream stream = new MemoryStream(buffer))
            {
                Deserialize(stream, instance);
            }
            return instance;
        }

        public static BattleRecordMemberScoutBuilding Deserialize(Stream stream, BattleRecordMemberScoutBuilding instance)
        {
            while (true)
            {
                // ReadByte returns -1 only at end of stream, which here is the normal end of the
                // message, not an error.
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                {
                    break;
                }
                // Each case is a single-byte key made of the field number shifted left three bits
                // with wire type 0 (varint): 8 is field 1, 16 is field 2, 24 is field 3 and 32 is
                // field 4. If a field appears twice in the stream, the later value overwrites the
                // earlier one.
                switch (keyByte)
                {
                    case 8:
                        // The varint is read as 64 bits and the cast keeps the low 32. A -1
                        // written as (ulong)-1 comes back as 0xFFFFFFFFFFFFFFFF, and the cast
                        // yields -1 again.
                        instance.Id = (int)(global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
                        continue;
                    case 16:
                        instance.BattleId = (int)(global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
                        continue;
                    case 24:
                        instance.BuildingType = (int)(global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
                        continue;
                    case 32:
                        instance.BuildingLevel = (int)(global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
                        continue;
                }
                // Any other key, including a known field number with a different wire type, is
                // passed to ReadKey together with the byte already read and the stream.
                global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                uint field = key.Field;
                // Field number 0 is invalid in protocol buffers, so it signals corrupt or
                // misaligned input and aborts the read.
                if (field == 0u)
                {
                    throw new global::System.Exception("Invalid field id: 0, something went wrong in the stream");
                }
                // Unknown fields are skipped according to their wire type, so known fields that
                // come later can still be read.
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            }
            return instance;
        }

        public static BattleRecordMemberScoutBuilding DeserializeLengthDelimited(Stream stream, BattleRecordMemberScoutBuilding instance)
        {
            // The prefix is a varint byte count, and adding the position after it turns it into an
            // absolute end offset. Example: a prefix of 6 read from position 10 leaves the
            // position at 11, so limit is 17.
            long limit = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            limit += stream.Position;
            while (stream.Position < limit)
            {
                int keyByte = stream.ReadByte();
                // Reaching end of stream before limit means the prefix promised more bytes than
                // exist. Unlike in Deserialize, this is an error here.
                if (keyByte == -1)
                {
                    throw new EndOfStreamException();
                }
                switch (keyByte)
                {
                    case 8:
                        instance.Id = (int)(global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
                        continue;
                    case 16:
                        instance.BattleId = (int)(global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
                        continue;
                    case 24:
                        instance.BuildingType = (int)(global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
                        continue;
                    case 32:
                        instance.BuildingLevel = (int)(global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
                        continue;
                }
                global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                uint field = key.Field;
                if (field == 0u)
                {
                    throw new global::System.Exception("Invalid field id: 0, something went wrong in the stream");
                }
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            }
            // The loop stops once Position reaches or passes limit. Landing beyond limit means the
            // last field's value crossed the message boundary.
            if (stream.Position != limit)
            {
                throw new global::System.InvalidOperationException("Read past max limit");
            }
            return instance;
        }
        public static BattleRecordMemberScoutBuilding DeserializeLength(Stream stream, int length, BattleRecordMemberScoutBuilding instance)
        {
            // Same bounded loop as DeserializeLengthDelimited, but the caller supplies the byte
            // count instead of a prefix being read.
            long limit = stream.Position + length;
            while (stream.Position < limit)
            {
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                {
                    throw new EndOfStreamException();
                }
                switch (keyByte)
                {
                    case 8:
                        instance.Id = (int)(global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
                        continue;
                    case 16:
                        instance.BattleId = (int)(global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
                        continue;
                    case 24:
                        instance.BuildingType = (int)(global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
                        continue;
                    case 32:
                        instance.BuildingLevel = (int)(global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
                        continue;
                }
                global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                uint field = key.Field;
                if (field == 0u)
                {
                    throw new global::System.Exception("Invalid field id: 0, something went wrong in the stream");
                }
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            }
            if (stream.Position != limit)
            {
                throw new global::System.InvalidOperationException("Read past max limit");
            }
            return instance;
        }
        /// <summary>
        /// Writes fields straight to the stream with no length prefix, in field order 1 to 4, and
        /// skips any field whose flag is false. An instance with no flags set writes nothing.
        /// </summary>
        public static void Serialize(Stream stream, BattleRecordMemberScoutBuilding instance)
        {
            using (MemoryStream memoryStream = new MemoryStream(0))
            {
                if (instance.hasId())
                {
                    stream.WriteByte(8);
                    // The int is widened with sign extension, so a negative value takes ten varint
                    // bytes while 0 to 127 take one.
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.Id);
                }
                if (instance.hasBattleId())
                {
                    stream.WriteByte(16);
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.BattleId);
                }
                if (instance.hasBuildingType())
                {
                    stream.WriteByte(24);
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.BuildingType);
                }
                if (instance.hasBuildingLevel())
                {
                    stream.WriteByte(32);
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.BuildingLevel);
                }
            }
        }
        public static byte[] SerializeToBytes(BattleRecordMemberScoutBuilding instance)
        {
            MemoryStream memoryStream = new MemoryStream();
            Serialize(memoryStream, instance);
            return memoryStream.ToArray();
        }
        /// <summary>
        /// Writes the length first and then the body, matching what DeserializeLengthDelimited
        /// expects. The instance is serialized into a buffer first so its size is known before
        /// writing.
        /// </summary>
        public static void SerializeLengthDelimited(Stream stream, BattleRecordMemberScoutBuilding instance)
        {
            byte[] bytes = BattleRecordMemberScoutBuilding.SerializeToBytes(instance);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)bytes.Length);
            stream.Write(bytes, 0, bytes.Length);
        }
        /// <summary>
        /// Fluent wrapper around one instance with no state of its own, so several Builders made
        /// from the same object all edit that object.
        /// </summary>
        public class Builder {
            BattleRecordMemberScoutBuilding pSuper;

            public Builder(BattleRecordMemberScoutBuilding _pSuper) {
                pSuper = _pSuper;
            
            }


            /// <summary>
            /// Returns the wrapped instance itself, so later Builder calls still change the object
            /// that was returned.
            /// </summary>
            public BattleRecordMemberScoutBuilding build() 
            { 
                return pSuper;
            
            }

            public byte[] toByteArray() 
            { 
                return BattleRecordMemberScoutBuilding.SerializeToBytes(pSuper);
            
            }
    

            public Builder setId(int _Id){
                pSuper.Id = _Id;

                return this;
            
            }
            public bool hasId(){
                return pSuper._hasId;
            
            }
            /// <summary>
            /// Lowers only the flag and leaves the stored value, so the Id property still returns
            /// the old number while Serialize omits it.
            /// </summary>
            public Builder clearId(){
                  pSuper._hasId = false;

                return this;
            
            }

            public Builder setBattleId(int _BattleId){
                pSuper.BattleId = _BattleId;

                return this;
            
            }
            public bool hasBattleId(){
                return pSuper._hasBattleId;
            
            }
            public Builder clearBattleId(){
                  pSuper._hasBattleId = false;

                return this;
            
            }

            public Builder setBuildingType(int _BuildingType){
                pSuper.BuildingType = _BuildingType;

                return this;
            
            }
            public bool hasBuildingType(){
                return pSuper._hasBuildingType;
            
            }
            public Builder clearBuildingType(){
                  pSuper._hasBuildingType = false;

                return this;
            
            }

            public Builder setBuildingLevel(int _BuildingLevel){
                pSuper.BuildingLevel = _BuildingLevel;

                return this;
            
            }
            public bool hasBuildingLevel(){
                return pSuper._hasBuildingLevel;
            
            }
            public Builder clearBuildingLevel(){
                  pSuper._hasBuildingLevel = false;

                return this;
            
            }
        
        }
	}
}
