using System.Text.RegularExpressions;
using dalbelix.components;
using dalbelix.controllers;
using UnityEngine;
using Xunit;

namespace Game.Tests.Jobs
{
    /// <summary>A building bought in the shop is placed on the city and its construction asked of the server, whose finish plays the building-start sound.</summary>
    [Collection("Game")]
    public class BuildingShopTests
    {
        readonly GameFixture game;

        public BuildingShopTests(GameFixture game) { this.game = game; }

        [Fact]
        public void BuyingABuildingAndPlacingItSendsBuildingStart()
        {
            game.Click("BuildingButton");
            // the resource buildings' tab: the field, then the woodcutter
            game.Click("Tab_1");
            game.Click("BuildingBuyCard_instance2/BackgroundSelected");
            Assert.Contains("BuildingDetailsWindow/BuildingNameLabel: label \"Woodcutter\"", game.Screen());
            game.Click("BuildingDetailsWindow/BuyPanel/BuyButton");

            CityMapController city = CityMapController.getInstance();
            Assert.True(GameFixture.RunUntil(() => city.movingObject != null));
            Assert.Equal(CityMode.BuildNew, GameController.CurrentCityMode);
            Assert.True(GameFixture.RunUntil(() => game.Screen().Contains("ConstructorPanel/BuildNewPanel/AcceptButton: button")), game.Screen());
            game.Tap(city.touchController, city.transform.TransformPoint(city.movingObject.Pos));

            Assert.True(game.ServerSaid("wrapper 50 "), game.Printed());
            Assert.Matches(@"wrapper 50 \(.*\): 2001 \| 301 \| \d+ \| \{""for_money"":true", game.Printed());
            Assert.True(GameFixture.RunUntil(() => GameController.CurrentCityMode == CityMode.Normal));
            // the server's finish plays the building-start track
            GameObject sounds = GameObject.Find("SoundHelper").GetComponent<SoundHelper>().sceneSoundObject;
            Assert.True(GameFixture.RunUntil(() => sounds.GetComponent<AudioSource>()?.clip?.name == "action_building_start"));
        }

        [Fact]
        public void NextPageStartsWithTheTabsFifthBuilding()
        {
            game.Click("BuildingButton");
            // the other buildings' tab holds five (warehouse to hospital); chosen again, it counts its pages
            game.Click("Tab_3");
            game.Click("Tab_1");
            game.Click("Tab_3");
            game.Click("ArrowNext");
            Assert.True(GameFixture.RunUntil(() => Regex.Match(game.Screen(), @"List_3/BuildingBuyCard_instance\d+/NameLabel: label ""([^""]*)""").Groups[1].Value == "Hospital"), game.Screen());
            game.Click("BuildingShopControl_instance1/ControlCloseButton");
        }
    }
}
