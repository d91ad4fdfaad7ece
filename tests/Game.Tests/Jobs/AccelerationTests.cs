using Xunit;

namespace Game.Tests.Jobs
{
    /// <summary>The HUD's progress card of the server's building upgrade opens the speed-ups; buying the rest of the time sends BUILDING_ACCELERATE (55).</summary>
    [Collection("Game")]
    public class AccelerationTests
    {
        readonly GameFixture game;

        public AccelerationTests(GameFixture game) { this.game = game; }

        [Fact]
        public void ProgressCardAcceleratesTheUpgradeForCrystals()
        {
            Assert.True(GameFixture.RunUntil(() => game.Screen().Contains("ProgressCard_instance2/NameLabel: label \"Woodcutter [level 2]\"")), game.Screen());
            game.Click("ProgressCard_instance2/AccelerateButton");
            Assert.Contains("AccelerationControl_instance1/LevelLabel: label \"Woodcutter [level 2]\"", game.Screen());

            game.Click("AccelerationControl_instance1/BuyInstantButton");
            // queue 3101 of city 2001, the time left bought for crystals (1)
            Assert.True(game.ServerSaid("wrapper 55 "), game.Printed());
            Assert.Matches(@"wrapper 55 \(.*\): 2001 \| 3101 \| \{""timer_id"":0,""time"":\d+\} \| 1\r?\n", game.Printed());
            game.Click("AccelerationControl_instance1/ControlCloseButton");
        }
    }
}
