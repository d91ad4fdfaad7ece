// Replacement for the NGUI kit (outside code that is not served): UIToggle (an on/off control; in a group at
// most one is on, and turning one on turns the others off) and UIToggledObjects (objects shown or hidden
// with a toggle's value). A toggle reset to its startsActive takes it again at its next enable, as it does at
// its first Start.
using System.Collections.Generic;
using UnityEngine;

public class UIToggle : MonoBehaviour {
	/// <summary>The toggle whose onChange delegates are running.</summary>
	public static UIToggle current;

	static readonly List<UIToggle> enabledToggles = new List<UIToggle>();

	/// <summary>Toggles sharing a group number other than 0 exclude each other.</summary>
	public int group;
	/// <summary>The value the toggle takes when it starts.</summary>
	public bool startsActive;
	public List<EventDelegate> onChange = new List<EventDelegate>();

	bool mIsActive;
	bool mStarted;
	bool mStartsAgain;

	/// <summary>Setting it notifies the onChange delegates when it changes.</summary>
	public bool value {
		get { return mStarted ? mIsActive : startsActive; }
		set { Set(value, true); }
	}

	void OnEnable() {
		enabledToggles.Add(this);
		if (mStartsAgain) {
			mStartsAgain = false;
			if (startsActive && !mIsActive) {
				Set(true, true);
			}
		}
	}

	void OnDisable() {
		enabledToggles.Remove(this);
	}

	void Start() {
		if (mStarted) {
			return;
		}
		mStarted = true;
		mIsActive = !startsActive;
		Set(startsActive, true);
	}

	/// <summary>
	/// Off, without notifying, and starting off. At its next enable it turns on (notifying) if startsActive
	/// has been set by then, as at its first Start, unless its value has been set since.
	/// </summary>
	public void ResetToStartsActive() {
		Set(false, false);
		startsActive = false;
		mStartsAgain = mStarted;
	}

	/// <summary>A click switches the toggle, except that in a group it only turns one on.</summary>
	void OnClick() {
		if (enabled && (!value || group == 0)) {
			value = !value;
		}
	}

	/// <summary>
	/// Before the toggle has started this only sets the value it starts with. Turning it on turns off
	/// the other enabled toggles of its group first. With notify, a change runs onChange with current
	/// set to this toggle, unless another toggle's onChange is already running.
	/// </summary>
	public void Set(bool state, bool notify) {
		if (!mStarted) {
			mIsActive = state;
			startsActive = state;
			return;
		}
		mStartsAgain = false;
		if (mIsActive == state) {
			return;
		}
		if (state && group != 0) {
			foreach (UIToggle other in enabledToggles.ToArray()) {
				if (other != this && other.group == group) {
					other.Set(false, notify);
				}
			}
		}
		mIsActive = state;
		if (notify && current == null) {
			current = this;
			try {
				EventDelegate.Execute(onChange);
			} finally {
				current = null;
			}
		}
	}
}

public class UIToggledObjects : MonoBehaviour {
	/// <summary>Shown while the toggle is on.</summary>
	public List<GameObject> activate = new List<GameObject>();
	/// <summary>Shown while the toggle is off.</summary>
	public List<GameObject> deactivate = new List<GameObject>();

	void Awake() {
		UIToggle toggle = GetComponent<UIToggle>();
		if (toggle != null) {
			EventDelegate.Add(toggle.onChange, new EventDelegate(this, "Toggle"));
		}
	}

	/// <summary>Applies the value of the toggle being changed (UIToggle.current), or else of this object's toggle.</summary>
	public void Toggle() {
		UIToggle toggle = UIToggle.current != null ? UIToggle.current : GetComponent<UIToggle>();
		if (!enabled || toggle == null) {
			return;
		}
		bool val = toggle.value;
		foreach (GameObject go in activate) {
			if (go != null) {
				go.SetActive(val);
			}
		}
		foreach (GameObject go in deactivate) {
			if (go != null) {
				go.SetActive(!val);
			}
		}
	}
}
