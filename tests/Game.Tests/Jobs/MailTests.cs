using Xunit;

namespace Game.Tests.Jobs
{
    /// <summary>The HUD's mail opens the dialogs; a dialog shows the server's mail with its time as a date, marks it read (92), and Send sends SEND_MAIL (90).</summary>
    [Collection("Game")]
    public class MailTests
    {
        readonly GameFixture game;

        public MailTests(GameFixture game) { this.game = game; }

        [Fact]
        public void DialogShowsTheMailAndSendsTheTypedOne()
        {
            game.Click("MailButton");
            game.Click("MailDialogCard_instance1/OpenButton");
            Assert.True(GameFixture.RunUntil(() => game.Screen().Contains("OtherUserMessageCard_instance1/Message: label \"Welcome, neighbour!\"")), game.Screen());
            Assert.Matches(@"OtherUserMessageCard_instance1/TimeLabel: label ""\d\d\.\d\d\.\d{4} \d\d:\d\d""", game.Screen());
            Assert.True(game.ServerSaid("wrapper 92 (session wrapper 1, rk "), game.Printed());
            game.Type("MailUserDialogControl_instance1/ColliderInputMessage", "Hello there");
            game.Click("MailUserDialogControl_instance1/SendButton");
            Assert.True(game.ServerSaid("wrapper 90 (session wrapper 1, rk "), game.Printed());
            Assert.Contains(": 1002 | SGVsbG8gdGhlcmU= (\"Hello there\") |", game.Printed());
            Assert.Contains("ColliderInputMessage: input \"\"", game.Screen());
            game.Click("MailUserDialogControl_instance1/ControlCloseButton");
        }
    }
}
