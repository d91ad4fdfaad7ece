using Xunit;

namespace Game.Tests.Jobs
{
    /// <summary>The HUD's VIP button shows the player's VIP level and points from the server; VIP points are bought in the shop it opens (USER_BUY_PREMIUM_ITEM 33).</summary>
    [Collection("Game")]
    public class VipTests
    {
        readonly GameFixture game;

        public VipTests(GameFixture game) { this.game = game; }

        [Fact]
        public void VipWindowShowsTheLevelAndBuysVipPoints()
        {
            game.Click("ViewPortTopLeftMobile_instance1/MainPanel/Vip");
            string[] shown = {
                // 120 points: level 2 (from 100), 20 of the 200 to level 3 (300)
                "VipControl_instance1/CurrentLevel: label \"2\"",
                "VipControl_instance1/AllPoints: label \"120\"",
                "VipControl_instance1/PointsCountValue: label \"20/200\"",
            };
            Assert.True(GameFixture.RunUntil(() => System.Array.TrueForAll(shown, game.Screen().Contains)), game.Screen());

            game.Click("VipControl_instance1/ButtonBuyVip");
            Assert.Contains("PremiumCard_instance1/ItemNameLabel: label \"VIP points\"", game.Screen());
            // no amount the VIP points add to
            Assert.DoesNotContain("TreasureLightControl_instance1/ItemLabel", game.Screen());
            game.Click("PremiumCard_instance1/BuyPremiumItemButton");
            Assert.True(game.ServerSaid("): 5 | 2001"), game.Printed());
            Assert.Matches(@"wrapper 33 \(.*\): 5 \| 2001\r?\n", game.Printed());
            // closing the shop closes the windows under it
            game.Click("TreasureLightControl_instance1/ControlCloseButton");
        }
    }
}
