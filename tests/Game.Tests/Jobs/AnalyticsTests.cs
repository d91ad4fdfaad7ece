/*
 * Covers two things. First, a BackendMessage built with a header and the tutorial-finish flag
 * comes back from its bytes with the same values, and unset fields report absent. Second, a
 * SELF_BUILDING_START notification about an Academy registered in GameStateStatic.buildingsDict
 * writes tracking event 9 to the console. The second test restores Console.Out and removes its
 * building in finally, so other tests in the Engine collection see neither.
 */
using System;
using System.IO;
using dalbelix.communication;
using dalbelix.data;
using dalbelix.data.model;
using dalbelix.integration;
using Google.FlatBuffers;
using Xunit;

namespace Game.Tests.Jobs
{
    /// <summary>A platform message written and read back; a tracked event reaching the log.</summary>
    [Collection("Engine")]
    public class AnalyticsTests
    {
        [Fact]
        public void BackendMessageKeepsItsHeaderAndSetFields()
        {
            byte[] bytes = BackendMessage.newBuilder()
                .setHeader(new MessageHeader { MessageId = 7, Status = MessageProcessingStatus.sent })
                .setReportTutorialFinish(true).toByteArray();
            BackendMessage got = BackendMessage.fromByteArray(bytes);
            Assert.Equal((7, MessageProcessingStatus.sent), (got.getHeader().MessageId, got.getHeader().Status));
            Assert.True(got.getReportTutorialFinish());
            Assert.False(got.hasSendFacebook());
        }

        [Fact]
        public void AcademyUpgradeStartIsTracked()
        {
            var b = new FlatBufferBuilder(64);
            b.StartTable(30);
            Building.AddId(b, 31); Building.AddFType(b, BuildingType.Academy); Building.AddLevel(b, 6);
            b.Finish(b.EndTable());
            var academy = new Building();
            // Finish stores the root offset at the buffer's position; adding that position gives
            // the table's start, which is what __init needs.
            academy.__init(b.DataBuffer.GetInt(b.DataBuffer.Position) + b.DataBuffer.Position, b.DataBuffer);
            GameStateStatic.buildingsDict[31] = academy;
            var log = new StringWriter();
            TextWriter console = Console.Out;
            Console.SetOut(log);
            try
            {
                // The third param, 31, is the id under which the academy was just registered.
                ServerNotification.raiseNotificationMessage("{\"type\":" + (int)NotificationType.SELF_BUILDING_START + ",\"params\":[0,0,31]}");
            }
            finally
            {
                Console.SetOut(console);
                GameStateStatic.buildingsDict.Remove(31);
            }
            Assert.Contains("[TrackingHelper] event 9", log.ToString());
        }
    }
}
