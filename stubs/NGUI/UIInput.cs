// Replacement for the NGUI kit (outside code that is not served): UIProgressBar and UISlider (a value from 0
// to 1, in numberOfSteps steps when set) and UIInput (a text field: its value, shown on its label, and its
// focus).
using System.Collections.Generic;
using UnityEngine;

public class UIProgressBar : MonoBehaviour {
	/// <summary>The bar whose changed value is being reported to onChange.</summary>
	public static UIProgressBar current;

	/// <summary>More than 1: the value snaps to that many evenly spaced steps from 0 to 1.</summary>
	public int numberOfSteps;
	public List<EventDelegate> onChange = new List<EventDelegate>();

	[SerializeField] float mValue = 1f;
	// References the prefab sets; kept as Object so the engine's prefab rule leaves them unset.
	[SerializeField] Object mForeground;
	[SerializeField] Object mThumb;

	public UIWidget foregroundWidget {
		get { return mForeground as UIWidget; }
		set { mForeground = value; }
	}

	public Transform thumb {
		get { return mThumb as Transform; }
		set { mThumb = value; }
	}

	public float value {
		get { return mValue; }
		set { Set(value, true); }
	}

	/// <summary>Clamps the value to 0..1 (snapping it to the steps); a change runs onChange when notify is set.</summary>
	public void Set(float val, bool notify = true) {
		val = Mathf.Clamp01(val);
		if (numberOfSteps > 1) {
			val = Mathf.Round(val * (numberOfSteps - 1)) / (numberOfSteps - 1);
		}
		if (mValue == val) {
			return;
		}
		mValue = val;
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

public class UISlider : UIProgressBar {
}

public class UIInput : MonoBehaviour {
	/// <summary>The input that has the focus (at most one).</summary>
	public static UIInput selection;

	public bool selectAllTextOnFocus = true;

	[SerializeField] string mValue = "";
	// The label the typed text is shown on, set by the prefab; kept as Object so the engine's prefab
	// rule leaves it unset.
	[SerializeField] Object mLabel;

	public UILabel label {
		get { return mLabel as UILabel; }
		set { mLabel = value; }
	}

	/// <summary>The text typed in; setting it (null is empty) also shows it on the label.</summary>
	public string value {
		get { return mValue; }
		set {
			mValue = value ?? "";
			UILabel lbl = label;
			if (lbl != null) {
				lbl.text = mValue;
			}
		}
	}

	/// <summary>Whether this input has the focus; giving it the focus takes it from the one that had it.</summary>
	public bool isSelected {
		get { return selection == this; }
		set {
			if (value) {
				selection = this;
			} else if (selection == this) {
				selection = null;
			}
		}
	}

	public void RemoveFocus() {
		isSelected = false;
	}

	void OnDisable() {
		RemoveFocus();
	}
}
