/*
 * Holds two optional integers, Id as field 1 and Count as field 2, and converts them to and from
 * protocol buffers wire format. Count starts at 1, unlike Id, so a reader that never sees field 2
 * still reports a count of 1 while hasCount stays false. Serialize writes only fields whose flag
 * is set, and the Deserialize overloads differ only in where they stop reading. The Builder edits
 * the one instance it wraps.
 */
using System;
using System.IO;
using SilentOrbit.ProtocolBuffers;

namespace com.synelix.proto 
{ 
    [global::System.Serializable]
	public class PremiumItemPrizes {
        public bool _hasId;
        private int _Id;
        public bool _hasCount;
        /// <summary>
        /// Starts at 1 without raising _hasCount, so an instance with no count set reports 1 and
        /// Serialize writes no Count field. Reading such bytes back into a fresh instance restores
        /// the 1 from this initializer.
        /// </summary>
        private int _Count = 1;
        public PremiumItemPrizes() {
        }
        public static PremiumItemPrizes fromByteArray(byte[] bytes) {
            return PremiumItemPrizes.Deserialize(bytes);
        }
        public static PremiumItemPrizes.Builder newBuilder() {
            return new PremiumItemPrizes.Builder(new PremiumItemPrizes());
        }
        public PremiumItemPrizes.Builder toBuilder() {
            return new PremiumItemPrizes.Builder(this);
        }
        public byte[] toByteArray() {
            return PremiumItemPrizes.SerializeToBytes(this);
        }
        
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
        /// Throws a plain Exception when Id was never set or has been cleared. The Id property, by
        /// contrast, returns the stored value regardless of the flag.
        /// </summary>
        public int getId() {
            if (!_hasId) {
                throw new global::System.Exception();
            }
            return _Id;
        }

        public int Count {
            get {
                return _Count;
            }
            set {
                _Count = value;
                _hasCount = true;
            }
        }
        public bool hasCount() {
            return _hasCount;
        }
        /// <summary>
        /// Because of the field initializer, a count that was never set returns 1, not 0.
        /// </summary>
        public int getCount() {
            return _Count;
        }
        public static PremiumItemPrizes Deserialize(Stream stream)
        {
            PremiumItemPrizes instance = new PremiumItemPrizes();
            Deserialize(stream, instance);
            return instance;
        }

        public static PremiumItemPrizes DeserializeLengthDelimited(Stream stream)
        {
            PremiumItemPrizes instance = new PremiumItemPrizes();
            DeserializeLengthDelimited(stream, instance);
            return instance;
        }

        public static PremiumItemPrizes DeserializeLength(Stream stream, int length)
        {
            PremiumItemPrizes instance = new PremiumItemPrizes();
            DeserializeLength(stream, length, instance);
            return instance;
        }

        /// <summary>
        /// Starts from a fresh instance, so Count is 1 unless the buffer carries field 2.
        /// </summary>
        public static PremiumItemPrizes Deserialize(byte[] buffer)
        {
            PremiumItemPrizes instance = new PremiumItemPrizes();
            using (MemoryStream stream = new MemoryStream(buffer))
            {
                Deserialize(stream, instance);
            }
            return instance;
        }

        /// <summary>
        /// Fills an existing instance. Fields missing from the buffer keep that instance's current
        /// values, including a Count other than 1.
        /// </summary>
        public static PremiumItemPrizes Deserialize(byte[] buffer, PremiumItemPrizes instance)
        {
            using (MemoryStream stream = new MemoryStream(buffer))
            {
                Deserialize(stream, instance);
            }
            return instance;
        }

        public static PremiumItemPrizes Deserialize(Stream stream, PremiumItemPrizes instance)
        {
            while (true)
            {
                // End of stream is the normal end of an unprefixed message.
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                {
                    break;
                }
                // Key 8 is field 1 and key 16 is field 2, both varint. Any other key falls through
                // to the skip path below, and a repeated key overwrites the earlier value.
                switch (keyByte)
                {
                    case 8:
                        // The 64-bit varint is cast down to int, which keeps the low 32 bits and
                        // so restores negative values that were written with sign extension.
                        instance.Id = (int)(global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
                        continue;
                    case 16:
                        instance.Count = (int)(global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
                        continue;
                }
                global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                uint field = key.Field;
                // Field 0 cannot appear in valid protocol buffers data, so reading it means the
                // stream is corrupt or misaligned.
                if (field == 0u)
                {
                    throw new global::System.Exception("Invalid field id: 0, something went wrong in the stream");
                }
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            }
            return instance;
        }

        public static PremiumItemPrizes DeserializeLengthDelimited(Stream stream, PremiumItemPrizes instance)
        {
            // Turns the varint length prefix into an absolute end position. With a prefix of 4
            // read from position 0, the body runs from position 1 up to 5.
            long limit = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            limit += stream.Position;
            while (stream.Position < limit)
            {
                int keyByte = stream.ReadByte();
                // Running out of data inside the declared length is an error here.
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
                        instance.Count = (int)(global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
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
            // A field that straddles the limit leaves Position past it, and that case is reported
            // rather than ignored.
            if (stream.Position != limit)
            {
                throw new global::System.InvalidOperationException("Read past max limit");
            }
            return instance;
        }
        public static PremiumItemPrizes DeserializeLength(Stream stream, int length, PremiumItemPrizes instance)
        {
            // The caller supplies the body size, and the stream must provide Position.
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
                        instance.Count = (int)(global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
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
        /// Writes Id then Count, each only when its flag is set, so a Count left at its default of
        /// 1 is not written. Example: with Id 5 and Count 3 set, the output bytes are 8, 5, 16, 3.
        /// </summary>
        public static void Serialize(Stream stream, PremiumItemPrizes instance)
        {
            using (MemoryStream memoryStream = new MemoryStream(0))
            {
                if (instance.hasId())
                {
                    stream.WriteByte(8);
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.Id);
                }
                if (instance.hasCount())
                {
                    stream.WriteByte(16);
                    // Because of sign extension, a negative count takes ten varint bytes.
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.Count);
                }
            }
        }
        public static byte[] SerializeToBytes(PremiumItemPrizes instance)
        {
            MemoryStream memoryStream = new MemoryStream();
            Serialize(memoryStream, instance);
            return memoryStream.ToArray();
        }
        /// <summary>
        /// Writes the body size as a varint before the body, which is the form
        /// DeserializeLengthDelimited reads.
        /// </summary>
        public static void SerializeLengthDelimited(Stream stream, PremiumItemPrizes instance)
        {
            byte[] bytes = PremiumItemPrizes.SerializeToBytes(instance);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)bytes.Length);
            stream.Write(bytes, 0, bytes.Length);
        }
        public class Builder {
            /// <summary>
            /// The wrapped instance is shared, not copied, because toBuilder passes the original
            /// object.
            /// </summary>
            PremiumItemPrizes pSuper;

            public Builder(PremiumItemPrizes _pSuper) {
                pSuper = _pSuper;
            
            }


            public PremiumItemPrizes build() 
            { 
                return pSuper;
            
            }

            public byte[] toByteArray() 
            { 
                return PremiumItemPrizes.SerializeToBytes(pSuper);
            
            }
    

            public Builder setId(int _Id){
                pSuper.Id = _Id;

                return this;
            
            }
            public bool hasId(){
                return pSuper._hasId;
            
            }
            public Builder clearId(){
                  pSuper._hasId = false;

                return this;
            
            }

            public Builder setCount(int _Count){
                pSuper.Count = _Count;

                return this;
            
            }
            public bool hasCount(){
                return pSuper._hasCount;
            
            }
            /// <summary>
            /// Drops only the flag. A stored count such as 3 stays in _Count and is still returned
            /// by Count and getCount, but Serialize skips it.
            /// </summary>
            public Builder clearCount(){
                  pSuper._hasCount = false;

                return this;
            
            }
        
        }
	}
}
