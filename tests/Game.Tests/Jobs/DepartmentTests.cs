/*
 * Taps the castle, building 3001, opens its headquarters tab and waits for the department cards.
 * Choosing the first card, Library, shows its cost, and its build button sends request 60; the
 * info window is closed at the end.
 */
using dalbelix.animation;
using dalbelix.controllers;
using Xunit;

namespace Game.Tests.Jobs
{
    /// <summary>The headquarters' departments tab lists the server's rooms; a chosen room is built (ROOM_START 60).</summary>
    [Collection("Game")]
    public class DepartmentTests
    {
        readonly GameFixture game;

        public DepartmentTests(GameFixture game) { this.game = game; }

        [Fact]
        public void DepartmentsTabBuildsTheChosenRoom()
        {
            // a tap on the castle 3001, the headquarters (type 19)
            CityMapController city = CityMapController.getInstance();
            ObjectPosition castle = city.getObjectPositionByCityBuildingId(3001);
            // TransformPoint maps the building's position in the map's local space to the world
            // point that is tapped.
            game.Tap(city.touchController, city.transform.TransformPoint(castle.Pos));
            Assert.Contains("BuildingInfoControl_instance1/Title: label \"Castle\"", game.Screen());
            Assert.Contains("BuildingInfoControl_instance1/BuildingInfoWindow/NameLabel: label \"Castle\"", game.Screen());
            Assert.DoesNotContain("BuildingDestroyButton", game.Screen());
            game.Click("TabHeadquarters");
            Assert.True(GameFixture.RunUntil(() => game.Screen().Contains("DepartmentBuyCard_instance1/NameLabel: label \"Library\"")), game.Screen());

            game.Click("DepartmentBuyCard_instance1/BackgroundSelected");
            Assert.Contains("DepartmentDetailsWindow/PlasticCount: label \"100/1.2K\"", game.Screen());
            game.Click("DepartmentsWindow (1)/BuildDepartmentButton");
            // room 1 of type 1 in city 2001, for resources (0)
            Assert.True(game.ServerSaid("wrapper 60 "), game.Printed());
            // The pattern pins the whole request line up to its line end, so an extra or missing
            // field fails the match.
            Assert.Matches(@"wrapper 60 \(.*\): 2001 \| 1 \| 1 \| 0\r?\n", game.Printed());
            game.Click("BuildingInfoControl_instance1/ControlCloseButton");
        }
    }
}
