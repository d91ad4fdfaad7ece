using Xunit;

namespace Game.Tests.Jobs
{
    /// <summary>The HUD's chat panel opens ChatControlMobile; Send sends request 240 with the Base64 text and clan 0 (common chat), and the line comes back into the chat.</summary>
    [Collection("Game")]
    public class ChatTests
    {
        readonly GameFixture game;

        public ChatTests(GameFixture game) { this.game = game; }

        [Fact]
        public void SendPostsTheTypedTextToTheCommonChat()
        {
            game.Click("ChatPanel");
            // the prompt to join an alliance belongs to the alliance tab
            Assert.DoesNotContain("AllianceJoinButton", game.Screen());
            game.Type("ChatControlMobile_instance1/InputNameLabel", "Hi all");
            game.Click("ChatControlMobile_instance1/SendMessageButton");
            Assert.True(game.ServerSaid("wrapper 240 (session wrapper 1, rk "), game.Printed());
            Assert.Contains(": SGkgYWxs (\"Hi all\") | 0", game.Printed());
            Assert.Contains("ChatControlMobile_instance1/InputNameLabel: input \"\"", game.Screen());
            // The server relays the line to the common chat, where it appears as the player's own, after the one in its data.
            Assert.True(GameFixture.RunUntil(() => game.Screen().Contains("ChatMyMessageCard_instance2/Message: label \"Hi all\"")), game.Screen());
            game.Click("ChatControlMobile_instance1/ControlCloseButton");
        }
    }
}
