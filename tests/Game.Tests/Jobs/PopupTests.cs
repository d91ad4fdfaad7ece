/*
 * Opens the garrison from the army menu, asks to disband all troops, confirms in the small
 * assistant and checks the request the server received.
 */
using Xunit;

namespace Game.Tests.Jobs
{
    /// <summary>The small assistant's confirmation runs the action it was set with.</summary>
    [Collection("Game")]
    public class PopupTests
    {
        readonly GameFixture game;

        public PopupTests(GameFixture game) { this.game = game; }

        [Fact]
        public void ConfirmingTheDisbandOfTheGarrisonSendsTroopsKill()
        {
            game.Click("ArmyButton");
            game.Click("ArmyInCityButton");
            Assert.True(GameFixture.RunUntil(() => game.Screen().Contains("GarrisonGrid/CityTroopCard_instance1/CountLabel: label \"50\"")), game.Screen());
            game.Click("DisbandAllButton");
            Assert.Contains("AssistantSmallControl_instance1/DescriptionLabel: label \"Disband the troops?\"", game.Screen());
            // The assistant shows no centre button; the confirming one is on the right.
            Assert.DoesNotContain("CenterButtonLabel", game.Screen());

            game.Click("RightShowButton");
            // The request is wrapper 104 listing troop 1 with 50 and troop 9 with 20, after which
            // the assistant is gone.
            Assert.True(game.ServerSaid("wrapper 104 "), game.Printed());
            Assert.Contains("): 2001 | [{\"troop_id\":1,\"count\":50},{\"troop_id\":9,\"count\":20}]", game.Printed());
            Assert.DoesNotContain("AssistantSmallControl", game.Screen());
            game.Click("ControlCloseButton");
        }
    }
}
