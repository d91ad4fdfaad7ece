using dalbelix.animation;
using dalbelix.communication;
using dalbelix.components;
using dalbelix.controllers;
using dalbelix.data;
using Xunit;

namespace Game.Tests.Jobs
{
    /// <summary>On the world map a tap on a neighbour's city opens the lens; Attack opens ArmySendControl; with all troops chosen Send sends ARMY_SEND (120).</summary>
    [Collection("Game")]
    public class ArmySendTests
    {
        readonly GameFixture game;

        public ArmySendTests(GameFixture game) { this.game = game; }

        [Fact]
        public void AttackFromTheLensSendsTheChosenTroops()
        {
            game.Click("MapButton");
            GlobalMapController map = GlobalMapController.getInstance();
            Assert.True(GameFixture.RunUntil(() => GameController.CurrentMode == GameMode.Map && GameState.checkShortMapReady()
                && !MyConn.instance().needChangeMapMode(GameState.serverId, true) && map.enabled, 20), game.Printed());
            // the player's moving army has its marker on its line
            Assert.True(GameFixture.RunUntil(() => game.Screen().Contains("MapHelper/HelicoptersParent/ArmyHelicopterTemplate(Clone): mesh")), game.Screen());
            // Northwatch, cell 500053
            game.Tap(map.GetComponent<TouchController>(), map.transform.TransformPoint(MapObjectsCollection.MapTileCenter(53, 50)));
            Assert.True(GameFixture.RunUntil(() => game.Screen().Contains("Lens_instance1/ObjectNameLabel: label \"Northwatch\"")), game.Screen());
            game.Click("Lens_instance1/Attack/AttackCityButton");
            game.Click("ArmySendControl_instance1/CheckAllButton");
            Assert.True(GameFixture.RunUntil(() => game.Screen().Contains("ArmySendControl_instance1/CheckedTroopsCount: label \"50/1000\"")), game.Screen());
            game.Click("ArmySendControl_instance1/SendButton");
            Assert.True(game.ServerSaid("wrapper 120 (session wrapper 1, rk "), game.Printed());
            // from, where, mission (a player's city: zone attack), the troops and the hero
            Assert.Contains("): 2001 | 2002 | 6 | {\"2001\":{\"1\":50},\"heroes\":{\"2001\":1001}}", game.Printed());
            Assert.DoesNotContain("ArmySendControl", game.Screen());

            game.Click("CityButton");
            Assert.True(GameFixture.RunUntil(() => GameController.CurrentMode == GameMode.City && !map.enabled
                && !MyConn.instance().needChangeMapMode(GameState.serverId, false), 20), game.Printed());
        }
    }
}
