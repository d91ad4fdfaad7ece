/*
 * Checks that ScSocket.ParseAuthToken accepts a web token or plain JSON against a fixed clock, and
 * that SessionToken.merge builds up fields from several parsed tokens. Each test installs its own
 * FakeWs factory and socket.
 */
using System;
using System.Text;
using dalbelix.communication;
using dalbelix.communication.scclient;
using MessagePack.Resolvers;
using Xunit;

namespace Game.Tests.Network
{
    [Collection("Network")]
    public class SessionTokenTests
    {
        class Clock : ITimeStamp
        {
            /// <summary>
            /// now is set directly, so expiry checks compare against a known time.
            /// </summary>
            public double now;
            public double getUnixTimestamp() { return now; }
        }

        static string WebToken(string json)
        {
            // The payload is base64url without padding, as web tokens use. The outer parts are
            // fixed and only the payload changes.
            string payload = Convert.ToBase64String(Encoding.UTF8.GetBytes(json)).TrimEnd('=').Replace('+', '-').Replace('/', '_');
            return "e30." + payload + ".sig";
        }

        [Fact]
        public void TokenIsMergedFromWebTokenJson()
        {
            ScSocket.wsFactory = new FakeWs();
            var socket = new ScSocket("token", new MyBinaryCodec(CompositeResolver.Instance));
            var clock = new Clock { now = 1000 };
            SessionToken token = SessionToken.Empty();

            // An exp of 2000 is later than a now of 1000, so the token is accepted.
            Assert.True(socket.ParseAuthToken(WebToken("{\"sub\":\"u1\",\"server_id\":3,\"token_type\":1,\"lang\":\"de_DE\",\"server_urls\":[\"ws://a/\",\"ws://b/\"],\"exp\":2000}"), clock));
            Assert.True(token.merge(socket.jAuthToken, clock));
            // Plain JSON is also accepted. The second merge adds wrapper_id and listeners and
            // replaces token_type, while keeping sub, server_id and lang from the first token.
            Assert.True(socket.ParseAuthToken("{\"wrapper_id\":9,\"token_type\":2,\"client_listeners\":[\"wrapper\"]}", clock));
            Assert.True(token.merge(socket.jAuthToken, clock));

            // The test expects token_type 2 to read as PlayMode and "de_DE" as German.
            Assert.Equal(new object[] { "u1", 3, 9, SessionTokenType.PlayMode, SessionLanguage.German },
                new object[] { token.Sub, token.serverId, token.wrapperId, token.TokenType, token.Language });
            Assert.Equal(new[] { "ws://a/", "ws://b/" }, token.serverUrls);
            Assert.Equal(new[] { "wrapper" }, token.ClientListeners);
        }

        [Fact]
        public void ExpiredOrUnreadableTokenIsRefused()
        {
            ScSocket.wsFactory = new FakeWs();
            var socket = new ScSocket("token", new MyBinaryCodec(CompositeResolver.Instance));
            var clock = new Clock { now = 3000 };

            // An exp of 2000 is earlier than a now of 3000, so the token is refused.
            Assert.False(socket.ParseAuthToken(WebToken("{\"server_id\":3,\"exp\":2000}"), clock));
            Assert.False(socket.ParseAuthToken("not a token", clock));
            // Neither refused parse sets AuthToken.
            Assert.Null(socket.AuthToken);
        }
    }
}
