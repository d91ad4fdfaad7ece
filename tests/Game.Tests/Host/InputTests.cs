using dalbelix.communication;
using dalbelix.components;
using dalbelix.controllers;
using dalbelix.data;
using dalbelix.ui.city_army;
using Game.Tests.Jobs;
using UnityEngine;
using Xunit;

namespace Game.Tests.Host
{
    /// <summary>The player's lines that stand for the pointer, a slider's drag and a key, through the game's own code.</summary>
    [Collection("Game")]
    public class InputTests
    {
        readonly GameFixture game;

        public InputTests(GameFixture game) { this.game = game; }

        [Fact]
        public void TapOnAWorldTileOpensTheLensOfWhatStandsThere()
        {
            game.Click("MapButton");
            Assert.True(GameFixture.RunUntil(() => GameController.CurrentMode == GameMode.Map && GameState.checkShortMapReady()
                && !MyConn.instance().needChangeMapMode(GameState.serverId, true) && GlobalMapController.getInstance().enabled, 20), game.Printed());
            // Redrock, cell 470048: x 48, y 47
            game.Do("tap 48 47");
            // a tile beside the player's city is on the screen: the map takes the UI root's scale
            Assert.True(UnityEngine.Input.mousePosition.x < UnityEngine.Screen.width && UnityEngine.Input.mousePosition.y < UnityEngine.Screen.height);
            Assert.True(GameFixture.RunUntil(() => game.Screen().Contains("Lens_instance1/ObjectNameLabel: label \"Redrock\"")), game.Screen());

            game.Do("key escape");
            game.Click("CityButton");
            Assert.True(GameFixture.RunUntil(() => GameController.CurrentMode == GameMode.City && !GlobalMapController.getInstance().enabled
                && !MyConn.instance().needChangeMapMode(GameState.serverId, false) && game.HudShown(), 20), game.Printed());
        }

        [Fact]
        public void SlideOnTheMarketChoosesTheAmountOfTheLot()
        {
            // the market 3009 stands on location 7: tile 0 7
            game.Do("tap 0 7");
            game.Run(0); // the frame its tabs start in
            game.Click("TabsMarket/Tabs_4");
            // a quarter of the 800 stone, at the lowest price of 0.1 silver each
            game.Do("slide SliderFuel 0.25");
            game.Click("MakeLotPanel/MakeLotButton");
            Assert.True(game.ServerSaid("{\"require\":{\"silver\":20},\"offer\":{\"stone\":200}}"), game.Printed());
            game.Click("BuildingInfoControl_instance1/ControlCloseButton");
        }

        [Fact]
        public void EscapeClosesTheWindowOnTop()
        {
            game.Click("MoreButton");
            game.Click("MoreControl_instance1/SettingsButton");
            game.Do("key escape");
            Assert.DoesNotContain("SettingsControl_instance1/", game.Screen());
            Assert.Contains("MoreControl_instance1/ControlCloseButton: button", game.Screen());
            game.Click("ControlCloseButton");
        }

        [Fact]
        public void AClickLandsOnThePopupOnTop()
        {
            // Disband asks in a popup over the garrison's window, whose object then comes last in the tree
            game.Click("ArmyButton");
            game.Click("ArmyInCityButton");
            Assert.True(GameFixture.RunUntil(() => game.Screen().Contains("GarrisonGrid/CityTroopCard_instance1/CountLabel")), game.Screen());
            game.Click("DisbandAllButton");
            Assert.Contains("AssistantSmallControl_instance1/DescriptionLabel: label \"Disband the troops?\"", game.Screen());
            Transform window = Controls.get<CityArmyControl>().transform, root = window.parent;
            window.SetParent(null, false);
            window.SetParent(root, false);
            game.Click("ControlBackButton");
            Assert.DoesNotContain("AssistantSmallControl_instance1/", game.Screen());
            Assert.Contains("CityArmyControl_instance1/ControlCloseButton: button", game.Screen());
            game.Click("CityArmyControl_instance1/ControlCloseButton");
        }
    }
}
