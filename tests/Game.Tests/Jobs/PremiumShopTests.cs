using Xunit;

namespace Game.Tests.Jobs
{
    /// <summary>The HUD's shop opens TreasureControl with the server's items by tab; Buy sends USER_BUY_PREMIUM_ITEM (33).</summary>
    [Collection("Game")]
    public class PremiumShopTests
    {
        readonly GameFixture game;

        public PremiumShopTests(GameFixture game) { this.game = game; }

        [Fact]
        public void ResourcesTabListsTheWoodPackAndBuyingItSends33()
        {
            game.Click("ViewPortRight_instance1/ModeNormal/ShopButton");
            game.Click("TreasureControl_instance1/Tab_3");
            string screen = game.Screen();
            Assert.Contains("PremiumCard_instance1/ItemNameLabel: label \"Wood pack\"", screen);
            Assert.Contains("PremiumCard_instance1/CostLabel: label \"20\"", screen);
            game.Click("PremiumCard_instance1/BuyPremiumItemButton");
            // the text only its own request prints: another test's 33 may be printed already
            Assert.True(game.ServerSaid("): 3 | 2001"), game.Printed());
            Assert.Contains("): 3 | 2001", game.Printed());
            Assert.True(GameFixture.RunUntil(() => game.Screen().Contains("The item is bought Wood pack")), game.Screen());
            game.Click("TreasureControl_instance1/ControlCloseButton");
        }
    }
}
