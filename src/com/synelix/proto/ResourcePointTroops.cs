/*
 * Holds an optional troop id and troop count and converts them to and from protocol buffers wire
 * format as varint fields 1 and 2. Each value sits in a private field beside a public flag. The
 * property setters and Builder setters raise the flag, and Serialize writes a field only while its
 * flag is true. Reading comes in three forms: to the end of the stream, within a varint length
 * prefix, or within a caller-given byte count, and each skips unknown fields. The Builder wraps
 * the instance it was given and returns that same object from build.
 */
using System;
using System.IO;
using SilentOrbit.ProtocolBuffers;

namespace com.synelix.proto 
{ 
    [global::System.Serializable]
	public class ResourcePointTroops {
        /// <summary>
        /// Public so the Builder's clear methods can lower it directly. While it is true, Serialize
        /// writes TroopId.
        /// </summary>
        public bool _hasTroopId;
        private int _TroopId;
        public bool _hasTroopCount;
        private int _TroopCount;
        public ResourcePointTroops() {
        }
        /// <summary>
        /// Reads an unprefixed buffer, which is the format that toByteArray and SerializeToBytes
        /// produce.
        /// </summary>
        public static ResourcePointTroops fromByteArray(byte[] bytes) {
            return ResourcePointTroops.Deserialize(bytes);
        }
        public static ResourcePointTroops.Builder newBuilder() {
            return new ResourcePointTroops.Builder(new ResourcePointTroops());
        }
        public ResourcePointTroops.Builder toBuilder() {
            return new ResourcePointTroops.Builder(this);
        }
        public byte[] toByteArray() {
            return ResourcePointTroops.SerializeToBytes(this);
        }
        
        /// <summary>
        /// Setting 0 still marks the field present, so Serialize writes it as key 8 followed by a
        /// zero byte.
        /// </summary>
        public int TroopId {
            get {
                return _TroopId;
            }
            set {
                _TroopId = value;
                _hasTroopId = true;
            }
        }
        public bool hasTroopId() {
            return _hasTroopId;
        }
        /// <summary>
        /// Does not check the flag, so an unset id reads as 0.
        /// </summary>
        public int getTroopId() {
            return _TroopId;
        }

        public int TroopCount {
            get {
                return _TroopCount;
            }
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
        /// <summary>
        /// Reads until ReadByte reports end of stream, so any bytes after this message in the same
        /// stream would be parsed as more fields.
        /// </summary>
        public static ResourcePointTroops Deserialize(Stream stream)
        {
            ResourcePointTroops instance = new ResourcePointTroops();
            Deserialize(stream, instance);
            return instance;
        }

        public static ResourcePointTroops DeserializeLengthDelimited(Stream stream)
        {
            ResourcePointTroops instance = new ResourcePointTroops();
            DeserializeLengthDelimited(stream, instance);
            return instance;
        }

        public static ResourcePointTroops DeserializeLength(Stream stream, int length)
        {
            ResourcePointTroops instance = new ResourcePointTroops();
            DeserializeLength(stream, length, instance);
            return instance;
        }

        public static ResourcePointTroops Deserialize(byte[] buffer)
        {
            ResourcePointTroops instance = new ResourcePointTroops();
            using (MemoryStream stream = new MemoryStream(buffer))
            {
                Deserialize(stream, instance);
            }
            return instance;
        }

        /// <summary>
        /// Merges into the given instance: fields absent from the buffer keep their prior value and
        /// flag.
        /// </summary>
        public static ResourcePointTroops Deserialize(byte[] buffer, ResourcePointTroops instance)
        {
            using (MemoryStream stream = new MemoryStream(buffer))
            {
                Deserialize(stream, instance);
            }
            return instance;
        }

        public static ResourcePointTroops Deserialize(Stream stream, ResourcePointTroops instance)
        {
            while (true)
            {
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                {
                    break;
                }
                // 8 and 16 are the one-byte keys for fields 1 and 2 with varint wire type,
                // computed as field number times 8 plus 0.
                switch (keyByte)
                {
                    case 8:
                        // Truncating the 64-bit varint to int keeps the low 32 bits, so a negative
                        // value written with sign extension decodes back to the same int.
                        instance.TroopId = (int)(global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
                        continue;
                    case 16:
                        instance.TroopCount = (int)(global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
                        continue;
                }
                // An unrecognized key is passed to ReadKey with the byte already read and the
                // stream, then skipped by its wire type.
                global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                uint field = key.Field;
                if (field == 0u)
                {
                    throw new global::System.Exception("Invalid field id: 0, something went wrong in the stream");
                }
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            }
            return instance;
        }

        public static ResourcePointTroops DeserializeLengthDelimited(Stream stream, ResourcePointTroops instance)
        {
            // limit is an absolute position. For a prefix of 4 read from position 20, the position
            // becomes 21 and limit becomes 25.
            long limit = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            limit += stream.Position;
            // The stream must report Position, because the boundary is checked against it on each
            // pass.
            while (stream.Position < limit)
            {
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                {
                    // The data ended before the prefixed length was consumed.
                    throw new EndOfStreamException();
                }
                switch (keyByte)
                {
                    case 8:
                        instance.TroopId = (int)(global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
                        continue;
                    case 16:
                        instance.TroopCount = (int)(global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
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
            // A Position past limit means the last value ran over the declared size.
            if (stream.Position != limit)
            {
                throw new global::System.InvalidOperationException("Read past max limit");
            }
            return instance;
        }
        public static ResourcePointTroops DeserializeLength(Stream stream, int length, ResourcePointTroops instance)
        {
            // No prefix is read here. Reading starts at the current position and spans length
            // bytes, so a length of 0 reads nothing and returns the instance unchanged.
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
                        instance.TroopId = (int)(global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
                        continue;
                    case 16:
                        instance.TroopCount = (int)(global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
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
        /// Writes TroopId then TroopCount, each as its key byte and a varint, and only when its
        /// flag is set. For TroopId 7 and TroopCount 200, the bytes are 8, 7, 16, 0xC8, 0x01,
        /// because 200 needs two varint bytes.
        /// </summary>
        public static void Serialize(Stream stream, ResourcePointTroops instance)
        {
            using (MemoryStream memoryStream = new MemoryStream(0))
            {
                if (instance.hasTroopId())
                {
                    stream.WriteByte(8);
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.TroopId);
                }
                if (instance.hasTroopCount())
                {
                    stream.WriteByte(16);
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.TroopCount);
                }
            }
        }
        public static byte[] SerializeToBytes(ResourcePointTroops instance)
        {
            MemoryStream memoryStream = new MemoryStream();
            Serialize(memoryStream, instance);
            return memoryStream.ToArray();
        }

        /// <summary>
        /// The body is serialized once to learn its length, then written after that length as a
        /// varint.
        /// </summary>
        public static void SerializeLengthDelimited(Stream stream, ResourcePointTroops instance)
        {
            byte[] bytes = ResourcePointTroops.SerializeToBytes(instance);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)bytes.Length);
            stream.Write(bytes, 0, bytes.Length);
        }
        /// <summary>
        /// Fluent setters over a single shared instance. build does no validation and returns the
        /// instance as it is.
        /// </summary>
        public class Builder {
            ResourcePointTroops pSuper;

            public Builder(ResourcePointTroops _pSuper) {
                pSuper = _pSuper;
            
            }


            public ResourcePointTroops build() 
            { 
                return pSuper;
            
            }

            public byte[] toByteArray() 
            { 
                return ResourcePointTroops.SerializeToBytes(pSuper);
            
            }
    

            public Builder setTroopId(int _TroopId){
                pSuper.TroopId = _TroopId;

                return this;
            
            }
            public bool hasTroopId(){
                return pSuper._hasTroopId;
            
            }
            public Builder clearTroopId(){
                  pSuper._hasTroopId = false;

                return this;
            
            }

            public Builder setTroopCount(int _TroopCount){
                pSuper.TroopCount = _TroopCount;

                return this;
            
            }
            public bool hasTroopCount(){
                return pSuper._hasTroopCount;
            
            }
            /// <summary>
            /// Only the flag is reset. TroopCount keeps its old number, but Serialize omits it.
            /// </summary>
            public Builder clearTroopCount(){
                  pSuper._hasTroopCount = false;

                return this;
            
            }
        
        }
	}
}
