using dalbelix.communication;
using UnityEngine;
using Xunit;

namespace Game.Tests.Jobs
{
    /// <summary>J09: the player is told when the server drops the connection, and the notice goes once it is back.</summary>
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
    }
}
