/*
 * Runs as the clan leader in a game of its own: LeaderFixture passes "Leader" as the login user to
 * GameFixture, and the "Leader" collection shares that one game among these tests. Most tests
 * drive the screen by clicks and read labels from the screen description or requests from the
 * server's printed log, closing the windows they open so the next test starts at the HUD. One test
 * calls the data source directly and checks that an answer for one id leaves the other rows of
 * GameState.user_titles untouched.
 */
using System;
using System.IO;
using dalbelix.communication;
using dalbelix.components;
using dalbelix.data;
using dalbelix.ui.additional_materials;
using Xunit;

namespace Game.Tests.Jobs
{
    /// <summary>The game of the data file's clan leader ("Leader"), chosen by the login token's user.</summary>
    public class LeaderFixture : GameFixture
    {
        /// <summary>
        /// The base constructor disposes the game and fails when the login ends up under another
        /// name than "Leader".
        /// </summary>
        public LeaderFixture() : base("en_US", "Leader") { }
    }

    /// <summary>
    /// This name must match the [Collection("Leader")] below; xUnit then makes one LeaderFixture
    /// for the whole collection and disposes it after its last test.
    /// </summary>
    [CollectionDefinition("Leader")]
    public class LeaderCollection : ICollectionFixture<LeaderFixture>
    {
    }

    /// <summary>As the clan leader: AllianceControl lists the clan's members, news and help queues; a scout report opens with the
    /// troops it saw, a report's resource card names its resource; a map name asked for comes alone.</summary>
    [Collection("Leader")]
    public class LeaderTests
    {
        /// <summary>
        /// Typed as LeaderFixture, so xUnit hands in the collection's shared instance rather than
        /// the "Game" collection's game.
        /// </summary>
        readonly LeaderFixture game;

        public LeaderTests(LeaderFixture game) { this.game = game; }

        [Fact]
        public void AllianceListsTheClansMembersAndNews()
        {
            game.Click("AllianceButton");
            game.Click("AllianceControl_instance1/AllianceMembersButton");
            // Both member cards must show, polled frame by frame; the expected names include the
            // label's colour markup around them.
            Assert.True(GameFixture.RunUntil(() => game.Screen().Contains("AllianceSquadCard_instance1/SquadCard/MemberNameLabel: label \"[64CFCF]Leader[-]\"")
                && game.Screen().Contains("AllianceSquadCard_instance2/SquadCard/MemberNameLabel: label \"[ACACAC]Squire[-]\"")), game.Screen());
            game.Click("AllianceSquadControl_instance1/ControlBackButton");
            game.Click("AllianceControl_instance1/AllianceNewsButton");
            Assert.True(GameFixture.RunUntil(() => game.Screen().Contains("AllianceNewsCard_instance1/NewsLabel: label \"Gather at the north ford tonight.\"")), game.Screen());
            game.Click("AllianceNewsControl_instance1/ControlCloseButton");
            // the help screen's first tab lists the clanmate's queues the answer to 2195 names: help with the first
            game.Click("AllianceButton");
            game.Click("AllianceControl_instance1/AllianceHelpButton");
            Assert.True(GameFixture.RunUntil(() => game.Screen().Contains("AllianceHelpCard_instance1/AccelerateHelp/HelpButton")), game.Screen());
            game.Click("AllianceHelpCard_instance1/AccelerateHelp/HelpButton");
            // ServerSaid keeps running frames for up to ten seconds until request 59 shows in the
            // server's log.
            Assert.True(game.ServerSaid("wrapper 59 "), game.Printed());
            game.Click("AllianceHelpControl_instance1/ControlCloseButton");
        }

        [Fact]
        public void WarBlockPageArrowKeepsThePage()
        {
            game.Click("AllianceButton");
            game.Click("AllianceControl_instance1/AllianceWarBlockButton");
            Assert.True(GameFixture.RunUntil(() => game.Screen().Contains("AllianceWarBlockControl_instance1/PageLabel: label \"1\"")), game.Screen());
            // Console.Error is swapped for this writer so that an error logged by the click can be
            // read afterwards.
            var log = new StringWriter();
            TextWriter console = Console.Error;
            try
            {
                Console.SetError(log);
                // the first tab has one page: the arrow finds no later one
                game.Click("AllianceWarBlockControl_instance1/ArrowNext");
            }
            finally
            {
                // Restored in finally, so that a failing Click still leaves later tests writing to
                // the real error stream.
                Console.SetError(console);
            }
            // With no error logged and the label still on page 1, the arrow was a no-op.
            Assert.DoesNotContain("Error: Click AllianceWarBlockControl : ArrowNext", log.ToString());
            Assert.Contains("AllianceWarBlockControl_instance1/PageLabel: label \"1\"", game.Screen());
            game.Click("AllianceWarBlockControl_instance1/ControlCloseButton");
        }

        [Fact]
        public void NameDataSourceAnswersOnlyTheAskedId()
        {
            // The login's title rows must have arrived first, or a late answer could overwrite the
            // edits below.
            Assert.True(GameFixture.RunUntil(() => GameState.user_titles.ContainsKey(1003)), game.Printed());
            // Removing 1002 gives the wait below something to detect: only the new answer can put
            // it back.
            GameState.user_titles.Remove(1002);
            // A title only the client holds: an answer with the whole collection would replace it.
            GameState.user_titles[1003] = 7;
            MyConn.GetData(DALBELIXDataSources.UserTitles, 1002);
            Assert.True(GameFixture.RunUntil(() => GameState.user_titles.ContainsKey(1002)), game.Printed());
            // 1002 comes back with title 2 while 1003 keeps the client's 7.
            Assert.Equal((2, 7), (GameState.user_titles[1002], GameState.user_titles[1003]));
        }

        [Fact]
        public void ScoutReportOpensWithTheScoutedTroops()
        {
            game.Click("MailButton");
            game.Click("MailDialogControl_instance1/Tab_2");
            Assert.True(GameFixture.RunUntil(() => game.Screen().Contains("MailReportCard_instance1/OpenButton")), game.Screen());
            game.Click("MailReportCard_instance1/OpenButton");
            Assert.True(GameFixture.RunUntil(() => game.Screen().Contains("ReportScoutingUnitCard_instance1/ItemName: label \"Spearman\"")
                && game.Screen().Contains("ReportScoutingUnitCard_instance1/Count: label \"40\"")), game.Screen());
            game.Click("ReportsControl_instance1/ControlCloseButton");
        }

        [Fact]
        public void ResourceCardShowsTheResourcesNameAndCount()
        {
            // The card is built and shown directly, without a window; one frame (Run(0)) lets its
            // labels draw.
            MaterialAndRuneCard card = Controls.get<MaterialAndRuneCard>().SetResource(1, 5);
            card.ShowControl();
            game.Run(0);
            // The screen is read before RemoveControl, which takes the card out of the
            // description.
            string screen = game.Screen();
            card.RemoveControl();
            Assert.Contains("MaterialAndRuneCard_instance1/MaterialNameLabel: label \"Plastic\"", screen);
            Assert.Contains("MaterialAndRuneCard_instance1/MaterialCountLabel: label \"x5\"", screen);
        }
    }
}
