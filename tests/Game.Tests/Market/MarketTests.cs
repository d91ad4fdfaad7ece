using dalbelix.controllers;
using Game.Tests.Jobs;
using UnityEngine;
using Xunit;

namespace Game.Tests.Market
{
    /// <summary>The market's sell tab offers the chosen amount of a resource for silver (TRADE_MAKE_LOT 130).</summary>
    [Collection("Game")]
    public class MarketTests
    {
        readonly GameFixture game;

        public MarketTests(GameFixture game) { this.game = game; }

        [Fact]
        public void SellTabMakesALot()
        {
            // a tap on the market 3009 (type 11); its sell tab is the third of its strip
            CityMapController city = CityMapController.getInstance();
            game.Tap(city.touchController, city.transform.TransformPoint(city.getObjectPositionByCityBuildingId(3009).Pos));
            game.Run(0); // the frame its tabs start in
            game.Click("TabsMarket/Tabs_4");
            Assert.Contains("MarketSellWindow/TaxCountLabel: label \"10%\"", game.Screen());
            // the info tab's window gone with its tab
            Assert.DoesNotContain("BuildingInfoWindow/", game.Screen());

            // the fuel slider dragged half way: 400 of the 800 fuel (stone)
            GameObject.Find("SliderFuel").GetComponent<UISlider>().value = 0.5f;
            // the price slider at its top: 1.3 silver each
            GameObject.Find("SliderCost").GetComponent<UISlider>().value = 1f;
            game.Click("MarketSellWindow/MakeLotPanel/MakeLotButton");
            Assert.True(game.ServerSaid("wrapper 130 "), game.Printed());
            Assert.Matches(@"wrapper 130 \(.*\): 2001 \| null \| \{""require"":\{""silver"":520\},""offer"":\{""stone"":400\}\}\r?\n", game.Printed());
            game.Click("BuildingInfoControl_instance1/ControlCloseButton");
        }
    }
}
