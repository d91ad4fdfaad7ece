using System;
using Xunit;

namespace Game.Tests.Jobs
{
    /// <summary>The HUD's power button opens the rating on its first tab, which asks the server (get_rating) and shows its rows.</summary>
    [Collection("Game")]
    public class RatingTests
    {
        readonly GameFixture game;

        public RatingTests(GameFixture game) { this.game = game; }

        [Fact]
        public void PowerTabShowsThePlayersByPowerFromTheServer()
        {
            game.Click("PowerButton");
            string[] rows = {
                "RatingUserRecordCard_instance1/Name1Label: label \"[ACACAC]Neighbour[-]\"",
                "RatingUserRecordCard_instance1/PointsLabel: label \"[ACACAC]1.8K[-]\"",
                "RatingUserRecordCard_instance2/Name1Label: label \"[64CFCF]Player[-]\"",
                // the player's own row under the list
                "UserTopCard/PositionLabel: label \"[64CFCF]2[-]\"",
            };
            Assert.True(GameFixture.RunUntil(() => Array.TrueForAll(rows, game.Screen().Contains), 10), game.Screen());
            // a row's actions show only once it is clicked
            Assert.DoesNotContain("InviteButton: button", game.Screen());
            game.Click("RatingControl_instance1/ControlCloseButton");
        }
    }
}
