// Stand-in for the Unity engine (a host that is not rebuilt here): GameObject, a named node of the scene
// with its components, its active state (Awake/OnEnable/OnDisable run as it changes) and messages by name.
using System;
using System.Collections.Generic;

namespace UnityEngine {
    public sealed class GameObject : Object {
        static readonly List<GameObject> live = new List<GameObject>();

        internal readonly List<Component> components = new List<Component>();
        readonly Transform _transform;
        bool _activeSelf = true;
        // how many prefab-rule levels down this object was made (0: made by code)
        internal int fillDepth;

        /// <summary>
        /// A plain field in this stub, so any int is kept as set, unlike Unity, whose layer
        /// property accepts only 0 to 31 and logs an error for any other value.
        /// </summary>
        public int layer;

        public GameObject() : this("New Game Object") {
        }

        public GameObject(string name) {
            this.name = name;
            _transform = new Transform();
            _transform.attach(this);
            components.Add(_transform);
            live.Add(this);
        }

        public GameObject(string name, params Type[] components) : this(name) {
            foreach (var type in components)
                AddComponent(type);
        }

        internal static List<GameObject> all() {
            live.RemoveAll(g => g.destroyed);
            return new List<GameObject>(live);
        }

        public Transform transform {
            get { return _transform; }
        }

        public GameObject gameObject {
            get { return this; }
        }

        public bool activeSelf {
            get { return _activeSelf; }
        }

        public bool activeInHierarchy {
            get {
                if (!_activeSelf || destroyed)
                    return false;
                Transform p = _transform.parent;
                return p == null || p.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value) {
            if (_activeSelf == value || destroyed)
                return;
            bool was = activeInHierarchy;
            _activeSelf = value;
            bool now = activeInHierarchy;
            if (was != now)
                propagateActive(now);
        }

        internal void setActiveSelfRaw(bool value) {
            _activeSelf = value;
        }

        /// <summary>
        /// Runs the life-cycle calls of this object and of the children that follow its state
        /// (those whose own activeSelf is true): Awake and OnEnable when it becomes active, OnDisable
        /// (and the end of its coroutines) when it stops being.
        /// </summary>
        internal void propagateActive(bool now) {
            foreach (var c in components.ToArray()) {
                if (c is MonoBehaviour mb && !mb.destroyed) {
                    if (activeInHierarchy != now)
                        return;
                    mb.hierarchyActiveChanged(now);
                }
            }
            foreach (var child in _transform.childList.ToArray()) {
                if (child.gameObject._activeSelf && !child.destroyed && child.parent == _transform)
                    child.gameObject.propagateActive(now);
            }
        }

        #region components
        public T AddComponent<T>() where T : Component {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType) {
            foreach (RequireComponent req in componentType.GetCustomAttributes(typeof(RequireComponent), true)) {
                foreach (var t in new[] { req.m_Type0, req.m_Type1, req.m_Type2 })
                    if (t != null && GetComponent(t) == null)
                        AddComponent(t);
            }
            Component c = addComponentRaw(componentType);
            Serialization.prepare(c);
            if (c is MonoBehaviour mb && activeInHierarchy)
                mb.hierarchyActiveChanged(true);
            return c;
        }

        internal Component addComponentRaw(Type componentType) {
            if (componentType == typeof(Transform))
                return _transform;
            if (componentType.IsAbstract || !typeof(Component).IsAssignableFrom(componentType))
                throw new ArgumentException("AddComponent: " + componentType + " can't be added");
            var c = (Component)Activator.CreateInstance(componentType, true);
            c.attach(this);
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() {
            foreach (var c in components)
                if (c is T t)
                    return t;
            return default(T);
        }

        public Component GetComponent(Type type) {
            foreach (var c in components)
                if (type.IsInstanceOfType(c))
                    return c;
            return null;
        }

        public T[] GetComponents<T>() {
            var found = new List<T>();
            foreach (var c in components)
                if (c is T t)
                    found.Add(t);
            return found.ToArray();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false) {
            if (!includeInactive && !activeInHierarchy)
                return default(T);
            T own = GetComponent<T>();
            if (own != null)
                return own;
            foreach (var child in _transform.childList) {
                T found = child.gameObject.GetComponentInChildren<T>(includeInactive);
                if (found != null)
                    return found;
            }
            return default(T);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false) {
            var found = new List<T>();
            collectInChildren(found, includeInactive);
            return found.ToArray();
        }

        void collectInChildren<T>(List<T> found, bool includeInactive) {
            if (!includeInactive && !activeInHierarchy)
                return;
            found.AddRange(GetComponents<T>());
            foreach (var child in _transform.childList)
                child.gameObject.collectInChildren(found, includeInactive);
        }

        public T GetComponentInParent<T>(bool includeInactive = false) {
            for (Transform t = _transform; t != null; t = t.parent) {
                if (!includeInactive && !t.gameObject.activeInHierarchy)
                    continue;
                T found = t.gameObject.GetComponent<T>();
                if (found != null)
                    return found;
            }
            return default(T);
        }
        #endregion

        #region messages
        public void SendMessage(string methodName) {
            SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string methodName, SendMessageOptions options) {
            SendMessage(methodName, null, options);
        }

        public void SendMessage(string methodName, object value, SendMessageOptions options = SendMessageOptions.RequireReceiver) {
            if (!deliver(methodName, value) && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public void BroadcastMessage(string methodName) {
            BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver);
        }

        public void BroadcastMessage(string methodName, SendMessageOptions options) {
            BroadcastMessage(methodName, null, options);
        }

        public void BroadcastMessage(string methodName, object value, SendMessageOptions options = SendMessageOptions.RequireReceiver) {
            if (!broadcast(methodName, value) && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
        }

        bool broadcast(string methodName, object value) {
            bool received = deliver(methodName, value);
            foreach (var child in _transform.childList.ToArray())
                received |= child.gameObject.broadcast(methodName, value);
            return received;
        }

        // Messages reach every MonoBehaviour of an active object, enabled or not; an inactive object gets none.
        bool deliver(string methodName, object value) {
            if (!activeInHierarchy)
                return false;
            bool received = false;
            foreach (var c in components.ToArray()) {
                if (c is MonoBehaviour mb && !mb.destroyed)
                    received |= mb.receive(methodName, value);
            }
            return received;
        }
        #endregion

        /// <summary>
        /// GameObject.Find: the first active object of that name; a name with '/' is a path from a root
        /// ("/Root/Child" or "Root/Child").
        /// </summary>
        public static GameObject Find(string name) {
            if (name.Contains("/")) {
                string path = name.TrimStart('/');
                int cut = path.IndexOf('/');
                string rootName = cut < 0 ? path : path.Substring(0, cut);
                foreach (var go in all()) {
                    if (go._transform.parent != null || go.name != rootName)
                        continue;
                    Transform t = cut < 0 ? go._transform : go._transform.Find(path.Substring(cut + 1));
                    if (t != null && t.gameObject.activeInHierarchy)
                        return t.gameObject;
                }
                return null;
            }
            foreach (var go in all())
                if (go.name == name && go.activeInHierarchy)
                    return go;
            return null;
        }

        internal override void destroyNow() {
            if (destroyed)
                return;
            if (activeInHierarchy)
                propagateActive(false);
            foreach (var child in _transform.childList.ToArray())
                child.gameObject.destroyNow();
            foreach (var c in components.ToArray()) {
                if (c is MonoBehaviour mb)
                    mb.destroyBehaviour();
                c.destroyed = true;
            }
            if (_transform.parent != null)
                _transform.parent.childList.Remove(_transform);
            destroyed = true;
            live.Remove(this);
        }
    }
}
