// Stand-in for the Unity engine (a host that is not rebuilt here): Transform, an object's place in the
// hierarchy (parent, ordered children) and its local position, rotation and scale, with the world values
// worked out through the parents.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
    public class Transform : Component, IEnumerable {
        internal readonly List<Transform> childList = new List<Transform>();
        Transform _parent;

        public Vector3 localPosition { get; set; } = Vector3.zero;
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        internal Transform() {
        }

        #region hierarchy
        public Transform parent {
            get { return _parent; }
            set { SetParent(value, true); }
        }

        public Transform root {
            get {
                Transform t = this;
                while (t._parent != null)
                    t = t._parent;
                return t;
            }
        }

        public int childCount {
            get { return childList.Count; }
        }

        public Transform GetChild(int index) {
            return childList[index];
        }

        public IEnumerator GetEnumerator() {
            return new List<Transform>(childList).GetEnumerator();
        }

        public void SetParent(Transform p) {
            SetParent(p, true);
        }

        /// <summary>
        /// Moves this object under p (null: to the root), keeping its world place when worldPositionStays;
        /// objects that become active or inactive through it get their life-cycle calls.
        /// </summary>
        public void SetParent(Transform p, bool worldPositionStays) {
            bool was = gameObject.activeInHierarchy;
            setParentNoActivation(p, worldPositionStays);
            bool now = gameObject.activeInHierarchy;
            if (was != now)
                gameObject.propagateActive(now);
        }

        internal void setParentNoActivation(Transform p, bool worldPositionStays) {
            if (p == (object)_parent)
                return;
            for (Transform t = p; t != null; t = t._parent)
                if (t == (object)this)
                    throw new InvalidOperationException("Can't make a transform the child of itself or of its own child");
            Vector3 worldPos = position;
            Quaternion worldRot = rotation;
            Vector3 worldScale = lossyScale;
            if (_parent != null)
                _parent.childList.Remove(this);
            _parent = p;
            if (p != null)
                p.childList.Add(this);
            if (worldPositionStays) {
                rotation = worldRot;
                position = worldPos;
                Vector3 ps = p == null ? Vector3.one : p.lossyScale;
                localScale = new Vector3(div(worldScale.x, ps.x), div(worldScale.y, ps.y), div(worldScale.z, ps.z));
            }
        }

        static float div(float a, float b) {
            return b == 0f ? 0f : a / b;
        }

        public bool IsChildOf(Transform p) {
            for (Transform t = this; t != null; t = t._parent)
                if (t == (object)p)
                    return true;
            return false;
        }

        /// <summary>A child by name, or a path of names ("a/b"); inactive children are found too.</summary>
        public Transform Find(string n) {
            Transform t = this;
            foreach (var part in n.Split('/')) {
                if (part.Length == 0)
                    continue;
                Transform next = null;
                foreach (var c in t.childList) {
                    if (c.name == part) {
                        next = c;
                        break;
                    }
                }
                if (next == null)
                    return null;
                t = next;
            }
            return t;
        }

        #endregion

        #region space
        public Matrix4x4 localToWorldMatrix {
            get {
                Matrix4x4 m = Matrix4x4.TRS(localPosition, localRotation, localScale);
                return _parent == null ? m : _parent.localToWorldMatrix * m;
            }
        }

        /// <summary>
        /// Unity makes worldToLocalMatrix public; in this stub it is private.
        /// </summary>
        Matrix4x4 worldToLocalMatrix {
            get { return localToWorldMatrix.inverse; }
        }

        public Vector3 position {
            get { return _parent == null ? localPosition : _parent.localToWorldMatrix.MultiplyPoint3x4(localPosition); }
            set { localPosition = _parent == null ? value : _parent.worldToLocalMatrix.MultiplyPoint3x4(value); }
        }

        public Quaternion rotation {
            get { return _parent == null ? localRotation : _parent.rotation * localRotation; }
            set { localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
        }

        /// <summary>
        /// Unity makes lossyScale public; in this stub it is private.
        /// </summary>
        Vector3 lossyScale {
            get {
                if (_parent == null)
                    return localScale;
                Vector3 p = _parent.lossyScale;
                return new Vector3(p.x * localScale.x, p.y * localScale.y, p.z * localScale.z);
            }
        }

        /// <summary>
        /// In Unity, up can also be set, which turns the object so its up axis points along the
        /// given vector; this stub gives only the getter.
        /// </summary>
        public Vector3 up {
            get { return rotation * Vector3.up; }
        }

        public Vector3 TransformPoint(Vector3 p) {
            return localToWorldMatrix.MultiplyPoint3x4(p);
        }

        public Vector3 InverseTransformPoint(Vector3 p) {
            return worldToLocalMatrix.MultiplyPoint3x4(p);
        }

        // Moves along the object's own axes.
        public void Translate(float x, float y, float z) {
            position += rotation * new Vector3(x, y, z);
        }

        public void RotateAround(Vector3 point, Vector3 axis, float angle) {
            Quaternion q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }
        #endregion
    }
}
