using dalbelix.components;
using dalbelix.quest;
using dalbelix.ui.indicators;
using Xunit;

namespace Game.Tests.Jobs
{
    /// <summary>
    /// Games of their own, logged in with another language or as another player (the shared
    /// game of the "Game" collection stays as it is).
    /// </summary>
    [Collection("Logins")]
    public class LoginTests
    {
        /// <summary>The login name of the stand-in server's new player, whose tutorial is not finished.</summary>
        const string NewPlayer = "Newcomer";

        /// <summary>The tutorial's first step shows its assistant, points at the More button and ends at the server; the last points at the lens.</summary>
        [Fact]
        public void NewPlayerIsShownTheTutorialsFirstStep()
        {
            using (GameFixture game = new GameFixture("en_US", NewPlayer))
            {
                Assert.True(GameFixture.RunUntil(() => game.Screen().Contains("AssistantBig_instance1/MessageLabel: label \"Welcome, commander!")),
                    game.Screen());
                Assert.True(game.ServerSaid("NSQ_1t1 | 0"), game.Printed());

                game.Click("AssistantBig_instance1/AcceptButton");
                UIArrowIndicator arrow = Controls.get<UIArrowIndicator>();
                Assert.True(arrow.gameObject.activeInHierarchy && arrow.transform.parent.name == "MoreButton", game.Screen());

                game.Click("MoreButton");
                Assert.True(game.ServerSaid("wrapper 714 "), game.Printed());
                Assert.Matches(@"wrapper 714 \([^)]*\): 100\s", game.Printed());

                // the second step's end points at the attack on the tutorial's monster and ends the tutorial
                game.Click("AssistantBig_instance1/AcceptButton");
                Assert.True(GameFixture.RunUntil(() => game.Screen().Contains("Lens_instance1/Attack/UIArrowIndicator_instance1/Arrow/")), game.Screen());
                Assert.True(game.ServerSaid("wrapper 28 "), game.Printed());
            }
        }

        /// <summary>The token's language picks the texts and the quest file.</summary>
        [Fact]
        public void GermanShowsGermanTextsOnTheHud()
        {
            using (GameFixture game = new GameFixture("de_DE", null))
            {
                Assert.Contains("ProgressCard_instance2/NameLabel: label \"Holzfäller [Stufe 2]\"", game.Screen());
                Assert.NotNull(QuestEventHandler.getQuestByName("SQ_100"));
            }
        }
    }
}
