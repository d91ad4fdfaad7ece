/*
 * Both tests work on the shared fixture's server. The first stops the server and waits up to 15
 * seconds for the lost-connection notice. It then restarts the server and waits up to 30 seconds
 * for the connection and the HUD to return and the notice to go. The second restarts the server
 * from a copy of its data whose server id is one higher, expecting the session token to be refused
 * and a login token accepted. Its finally restores the normal server and deletes the copy, and a
 * last wait checks that the game logs in again.
 */
using System;
using System.IO;
using dalbelix.communication;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests.Jobs
{
    /// <summary>The player is told when the server drops the connection, and the notice goes once it is back; a refused token leads to a new login.</summary>
    [Collection("Game")]
    public class DisconnectTests
    {
        const string Lost = "AssistantSmallControl_instance1/DescriptionLabel: label \"The connection to the server was lost\"";
        readonly GameFixture game;

        public DisconnectTests(GameFixture game) { this.game = game; }

        [Fact]
        public void ConnectionLostNoticeShowsWhileTheServerIsAway()
        {
            game.server.Stop();
            Assert.True(GameFixture.RunUntil(() => game.Screen().Contains(Lost), 15), game.Screen());

            game.StartServer();
            Assert.True(GameFixture.RunUntil(() => MyConn.isConnected() && !game.Screen().Contains(Lost) && game.HudShown(), 30),
                game.Printed() + game.Screen());
        }

        [Fact]
        public void TokenRefusedByAServerStartedAsAnotherLeadsToANewLogin()
        {
            string data = Path.Combine(AppContext.BaseDirectory, GameServer.Store.FileName);
            JObject other = JObject.Parse(File.ReadAllText(data));
            other["server"]["id"] = game.server.store.serverId + 1;
            string otherData = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            File.WriteAllText(otherData, other.ToString());
            // Only output printed after this length is searched, so handshakes from earlier in the
            // shared run cannot satisfy the checks.
            int before = game.Printed().Length;
            game.server.Stop();
            // The same port and output are kept, so the host reconnects to the address it already
            // uses and the server's log stays in Printed.
            game.server = new GameServer.Server(game.server.port, otherData, game.server.output);
            game.server.Start();
            try
            {
                // the session's token is refused, and the platform's login token is taken again
                Assert.True(GameFixture.RunUntil(() => game.Printed().Substring(before).Contains("handshake with Login token, authenticated: True")
                    && MyConn.isConnected() && game.HudShown(), 30), game.Printed() + game.Screen());
                Assert.Contains("handshake with PlayMode token, authenticated: False", game.Printed().Substring(before));
            }
            finally
            {
                before = game.Printed().Length;
                game.server.Stop();
                game.StartServer();
                File.Delete(otherData);
            }
            Assert.True(GameFixture.RunUntil(() => game.Printed().Substring(before).Contains("handshake with Login token, authenticated: True")
                && MyConn.isConnected() && game.HudShown(), 30), game.Printed() + game.Screen());
        }
    }
}
