using System;
using System.IO;
using dalbelix.communication;
using dalbelix.communication.scclient;
using dalbelix.controllers;
using dalbelix.data;
using Xunit;

namespace Game.Tests.Jobs
{
    /// <summary>The HUD's map and city buttons switch the view and the connection's map mode; the loaded map's names.</summary>
    [Collection("Game")]
    public class MapSwitchTests
    {
        readonly GameFixture game;

        public MapSwitchTests(GameFixture game) { this.game = game; }

        [Fact]
        public void MapButtonEntersTheWorldMapAndCityButtonLeavesIt()
        {
            game.Click("MapButton");
            Assert.True(GameFixture.RunUntil(() => GameController.CurrentMode == GameMode.Map && GlobalMapController.getInstance().enabled
                && GameState.checkShortMapReady() && !MyConn.instance().needChangeMapMode(GameState.serverId, true) && game.HudShown(), 20),
                game.Printed() + game.Screen());
            // the map drawn through its own render root, the city's hidden with its indicators; the player's mark on it
            Assert.True(GameFixture.RunUntil(() => game.Screen().Contains("UI Root/RenderMap/") && !game.Screen().Contains("RenderCity")), game.Screen());
            Assert.DoesNotContain("BuildingIndicators/", game.Screen());
            Assert.True(GameFixture.RunUntil(() => GlobalMapController.getInstance().userMarks.ContainsKey(490045)), game.Screen());

            // once the map's layer 2 is loaded, its names are read from it without a request
            Assert.True(GameFixture.RunUntil(() => MyConn.instance().hasMapLayer(GameState.serverId, 2)), game.Printed());
            WsConnectionInterface ws = ScSocket.wsFactory.getNamedConnection("mainsc");
            TextWriter stdout = Console.Out;
            StringWriter sent = new StringWriter();
            ws.SetDebug(true);
            Console.SetOut(sent);
            try
            {
                GameState.GetCityName(GameState.selfCityId);
                GameState.GetUserName(GameState.selfUserId);
                GameState.GetUserTitle(GameState.selfUserId);
            }
            finally
            {
                Console.SetOut(stdout);
                ws.SetDebug(false);
            }
            Assert.DoesNotContain("ws 'mainsc' >>", sent.ToString());

            game.Click("CityButton");
            Assert.True(GameFixture.RunUntil(() => GameController.CurrentMode == GameMode.City && !GlobalMapController.getInstance().enabled
                && !MyConn.instance().needChangeMapMode(GameState.serverId, false) && game.HudShown(), 20), game.Printed() + game.Screen());
        }
    }
}
