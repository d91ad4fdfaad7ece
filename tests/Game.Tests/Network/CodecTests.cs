/*
 * Checks MyBinaryCodec's MessagePack framing in both directions. Client messages are encoded and
 * flattened by ReadAll into a list of values, where each array header shows up as "[n". Server
 * frames are built with Frame and IdAndList, then fed in through Use and Decode. Events are then
 * handed on by handle to listeners registered on scEmitter for each data type, and acks are read
 * back with read.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using dalbelix.communication;
using dalbelix.communication.scclient;
using MessagePack;
using MessagePack.Resolvers;
using Xunit;

namespace Game.Tests.Network
{
    public class CodecTests
    {
        /// <summary>
        /// Each test gets a fresh codec, because xUnit builds a new instance for each test.
        /// </summary>
        readonly MyBinaryCodec codec;

        public CodecTests()
        {
            MessagePackSetup.Register();
            codec = new MyBinaryCodec(CompositeResolver.Instance);
            // These name-to-code pairs let server headers carry either the name or the code. Code
            // 0x16 comes back to listeners as "wrapper".
            codec.scEmitter.registerName("get_login", 0x0C).registerName("wrapper", 0x16).registerName("get_time", 0x17);
        }

        /// <summary>Writes a server frame: the header array, then the payload written by body.</summary>
        public static byte[] Frame(object[] header, Func<byte[], int, byte[]> body = null)
        {
            // The ref writers in MessagePackBinary grow the buffer when needed, so 64 bytes is
            // only a starting size.
            byte[] b = new byte[64];
            int o = MessagePackBinary.WriteArrayHeader(ref b, 0, header.Length);
            // A header item must be null, a string or an int. Any other type fails the int cast.
            foreach (object h in header)
                o += h == null ? MessagePackBinary.WriteNil(ref b, o)
                    : h is string ? MessagePackBinary.WriteString(ref b, o, (string)h)
                    : MessagePackBinary.WriteInt32(ref b, o, (int)h);
            // FastResize trims the buffer to the o bytes actually written, so the copy below joins
            // header and body with no gap.
            MessagePackBinary.FastResize(ref b, o);
            if (body == null)
                return b;
            // The body writes into its own buffer starting at offset 0 and returns that buffer
            // already trimmed.
            byte[] p = body(new byte[64], 0);
            byte[] all = new byte[b.Length + p.Length];
            b.CopyTo(all, 0);
            p.CopyTo(all, b.Length);
            return all;
        }

        /// <summary>The server's [id, [params]] form.</summary>
        public static Func<byte[], int, byte[]> IdAndList(int id, Func<byte[], int, int> writeItem, int count)
        {
            // Writes [id, [item, …]] with writeItem called count times. For example, IdAndList(0,
            // write 11, 3) gives [0, [11, 11, 11]].
            return (b, o) =>
            {
                o += MessagePackBinary.WriteArrayHeader(ref b, o, 2);
                o += MessagePackBinary.WriteInt32(ref b, o, id);
                o += MessagePackBinary.WriteArrayHeader(ref b, o, count);
                for (int i = 0; i < count; i++)
                    o += writeItem(b, o);
                MessagePackBinary.FastResize(ref b, o);
                return b;
            };
        }

        static List<object> ReadAll(byte[] bytes)
        {
            var values = new List<object>();
            // n receives the byte length of each value read and moves o past it.
            int o = 0, n;
            while (o < bytes.Length)
            {
                switch (MessagePackBinary.GetMessagePackType(bytes, o))
                {
                    // Array headers are kept as "[n" markers rather than nested, so a nested frame
                    // reads as one flat sequence.
                    case MessagePackType.Array: values.Add("[" + MessagePackBinary.ReadArrayHeader(bytes, o, out n)); break;
                    case MessagePackType.Nil: MessagePackBinary.ReadNil(bytes, o, out n); values.Add(null); break;
                    case MessagePackType.String: values.Add(MessagePackBinary.ReadString(bytes, o, out n)); break;
                    case MessagePackType.Float: values.Add(MessagePackBinary.ReadDouble(bytes, o, out n)); break;
                    // Any type not listed here is read as an int, which covers the integer codes
                    // and ids used in these frames.
                    default: values.Add(MessagePackBinary.ReadInt32(bytes, o, out n)); break;
                }
                o += n;
            }
            return values;
        }

        [Fact]
        public void ClientMessagesAreFramedWithTheirCodes()
        {
            // The emit frame is a four-item array followed by the data's own array. That array
            // holds the data id 50 and the params "3" and "x".
            byte[] emit = codec.Encode(new ScClientEmit(7, 0x16), new ScDataStringArray(50).addParam("3").addParam("x"));
            Assert.Equal(new object[] { "[4", 5, 7, 0x16, -4, "[3", 50, "3", "x" }, ReadAll(emit));

            byte[] noAnswer = codec.Encode(new ScClientEmit(ScClientEvent.Unset, 0x17), new ScDataDoubleArray(2).addParam(1.5));
            // An unset event id is written as nil, and the double param keeps its value of 1.5.
            Assert.Equal(new object[] { "[4", 5, null, 0x17, -3, "[2", 2, 1.5 }, ReadAll(noAnswer));

            byte[] handshake = codec.Encode(new ScClientHandshake(1), "token");
            Assert.Equal(new object[] { "[4", 5, 1, -4, -6, "token" }, ReadAll(handshake));

            // A null error is written as nil in the ack's last slot.
            byte[] ack = codec.Encode(new ScClientAck(9), (ScError)null);
            Assert.Equal(new object[] { "[3", 1, 9, 0, null }, ReadAll(ack));

            // A pong is a bare 2, and the string passed to Encode is not written at all.
            Assert.Equal(new object[] { 2 }, ReadAll(codec.Encode(new ScClientPong(), "")));
        }

        [Fact]
        public void ServerArraysReachTheListenerOfTheirType()
        {
            var got = new List<string>();
            codec.scEmitter.registerListener<ScDataIntArray>((t, name, d, s) => got.Add(name + ":" + d.id + ":" + string.Join(",", d.param)));
            codec.scEmitter.registerListener<ScDataStringArray>((t, name, d, s) => got.Add(name + ":" + d.id + ":" + string.Join(",", d.param)));
            // The invariant culture keeps 0.5 written as "0.5" whatever the machine's locale is.
            codec.scEmitter.registerListener<ScDataDoubleArray>((t, name, d, s) => got.Add(name + ":" + d.id + ":" + string.Join(",", d.param.ConvertAll(v => v.ToString(CultureInfo.InvariantCulture)))));

            var frames = new[] {
                Frame(new object[] { -5, null, "get_login", -2 }, IdAndList(0, (b, o) => MessagePackBinary.WriteInt32(ref b, o, 11), 3)),
                Frame(new object[] { -5, null, 0x16, -4 }, IdAndList(1, (b, o) => MessagePackBinary.WriteString(ref b, o, "a"), 2)),
                Frame(new object[] { -5, null, "get_time", -3 }, IdAndList(4, (b, o) => MessagePackBinary.WriteDouble(ref b, o, 0.5), 2)),
            };
            foreach (byte[] frame in frames)
            {
                // Use loads the bytes, and Decode(0) reads the header from offset 0. Then handle
                // delivers the body to the listener for that data type and returns null.
                codec.Use(frame);
                Assert.IsType<ScServerEmit>(codec.Decode(0));
                Assert.Null(codec.handle(ScType.Event, null));
            }
            // Tracing the first frame gives name get_login, id 0 and three 11s, so the entry is
            // "get_login:0:11,11,11".
            Assert.Equal(new[] { "get_login:0:11,11,11", "wrapper:1:a,a", "get_time:4:0.5,0.5" }, got);
        }

        [Fact]
        public void FlatArrayFromTheServerDecodesToNull()
        {
            // data starts out non-null, so the Null check below proves the listener ran and
            // received null.
            ScDataIntArray data = new ScDataIntArray(-1);
            codec.scEmitter.registerListener<ScDataIntArray>((t, name, d, s) => data = d);
            // The body is a flat [0, 1, 2] instead of the [id, [params]] shape.
            codec.Use(Frame(new object[] { -5, null, "get_login", -2 }, (b, o) =>
            {
                o += MessagePackBinary.WriteArrayHeader(ref b, o, 3);
                o += MessagePackBinary.WriteInt32(ref b, o, 0);
                o += MessagePackBinary.WriteInt32(ref b, o, 1);
                o += MessagePackBinary.WriteInt32(ref b, o, 2);
                MessagePackBinary.FastResize(ref b, o);
                return b;
            }));
            codec.Decode(0);
            codec.handle(ScType.Event, null);
            Assert.Null(data);
        }

        [Fact]
        public void ServerAcksCarryHandshakeAnswerOrError()
        {
            // The ack for request 3 carries a two-item body ["sid", true], which is expected to
            // read as a handshake answer.
            codec.Use(Frame(new object[] { -1, 3, -7 }, (b, o) =>
            {
                o += MessagePackBinary.WriteArrayHeader(ref b, o, 2);
                o += MessagePackBinary.WriteString(ref b, o, "sid");
                o += MessagePackBinary.WriteBoolean(ref b, o, true);
                MessagePackBinary.FastResize(ref b, o);
                return b;
            }));
            Assert.Equal(3, Assert.IsType<ScServerAck>(codec.Decode(0)).rid);
            var answer = Assert.IsType<ScHandshakeResponse>(codec.read<object>());
            Assert.Equal("sid", answer.id);
            Assert.True(answer.isAuthenticated);

            codec.Use(Frame(new object[] { -1, 4, 0 }, (b, o) =>
            {
                // The body here is a whole serialized ScError, and read returns it as an error
                // rather than as an answer.
                o += MessagePackBinary.WriteRaw(ref b, o, MessagePackSerializer.Serialize(new ScError { message = "TRY_LATER" }, CompositeResolver.Instance));
                MessagePackBinary.FastResize(ref b, o);
                return b;
            }));
            codec.Decode(0);
            Assert.Equal("TRY_LATER", Assert.IsType<ScError>(codec.read<object>()).message);

            // An ack with no request id and no body decodes to null.
            codec.Use(Frame(new object[] { -1, null, 0 }));
            Assert.Null(codec.Decode(0));
        }
    }
}
