using dalbelix.animation;
using dalbelix.controllers;
using Xunit;

namespace Game.Tests.Jobs
{
    /// <summary>J11: the city drawn from the player's buildings; a tap on one opens its window.</summary>
    [Collection("Game")]
    public class CityViewTests
    {
        readonly GameFixture game;

        public CityViewTests(GameFixture game) { this.game = game; }

        [Fact]
        public void TappingABuildingOfTheCityOpensItsInfoWindow()
        {
            CityMapController city = CityMapController.getInstance();
            ObjectPosition warehouse = city.getObjectPositionByCityBuildingId(3003);
            game.Tap(city.touchController, city.transform.TransformPoint(warehouse.Pos));

            Assert.Contains("BuildingInfoControl_instance1/Title: label \"Warehouse\"", game.Screen());
            game.Click("ControlCloseButton");
        }
    }
}
