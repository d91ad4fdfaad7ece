/*
 * Registers MessagePack and FlatBuffers handlers with the base codec, each under its own numeric
 * key: keys 1 to 5 for outgoing request types, and 6 to 11 for incoming types. Every encoder
 * writes the key it is given as a MessagePack integer and then either nil or the object's
 * serialized bytes. It returns the number of bytes written. MessagePack decoders measure and
 * consume exactly one value, while FlatBuffers decoders read the buffer in place and report zero
 * bytes consumed. All handlers capture the constructor's resolver.
 */
using FlatBuffers;
using dalbelix.communication.scclient;
using dalbelix.data.model;
using MessagePack;
using System;

namespace dalbelix.communication
{
    public class MyBinaryCodec : ScBinaryCodec
    {
        public MyBinaryCodec(IFormatterResolver resolver)
            : base(resolver)
        {
            registerEncoder<MapVersionsMP>(1,
                (MapVersionsMP data, int iType, ref byte[] bytes, int offset) =>
                {
                    // initialOffset is assigned, not declared, inside the lambda, so this state
                    // lives outside it. Every encoder overwrites it at entry. The return value is
                    // the bytes written from here. For example, key 1 takes one byte as a positive
                    // fixint, so a 20-byte payload returns 21.
                    initialOffset = offset;
                    offset += MessagePackBinary.WriteInt32(ref bytes, offset, iType);
                    if (data == null)
                    {
                        // A null object is sent as the key followed by one nil byte, so the reader
                        // still finds a complete value after the key.
                        offset += MessagePackBinary.WriteNil(ref bytes, offset);
                    }
                    else
                    {
                        // The object is first serialized to its own array and then copied in as
                        // raw bytes. Passing bytes by ref lets WriteRaw replace the array if it
                        // must grow.
                        offset += MessagePackBinary.WriteRaw(ref bytes, offset, MessagePackSerializer.Serialize(data, resolver));
                    }
                    return offset - initialOffset;

                });

            // Same layout as key 1: the key, then nil or the serialized RatingRequest.
            registerEncoder<RatingRequest>(2,
                (RatingRequest data, int iType, ref byte[] bytes, int offset) =>
                {
                    initialOffset = offset;
                    offset += MessagePackBinary.WriteInt32(ref bytes, offset, iType);
                    if (data == null)
                    {
                        offset += MessagePackBinary.WriteNil(ref bytes, offset);
                    }
                    else
                    {
                        offset += MessagePackBinary.WriteRaw(ref bytes, offset, MessagePackSerializer.Serialize(data, resolver));
                    }
                    return offset - initialOffset;

                });

            // Same layout as key 1, for DalbelixDatabaseGetter.
            registerEncoder<DalbelixDatabaseGetter>(3,
                (DalbelixDatabaseGetter data, int iType, ref byte[] bytes, int offset) =>
                {
                    initialOffset = offset;
                    offset += MessagePackBinary.WriteInt32(ref bytes, offset, iType);
                    if (data == null)
                    {
                        offset += MessagePackBinary.WriteNil(ref bytes, offset);
                    }
                    else
                    {
                        offset += MessagePackBinary.WriteRaw(ref bytes, offset, MessagePackSerializer.Serialize(data, resolver));
                    }
                    return offset - initialOffset;

                });

            // Same layout as key 1, for UserMessagesRequest.
            registerEncoder<UserMessagesRequest>(4,
                (UserMessagesRequest data, int iType, ref byte[] bytes, int offset) =>
                {
                    initialOffset = offset;
                    offset += MessagePackBinary.WriteInt32(ref bytes, offset, iType);
                    if (data == null)
                    {
                        offset += MessagePackBinary.WriteNil(ref bytes, offset);
                    }
                    else
                    {
                        offset += MessagePackBinary.WriteRaw(ref bytes, offset, MessagePackSerializer.Serialize(data, resolver));
                    }
                    return offset - initialOffset;

                });
            // Same layout as key 1, for Feudals2WrapperRequest.
            registerEncoder<Feudals2WrapperRequest>(5,
                (Feudals2WrapperRequest data, int iType, ref byte[] bytes, int offset) =>
                {
                    initialOffset = offset;
                    offset += MessagePackBinary.WriteInt32(ref bytes, offset, iType);
                    if (data == null)
                    {
                        offset += MessagePackBinary.WriteNil(ref bytes, offset);
                    }
                    else
                    {
                        offset += MessagePackBinary.WriteRaw(ref bytes, offset, MessagePackSerializer.Serialize(data, resolver));
                    }
                    return offset - initialOffset;

                });
            registerDecoder<MapResponseMP>(6,
                (byte[] bytes, int offset, out int readSize) =>
                {
                    // ReadNextBlock returns the byte length of the next whole MessagePack value
                    // without building it. readSize tells the caller how far to advance, and the
                    // segment keeps the deserializer inside that value.
                    readSize = MessagePackBinary.ReadNextBlock(bytes, offset);
                    return MessagePackSerializer.Deserialize<MapResponseMP>(new ArraySegment<byte>(bytes, offset, readSize), resolver);
                });
            // Same pattern as key 6, for MapChange.
            registerDecoder<MapChange>(7,
                (byte[] bytes, int offset, out int readSize) =>
                {
                    readSize = MessagePackBinary.ReadNextBlock(bytes, offset);
                    return MessagePackSerializer.Deserialize<MapChange>(new ArraySegment<byte>(bytes, offset, readSize), resolver);
                });
            registerDecoder<StaticDataVersions>(8,
                (byte[] bytes, int offset, out int readSize) =>
                {
                    // FlatBuffers decoders report zero bytes read. The returned table is an
                    // accessor over the ByteBuffer wrapping bytes at offset.
                    readSize = 0;
                    // The file identifier in the buffer header is checked first. A buffer without
                    // it yields Defaults.StaticDataVersions instead of a table read from unrelated
                    // bytes.
                    if (StaticDataVersions.StaticDataVersionsBufferHasIdentifier(new ByteBuffer(bytes, offset)))
                    {
                        return StaticDataVersions.GetRootAsStaticDataVersions(new ByteBuffer(bytes, offset));
                    }
                    return Defaults.StaticDataVersions;
                });
            registerDecoder<DynamicData>(9,
                (byte[] bytes, int offset, out int readSize) =>
                {
                    readSize = 0;
                    var dynamicData = DynamicData.GetRootAsDynamicData(new ByteBuffer(bytes, offset));
                    // DynamicData gets no identifier check. Instead, an empty Index vector counts
                    // as no data, and Defaults.DynamicData is returned.
                    if (dynamicData.IndexLength > 0)
                    {
                        return dynamicData;
                    }
                    return Defaults.DynamicData;
                });
            registerDecoder<RatingResponse>(10,
                (byte[] bytes, int offset, out int readSize) =>
                {
                    readSize = 0;
                    // RatingResponse is read as a root with no identifier or content check and no
                    // default fallback.
                    return RatingResponse.GetRootAsRatingResponse(new ByteBuffer(bytes, offset));
                });

            registerDecoder<MapCollections>(11,
               (byte[] bytes, int offset, out int readSize) =>
               {
                   // Same measured-block pattern as keys 6 and 7, for MapCollections.
                   readSize = MessagePackBinary.ReadNextBlock(bytes, offset);
                   return MessagePackSerializer.Deserialize<MapCollections>(new ArraySegment<byte>(bytes, offset, readSize), resolver);
               });
        }
    }
}
