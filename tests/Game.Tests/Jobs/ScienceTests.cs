using dalbelix.communication.action;
using Xunit;

namespace Game.Tests.Jobs
{
    /// <summary>The sciences screen shows the server's science tree; a chosen science is researched (SCIENCE_START 80), from its info window or the screen.</summary>
    [Collection("Game")]
    public class ScienceTests
    {
        readonly GameFixture game;

        public ScienceTests(GameFixture game) { this.game = game; }

        [Fact]
        public void ChosenScienceIsResearchedAtTheUniversity()
        {
            game.Click("MoreButton");
            game.Click("SciencesButton");
            Assert.True(GameFixture.RunUntil(() => game.Screen().Contains("ScienceCard/ScienceNameLabel: label \"Agriculture\"")), game.Screen());

            game.Click("ScienceCard");
            Assert.True(GameFixture.RunUntil(() => game.Screen().Contains("ScienceInfoWindow/BuyPanel/EnergyCount: label \"200/1.5K\"")), game.Screen());
            game.Click("ScienceInfoWindow/BuyPanel/ResearchButton");
            // the university 3004 researches science 1 for resources (0)
            Assert.True(game.ServerSaid("wrapper 80 "), game.Printed());
            Assert.Matches(@"wrapper 80 \(.*\): 3004 \| 1 \| 0 \| 2001\r?\n", game.Printed());

            // the screen's own Research button starts the selected card's next level, science 1 too
            // once the first research's action is finished: one at a time
            Assert.True(GameFixture.RunUntil(() => ActionCollection.getActiveRequestsCountForWrapperId(80) == 0));
            int before = game.Printed().Length;
            game.Click("ScienceControl_instance1/ResearchPanel/ResearchButton");
            Assert.True(GameFixture.RunUntil(() => game.Printed().Substring(before).Contains("wrapper 80 ")), game.Printed());
            Assert.Matches(@"wrapper 80 \(.*\): 3004 \| 1 \| 0 \| 2001\r?\n", game.Printed().Substring(before));
            game.Click("ScienceControl_instance1/ControlCloseButton");
        }
    }
}
