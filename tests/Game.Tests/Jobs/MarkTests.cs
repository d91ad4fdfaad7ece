/*
 * Drives the game through the shared GameFixture: clicks open the marks window and switch its
 * tabs, and each check reads either the screen dump or the printed traffic. The first test edits a
 * server-listed mark and checks request 201 and that the edit window closes. The second changes
 * the player's city row in the fixture server's store, re-requests it with MyConn.GetData, and
 * waits until GameState.selfCity carries the new name.
 */
using System.Linq;
using dalbelix.communication;
using dalbelix.data;
using Xunit;

namespace Game.Tests.Jobs
{
    /// <summary>A mark from the server's list is renamed through MarkAddControl: request 201 with the cell and the Base64 title;
    /// a city changed while the marks tab is open shows changed on the cities tab.</summary>
    [Collection("Game")]
    public class MarkTests
    {
        readonly GameFixture game;

        public MarkTests(GameFixture game) { this.game = game; }

        [Fact]
        public void RenamingAMarkSendsRequest201()
        {
            game.Click("MoreButton");
            game.Click("AllMarksButton");
            game.Click("MarksControl_instance1/Tab_3");
            Assert.Contains("MarkCard_instance1/NameLabel: label \"Lookout\"", game.Screen());
            game.Click("MarkCard_instance1/EditButton");
            Assert.Contains("MarkAddControl_instance1/CoordsLabel: label \"45 / 49\"", game.Screen());
            game.Type("ColliderInputNameLabel", "Camp");
            game.Click("AddMarkButton");
            Assert.True(game.ServerSaid("wrapper 201 (session wrapper 1, rk "), game.Printed());
            // The request's fields: the mark's cell, the typed title in Base64, then the icon
            // name.
            Assert.Contains(": 490045 | Q2FtcA== (\"Camp\") | icon_global_tile_empty_sm", game.Printed());
            Assert.DoesNotContain("MarkAddControl", game.Screen());
            game.Click("MarksControl_instance1/ControlCloseButton");
        }

        [Fact]
        public void CityRenamedWhileOnTheMarksTabShowsRenamedOnTheCitiesTab()
        {
            game.Click("MoreButton");
            game.Click("AllMarksButton");
            game.Click("MarksControl_instance1/Tab_2");
            game.Click("MarksControl_instance1/Tab_3");
            // First throws if the store has no row for the player's city.
            var city = game.server.store.Rows(DALBELIXDataSources.City).First(c => (int)c["Id"] == GameState.selfCityId);
            city["Name"] = "Harbour";
            MyConn.GetData(DALBELIXDataSources.City, GameState.selfCityId);
            Assert.True(GameFixture.RunUntil(() => GameState.selfCity.Name == "Harbour"), game.Printed());
            // the marks window hears of it while its marks tab is shown
            game.Run(1);
            game.Click("MarksControl_instance1/Tab_1");
            // The snapshot is taken before the second rename, so the check at the end sees only
            // the name picked up while tab 3 was shown.
            string screen = game.Screen();
            // Sets the city back to the name that PushTests' notification text names.
            city["Name"] = "Stand-in Keep";
            MyConn.GetData(DALBELIXDataSources.City, GameState.selfCityId);
            Assert.True(GameFixture.RunUntil(() => GameState.selfCity.Name == "Stand-in Keep"), game.Printed());
            game.Click("MarksControl_instance1/ControlCloseButton");
            Assert.Contains("CityRecord_instance1/Name: label \"Harbour\"", screen);
        }
    }
}
