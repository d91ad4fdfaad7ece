// Stand-in for the Unity engine (a host that is not rebuilt here): Component and Behaviour, the parts a
// GameObject carries; each call on them passes to its GameObject.
using System;

namespace UnityEngine {
    public class Component : Object {
        GameObject owner;

        internal void attach(GameObject go) {
            owner = go;
        }

        public GameObject gameObject {
            get { return owner; }
        }

        public Transform transform {
            get { return owner.transform; }
        }

        public override string name {
            get { return owner != null ? owner.name : base.name; }
            set {
                if (owner != null)
                    owner.name = value;
                else
                    base.name = value;
            }
        }

        public T GetComponent<T>() {
            return owner.GetComponent<T>();
        }

        public T[] GetComponents<T>() {
            return owner.GetComponents<T>();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false) {
            return owner.GetComponentInChildren<T>(includeInactive);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false) {
            return owner.GetComponentsInChildren<T>(includeInactive);
        }

        public T GetComponentInParent<T>(bool includeInactive = false) {
            return owner.GetComponentInParent<T>(includeInactive);
        }

        public void SendMessage(string methodName) {
            owner.SendMessage(methodName);
        }

        public void SendMessage(string methodName, SendMessageOptions options) {
            owner.SendMessage(methodName, options);
        }

        public void SendMessage(string methodName, object value, SendMessageOptions options = SendMessageOptions.RequireReceiver) {
            owner.SendMessage(methodName, value, options);
        }

        public void BroadcastMessage(string methodName) {
            owner.BroadcastMessage(methodName);
        }

        public void BroadcastMessage(string methodName, SendMessageOptions options) {
            owner.BroadcastMessage(methodName, options);
        }

        public void BroadcastMessage(string methodName, object value, SendMessageOptions options = SendMessageOptions.RequireReceiver) {
            owner.BroadcastMessage(methodName, value, options);
        }

        internal override void destroyNow() {
            if (destroyed)
                return;
            if (this is Transform) {
                Debug.LogError("Can't destroy Transform component of '" + name + "'.");
                return;
            }
            if (this is MonoBehaviour mb)
                mb.destroyBehaviour();
            owner.components.Remove(this);
            destroyed = true;
        }
    }

    public class Behaviour : Component {
        bool _enabled = true;

        public bool enabled {
            get { return _enabled; }
            set {
                if (_enabled == value)
                    return;
                _enabled = value;
                if (this is MonoBehaviour mb && gameObject.activeInHierarchy)
                    mb.enabledChanged(value);
            }
        }

        public bool isActiveAndEnabled {
            get { return _enabled && !destroyed && gameObject.activeInHierarchy; }
        }
    }
}
