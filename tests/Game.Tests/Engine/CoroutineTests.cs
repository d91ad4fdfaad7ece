using System.Collections;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;
using Xunit;

namespace Game.Tests.Engine {
    /// <summary>
    /// Every entry carries the frame it was written on, so the tests' expected lists pin down exact
    /// frames.
    /// </summary>
    public class Runner : MonoBehaviour {
        public List<string> log = new List<string>();

        public IEnumerator Waits() {
            log.Add("begin@" + Time.frameCount);
            yield return null;
            log.Add("null@" + Time.frameCount);
            yield return new WaitForSeconds(0.25f);
            log.Add("seconds@" + Time.frameCount);
            yield return Child();
            log.Add("after child@" + Time.frameCount);
            // Scaled time stops here. The realtime wait below must still end, and the test expects
            // it two steps later, when 0.2 s of the step passed to RunFrame has gone past the 0.15
            // s.
            Time.timeScale = 0f;
            yield return new WaitForSecondsRealtime(0.15f);
            log.Add("realtime@" + Time.frameCount);
        }

        IEnumerator Child() {
            yield return null;
            yield return null;
            log.Add("child@" + Time.frameCount);
        }

        public IEnumerator Forever() {
            while (true) {
                log.Add("tick@" + Time.frameCount);
                yield return null;
            }
        }

        void Tick() {
            log.Add("invoke@" + Time.frameCount);
        }
    }

    [Collection("Engine")]
    public class CoroutineTests {
        readonly Runner runner;

        public CoroutineTests() {
            PlayerLoop.Reset();
            runner = new GameObject("R").AddComponent<Runner>();
        }

        [Fact]
        public void YieldsResumeOnTheRightFrame() {
            runner.StartCoroutine(runner.Waits());
            for (int i = 0; i < 12; i++)
                PlayerLoop.RunFrame(0.1f);
            // begin runs at once on frame 0. The 0.25 s wait, begun on frame 1, ends on frame 4
            // (0.3 s). Child's two nulls end on frame 6, and the caller resumes that same frame.
            // The extra frames show that nothing runs after the coroutine ends.
            Assert.Equal(new[] { "begin@0", "null@1", "seconds@4", "child@6", "after child@6", "realtime@8" }, runner.log);
        }

        [Fact]
        public void StopAndDeactivationEndCoroutines() {
            IEnumerator routine = runner.Forever();
            runner.StartCoroutine(routine);
            PlayerLoop.RunFrame(0.1f);
            // Stopping takes the same IEnumerator that was started. The second Forever is ended by
            // SetActive(false), and reactivating does not restart it, hence only three ticks.
            runner.StopCoroutine(routine);
            PlayerLoop.RunFrame(0.1f);
            runner.StartCoroutine(runner.Forever());
            runner.gameObject.SetActive(false);
            PlayerLoop.RunFrame(0.1f);
            runner.gameObject.SetActive(true);
            PlayerLoop.RunFrame(0.1f);
            Assert.Equal(new[] { "tick@0", "tick@1", "tick@2" }, runner.log);
            runner.gameObject.SetActive(false);
            Assert.Null(runner.StartCoroutine(runner.Forever()));
        }

        [Fact]
        public void InvokeRepeatingRunsWhileInactiveUntilCancelled() {
            // First due at 0.15 s, then every 0.2 s. It fires on frame 2 (0.2 s) and on frame 4
            // (0.4 s, past 0.35 s), though the object is inactive by then. After CancelInvoke, the
            // 0.5 s frame adds nothing.
            runner.InvokeRepeating("Tick", 0.15f, 0.2f);
            PlayerLoop.RunFrame(0.1f);
            PlayerLoop.RunFrame(0.1f);
            runner.gameObject.SetActive(false);
            PlayerLoop.RunFrame(0.1f);
            PlayerLoop.RunFrame(0.1f);
            runner.CancelInvoke("Tick");
            PlayerLoop.RunFrame(0.5f);
            Assert.Equal(new[] { "invoke@2", "invoke@4" }, runner.log);
        }

        [Fact]
        public void WorkFromOtherThreadsRunsOnTheMainThreadNextFrame() {
            int mainThread = Thread.CurrentThread.ManagedThreadId;
            int ranOn = -1;
            var other = new Thread(() => PlayerLoop.Post(() => ranOn = Thread.CurrentThread.ManagedThreadId));
            other.Start();
            other.Join();
            // Posted work waits for the next frame, even after the posting thread has ended.
            Assert.Equal(-1, ranOn);
            PlayerLoop.RunFrame(0.1f);
            Assert.Equal(mainThread, ranOn);
        }
    }
}
