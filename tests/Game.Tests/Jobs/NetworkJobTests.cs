/*
 * Runs the game's connection against a fake websocket with no server behind it. The fixture
 * answers the client's handshake and lets tests push server events as MessagePack frames. Each
 * test then reads what the client sent or what a pushed event changed in game state. One fixture
 * serves the whole class, and its Dispose puts the connection and language back.
 */
using System;
using System.Diagnostics;
using dalbelix.communication;
using dalbelix.communication.scclient;
using dalbelix.data;
using dalbelix.quest;
using Game.Tests.Network;
using MessagePack;
using UnityEngine;
using Xunit;

namespace Game.Tests.Jobs
{
    /// <summary>
    /// The connection authenticated on a fake server side with a PlayMode token for server 5 in
    /// German, as the platform hands it.
    /// </summary>
    public class PlayModeFixture : IDisposable
    {
        public readonly FakeWs ws = new FakeWs();
        /// <summary>
        /// Field initializers run before the constructor body, so this holds the language from
        /// before the token's de_DE; Dispose restores it.
        /// </summary>
        readonly string language = Localization.language;

        public PlayModeFixture()
        {
            PlayerLoop.Reset();
            new GameObject("GameState").AddComponent<GameState>();
            string token = "{\"sub\":\"u1\",\"server_id\":5,\"wrapper_id\":7,\"token_type\":2,\"lang\":\"de_DE\",\"server_urls\":[\"ws://server.test/\"]}";
            ScSocket.wsFactory = ws;
            // The platform's Login call is answered through its callback with 0 and the token.
            synelix.ExternalInterface.SetHandler((method, args, cb, async) => { if (method == "Login") cb(0, token); });
            MyConn.Shutdown();
            // Clearing the singleton makes instance() below build a new connection on the fake
            // socket.
            typeof(MyConn).GetField("_instance", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
            MyConn.instance();
            ws.Open();
            int o = 0, n;
            // o walks the first sent frame and n takes each read's byte length: the array header
            // and first integer are skipped, and the second integer is the handshake's id.
            MessagePackBinary.ReadArrayHeader(ws.sent[0], o, out n); o += n;
            MessagePackBinary.ReadInt32(ws.sent[0], o, out n); o += n;
            int handshakeId = MessagePackBinary.ReadInt32(ws.sent[0], o, out n);
            // The answer echoes that id with -7 and a two-element payload of "sid" and true.
            ws.Receive(CodecTests.Frame(new object[] { -1, handshakeId, -7 }, (b, p) =>
            {
                p += MessagePackBinary.WriteArrayHeader(ref b, p, 2);
                p += MessagePackBinary.WriteString(ref b, p, "sid");
                p += MessagePackBinary.WriteBoolean(ref b, p, true);
                MessagePackBinary.FastResize(ref b, p);
                return b;
            }));
        }

        public delegate int Writer(ref byte[] b, int p);

        /// <summary>
        /// Pushes a server event of the given name and type; payload writes its body at p and
        /// returns how many bytes it wrote.
        /// </summary>
        public void Receive(string eventName, int type, Writer payload)
        {
            ws.Receive(CodecTests.Frame(new object[] { -5, null, eventName, type }, (b, p) =>
            {
                p += payload(ref b, p);
                MessagePackBinary.FastResize(ref b, p);
                return b;
            }));
        }

        public void Dispose()
        {
            MyConn.Shutdown();
            typeof(MyConn).GetField("_instance", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
            synelix.ExternalInterface.SetHandler(null);
            Localization.language = language;
            PlayerLoop.Reset();
        }
    }

    [Collection("Network")]
    public class NetworkJobTests : IClassFixture<PlayModeFixture>
    {
        readonly PlayModeFixture f;

        public NetworkJobTests(PlayModeFixture f) { this.f = f; }

        /// <summary>The 5-second timer asks get_time; the answer sets server 5's clock.</summary>
        [Fact]
        public void GetTimeAnswerSetsTheServerClock()
        {
            int requestId = -1;
            double sentAt = 0;
            Stopwatch sw = Stopwatch.StartNew();
            while (requestId < 0 && sw.Elapsed.TotalSeconds < 10)
            {
                // Frames run until the client's timer has sent the request, for at most 10
                // seconds.
                PlayerLoop.RunFrame();
                System.Threading.Thread.Sleep(20);
                foreach (byte[] frame in f.ws.sent)
                {
                    int o = 0, n;
                    MessagePackBinary.ReadArrayHeader(frame, o, out n); o += n;
                    MessagePackBinary.ReadInt32(frame, o, out n); o += n;
                    // After the header and first integer, one whole element of any type is
                    // skipped; only frames whose next value is the integer 0x17 are read further.
                    o += MessagePackBinary.ReadNextBlock(frame, o);
                    if (MessagePackBinary.GetMessagePackType(frame, o) != MessagePackType.Integer || MessagePackBinary.ReadInt32(frame, o, out n) != 0x17)
                        continue;
                    o += n;
                    MessagePackBinary.ReadInt32(frame, o, out n); o += n;
                    MessagePackBinary.ReadArrayHeader(frame, o, out n); o += n;
                    // The request's body array starts with its id and the client's send time; each
                    // matching frame overwrites both, so the last one wins.
                    requestId = MessagePackBinary.ReadInt32(frame, o, out n); o += n;
                    sentAt = MessagePackBinary.ReadDouble(frame, o, out n);
                }
            }
            Assert.True(requestId > 0, "no get_time request");

            // The answer claims a server clock 1000 ahead of the local one, so server 5's offset
            // should come out at 1000, within a margin of one.
            double serverNow = ServerTime.UtcNow + 1000;
            f.Receive("get_time", -3, (ref byte[] b, int p) =>
            {
                int s = p;
                p += MessagePackBinary.WriteArrayHeader(ref b, p, 2);
                p += MessagePackBinary.WriteInt32(ref b, p, requestId);
                p += MessagePackBinary.WriteArrayHeader(ref b, p, 2);
                p += MessagePackBinary.WriteDouble(ref b, p, sentAt);
                p += MessagePackBinary.WriteDouble(ref b, p, serverNow);
                return p - s;
            });
            Assert.InRange(new ServerTime().getUtcNow(5) - ServerTime.UtcNow, 999.0, 1001.0);
        }

        /// <summary>An m# notification of a science started reaches the quest engine as its event.</summary>
        [Fact]
        public void ScienceStartNotificationRaisesItsQuestEvent()
        {
            // A one-quest file whose condition waits for a science-start event with P5 equal to 12
            // and then unblocks the object named Lab.
            QuestTests.Load("QUEST\nNAME = Q\nCONDITION\nNAME = c\nNEED = [EVENT_SCIENCE;SCIENCE_START_RESEARCH;P5=12]\n" +
                            "DO = unblockmapobjectbyname(\"Lab\")\nENDCOND\nENDQUEST\n");
            string push = "m#{\"type\":" + (int)NotificationType.SELF_SCIENCE_START + ",\"params\":[12]}";
            // The notification travels as a string in a push_data event of type -6; the test
            // expects its parameter 12 to meet the condition.
            f.Receive("push_data", -6, (ref byte[] b, int p) => MessagePackBinary.WriteString(ref b, p, push));
            Assert.Contains("Lab", QuestHelper.unBlockedObjects);
        }

        /// <summary>The token's locale sets the game's language and with it the quest file.</summary>
        [Fact]
        public void TokenLocaleChoosesLanguageAndQuestFile()
        {
            Assert.Equal("German", Localization.language);
            Assert.Equal("quests_mobile_de_DE", QuestHelper.getQuestFilePath());
            // The language made from fa_FA is expected to take the ru_RU quest file.
            Localization.language = "fa_FA".Language().ToString();
            Assert.Equal("quests_mobile_ru_RU", QuestHelper.getQuestFilePath());
        }
    }
}
