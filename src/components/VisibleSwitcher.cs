using UnityEngine;
using dalbelix.data;

namespace dalbelix.components {
    /// <summary>
    /// Waits time seconds of server time from when it is set, then has the Control on the same
    /// object update, so that it switches what it shows (the free finish instead of the paid
    /// acceleration). start runs the wait, stop drops it.
    /// </summary>
    public class VisibleSwitcher : MonoBehaviour {
        private float _time;
        private double _finishAt;
        private bool _run;

        public float time {
            get { return _time; }
            set {
                _time = value;
                _finishAt = GameState.currentServerTime + value;
            }
        }

        public void start() {
            _run = true;
        }

        public void stop() {
            _run = false;
        }

        void Update() {
            if (!_run || GameState.currentServerTime < _finishAt) return;
            _run = false;
            var control = GetComponent<Control>();
            if (control != null) control.UpdateControl();
        }
    }
}
