// Replacement for the NGUI kit (outside code that is not served): tweens. A tween moves its value from
// `from` to `to` (forward) or back (reverse) over `duration` seconds of the player loop's unscaled time, then
// disables itself and runs its onFinished delegates. Also UIPlayTween (plays the tweens of a target on a
// click) and TypewriterEffect (a label's text revealed a character at a time).
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour {
	/// <summary>The tween whose onFinished delegates are running.</summary>
	public static UITweener current;

	public float duration = 1f;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	float mFactor;
	bool mForward = true;

	void Update() {
		float step = duration > 0f ? Time.unscaledDeltaTime / duration : 1f;
		mFactor += mForward ? step : -step;
		bool finished = mForward ? mFactor >= 1f : mFactor <= 0f;
		mFactor = Mathf.Clamp01(mFactor);
		OnUpdate(mFactor);
		if (finished) {
			// Disabled before the delegates run, so that one of them may play the tween again.
			enabled = false;
			UITweener before = current;
			current = this;
			try {
				EventDelegate.Execute(onFinished);
			} finally {
				current = before;
			}
		}
	}

	public void PlayForward() {
		Play(true);
	}

	public void PlayReverse() {
		Play(false);
	}

	/// <summary>Runs the tween on from where it is, towards `to` (forward) or `from`.</summary>
	public void Play(bool forward) {
		mForward = forward;
		enabled = true;
	}

	/// <summary>The onFinished list then holds only this callback.</summary>
	public void SetOnFinished(EventDelegate.Callback del) {
		EventDelegate.Set(onFinished, del);
	}

	/// <summary>Applies the value at factor (0..1) to what the tween moves.</summary>
	protected abstract void OnUpdate(float factor);
}

public class TweenPosition : UITweener {
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate(float factor) {
		transform.localPosition = from * (1f - factor) + to * factor;
	}
}

public class TweenAlpha : UITweener {
	public float from = 1f;
	public float to = 1f;

	/// <summary>Sets the alpha of the widget or panel of this object.</summary>
	protected override void OnUpdate(float factor) {
		UIRect rect = GetComponent<UIRect>();
		if (rect != null) {
			rect.alpha = Mathf.Lerp(from, to, factor);
		}
	}
}

public class UIPlayTween : MonoBehaviour {
	// The object whose tweens are played (this one when unset); kept as Object so the engine's prefab
	// rule leaves it unset.
	[SerializeField] Object mTweenTarget;

	bool mForward = true;

	public GameObject tweenTarget {
		get { return mTweenTarget as GameObject; }
		set { mTweenTarget = value; }
	}

	/// <summary>A click plays the target's tweens forward, the next click plays them back.</summary>
	void OnClick() {
		GameObject target = tweenTarget != null ? tweenTarget : gameObject;
		foreach (UITweener tween in target.GetComponents<UITweener>()) {
			tween.Play(mForward);
		}
		mForward = !mForward;
	}
}

[RequireComponent(typeof(UILabel))]
public class TypewriterEffect : MonoBehaviour {
	public int charsPerSecond = 20;

	string mFullText = "";
	string mWritten = "";
	int mShown;
	float mNext;

	/// <summary>Starts revealing text on this object's label from its first character.</summary>
	public void ResetToBeginning(string text) {
		mFullText = text ?? "";
		mShown = 0;
		mNext = 0f;
		write("");
	}

	void write(string text) {
		mWritten = text;
		GetComponent<UILabel>().text = text;
	}

	/// <summary>
	/// Reveals charsPerSecond characters a second. A new text put on the label by others is revealed
	/// from its start; the whole text put there again goes on being revealed where it was.
	/// </summary>
	void Update() {
		string onLabel = GetComponent<UILabel>().text;
		if (onLabel != mWritten && onLabel != mFullText) {
			ResetToBeginning(onLabel);
		}
		if (mShown >= mFullText.Length) {
			return;
		}
		mNext += Time.unscaledDeltaTime * charsPerSecond;
		int reveal = Mathf.FloorToInt(mNext);
		mNext -= reveal;
		mShown = Mathf.Min(mShown + reveal, mFullText.Length);
		write(mFullText.Substring(0, mShown));
	}

	/// <summary>Stopping the effect shows the whole text at once.</summary>
	void OnDisable() {
		if (mShown < mFullText.Length) {
			mShown = mFullText.Length;
			write(mFullText);
		}
	}
}
