/*
 * Reaches the rename window through More and the city profile, then types a name and presses
 * Change. It checks that request 42 carries city 2001 and the name in Base64, that the
 * confirmation message appears, and that the rename window is gone.
 */
using Xunit;

namespace Game.Tests.Jobs
{
    /// <summary>The city profile's rename opens CityChangeNameControl; with the patent held, Change sends CITY_CHANGE_NAME (42).</summary>
    [Collection("Game")]
    public class CityRenameTests
    {
        readonly GameFixture game;

        public CityRenameTests(GameFixture game) { this.game = game; }

        [Fact]
        public void ChangeSendsTheTypedNameForTheOwnCity()
        {
            game.Click("MoreButton");
            game.Click("MoreControl_instance1/CityButton");
            game.Click("CityProfile_instance1/RenameButton");
            Assert.Contains("CityChangeNameControl_instance1/CountItemsLabel: label \"Items: 1\"", game.Screen());
            game.Type("CityChangeNameControl_instance1/ColliderInputNameLabel", "Harbour");
            game.Click("CityChangeNameControl_instance1/ChangeButton");
            Assert.True(game.ServerSaid("wrapper 42 (session wrapper 1, rk "), game.Printed());
            // The printed request shows the Base64 of the name followed by its decoded text in
            // quotes.
            Assert.Contains(": 2001 | SGFyYm91cg== (\"Harbour\")", game.Printed());
            Assert.True(GameFixture.RunUntil(() => game.Screen().Contains("The city is now called Harbour")), game.Screen());
            Assert.DoesNotContain("CityChangeNameControl", game.Screen());
            // The profile stays open after the rename, so it is closed here to hand the shared
            // game on with its HUD.
            game.Click("CityProfile_instance1/ControlCloseButton");
        }
    }
}
