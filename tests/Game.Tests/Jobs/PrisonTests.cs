using Xunit;

namespace Game.Tests.Jobs
{
    /// <summary>The HUD's prison button lists the heroes the server holds in the player's city; releasing one sends HERO_RELEASE (708).</summary>
    [Collection("Game")]
    public class PrisonTests
    {
        readonly GameFixture game;

        public PrisonTests(GameFixture game) { this.game = game; }

        [Fact]
        public void PrisonListsTheCapturedHeroAndReleasesIt()
        {
            game.Click("JailButton");
            // the getter's hero 1003 of user 1003, with its owner and city asked for on the way
            Assert.True(GameFixture.RunUntil(() => game.Screen().Contains("CapturedGeneralCard_instance1/PlayerNameLabel: label \"Rival\"")
                && game.Screen().Contains("CapturedGeneralCard_instance1/CityNameLabel: label \"Redrock (48:47)\"")), game.Screen());

            game.Click("CapturedGeneralCard_instance1/ReleaseBtn");
            Assert.True(game.ServerSaid("wrapper 708 "), game.Printed());
            Assert.Matches(@"wrapper 708 \(.*\): 1003\r?\n", game.Printed());
            // the server's answer finishes the action: the notice
            Assert.True(GameFixture.RunUntil(() => game.Screen().Contains("You released the hero from prison")), game.Screen());
            // closing the notice closes the windows under it
            game.Click("AssistantSmallControl_instance1/ControlCloseButton");
        }
    }
}
