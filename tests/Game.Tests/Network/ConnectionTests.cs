/*
 * Brings one MyConn up against FakeWs and checks the handshake and the wrapper action flow. The
 * fixture sets the socket factory and the platform's Login answer before MyConn.instance() runs.
 * It records the URL and the send count before opening, then opens the fake socket. Both tests in
 * the class share that single connection, and the second drives server frames in through
 * FakeWs.Receive.
 */
using System.Collections.Generic;
using dalbelix.communication;
using dalbelix.communication.action;
using dalbelix.communication.scclient;
using MessagePack;
using Xunit;

namespace Game.Tests.Network
{
    /// <summary>Brings the one connection up on a fake server side: token from the platform, then connect.</summary>
    public class ConnectionFixture
    {
        /// <summary>
        /// server_urls gives the address that the connection is expected to open.
        /// </summary>
        public const string Token = "{\"sub\":\"u1\",\"server_id\":2,\"wrapper_id\":7,\"token_type\":2,\"lang\":\"en_US\",\"server_urls\":[\"ws://server.test/\"]}";
        public readonly FakeWs ws = new FakeWs();
        public readonly string urlAtLogin;
        public readonly int sentBeforeOpen;
        public readonly MyConn conn;

        public ConnectionFixture()
        {
            // The factory has to be set before MyConn.instance(), so the connection is created on
            // the fake socket.
            ScSocket.wsFactory = ws;
            // The handler answers only "Login", and it answers with the token at once through the
            // callback.
            synelix.ExternalInterface.SetHandler((method, args, cb, async) => { if (method == "Login") cb(0, Token); });
            conn = MyConn.instance();
            // These two values are captured before Open, which shows the URL is picked at login
            // and nothing is sent while the socket is closed.
            urlAtLogin = ws.url;
            sentBeforeOpen = ws.sent.Count;
            ws.Open();
        }
    }

    /// <summary>
    /// The "Network" collection runs these tests one at a time with the other classes that replace
    /// ScSocket.wsFactory.
    /// </summary>
    [Collection("Network")]
    public class ConnectionTests : IClassFixture<ConnectionFixture>
    {
        readonly ConnectionFixture f;

        public ConnectionTests(ConnectionFixture f) { this.f = f; }

        [Fact]
        public void TokenFromPlatformLeadsToConnectAndHandshake()
        {
            Assert.Equal("ws://server.test/", f.urlAtLogin);
            Assert.Equal(0, f.sentBeforeOpen);
            Assert.Equal(ScState.Connected, f.conn.stateListener.CurrentState);
            Assert.Equal(WsState.Connected, f.conn.State);

            // The first frame after Open is the handshake: a four-item array, the emit code, an
            // event id that goes unchecked, two header values, and then the token as its body.
            byte[] handshake = f.ws.sent[0];
            int o = 0, n;
            Assert.Equal(4, MessagePackBinary.ReadArrayHeader(handshake, o, out n)); o += n;
            Assert.Equal(ScClientEmit.Code, MessagePackBinary.ReadInt32(handshake, o, out n)); o += n;
            MessagePackBinary.ReadInt32(handshake, o, out n); o += n;
            Assert.Equal(-4, MessagePackBinary.ReadInt32(handshake, o, out n)); o += n;
            Assert.Equal(-6, MessagePackBinary.ReadInt32(handshake, o, out n)); o += n;
            Assert.Equal(ConnectionFixture.Token, MessagePackBinary.ReadString(handshake, o, out n));
        }

        static byte[] WrapperString(string text)
        {
            // Frames a string body on the "wrapper" event, in the same form the server uses.
            return CodecTests.Frame(new object[] { -5, null, "wrapper", -6 }, (b, o) =>
            {
                o += MessagePackBinary.WriteString(ref b, o, text);
                MessagePackBinary.FastResize(ref b, o);
                return b;
            });
        }

        [Fact]
        public void QueuedActionIsFinishedByItsEventStatus()
        {
            // The next request key is expected to be lastKey + 1, and the answer below uses it as
            // its rk.
            int lastKey = WrapperHelper.wrapperRequest(-1);
            Assert.True(Action_WRAPPER_ARMY_RETURN.create(5));
            // A second create is refused while the first action is still pending.
            Assert.False(Action_WRAPPER_ARMY_RETURN.create(6));

            f.ws.Receive(WrapperString("{\"m\":[{\"ans\":1,\"getter_id\":121,\"rk\":" + (lastKey + 1) + ",\"event_id\":55}]}"));
            // An answer that carries an event id is not enough on its own. The action stays
            // pending until a status line for event 55 arrives.
            Assert.False(Action_WRAPPER_ARMY_RETURN.create(6));
            f.ws.Receive(WrapperString("e#55#4"));
            Assert.True(Action_WRAPPER_ARMY_RETURN.create(6));
        }
    }
}
