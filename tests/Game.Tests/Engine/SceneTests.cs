/*
 * Builds a small scene of the game's own components and steps it through PlayerLoop frame by
 * frame. It checks that a publish queued for the Recorder is held over three 0.04-second frames
 * and delivered once on the fourth, and that the queue is then empty. It also checks that the
 * NetLoop ticker runs once per frame, and that deactivating the Controls object clears
 * Controls.instance.
 */
using System.Collections.Generic;
using dalbelix.communication;
using dalbelix.components;
using dalbelix.data;
using UnityEngine;
using Xunit;

namespace Game.Tests.Engine {
    /// <summary>A scene of the game's own scripts run by the player loop.</summary>
    [Collection("Engine")]
    public class SceneTests {
        public SceneTests() {
            PlayerLoop.Reset();
            Recorder.log.Clear();
        }

        [Fact]
        public void GameScriptsRunThroughThePlayerLoop() {
            var controls = new GameObject("Controls").AddComponent<Controls>();
            new GameObject("DALBELIXSender").AddComponent<DALBELIXSender>();
            var receiver = new GameObject("Receiver").AddComponent<Recorder>();
            int ticks = 0;
            NetLoop.AddTicker(() => ticks++);
            DALBELIXPublisher.instance.PublishMessages[receiver] = new HashSet<string> { "Ping" };
            // The log is cleared again so that anything logged while the objects were being
            // created cannot be counted by the frame assertions.
            Recorder.log.Clear();

            // OnEnable read the prefab list, which the loader gives as empty, not null
            Assert.Same(controls, Controls.instance);
            for (int i = 0; i < 3; i++)
                PlayerLoop.RunFrame(0.04f);
            Assert.DoesNotContain("Receiver.Ping", Recorder.log);
            PlayerLoop.RunFrame(0.04f);
            Assert.Single(Recorder.log, "Receiver.Ping");
            Assert.Empty(DALBELIXPublisher.instance.PublishMessages);
            Assert.Equal(4, ticks);

            controls.gameObject.SetActive(false);
            Assert.Null(Controls.instance);
        }
    }
}
