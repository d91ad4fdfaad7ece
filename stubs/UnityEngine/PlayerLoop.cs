// Stand-in for the Unity engine (a host that is not rebuilt here): the player loop. The start program (or a
// test) calls RunFrame once per frame; a frame advances Time, runs the work other threads posted, then Start,
// Update, due Invokes, coroutines, LateUpdate, end-of-frame coroutines and the pending Destroys.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;

namespace UnityEngine {
    public static class PlayerLoop {
        sealed class Invocation {
            public MonoBehaviour target;
            public string method;
            public float due;
            public float rate;
        }

        sealed class MainThreadContext : SynchronizationContext {
            public override void Post(SendOrPostCallback d, object state) {
                PlayerLoop.Post(() => d(state));
            }

            public override void Send(SendOrPostCallback d, object state) {
                if (Thread.CurrentThread.ManagedThreadId == mainThreadId) {
                    d(state);
                    return;
                }
                using (var signal = new ManualResetEventSlim()) {
                    PlayerLoop.Post(() => {
                        try {
                            d(state);
                        } finally {
                            signal.Set();
                        }
                    });
                    signal.Wait();
                }
            }

            public override SynchronizationContext CreateCopy() {
                return this;
            }
        }

        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Invocation> invocations = new List<Invocation>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(Object target, float due)> destroys = new List<(Object, float)>();
        static readonly ConcurrentQueue<Action> posted = new ConcurrentQueue<Action>();
        static readonly Stopwatch clock = Stopwatch.StartNew();
        static double lastFrameClock;
        static int mainThreadId = -1;
        static readonly MainThreadContext context = new MainThreadContext();

        /// <summary>Runs one frame whose length is the wall-clock time since the previous one.</summary>
        public static void RunFrame() {
            double now = clock.Elapsed.TotalSeconds;
            float dt = lastFrameClock == 0 ? 0f : (float)(now - lastFrameClock);
            RunFrame(dt);
        }

        /// <summary>Runs one frame of the given length in seconds (unscaled).</summary>
        public static void RunFrame(float deltaSeconds) {
            lastFrameClock = clock.Elapsed.TotalSeconds;
            mainThreadId = Thread.CurrentThread.ManagedThreadId;
            // Code the frame runs that awaits comes back through the queue, on this thread, in a later frame.
            SynchronizationContext outer = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(context);
            try {
                runFrame(deltaSeconds);
            } finally {
                SynchronizationContext.SetSynchronizationContext(outer);
            }
        }

        static void runFrame(float deltaSeconds) {
            Time.advance(deltaSeconds);
            Input.beginFrame();

            int pending = posted.Count;
            while (pending-- > 0 && posted.TryDequeue(out var action)) {
                try {
                    action();
                } catch (Exception e) {
                    Debug.LogException(e);
                }
            }

            foreach (var mb in behaviours.ToArray()) {
                if (mb.live && !mb.started && !mb.destroyed) {
                    mb.started = true;
                    mb.call("Start");
                }
            }
            runMessage("Update");
            runInvokes();
            runCoroutines(false);
            runMessage("LateUpdate");
            runCoroutines(true);
            runDestroys();
        }

        /// <summary>
        /// Queues work for the main thread; it runs at the start of the next frame. Safe from any thread.
        /// Code awaited on the main thread returns there the same way.
        /// </summary>
        public static void Post(Action action) {
            posted.Enqueue(action);
        }

        static void runMessage(string name) {
            foreach (var mb in behaviours.ToArray()) {
                if (mb.live && mb.started && !mb.destroyed && MonoBehaviour.hasMessage(mb.GetType(), name))
                    mb.call(name);
            }
        }

        internal static void register(MonoBehaviour mb) {
            behaviours.Add(mb);
        }

        internal static void unregister(MonoBehaviour mb) {
            behaviours.Remove(mb);
        }

        #region invoke
        internal static void addInvoke(MonoBehaviour target, string method, float delay, float rate) {
            invocations.Add(new Invocation { target = target, method = method, due = Time.time + delay, rate = rate });
        }

        internal static void cancelInvoke(MonoBehaviour target, string method) {
            invocations.RemoveAll(i => i.target == (object)target && (method == null || i.method == method));
        }

        // Invokes go on while the behaviour is disabled or its object inactive; Destroy or CancelInvoke ends them.
        static void runInvokes() {
            foreach (var inv in invocations.ToArray()) {
                if (!invocations.Contains(inv))
                    continue;
                if (inv.target.destroyed) {
                    invocations.Remove(inv);
                    continue;
                }
                if (Time.time < inv.due)
                    continue;
                if (inv.rate > 0f)
                    inv.due += inv.rate;
                else
                    invocations.Remove(inv);
                inv.target.invokeNow(inv.method);
            }
        }
        #endregion

        #region coroutines
        internal static void addCoroutine(Coroutine c) {
            coroutines.Add(c);
        }

        internal static void stopCoroutines(MonoBehaviour owner, Predicate<Coroutine> which) {
            foreach (var c in coroutines.ToArray()) {
                if (c.owner == (object)owner && !c.done && which(c)) {
                    c.done = true;
                    coroutines.Remove(c);
                }
            }
        }

        internal static void resumeWaiting(Coroutine finished) {
            foreach (var c in coroutines.ToArray()) {
                if (!c.done && c.wait == Coroutine.Wait.Coroutine && c.child == finished)
                    c.step();
            }
        }

        static void runCoroutines(bool endOfFrame) {
            foreach (var c in coroutines.ToArray()) {
                if (!c.done && c.ready(endOfFrame))
                    c.step();
                if (c.done)
                    coroutines.Remove(c);
            }
        }
        #endregion

        #region destroy
        internal static void scheduleDestroy(Object target, float delay) {
            destroys.Add((target, Time.time + delay));
        }

        static void runDestroys() {
            foreach (var d in destroys.ToArray()) {
                if (Time.time >= d.due) {
                    destroys.Remove(d);
                    Object.DestroyImmediate(d.target);
                }
            }
        }
        #endregion

        /// <summary>
        /// Destroys every object and forgets all timing state, as a fresh start of the player (tests use it
        /// between cases).
        /// </summary>
        public static void Reset() {
            foreach (var go in GameObject.all())
                if (go.transform.parent == null)
                    Object.DestroyImmediate(go);
            behaviours.Clear();
            invocations.Clear();
            coroutines.Clear();
            destroys.Clear();
            while (posted.TryDequeue(out _)) {
            }
            lastFrameClock = 0;
            Time.reset();
        }
    }
}
