/*
 * Loads quest text through Load, sends events through QuestHelper.generateQuestEvent, and judges
 * the results by the object names in QuestHelper.unBlockedObjects, which the
 * unblockmapobjectbyname do-function fills. The quest table and that list are static, so Load
 * clears both before every reload; otherwise one test's quests and results would carry into the
 * next. QuestHelpTests drives the game UI instead. DailyQuestTests builds FlatBuffers rows by hand
 * and checks their sort order, finished state and award parsing.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using dalbelix;
using dalbelix.data;
using dalbelix.data.model;
using dalbelix.quest;
using Google.FlatBuffers;
using UnityEngine;
using Xunit;

namespace Game.Tests.Jobs
{
    /// <summary>Quest text parsed into blocks, conditions evaluated on quest events, do-functions run.</summary>
    [Collection("Engine")]
    public class QuestTests
    {
        /// <summary>Loads a quest text as the engine's quest file, with the scene's QuestHelper in place.</summary>
        public static void Load(string quests)
        {
            new GameObject("QuestHelper").AddComponent<QuestHelper>();
            // Runs one frame so the new component's start-up happens before any quests are loaded.
            PlayerLoop.RunFrame();
            QuestEventHandler.questById.Clear();
            QuestHelper.unBlockedObjects.Clear();
            // The text is read as a UTF-8 stream, the same way as the engine's quest file.
            QuestEventHandler.reloadQuestsFromFile(new MemoryStream(Encoding.UTF8.GetBytes(quests)));
        }

        [Fact]
        public void BuildEventFinishesTheQuestAndTheQuestAfterIt()
        {
            // Q_BUILD's condition needs a building event with P2 equal to 9 and P3 at least 2. It
            // counts toward clause 1 and ends the quest. Q_NEXT needs Q_BUILD finished and its own
            // variable gold to be at least 100.
            Load("QUEST\nNAME = Q_BUILD\nCLAUSE1 = Build the barracks\nCLAUSE1NEED = 1\n" +
                 "CONDITION\nNAME = built\nNEED = [EVENT_BUILDING;BUILDING_END_BUILD;P2=9 & P3>=2]\n" +
                 "DO = unblockmapobjectbyname(\"Barracks\")\nCLAUSE = 1\nENDFLAG = true\nENDCOND\nENDQUEST\n" +
                 "QUEST\nNAME = Q_NEXT\nCONDITION\nNAME = after\nNEED = (Q_BUILD) && (*gold>=100*)\n" +
                 "DO = unblockmapobjectbyname(\"Market\")\nENDCOND\nENDQUEST\n");
            QCQuestBlock build = QuestEventHandler.getQuestByName("Q_BUILD");
            Assert.Equal("Build the barracks", build.getClauses()[0]);
            // With gold at 150 the second operand holds, so Q_NEXT waits only on Q_BUILD.
            QuestEventHandler.getQuestByName("Q_NEXT").setVariable("gold", 150);

            // Here P3 is 1, which fails P3>=2, so nothing is unblocked yet.
            QuestHelper.generateQuestEvent(QuestType.IMPROVE, QuestAction.BUILD, "9", "1");
            Assert.Empty(QuestHelper.unBlockedObjects);
            // Here P3 is 2, which finishes Q_BUILD. Q_NEXT fires on the same event, after it,
            // which gives the order Barracks then Market.
            QuestHelper.generateQuestEvent(QuestType.IMPROVE, QuestAction.BUILD, "9", "2");

            Assert.True(build.isAccomplishment());
            Assert.Equal(1, build.getClausesFinished()[0]);
            Assert.Equal(new[] { "Barracks", "Market" }, QuestHelper.unBlockedObjects);
        }

        /// <summary>
        /// Every case is weighed against one building event with P2 "9" and P3 "2". P3&gt;2 fails
        /// because 2 is not above 2. P3&lt;3 carries the second case. An empty action or a quoted
        /// "9" still matches. EVENT_SCIENCE is the wrong type. In the last two cases a later
        /// operand carries the result.
        /// </summary>
        [Theory]
        [InlineData("[EVENT_BUILDING;BUILDING_END_BUILD;P2=9 & P3>2]", false)]
        [InlineData("[EVENT_BUILDING;BUILDING_END_BUILD;P2=1 | P3<3]", true)]
        [InlineData("[EVENT_BUILDING;;P2=\"9\"]", true)]
        [InlineData("[EVENT_SCIENCE;;P2=9]", false)]
        [InlineData("[EVENT_BUILDING;BUILDING_END_BUILD;P2!=9] || {!other}", true)]
        [InlineData("[EVENT_BUILDING;BUILDING_END_BUILD;P2=1 & P3>2 | P2=9]", true)]
        public void NeedIsWeighedAgainstTheEvent(string need, bool fires)
        {
            Load("QUEST\nNAME = Q\nCONDITION\nNAME = c\nNEED = " + need + "\nDO = unblockmapobjectbyname(\"X\")\nENDCOND\nENDQUEST\n");
            QuestHelper.generateQuestEvent(QuestType.IMPROVE, QuestAction.BUILD, "9", "2");
            Assert.Equal(fires, QuestHelper.unBlockedObjects.Contains("X"));
        }

        [Fact]
        public void SubNeedQueuedWhileNoEventIsHandledLeavesTheNextEventWhole()
        {
            // Q_HOLD's always-true condition starts a sustained block, and its release on the
            // building event stops the block and ends the quest. Q_WAIT's NEED waits for a science
            // event, while its SUBNEED does the unblocking.
            Load("QUEST\nNAME = Q_HOLD\nCONDITION\nNAME = hold\nNEED = true\nDO = startsustainedblock()\nENDCOND\n" +
                 "CONDITION\nNAME = release\nNEED = [EVENT_BUILDING;BUILDING_END_BUILD;P2=9]\nDO = stopsustainedblock()\nENDFLAG = true\nENDCOND\nENDQUEST\n" +
                 "QUEST\nNAME = Q_WAIT\nCONDITION\nNAME = c\nNEED = [EVENT_SCIENCE;;P2=9]\nSUBNEED = true || [EVENT_BUILDING;;P2=9]\n" +
                 "SUBDO = unblockmapobjectbyname(\"X\")\nENDCOND\nENDQUEST\n");
            // This single event must both release the block and run the queued sub-need. X then
            // appears exactly once, and no quest is left current.
            QuestHelper.generateQuestEvent(QuestType.IMPROVE, QuestAction.BUILD, "9", "2");
            Assert.Equal(new[] { "X" }, QuestHelper.unBlockedObjects);
            Assert.Null(QuestEventHandler.currentQuest);
        }
    }

    /// <summary>A quest's Help opens its window with the arrow on the quest's button.</summary>
    [Collection("Game")]
    public class QuestHelpTests
    {
        readonly GameFixture game;

        public QuestHelpTests(GameFixture game) { this.game = game; }

        [Fact]
        public void BarracksQuestHelpPointsAtBuildButton()
        {
            // The second quest card in the list.
            game.Click("QuestLineCard_instance2/IconFrame");
            Assert.Contains("QuestsDetailControl_instance1/Title: label \"Stronger barracks\"", game.Screen());
            game.Click("QuestsDetailControl_instance1/HelpButton");
            Assert.True(GameFixture.RunUntil(() => game.Screen().Contains("BuyPanel/BuildButton/UIArrowIndicator_instance1/Arrow/")), game.Screen());
            // The help window opens the building's info window, so that is the one closed.
            game.Click("BuildingInfoControl_instance1/ControlCloseButton");
        }
    }

    /// <summary>Daily quests in finish order, finished by the server clock, with their awards.</summary>
    [Collection("Engine")]
    public class DailyQuestTests
    {
        /// <summary>
        /// Builds a single UserDailyQuest table in its own buffer.
        /// </summary>
        static UserDailyQuest Quest(int finishTime, int duration, string award = "{}")
        {
            var b = new FlatBufferBuilder(128);
            StringOffset text = b.CreateString(award);
            UserDailyQuest.StartUserDailyQuest(b);
            UserDailyQuest.AddAward(b, text);
            UserDailyQuest.AddDuration(b, duration);
            UserDailyQuest.AddFinishTime(b, finishTime);
            b.Finish(UserDailyQuest.EndUserDailyQuest(b).Value);
            var row = new UserDailyQuest();
            // A finished FlatBuffers buffer begins with the root table's offset, relative to the
            // buffer's current position, so the row is bound at that offset plus the position.
            row.__init(b.DataBuffer.GetInt(b.DataBuffer.Position) + b.DataBuffer.Position, b.DataBuffer);
            return row;
        }

        [Fact]
        public void QuestsSortByFinishTimeThenDurationAndListTheirAwards()
        {
            int now = (int)GameState.currentServerTime;
            UserDailyQuest done = Quest(now - 10, 600, "{\"premium_items\":[5,6],\"runes\":{\"12\":3},\"gold\":100}");
            UserDailyQuest running = Quest(now + 100, 600), idleShort = Quest(0, 300), idleLong = Quest(0, 900);
            var list = new List<UserDailyQuest> { idleLong, running, idleShort, done };
            // Rows whose finish time is 0 sort after the timed ones, and ties go by the shorter
            // duration, as the 300 before the 900 shows.
            list.Sort(UserDailyQuestHelper.CompareUserDailyQuestsByFinishTime);

            Assert.Equal(new[] { now - 10, now + 100, 0, 0 }, list.Select(q => q.FinishTime));
            Assert.Equal(300, list[2].Duration);
            // Only a finish time already past counts as finished; a future time or 0 does not.
            Assert.Equal(new[] { true, false, false }, new[] { done, running, idleShort }.Select(q => q.IsFinished()));
            List<UserDailyQuestAward> awards = done.GetAwards();
            // Each of the two premium item ids becomes its own award with count 1. The runes map
            // gives count 3 and gold gives 100, in the JSON's order.
            Assert.Equal(new[] { "premium_items 1", "premium_items 1", "runes 3", "gold 100" }, awards.Select(a => a.type + " " + a.GetCount()));
            Assert.Equal(CommonConstants.Resources.resourceByStaticNames["gold"], awards[3].resourceId);
        }
    }
}
