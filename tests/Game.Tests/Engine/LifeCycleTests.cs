using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Game.Tests.Engine {
    /// <summary>Records the messages the engine sends it, in order.</summary>
    public class Recorder : MonoBehaviour {
        /// <summary>
        /// Shared by every Recorder. Each entry is prefixed with the object's name so tests can
        /// tell objects apart.
        /// </summary>
        public static List<string> log = new List<string>();

        void Awake() { log.Add(name + ".Awake"); }
        void OnEnable() { log.Add(name + ".OnEnable"); }
        void Start() { log.Add(name + ".Start"); }
        void Update() { log.Add(name + ".Update"); }
        void LateUpdate() { log.Add(name + ".LateUpdate"); }
        void OnDisable() { log.Add(name + ".OnDisable"); }
        void OnDestroy() { log.Add(name + ".OnDestroy"); }
        void Ping() { log.Add(name + ".Ping"); }
    }

    [Collection("Engine")]
    public class LifeCycleTests {
        public LifeCycleTests() {
            PlayerLoop.Reset();
            Recorder.log.Clear();
        }

        [Fact]
        public void MessagesComeInUnityOrder() {
            var go = new GameObject("A");
            go.AddComponent<Recorder>();
            // On an active object, Awake and OnEnable come inside AddComponent. Start waits for
            // the first frame and comes before that frame's Update.
            Assert.Equal(new[] { "A.Awake", "A.OnEnable" }, Recorder.log);
            PlayerLoop.RunFrame(0.1f);
            PlayerLoop.RunFrame(0.1f);
            go.SetActive(false);
            PlayerLoop.RunFrame(0.1f);
            // Destroy is deferred, so the log still ends at OnDisable. The inactive frame before
            // it logged no Update.
            Object.Destroy(go);
            Assert.Equal(new[] { "A.Awake", "A.OnEnable", "A.Start", "A.Update", "A.LateUpdate", "A.Update", "A.LateUpdate", "A.OnDisable" }, Recorder.log);
            PlayerLoop.RunFrame(0.1f);
            Assert.Equal("A.OnDestroy", Recorder.log[Recorder.log.Count - 1]);
        }

        [Fact]
        public void AnInactiveObjectWakesWhenItsParentIsActivated() {
            var parent = new GameObject("P");
            parent.SetActive(false);
            var child = new GameObject("C");
            child.transform.SetParent(parent.transform);
            // Added under an inactive parent, so the child is inactive in the hierarchy and gets
            // no Awake, even across a frame.
            child.AddComponent<Recorder>();
            PlayerLoop.RunFrame(0.1f);
            Assert.Empty(Recorder.log);
            parent.SetActive(true);
            // Activating the parent wakes the child at once, without a frame. Start would come
            // only on a later frame.
            Assert.Equal(new[] { "C.Awake", "C.OnEnable" }, Recorder.log);
            Assert.True(child.activeInHierarchy);
        }

        [Fact]
        public void DisablingStopsUpdateButNotAwake() {
            var go = new GameObject("A");
            var r = go.AddComponent<Recorder>();
            // Disabling right after AddComponent gives OnDisable, and the following frame runs
            // neither Start nor Update.
            r.enabled = false;
            PlayerLoop.RunFrame(0.1f);
            Assert.Equal(new[] { "A.Awake", "A.OnEnable", "A.OnDisable" }, Recorder.log);
            r.enabled = true;
            PlayerLoop.RunFrame(0.1f);
            // Entries 3 to 6, after the three checked above.
            Assert.Equal(new[] { "A.OnEnable", "A.Start", "A.Update", "A.LateUpdate" }, Recorder.log.GetRange(3, 4));
        }

        [Fact]
        public void DestroyedObjectsEqualNullAtTheEndOfTheFrame() {
            var parent = new GameObject("P");
            var child = new GameObject("C");
            child.transform.SetParent(parent.transform);
            var r = child.AddComponent<Recorder>();
            Object.Destroy(parent);
            // Until the frame ends, the destroyed object still compares unequal to null.
            Assert.False(parent == null);
            PlayerLoop.RunFrame(0.1f);
            Assert.True(parent == null);
            Assert.True(r == null);
            // The child was destroyed with its parent, so its implicit bool is false, though the
            // C# reference itself is not null.
            Assert.False(child);
            Assert.NotNull((object)child);
            Assert.Null(GameObject.Find("C"));
            Assert.Contains("C.OnDestroy", Recorder.log);
        }

        [Fact]
        public void MessagesSkipInactiveObjectsButReachDisabledScripts() {
            var root = new GameObject("R");
            var on = new GameObject("On");
            var off = new GameObject("Off");
            on.transform.SetParent(root.transform);
            off.transform.SetParent(root.transform);
            on.AddComponent<Recorder>().enabled = false;
            off.AddComponent<Recorder>();
            off.SetActive(false);
            // Drops the Awake and OnEnable entries from setup, so only Ping is checked.
            Recorder.log.Clear();
            root.BroadcastMessage("Ping", SendMessageOptions.DontRequireReceiver);
            off.SendMessage("Ping", SendMessageOptions.DontRequireReceiver);
            // The disabled script still gets the message. The inactive object gets it neither
            // through BroadcastMessage nor through a direct SendMessage.
            Assert.Equal(new[] { "On.Ping" }, Recorder.log);
        }

        [Fact]
        public void FindSeesOnlyActiveObjects() {
            var root = new GameObject("Root");
            var child = new GameObject("Child");
            child.transform.SetParent(root.transform);
            Assert.Same(child, GameObject.Find("Root/Child"));
            root.SetActive(false);
            // GameObject.Find skips objects under an inactive parent, but Transform.Find, which
            // does not check activity, still reaches the child.
            Assert.Null(GameObject.Find("Child"));
            Assert.Same(child.transform, root.transform.Find("Child"));
        }
    }
}
