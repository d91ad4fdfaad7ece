using Xunit;

namespace Game.Tests.Jobs
{
    /// <summary>The army menu's hire screen lists the server's troops and hires the chosen one (TROOP_START 100).</summary>
    [Collection("Game")]
    public class TroopHireTests
    {
        readonly GameFixture game;

        public TroopHireTests(GameFixture game) { this.game = game; }

        [Fact]
        public void HireScreenSendsTroopStartForTheChosenUnit()
        {
            game.Click("ArmyButton");
            game.Click("ArmyHireButton");
            Assert.True(GameFixture.RunUntil(() => game.Screen().Contains("UnitBuyCard_instance1/NameLabel: label \"Spearman\"")), game.Screen());

            // the archer needs a shooting range the city has not: no hire to send
            game.Click("UnitBuyCard_instance3/BackgroundSelected");
            Assert.DoesNotContain("/HireButton: button", game.Screen());
            game.Click("UnitBuyCard_instance1/BackgroundSelected");
            game.Click("HireButton");
            // the barracks 3002 of city 2001 hires troop 1 for resources, as many as it allows (its Specific, 20)
            Assert.True(game.ServerSaid("wrapper 100 "), game.Printed());
            Assert.Matches(@"wrapper 100 \(.*\): 3002 \| 1 \| 20 \| 2001\r?\n", game.Printed());
            game.Click("TroopShopControl_instance1/ControlCloseButton");
        }

        [Fact]
        public void ChosenQuantityStaysWhenTheCityComesAgain()
        {
            game.Click("ArmyButton");
            game.Click("ArmyHireButton");
            Assert.True(GameFixture.RunUntil(() => game.Screen().Contains("UnitBuyCard_instance1/NameLabel: label \"Spearman\"")), game.Screen());
            game.Click("UnitBuyCard_instance3/BackgroundSelected");
            game.Click("UnitBuyCard_instance1/BackgroundSelected");
            // half of the barracks' 20: floor(19 * 0.5) + 1
            game.Do("slide Slider 0.5");
            Assert.True(GameFixture.RunUntil(() => game.Screen().Contains("BuyPanel/UnitCountLabel: label \"10\"")), game.Screen());
            // the city's row again from the server refreshes the screen, not the player's choice
            dalbelix.communication.MyConn.GetData(dalbelix.data.DALBELIXDataSources.City, dalbelix.data.GameState.selfCityId);
            game.Run(2);
            Assert.Contains("BuyPanel/UnitCountLabel: label \"10\"", game.Screen());
            game.Click("TroopShopControl_instance1/ControlCloseButton");
        }
    }
}
