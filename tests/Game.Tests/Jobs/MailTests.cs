using System.Linq;
using com.synelix.proto;
using dalbelix.data;
using Xunit;

namespace Game.Tests.Jobs
{
    /// <summary>The HUD's mail opens the dialogs; a dialog shows the server's mail with its time as a date, marks it read (92), and Send sends SEND_MAIL (90); an attack report sums its battles' materials of one Id, the same on each opening.</summary>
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

        [Fact]
        public void ReportMaterialsSumTheSameOnEachOpening()
        {
            // a copy of the attack report, the newest (the list's first), under an id the server's answers leave alone
            UserReportRecord report = UserReportRecord.Deserialize(GameState.userReports[8001].toByteArray());
            report.Time = GameState.userReports.Values.Max(r => r.Time) + 1;
            BattleRecord second = BattleRecord.Deserialize(report.BattleRecords[0].toByteArray());
            report.BattleRecords[0].ReceivedMaterials.Add(new BattleReceivedMaterials { Id = 1, MaterialCount = 3 });
            second.ReceivedMaterials.Add(new BattleReceivedMaterials { Id = 1, MaterialCount = 4 });
            report.BattleRecords.Add(second);
            GameState.userReports[8101] = report;
            for (int i = 0; i < 2; i++)
            {
                game.Click("MailButton");
                game.Click("MailDialogControl_instance1/Tab_2");
                Assert.True(GameFixture.RunUntil(() => game.Screen().Contains("MailReportCard_instance1/OpenButton")), game.Screen());
                game.Click("MailReportCard_instance1/OpenButton");
                Assert.True(GameFixture.RunUntil(() => game.Screen().Contains("ReportsControl_instance1")), game.Screen());
                Assert.Contains("MaterialAndRuneCard_instance1/MaterialCountLabel: label \"x7\"", game.Screen());
                game.Click("ReportsControl_instance1/ControlCloseButton");
            }
            GameState.userReports.Remove(8101);
        }
    }
}
