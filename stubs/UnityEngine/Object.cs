// Stand-in for the Unity engine (a host that is not rebuilt here): UnityEngine.Object, the base of every
// engine object, with Unity's rule that a destroyed object compares equal to null, Instantiate and Destroy.
using System;
using System.Collections.Generic;

namespace UnityEngine {
    public class Object {
        static int nextInstanceId;
        readonly int instanceId = ++nextInstanceId;
        string objectName = "";
        internal bool destroyed;

        public virtual string name {
            get { return objectName; }
            set { objectName = value; }
        }

        public HideFlags hideFlags { get; set; }

        public override string ToString() {
            return destroyed ? "null" : name + " (" + GetType().FullName + ")";
        }

        static bool isNull(Object o) {
            return ReferenceEquals(o, null) || o.destroyed;
        }

        public static bool operator ==(Object a, Object b) {
            bool an = isNull(a), bn = isNull(b);
            if (an || bn)
                return an && bn;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) {
            return !(a == b);
        }

        public override bool Equals(object other) {
            if (other == null)
                return destroyed;
            return other is Object o && this == o;
        }

        public override int GetHashCode() {
            return instanceId;
        }

        public static implicit operator bool(Object o) {
            return !isNull(o);
        }

        // Destroy waits for the end of the current frame (the player loop runs it); DestroyImmediate does not.
        public static void Destroy(Object obj) {
            Destroy(obj, 0f);
        }

        public static void Destroy(Object obj, float t) {
            if (isNull(obj))
                return;
            PlayerLoop.scheduleDestroy(obj, t);
        }

        public static void DestroyImmediate(Object obj) {
            if (isNull(obj))
                return;
            obj.destroyNow();
        }

        internal virtual void destroyNow() {
            destroyed = true;
        }

        // The stand-in never unloads a scene, so every object already outlives scene loads; what is left
        // of Unity's rule is that only a root object can be kept.
        public static void DontDestroyOnLoad(Object target) {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null && go.transform.parent != null)
                Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects.");
        }

        public static T Instantiate<T>(T original) where T : Object {
            return (T)instantiate(original, null);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object {
            return (T)instantiate(original, parent);
        }

        /// <summary>
        /// Copies a GameObject (or the GameObject of a component) with its children and the serialized
        /// fields of its components (references into the copied tree point at the copies), puts it under
        /// parent keeping its local place, then wakes the copy when it is active.
        /// </summary>
        static Object instantiate(Object original, Transform parent) {
            if (isNull(original))
                throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject sourceGo = original as GameObject ?? (original as Component)?.gameObject;
            if (sourceGo == null)
                throw new ArgumentException("The stand-in instantiates GameObjects and components only.");
            var map = new Dictionary<Object, Object>();
            GameObject copy = Serialization.cloneTree(sourceGo, map);
            copy.name = sourceGo.name + "(Clone)";
            Serialization.copyFields(map);
            if (parent != null)
                copy.transform.setParentNoActivation(parent, false);
            if (copy.activeInHierarchy)
                copy.propagateActive(true);
            return map[original];
        }
    }
}
