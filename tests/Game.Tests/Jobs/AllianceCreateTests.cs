using Xunit;

namespace Game.Tests.Jobs
{
    /// <summary>With no clan the HUD's alliance button opens AllianceCreateControl, again on its clans to join; Create sends CLAN_CREATE (140) with the typed name and the chosen emblem.</summary>
    [Collection("Game")]
    public class AllianceCreateTests
    {
        readonly GameFixture game;

        public AllianceCreateTests(GameFixture game) { this.game = game; }

        [Fact]
        public void CreateSendsTheTypedNameAndEmblem()
        {
            game.Click("AllianceButton");
            Assert.True(GameFixture.RunUntil(() => game.Screen().Contains("AllianceCreateControl_instance1/Tab_1")), game.Screen());
            // shown again, the window opens on the tab its code marks, with the clans to join
            game.Click("AllianceCreateControl_instance1/ControlCloseButton");
            game.Click("AllianceButton");
            Assert.True(GameFixture.RunUntil(() => game.Screen().Contains("AllianceRecordForJoin_instance1/ClanName: label \"Northern League\"")), game.Screen());
            game.Click("AllianceCreateControl_instance1/Tab_1");
            game.Type("AllianceCreateControl_instance1/Page_1/AllianceNameInput", "Iron Pact");
            game.Click("AllianceCreateControl_instance1/Page_1/LogoArrowUp");
            game.Click("AllianceCreateControl_instance1/Page_1/CreateClanButton");
            Assert.True(game.ServerSaid("wrapper 140 (session wrapper 1, rk "), game.Printed());
            // background 1, colour 0, logo 2
            Assert.Contains("): SXJvbiBQYWN0 (\"Iron Pact\") |  | 10002", game.Printed());
            Assert.True(GameFixture.RunUntil(() => game.Screen().Contains("You have created an alliance Iron Pact")), game.Screen());
            Assert.DoesNotContain("AllianceCreateControl", game.Screen());
        }
    }
}
