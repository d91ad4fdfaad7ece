/*
 * Encodes outgoing client events into MessagePack byte arrays and decodes incoming server
 * messages, choosing a typed encoder or decoder delegate for each payload by an integer type
 * index. The constructor registers event names and payload types with a ScEmitter, which turns
 * names and types into those indices, and stores the delegates in two dictionaries. Decoding keeps
 * state between calls: Use loads a buffer, Decode parses the header of one message and records its
 * cid, event name and data type in fields, and then handle or read decodes the payload from where
 * Decode stopped. These calls share the decode fields, so they must run in that order for each
 * message.
 */
using System;
using System.Collections.Generic;
using MessagePack;
using UnityEngine;

namespace dalbelix.communication.scclient
{
    public class ScBinaryCodec : ScCodec<byte[]>
    {
        /// <summary>
        /// Marks a value as absent: a nil cid, an unknown data type or event name, or an index the
        /// emitter could not resolve.
        /// </summary>
        private const int UnexistentValue = int.MinValue;

        /// <summary>
        /// Turns event names and payload types into integer indices and holds the listeners; the
        /// codec resolves every index through it.
        /// </summary>
        public readonly ScEmitter scEmitter;

        /// <summary>
        /// Keyed by type index. The values are BinaryEncoder&lt;D&gt; delegates stored as object
        /// because D differs per entry, so callers cast them back to the type they ask for.
        /// </summary>
        private Dictionary<int, object> encoders;
        /// <summary>
        /// Keyed by type index like encoders. Each value is a BinaryDecoder&lt;D&gt; that handle
        /// and read call through reflection.
        /// </summary>
        private Dictionary<int, object> decoders;
        /// <summary>
        /// Passed to every MessagePackSerializer call below, so payloads are written and read with
        /// the same resolver.
        /// </summary>
        private IFormatterResolver resolver;

        /// <summary>
        /// Protected, so instances come from subclasses, which supply the resolver.
        /// </summary>
        protected ScBinaryCodec(IFormatterResolver resolver)
        {
            encoders = new Dictionary<int, object>();
            decoders = new Dictionary<int, object>();
            // Starting at the sentinel means a handle or read call made before any Decode finds no
            // data type.
            decode_cid = UnexistentValue;
            decode_data_type = UnexistentValue;
            decode_ecname = UnexistentValue;

            this.resolver = resolver;
            // Names starting with # get negative indices. Encode looks up #handshake here, and
            // Decode maps -4, -5 and -6 in code -6 messages to the handshake and auth-token
            // events.
            scEmitter = new ScEmitter()
                .registerName("#subscribe", -1)
                .registerName("#unsubscribe", -2)
                .registerName("#publish", -3)
                .registerName("#handshake", -4)
                .registerName("#setAuthToken", -5)
                .registerName("#removeAuthToken", -6);
                
            // Each payload encoder writes its type index, then the payload serialized with the
            // resolver, or nil when the data is null. It returns the number of bytes it wrote,
            // which the caller adds to its offset.
            this.registerEncoder<ScError>(0, (ScError data, int iType, ref byte[] bytes, int offset) =>
            {
                // Marks where this item starts, so the return value counts only the bytes this
                // encoder wrote.
                initialOffset = offset;
                offset += MessagePackBinary.WriteInt32(ref bytes, offset, iType);
                // WriteRaw copies bytes that already form one MessagePack value, so the serialized
                // payload stays a single element after the type index.
                if (data != null)
                    offset += MessagePackBinary.WriteRaw(ref bytes, offset, 
                        MessagePackSerializer.Serialize<ScError>(data, resolver));
                else
                    offset += MessagePackBinary.WriteNil(ref bytes, offset);

                return (offset - initialOffset);
            });

            // Worked case: for index -1 and null data, WriteInt32 emits a one-byte negative fixint
            // and WriteNil one byte, so the encoder returns 2.
            this.registerEncoder<ScData>(-1, (ScData data, int iType, ref byte[] bytes, int offset) =>
            {
                initialOffset = offset;
                offset += MessagePackBinary.WriteInt32(ref bytes, offset, iType);
                if (data != null)
                    offset += MessagePackBinary.WriteRaw(ref bytes, offset,
                        MessagePackSerializer.Serialize<ScData>(data, resolver));
                else
                    offset += MessagePackBinary.WriteNil(ref bytes, offset);

                return (offset - initialOffset);
            });

            this.registerEncoder<ScDataIntArray>(-2, (ScDataIntArray data, int iType, ref byte[] bytes, int offset) =>
            {
                initialOffset = offset;
                offset += MessagePackBinary.WriteInt32(ref bytes, offset, iType);
                if (data != null)
                    offset += MessagePackBinary.WriteRaw(ref bytes, offset,
                        MessagePackSerializer.Serialize<ScDataIntArray>(data, resolver));
                else
                    offset += MessagePackBinary.WriteNil(ref bytes, offset);

                return (offset - initialOffset);
            });

            this.registerEncoder<ScDataDoubleArray>(-3, (ScDataDoubleArray data, int iType, ref byte[] bytes, int offset) =>
            {
                initialOffset = offset;
                offset += MessagePackBinary.WriteInt32(ref bytes, offset, iType);
                if (data != null)
                    offset += MessagePackBinary.WriteRaw(ref bytes, offset,
                        MessagePackSerializer.Serialize<ScDataDoubleArray>(data, resolver));
                else
                    offset += MessagePackBinary.WriteNil(ref bytes, offset);

                return (offset - initialOffset);
            });

            this.registerEncoder<ScDataStringArray>(-4, (ScDataStringArray data, int iType, ref byte[] bytes, int offset) =>
            {
                initialOffset = offset;
                offset += MessagePackBinary.WriteInt32(ref bytes, offset, iType);
                if (data != null)
                    offset += MessagePackBinary.WriteRaw(ref bytes, offset,
                        MessagePackSerializer.Serialize<ScDataStringArray>(data, resolver));
                else
                    offset += MessagePackBinary.WriteNil(ref bytes, offset);

                return (offset - initialOffset);
            });

            this.registerEncoder<ScDataByteArray>(-5, (ScDataByteArray data, int iType, ref byte[] bytes, int offset) =>
            {
                initialOffset = offset;
                offset += MessagePackBinary.WriteInt32(ref bytes, offset, iType);
                if (data != null)
                    offset += MessagePackBinary.WriteRaw(ref bytes, offset,
                        MessagePackSerializer.Serialize<ScDataByteArray>(data, resolver));
                else
                    offset += MessagePackBinary.WriteNil(ref bytes, offset);

                return (offset - initialOffset);
            });

            // Strings need no serializer: the MessagePack string is written directly after the
            // type index.
            this.registerEncoder<string>(-6, (string data, int iType, ref byte[] bytes, int offset) =>
            {
                initialOffset = offset;
                offset += MessagePackBinary.WriteInt32(ref bytes, offset, iType);
                offset += MessagePackBinary.WriteString(ref bytes, offset, data);

                return (offset - initialOffset);
            });

            // Every decoder takes bytes, offset and out readSize. ReadNextBlock measures the whole
            // MessagePack value at offset, and only that segment goes to the serializer, so
            // readSize tells the caller how far to advance.
            this.registerDecoder<ScError>(0, (byte[] bytes, int offset, out int readSize) =>
            {
                readSize = MessagePackBinary.ReadNextBlock(bytes, offset);
                return MessagePackSerializer.Deserialize<ScError>(new ArraySegment<byte>(bytes, offset, readSize), resolver);
            });

            this.registerDecoder<ScData>(-1, (byte[] bytes, int offset, out int readSize) =>
            {
                readSize = MessagePackBinary.ReadNextBlock(bytes, offset);
                return MessagePackSerializer.Deserialize<ScData>(new ArraySegment<byte>(bytes, offset, readSize), resolver);
            });

            this.registerDecoder<ScDataIntArray>(-2, (byte[] bytes, int offset, out int readSize) =>
            {
                readSize = MessagePackBinary.ReadNextBlock(bytes, offset);
                return MessagePackSerializer.Deserialize<ScDataIntArray>(new ArraySegment<byte>(bytes, offset, readSize), resolver);
            });

            this.registerDecoder<ScDataDoubleArray>(-3, (byte[] bytes, int offset, out int readSize) =>
            {
                readSize = MessagePackBinary.ReadNextBlock(bytes, offset);
                return MessagePackSerializer.Deserialize<ScDataDoubleArray>(new ArraySegment<byte>(bytes, offset, readSize), resolver);
            });

            this.registerDecoder<ScDataStringArray>(-4, (byte[] bytes, int offset, out int readSize) =>
            {
                readSize = MessagePackBinary.ReadNextBlock(bytes, offset);
                return MessagePackSerializer.Deserialize<ScDataStringArray>(new ArraySegment<byte>(bytes, offset, readSize), resolver);
            });

            this.registerDecoder<ScDataByteArray>(-5, (byte[] bytes, int offset, out int readSize) =>
            {
                readSize = MessagePackBinary.ReadNextBlock(bytes, offset);
                return MessagePackSerializer.Deserialize<ScDataByteArray>(new ArraySegment<byte>(bytes, offset, readSize), resolver);
            });

            // Strings use the static str_fromBytes defined below instead of an inline lambda.
            this.registerDecoder<string>(-6, str_fromBytes);
            // Index -7 has a decoder but no encoder, so hasEncoder is false for
            // ScHandshakeResponse. The decoder expects a two-element array holding an id string
            // and an authentication flag.
            this.registerDecoder<ScHandshakeResponse>(-7, (byte[] bytes, int offset, out int readSize) =>
            {
                readSize = MessagePackBinary.ReadNextBlock(bytes, offset);
                // A value that is not an array returns null, with readSize already set to the
                // whole value by the line above, so the caller can still step over it.
                if (MessagePackBinary.GetMessagePackType(bytes, offset) != MessagePackType.Array)
                    return null;

                initialOffset = offset;
                int size = MessagePackBinary.ReadArrayHeader(bytes, offset, out readSize);
                // ReadArrayHeader replaced readSize with the header's size, so on a wrong length
                // the whole array is measured again from initialOffset before null is returned.
                if (size != 2)
                {
                    readSize = MessagePackBinary.ReadNextBlock(bytes, initialOffset);
                    return null;
                }
                offset += readSize;
                ScHandshakeResponse response = new ScHandshakeResponse();
                response.id = MessagePackBinary.ReadString(bytes, offset, out readSize);
                offset += readSize;
                response.isAuthenticated = MessagePackBinary.ReadBoolean(bytes, offset, out readSize);
                offset += readSize;
                // Reports the total consumed, header plus both fields, rather than the size of the
                // last field read.
                readSize = (offset - initialOffset);

                return response;
            });
        }

        /// <summary>
        /// True only when the emitter knows an index for D and an encoder is stored under that
        /// index; Encode refuses any type that fails this check.
        /// </summary>
        public bool hasEncoder<D>()
        {
            if (scEmitter.iType<D>() == UnexistentValue)
                return false;

            return encoders.ContainsKey(scEmitter.iType<D>());
        }

        /// <summary>
        /// Returns the stored delegate as object, or null for the sentinel or an unregistered
        /// index.
        /// </summary>
        public object getDecoder(int iType)
        {
            if ((iType == UnexistentValue) || !decoders.ContainsKey(iType))
                return null;

            return decoders[iType];
        }

        /// <summary>
        /// Dictionary.Add throws on a duplicate key, so each index can hold one encoder. The type
        /// is also registered with the emitter under the same index, which is how iType&lt;D&gt;
        /// later finds the encoder. Returns this for chaining.
        /// </summary>
        protected ScBinaryCodec registerEncoder<D>(int iType, BinaryEncoder<D> encoder)
        {
            encoders.Add(iType, encoder);
            scEmitter.registerType<D>(iType, true);
            return this;
        }

        /// <summary>
        /// Works like registerEncoder but for decoders, passing false to the emitter where
        /// registerEncoder passes true.
        /// </summary>
        protected ScBinaryCodec registerDecoder<D>(int iType, BinaryDecoder<D> decoder)
        {
            decoders.Add(iType, decoder);
            scEmitter.registerType<D>(iType, false);
            return this;
        }

        /// <summary>
        /// Builds one outgoing frame for scEvent with data as its payload. Returns null when
        /// scEvent is null, its code is the sentinel, D has no encoder, or the event is none of the
        /// kinds handled below.
        /// </summary>
        public byte[] Encode<D>(ScClientEvent scEvent, D data)
        {
            if ((scEvent == null) || (scEvent.code == UnexistentValue) || !hasEncoder<D>())
                return null;

            // The handshake's event index is set from the #handshake name before the branches
            // below read iEvent.
            if (scEvent is ScClientHandshake)
            {
                ScClientHandshake handshake = scEvent as ScClientHandshake;
                handshake.iEvent = scEmitter.iName("#handshake");
            }

            // Emit frame: array header, code, cid or nil, event index, then the type index and
            // payload written by the encoder for D.
            if (scEvent is ScClientEmit)
            {
                int iType = scEmitter.iType<D>();
                ScClientEmit scClientEmit = scEvent as ScClientEmit;
                if ((scClientEmit.code == UnexistentValue) || (scClientEmit.iEvent == UnexistentValue) || (iType == UnexistentValue))
                    return null;

                // This is only the starting capacity. The MessagePackBinary write methods grow the
                // array through the ref parameter when they need more room.
                byte[] bytes = new byte[4280];
                int offset = 0;
                offset += MessagePackBinary.WriteArrayHeader(ref bytes, offset, 4);
                offset += MessagePackBinary.WriteInt32(ref bytes, offset, scClientEmit.code);
                // An unset cid goes out as nil, the same form Decode turns back into the sentinel.
                if (scClientEmit.cid != UnexistentValue)
                    offset += MessagePackBinary.WriteInt32(ref bytes, offset, scClientEmit.cid);
                else
                    offset += MessagePackBinary.WriteNil(ref bytes, offset);

                offset += MessagePackBinary.WriteInt32(ref bytes, offset, scClientEmit.iEvent);
                // The cast matches because registerEncoder stored a BinaryEncoder<D> under the
                // index that iType<D> returns.
                BinaryEncoder<D> encoder_method = encoders[iType] as BinaryEncoder<D>;
                offset += encoder_method(data, iType, ref bytes, offset);
                // FastResize cuts the array to offset, so the result holds exactly the frame with
                // no unused tail.
                MessagePackBinary.FastResize(ref bytes, offset);
                return bytes;
            }
            else if (scEvent is ScClientAck)
            {
                // Ack frame: code, the rid being answered, then the type index and payload; unlike
                // emit it carries no event index.
                int iType = scEmitter.iType<D>();
                ScClientAck scClientAck = scEvent as ScClientAck;
                if ((scClientAck.code == UnexistentValue) || (iType == UnexistentValue))
                    return null;

                // A small starting size that the writes grow as the payload needs.
                byte[] bytes = new byte[10];
                int offset = 0;
                offset += MessagePackBinary.WriteArrayHeader(ref bytes, offset, 3);
                offset += MessagePackBinary.WriteInt32(ref bytes, offset, scClientAck.code);
                offset += MessagePackBinary.WriteInt32(ref bytes, offset, scClientAck.rid);

                BinaryEncoder<D> encoder_method = encoders[iType] as BinaryEncoder<D>;
                offset += encoder_method(data, iType, ref bytes, offset);
                MessagePackBinary.FastResize(ref bytes, offset);
                return bytes;
            }
            else if (scEvent is ScClientPubSub)
            {
                // Pub/sub frames carry only code, cid and channel index. The data is not written
                // here, although hasEncoder<D> was still checked at the top.
                ScClientPubSub scClientPubSub = scEvent as ScClientPubSub;
                if ((scClientPubSub.code == UnexistentValue) || (scClientPubSub.iChannel == UnexistentValue))
                    return null;

                byte[] bytes = new byte[10];
                int offset = 0;
                offset += MessagePackBinary.WriteArrayHeader(ref bytes, offset, 3);
                offset += MessagePackBinary.WriteInt32(ref bytes, offset, scClientPubSub.code);
                offset += MessagePackBinary.WriteInt32(ref bytes, offset, scClientPubSub.cid);
                offset += MessagePackBinary.WriteInt32(ref bytes, offset, scClientPubSub.iChannel);
                MessagePackBinary.FastResize(ref bytes, offset);
                return bytes;
            }
            else if (scEvent is ScClientPong)
            {
                // Pong is the bare integer 2. MessagePack stores it as a one-byte positive fixint,
                // so the one-byte buffer fits exactly.
                byte[] bytes = new byte[1];
                int offset = 0;
                offset += MessagePackBinary.WriteInt32(ref bytes, offset, 2);
                MessagePackBinary.FastResize(ref bytes, offset);
                return bytes;
            }

            // Any other event kind produces no bytes.
            return null;
        }

        /// <summary>
        /// Buffer loaded by Use. Decode fills the fields below, and handle or read use them
        /// afterwards.
        /// </summary>
        private byte[] decode_bytes = null;
        /// <summary>
        /// Position of the next unread byte; skip sets it to -1 when given an offset outside the
        /// buffer.
        /// </summary>
        private int decode_offset = 0;
        /// <summary>
        /// Size of the last item read. handle and read pass it into the decoder and take back the
        /// updated value.
        /// </summary>
        private int decode_readSize = 0;

        /// <summary>
        /// Element count of the current message's array, or 1 for a bare integer. Codes that carry
        /// a name need at least 4.
        /// </summary>
        private int decode_message_length = 0;
        private int decode_message_code = 0;
        /// <summary>
        /// Correlation id of the current message, or the sentinel when the message had nil.
        /// </summary>
        private int decode_cid = UnexistentValue;
        /// <summary>
        /// Index of the payload type, set by readDataType. It selects both the listener and the
        /// decoder.
        /// </summary>
        private int decode_data_type = UnexistentValue;
        /// <summary>
        /// Event name index returned by the emitter, or the sentinel.
        /// </summary>
        private int decode_ecname = UnexistentValue;

        /// <summary>
        /// Start position used by the registered lambdas. As a field, it is overwritten by every
        /// encoder or decoder call.
        /// </summary>
        protected int initialOffset;

        /// <summary>
        /// Loads a new buffer and resets every decode field, so nothing from the previous message
        /// carries into the next Decode.
        /// </summary>
        public void Use(byte[] data)
        {
            decode_bytes = data;
            decode_offset = 0;
            decode_readSize = 0;
            decode_message_length = 0;
            decode_message_code = 0;
            decode_cid = UnexistentValue;
            decode_data_type = UnexistentValue;
            decode_ecname = UnexistentValue;
        }

        /// <summary>
        /// Moves decode_offset past the entire MessagePack value at initialOffset, so a rejected
        /// message can be stepped over. Example: a 12-byte message at offset 0 leaves decode_offset
        /// at 12. With no buffer or an out-of-range offset, it sets decode_readSize to 0 and
        /// decode_offset to -1.
        /// </summary>
        private void skip(int initialOffset)
        {
            if (decode_bytes != null && (initialOffset >= 0) && (initialOffset < decode_bytes.Length))
            {
                decode_readSize = MessagePackBinary.ReadNextBlock(decode_bytes, initialOffset);
                decode_offset = initialOffset + decode_readSize;
            }
            else
            {
                decode_readSize = 0;
                decode_offset = -1;
            }
        }

        /// <summary>
        /// Reads the integer type index that sits just before the payload. Any other value is
        /// skipped whole and the type stays the sentinel, so handle finds no listener and read
        /// returns default.
        /// </summary>
        private void readDataType()
        {
            if (MessagePackBinary.GetMessagePackType(decode_bytes, decode_offset) == MessagePackType.Integer)
            {
                decode_data_type = MessagePackBinary.ReadInt32(decode_bytes, decode_offset, out decode_readSize);
                decode_offset = (decode_offset + decode_readSize);
            }
            else
            {
                decode_data_type = UnexistentValue;
                decode_readSize = MessagePackBinary.ReadNextBlock(decode_bytes, decode_offset);
                decode_offset = (decode_offset + decode_readSize);
            }
        }

        /// <summary>
        /// Parses the header of the message at initialOffset and returns the matching server event,
        /// leaving decode_offset on the payload for handle or read. Every rejection calls skip
        /// first, so when null comes back decode_offset already points past the bad message.
        /// </summary>
        public ScServerEvent Decode(int initialOffset)
        {
            if (decode_bytes == null || (decode_bytes.Length < 1) || (initialOffset >= decode_bytes.Length) || (initialOffset < 0))
            {
                skip(initialOffset);
                return null;
            }

            decode_offset = initialOffset;
            switch (MessagePackBinary.GetMessagePackType(decode_bytes, decode_offset))
            {
                // A bare integer is a control message: -1 is a ping and -4 a kick-out. Any other
                // value is skipped.
                case MessagePackType.Integer:
                    {
                        // A single value counts as a message of length 1.
                        decode_message_length = 1;
                        switch (MessagePackBinary.ReadInt32(decode_bytes, decode_offset, out decode_readSize))
                        {
                            case -1:
                                decode_offset += decode_readSize;
                                return new ScServerPing();

                            case -4:
                                decode_offset += decode_readSize;
                                return new ScServerKickOut();
                        }
                        skip(initialOffset);
                        return null;
                    }

                // Array messages hold code, cid or nil, an event name for codes -4 to -6, the data
                // type, then the payload. Fewer than three elements cannot hold a code and a cid.
                case MessagePackType.Array:
                    {
                        decode_message_length = MessagePackBinary.ReadArrayHeader(decode_bytes, decode_offset, out decode_readSize);
                        if (decode_message_length < 3)
                        {
                            skip(initialOffset);
                            return null;
                        }
                        decode_offset += decode_readSize;

                        if (MessagePackBinary.GetMessagePackType(decode_bytes, decode_offset) != MessagePackType.Integer)
                        {
                            skip(initialOffset);
                            return null;
                        }
                        decode_message_code = MessagePackBinary.ReadInt32(decode_bytes, decode_offset, out decode_readSize);
                        decode_offset += decode_readSize;

                        // The cid slot may be nil or an integer. Nil becomes the sentinel, and any
                        // other type rejects the message.
                        switch (MessagePackBinary.GetMessagePackType(decode_bytes, decode_offset))
                        {
                            case MessagePackType.Nil:
                                MessagePackBinary.ReadNil(decode_bytes, decode_offset, out decode_readSize);
                                decode_cid = UnexistentValue;
                                break;

                            case MessagePackType.Integer:
                                decode_cid = MessagePackBinary.ReadInt32(decode_bytes, decode_offset, out decode_readSize);
                                break;

                            default:
                                skip(initialOffset);
                                return null;
                        }
                        decode_offset += decode_readSize;

                        // Code -1 answers a request and needs a cid to match it. The data type is
                        // read so handle can decode the reply payload.
                        if (decode_message_code == -1)
                        {
                            if (decode_cid == UnexistentValue)
                            {
                                skip(initialOffset);
                                return null;
                            }
                            readDataType();

                            return new ScServerAck(decode_cid);
                        }
                        else if (decode_message_code == -3)
                        {
                            // Code -3 accepts a nil cid and reads the data type the same way.
                            readDataType();
                            return new ScServerDisconnect(decode_cid);
                        }
                        else if (decode_message_code == -4)
                        {
                            // Code -4 is a publish. The channel name may arrive as a string or as
                            // an integer, and either form goes through the emitter's iName.
                            switch (MessagePackBinary.GetMessagePackType(decode_bytes, decode_offset))
                            {
                                case MessagePackType.String:
                                    decode_ecname = scEmitter.iName(MessagePackBinary.ReadString(decode_bytes, decode_offset, out decode_readSize)); 
                                    decode_offset += decode_readSize;
                                    break;

                                case MessagePackType.Integer:
                                    decode_ecname = scEmitter.iName(MessagePackBinary.ReadInt32(decode_bytes, decode_offset, out decode_readSize));
                                    decode_offset += decode_readSize;
                                    break;

                                default:
                                    skip(initialOffset);
                                    return null;
                            }
                            // With the name in the third slot, a data type needs at least four
                            // elements: code, cid, name, type.
                            if (decode_message_length < 4)
                            {
                                skip(initialOffset);
                                return null;
                            }
                            readDataType();

                            // Only the cid goes into the event; the name index stays in
                            // decode_ecname for handle.
                            return new ScPublish(decode_cid);
                        }
                        else if (decode_message_code == -5)
                        {
                            // Code -5 is an emit and gets the same name and length checks as
                            // publish; its event carries the name index as well as the cid.
                            switch (MessagePackBinary.GetMessagePackType(decode_bytes, decode_offset))
                            {
                                case MessagePackType.String:
                                    decode_ecname = scEmitter.iName(MessagePackBinary.ReadString(decode_bytes, decode_offset, out decode_readSize));
                                    decode_offset += decode_readSize;
                                    break;

                                case MessagePackType.Integer:
                                    decode_ecname = scEmitter.iName(MessagePackBinary.ReadInt32(decode_bytes, decode_offset, out decode_readSize));
                                    decode_offset += decode_readSize;
                                    break;

                                default:
                                    skip(initialOffset);
                                    return null;
                            }
                            if (decode_message_length < 4)
                            {
                                skip(initialOffset);
                                return null;
                            }
                            readDataType();

                            return new ScServerEmit(decode_cid, decode_ecname);
                        }
                        else if (decode_message_code == -6)
                        {
                            // Code -6 names a reserved event. Its name must resolve to a known
                            // index, which is checked after readDataType.
                            switch (MessagePackBinary.GetMessagePackType(decode_bytes, decode_offset))
                            {
                                case MessagePackType.String:
                                    decode_ecname = scEmitter.iName(MessagePackBinary.ReadString(decode_bytes, decode_offset, out decode_readSize));
                                    decode_offset += decode_readSize;
                                    break;

                                case MessagePackType.Integer:
                                    decode_ecname = scEmitter.iName(MessagePackBinary.ReadInt32(decode_bytes, decode_offset, out decode_readSize));
                                    decode_offset += decode_readSize;
                                    break;

                                default:
                                    skip(initialOffset);
                                    return null;
                            }
                            if (decode_message_length < 4)
                            {
                                skip(initialOffset);
                                return null;
                            }
                            readDataType();
                            if (decode_ecname == UnexistentValue)
                            {
                                skip(initialOffset);
                                return null;
                            }
                        
                            // -4, -5 and -6 are the indices the constructor registers for
                            // #handshake, #setAuthToken and #removeAuthToken. Any other name is
                            // rejected.
                            switch (decode_ecname)
                            {
                                case -4:
                                    return new ScServerHandshake(decode_cid);

                                case -5:
                                    return new ScSetAuthToken(decode_cid);

                                case -6:
                                    return new ScRemoveAuthToken(decode_cid);

                                default:
                                    skip(initialOffset);
                                    return null;
                            }
                        }

                        // An unknown code that has a cid still returns an event carrying that cid
                        // and an exception, instead of null.
                        if (decode_cid != UnexistentValue)
                            return new AckUnsupportedClient(decode_cid, new Exception("unsupported"));

                        skip(initialOffset);
                        return null;
                    }

                default:
                    skip(initialOffset);
                    return null;
            }
        }

        /// <summary>
        /// readSize is set first to the whole value, so a non-string is stepped over in full. For a
        /// string it is replaced by the string's own size, which covers the same block.
        /// </summary>
        static BinaryDecoder<string> str_fromBytes = (byte[] bytes, int offset, out int readSize) =>
        {
            readSize = MessagePackBinary.ReadNextBlock(bytes, offset);
            if (MessagePackBinary.GetMessagePackType(bytes, offset) == MessagePackType.String)
            {
                string str = MessagePackBinary.ReadString(bytes, offset, out readSize);
                return str;
            }
            return null;
        };

        /// <summary>
        /// Decodes the current payload and passes it to the listener for its data type, together
        /// with scType, the event name from decode_ecname and the socket. Returns null on success.
        /// A missing listener, a missing decoder or an exception becomes a ScError, except that for
        /// ScType.Ack every one of these returns null.
        /// </summary>
        public ScError handle(ScType scType, ScSocket scSocket)
        {
            object scListener = scEmitter.getListener(decode_data_type);
            if (scListener == null)
            {
                if (scType == ScType.Ack)
                    return null;
                else
                    return ScErrorHelper.fromException(new Exception("no active listener"));
            }

            object scDecoder = getDecoder(decode_data_type);
            if (scDecoder == null)
            {
                if (scType == ScType.Ack)
                    return null;
                else
                    return ScErrorHelper.fromException(new Exception("no data decoder"));
            }

            try
            {
                // DynamicInvoke writes the out readSize back into scArgs. That is why the array is
                // kept and index 2 is read afterwards to move decode_offset past the payload.
                Delegate scReadData = scDecoder as Delegate;
                object[] scArgs = new object[] { decode_bytes, decode_offset, decode_readSize };
                object scData = scReadData.DynamicInvoke(scArgs);
                decode_readSize = (int)scArgs[2];
                decode_offset += decode_readSize;

                Delegate scFin = scListener as Delegate;
                // Arguments must match the listener's parameters in this order; an exception
                // thrown inside the listener reaches the catch below and is logged with its inner
                // exceptions.
                scFin.DynamicInvoke(new object[] { scType, scEmitter.sName(decode_ecname), scData, scSocket });
                return null;
            }
            catch (Exception e)
            {
                PrintException(e);
                if (scType != ScType.Ack)
                    return ScErrorHelper.fromException(e);
                else
                    return null;
            }
        }

        /// <summary>
        /// Decodes the current payload as D without calling a listener. With no decoder it returns
        /// default(D) and leaves the offset unchanged. If the decoder or the cast throws, the error
        /// is logged, default(D) is returned, and the offset still advances by whatever readSize
        /// scArgs then holds.
        /// </summary>
        public D read<D>()
        {
            D data = default(D);

            object scDecoder = getDecoder(decode_data_type);
            if (scDecoder == null)
                return data;

            object[] scArgs = new object[] { decode_bytes, decode_offset, decode_readSize };
            try
            {
                Delegate scReadData = scDecoder as Delegate;
                data = (D)scReadData.DynamicInvoke(scArgs);
            }
            catch(Exception e)
            {
                ScBinaryCodec.PrintException(e);
            }
            decode_readSize = (int)scArgs[2];
            decode_offset += decode_readSize;

            return data;
        }

        /// <summary>
        /// Returns the data type indices that have both a registered listener and a decoder. Both
        /// loops add the same intersection, and the HashSet keeps each index only once.
        /// </summary>
        public HashSet<int> GetListenersWithDecoders()
        {
            HashSet<int> result = new HashSet<int>();

            HashSet<int> listeners = scEmitter.GetRegisteredListeners();
            foreach(int td in decoders.Keys)
            {
                if(listeners.Contains(td))
                    result.Add(td);
            }

            foreach(int ld in listeners)
            {
                if(decoders.ContainsKey(ld))
                    result.Add(ld);
            }

            return result;
        }

        public ScEmitter getScEmitter()
        {
            return scEmitter;
        }

        /// <summary>
        /// Logs the exception and then each InnerException in turn, numbered from 0, stopping after
        /// maxLevel entries; with the default that is at most 10 lines. A null exception logs
        /// nothing.
        /// </summary>
        static void PrintException(Exception ex, int maxLevel = 10)
        {
            if (ex == null)
                return;
            int level = 0;
            do
            {
                Debug.LogError(string.Format("PrintException #{0}. {1} at {2}", level, ex.Message, ex.StackTrace));
                ex = ex.InnerException;
                level++;
            } while ((ex != null) && (level < maxLevel));
        }
    }
}
