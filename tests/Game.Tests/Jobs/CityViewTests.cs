/*
 * Taps the warehouse, city building 3003, at its world position on the city map. It checks that
 * the info window titled Warehouse opens and that the scene sound plays click_storage, then closes
 * the window.
 */
using dalbelix.animation;
using dalbelix.components;
using dalbelix.controllers;
using UnityEngine;
using Xunit;

namespace Game.Tests.Jobs
{
    /// <summary>The city drawn from the player's buildings; a tap on one opens its window.</summary>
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
            AudioSource sound = GameObject.Find("SoundHelper").GetComponent<SoundHelper>().sceneSoundObject.GetComponent<AudioSource>();
            // The AudioSource is fetched once before the wait; the null check covers a scene sound
            // object without one.
            Assert.True(GameFixture.RunUntil(() => sound != null && sound.isPlaying && sound.clip.name == "click_storage"));
            game.Click("ControlCloseButton");
        }
    }
}
