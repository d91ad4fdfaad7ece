// Stand-in for the Unity engine (a host that is not rebuilt here): MonoBehaviour, the base of the game's
// scripts. Its messages (Awake, OnEnable, Start, Update, ...) are found by name through reflection, whatever
// their access, and called by GameObject and the PlayerLoop; Invoke and coroutines are timed by the loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
    public class MonoBehaviour : Behaviour {
        internal bool awoken, started, live;

        #region messages
        static readonly Dictionary<(Type, string), MethodInfo[]> methodCache = new Dictionary<(Type, string), MethodInfo[]>();

        static MethodInfo[] methodsNamed(Type type, string name) {
            lock (methodCache) {
                if (methodCache.TryGetValue((type, name), out var found))
                    return found;
                var list = new List<MethodInfo>();
                for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType) {
                    foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
                        if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition
                            && !list.Exists(o => o.GetBaseDefinition() == m.GetBaseDefinition()))
                            list.Add(m);
                    }
                }
                found = list.ToArray();
                methodCache[(type, name)] = found;
                return found;
            }
        }

        internal static bool hasMessage(Type type, string name) {
            foreach (var m in methodsNamed(type, name))
                if (m.GetParameters().Length == 0)
                    return true;
            return false;
        }

        object invoke(MethodInfo m, object[] args) {
            try {
                return m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
            } catch (Exception e) {
                Debug.LogException(e, this);
                return null;
            }
        }

        // A life-cycle message: the parameterless method of that name; one returning IEnumerator runs as a coroutine.
        internal void call(string name) {
            foreach (var m in methodsNamed(GetType(), name)) {
                if (m.GetParameters().Length != 0)
                    continue;
                // Here any of these messages that returns IEnumerator runs as a coroutine, Awake
                // included; Unity lets Start run as a coroutine but gives a script error for an
                // Awake that is one.
                if (invoke(m, null) is IEnumerator routine)
                    StartCoroutine(routine);
                return;
            }
        }

        // SendMessage: a method of that name taking the value, or taking nothing (the value is dropped).
        internal bool receive(string name, object value) {
            MethodInfo chosen = null;
            foreach (var m in methodsNamed(GetType(), name)) {
                var ps = m.GetParameters();
                if (ps.Length == 1 && (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value))) {
                    chosen = m;
                    break;
                }
                if (ps.Length == 0 && chosen == null)
                    chosen = m;
            }
            if (chosen == null)
                return false;
            object result = invoke(chosen, chosen.GetParameters().Length == 1 ? new[] { value } : null);
            if (result is IEnumerator routine)
                StartCoroutine(routine);
            return true;
        }
        #endregion

        #region life cycle
        internal void hierarchyActiveChanged(bool now) {
            if (now) {
                if (!awoken) {
                    awoken = true;
                    PlayerLoop.register(this);
                    call("Awake");
                }
                if (enabled && !live && !destroyed && gameObject.activeInHierarchy) {
                    live = true;
                    call("OnEnable");
                }
            } else {
                if (live) {
                    live = false;
                    call("OnDisable");
                }
                StopAllCoroutines();
            }
        }

        internal void enabledChanged(bool value) {
            if (!awoken)
                return;
            if (value && !live) {
                live = true;
                call("OnEnable");
            } else if (!value && live) {
                live = false;
                call("OnDisable");
            }
        }

        internal void destroyBehaviour() {
            if (live) {
                live = false;
                call("OnDisable");
            }
            if (awoken)
                call("OnDestroy");
            StopAllCoroutines();
            CancelInvoke();
            PlayerLoop.unregister(this);
        }
        #endregion

        #region invoke
        public void Invoke(string methodName, float time) {
            PlayerLoop.addInvoke(this, methodName, time, -1f);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate) {
            PlayerLoop.addInvoke(this, methodName, time, repeatRate);
        }

        public void CancelInvoke() {
            PlayerLoop.cancelInvoke(this, null);
        }

        public void CancelInvoke(string methodName) {
            PlayerLoop.cancelInvoke(this, methodName);
        }

        internal void invokeNow(string methodName) {
            foreach (var m in methodsNamed(GetType(), methodName)) {
                if (m.GetParameters().Length == 0) {
                    invoke(m, null);
                    return;
                }
            }
            Debug.LogError("Trying to Invoke method: " + GetType().Name + "." + methodName + " couldn't be called.");
        }
        #endregion

        #region coroutines
        /// <summary>
        /// Runs the routine at once up to its first yield, then from frame to frame as the PlayerLoop finds
        /// its wait over. An inactive object can't start one (Unity logs an error and returns null).
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine) {
            if (routine == null)
                throw new NullReferenceException("routine is null");
            if (destroyed || !gameObject.activeInHierarchy) {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            var c = new Coroutine(this, routine);
            PlayerLoop.addCoroutine(c);
            c.step();
            return c;
        }

        public void StopCoroutine(IEnumerator routine) {
            if (routine != null)
                PlayerLoop.stopCoroutines(this, c => c.routine == routine);
        }

        public void StopCoroutine(Coroutine routine) {
            if (routine != null)
                PlayerLoop.stopCoroutines(this, c => c == routine);
        }

        public void StopAllCoroutines() {
            PlayerLoop.stopCoroutines(this, c => true);
        }
        #endregion

        public static void print(object message) {
            Debug.Log(message);
        }
    }

    public class YieldInstruction {
    }

    /// <summary>
    /// A running coroutine: its routine and what it waits for (a frame, a time, the end of the frame,
    /// another coroutine).
    /// </summary>
    public sealed class Coroutine : YieldInstruction {
        internal enum Wait { Frame, Seconds, EndOfFrame, Coroutine }

        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal bool done;
        internal Wait wait;
        internal float until;
        internal Coroutine child;
        internal int steppedFrame = -1;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine) {
            this.owner = owner;
            this.routine = routine;
        }

        internal void step() {
            steppedFrame = Time.frameCount;
            try {
                if (!routine.MoveNext()) {
                    finish();
                    return;
                }
            } catch (Exception e) {
                Debug.LogException(e, owner);
                finish();
                return;
            }
            object y = routine.Current;
            child = null;
            if (y is WaitForSeconds s) {
                wait = Wait.Seconds;
                until = Time.time + s.seconds;
            } else if (y is WaitForEndOfFrame) {
                wait = Wait.EndOfFrame;
            } else if (y is Coroutine other) {
                wait = Wait.Coroutine;
                child = other;
            } else if (y is IEnumerator nested) {
                // linked after its first step, so a routine that ends at once resumes this one next frame
                var inner = new Coroutine(owner, nested);
                PlayerLoop.addCoroutine(inner);
                inner.step();
                wait = Wait.Coroutine;
                child = inner;
            } else {
                wait = Wait.Frame;
            }
        }

        // A coroutine waiting for this one goes on at once, in the same frame.
        void finish() {
            done = true;
            PlayerLoop.resumeWaiting(this);
        }

        internal bool ready(bool endOfFrame) {
            if (endOfFrame)
                return wait == Wait.EndOfFrame;
            switch (wait) {
                case Wait.Frame:
                    return steppedFrame < Time.frameCount;
                case Wait.Seconds:
                    return steppedFrame < Time.frameCount && Time.time >= until;
                case Wait.Coroutine:
                    return child.done;
                default:
                    return false;
            }
        }
    }

    public sealed class WaitForSeconds : YieldInstruction {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction {
    }

    // The stand-in has no physics step: the wait ends with the next frame.
    public sealed class WaitForFixedUpdate : YieldInstruction {
    }

    /// <summary>A wait the coroutine runs as a nested routine until keepWaiting turns false.</summary>
    public abstract class CustomYieldInstruction : IEnumerator {
        public abstract bool keepWaiting { get; }

        public object Current {
            get { return null; }
        }

        public bool MoveNext() {
            return keepWaiting;
        }

        public virtual void Reset() {
        }
    }

    public class WaitForSecondsRealtime : CustomYieldInstruction {
        readonly float waitTime;
        float waitUntil = -1f;

        public WaitForSecondsRealtime(float time) {
            waitTime = time;
        }

        public override bool keepWaiting {
            get {
                if (waitUntil < 0f)
                    waitUntil = Time.realtimeSinceStartup + waitTime;
                bool waiting = Time.realtimeSinceStartup < waitUntil;
                if (!waiting)
                    waitUntil = -1f;
                return waiting;
            }
        }
    }
}
