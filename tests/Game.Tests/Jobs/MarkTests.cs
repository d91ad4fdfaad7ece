using Xunit;

namespace Game.Tests.Jobs
{
    /// <summary>A mark from the server's list is renamed through MarkAddControl: request 201 with the cell and the Base64 title.</summary>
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
            // The mark "Lookout" is listed under Tab_3.
            game.Click("MarksControl_instance1/Tab_3");
            Assert.Contains("MarkCard_instance1/NameLabel: label \"Lookout\"", game.Screen());
            game.Click("MarkCard_instance1/EditButton");
            Assert.Contains("MarkAddControl_instance1/CoordsLabel: label \"45 / 49\"", game.Screen());
            game.Type("ColliderInputNameLabel", "Camp");
            game.Click("AddMarkButton");
            // Request 201 must go out in session wrapper 1.
            Assert.True(game.ServerSaid("wrapper 201 (session wrapper 1, rk "), game.Printed());
            // The cell of the mark shown at 45 / 49, the title in Base64 with its text, and the
            // icon name.
            Assert.Contains(": 490045 | Q2FtcA== (\"Camp\") | icon_global_tile_empty_sm", game.Printed());
            // The window closes as soon as the request is sent, without waiting for an answer.
            Assert.DoesNotContain("MarkAddControl", game.Screen());
            game.Click("MarksControl_instance1/ControlCloseButton");
        }
    }
}
