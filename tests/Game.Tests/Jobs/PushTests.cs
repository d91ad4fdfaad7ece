using Xunit;

namespace Game.Tests.Jobs
{
    /// <summary>After a login the server's pushes arrive: a research-finished notification pops up, a changed row updates the HUD.</summary>
    [Collection("Game")]
    public class PushTests
    {
        const string Popup = "NotificationControl_instance1/NotificationCenter: label \"Research of Agriculture finished in Stand-in Keep\"";
        readonly GameFixture game;

        public PushTests(GameFixture game) { this.game = game; }

        [Fact]
        public void PushesPopUpTheNotificationAndChangeTheHud()
        {
            // A new login, as after the server's restart.
            game.server.Stop();
            game.StartServer();
            Assert.True(GameFixture.RunUntil(() => game.Screen().Contains(Popup), 40), game.Printed() + game.Screen());
            Assert.Contains("PowerLabel: label \"1200\"", game.Screen());
            Assert.True(GameFixture.RunUntil(() => game.Screen().Contains("PowerLabel: label \"1500\"")), game.Screen());
        }
    }
}
