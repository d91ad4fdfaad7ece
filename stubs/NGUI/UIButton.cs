// Replacement for the NGUI kit (outside code that is not served): UIButtonColor (a button's state, tinting
// the widget of its object) and UIButton (which also shows its normal sprite). Clicks reach the game's
// ButtonClick as the OnClick message; these keep the look. Nothing hovers or presses a button here, so the
// hover and pressed sprites are only kept.
using UnityEngine;

public class UIButtonColor : MonoBehaviour {
	public enum State {
		Normal,
		Disabled,
	}

	public Color disabledColor = Color.grey;

	[SerializeField] Color mDefaultColor = Color.white;
	[SerializeField] State mState = State.Normal;

	/// <summary>The colour of the normal state; set while normal, it tints the widget at once.</summary>
	public Color defaultColor {
		get { return mDefaultColor; }
		set {
			mDefaultColor = value;
			if (mState == State.Normal) {
				SetState(State.Normal, true);
			}
		}
	}

	public State state {
		get { return mState; }
		set { SetState(value, false); }
	}

	/// <summary>Takes the state and tints the widget of this object with its colour (instant or not, as no tween runs).</summary>
	public virtual void SetState(State state, bool instant) {
		mState = state;
		UIWidget widget = GetComponent<UIWidget>();
		if (widget != null) {
			widget.color = state == State.Disabled ? disabledColor : mDefaultColor;
		}
	}
}

public class UIButton : UIButtonColor {
	public string hoverSprite = "";
	public string pressedSprite = "";

	[SerializeField] string mNormalSprite = "";

	/// <summary>The sprite of the button at rest, shown at once on this object's UISprite.</summary>
	public string normalSprite {
		get { return mNormalSprite; }
		set {
			mNormalSprite = value;
			UISprite sprite = GetComponent<UISprite>();
			if (sprite != null && !string.IsNullOrEmpty(value)) {
				sprite.spriteName = value;
			}
		}
	}
}
