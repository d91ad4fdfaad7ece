// Replacement for the NGUI kit (outside code that is not served): UIPanel (a layer of widgets with its
// depth, sorting order, alpha and clip region), UIDrawCall's enums, UIRoot (the UI's virtual screen size)
// and UIScrollView (content that scrolls inside a clipping panel).
using UnityEngine;

public class UIDrawCall : MonoBehaviour {
	public enum Clipping {
		None,
		SoftClip,
		ConstrainButDontClip,
	}

	public enum ShadowMode {
		None,
		Receive,
	}
}

public class UIPanel : UIRect {
	[SerializeField] float mAlpha = 1f;
	[SerializeField] int mDepth;
	[SerializeField] int mSortingOrder;
	[SerializeField] UIDrawCall.Clipping mClipping = UIDrawCall.Clipping.None;
	[SerializeField] Vector2 mClipOffset = Vector2.zero;
	[SerializeField] Vector4 mClipRange = Vector4.zero;

	public override float alpha {
		get { return mAlpha; }
		set { mAlpha = Mathf.Clamp01(value); }
	}

	public int depth {
		get { return mDepth; }
		set { mDepth = value; }
	}

	public int sortingOrder {
		get { return mSortingOrder; }
		set { mSortingOrder = value; }
	}

	public UIDrawCall.Clipping clipping {
		get { return mClipping; }
		set { mClipping = value; }
	}

	/// <summary>How far the clip region is moved from its base (a scroll view moves it as it scrolls).</summary>
	public Vector2 clipOffset {
		get { return mClipOffset; }
		set { mClipOffset = value; }
	}

	/// <summary>The clip region: centre x, centre y, width, height.</summary>
	public Vector4 baseClipRegion {
		get { return mClipRange; }
		set { mClipRange = value; }
	}

	/// <summary>The clip region's width, or without one the screen's width in UI units.</summary>
	public float width {
		get {
			if (mClipRange.z > 0f) {
				return mClipRange.z;
			}
			UIRoot root = UIRoot.find(transform);
			return root != null ? Screen.width * root.pixelSizeAdjustment : Screen.width;
		}
	}

	/// <summary>The clip region's height, or without one the screen's height in UI units.</summary>
	public float height {
		get {
			if (mClipRange.w > 0f) {
				return mClipRange.w;
			}
			UIRoot root = UIRoot.find(transform);
			return root != null ? root.activeHeight : Screen.height;
		}
	}

	/// <summary>Sets the clip region from its bottom-left corner and size.</summary>
	public void SetRect(int x, int y, int w, int h) {
		mClipRange = new Vector4(x + w * 0.5f, y + h * 0.5f, w, h);
	}
}

public class UIRoot : MonoBehaviour {
	public enum Scaling {
		Flexible,
		Constrained,
	}

	public Scaling scalingStyle = Scaling.Flexible;
	public int manualWidth = 1280;
	public int manualHeight = 720;
	public int minimumHeight = 320;
	public int maximumHeight = 1536;

	internal static UIRoot find(Transform t) {
		return t.root.GetComponent<UIRoot>();
	}

	public Scaling activeScaling {
		get { return scalingStyle; }
	}

	/// <summary>
	/// The height of the UI in its own units: the screen's pixel height kept within minimumHeight and
	/// maximumHeight when flexible, manualHeight when constrained.
	/// </summary>
	public int activeHeight {
		get {
			if (scalingStyle == Scaling.Constrained) {
				return manualHeight;
			}
			return Mathf.Clamp(Screen.height, minimumHeight, maximumHeight);
		}
	}

	void Start() {
		UpdateScale();
	}

	void Update() {
		UpdateScale();
	}

	/// <summary>
	/// Scales the root, and all under it, to 2 / activeHeight: a camera of size 1 sees activeHeight of
	/// its units from the bottom of the screen to the top.
	/// </summary>
	public void UpdateScale() {
		float size = 2f / activeHeight;
		if (transform.localScale.x != size) {
			transform.localScale = new Vector3(size, size, size);
		}
	}

	/// <summary>UI units per screen pixel.</summary>
	public float pixelSizeAdjustment {
		get {
			int screenHeight = Screen.height;
			return screenHeight > 0 ? (float)activeHeight / screenHeight : 1f;
		}
	}
}

[RequireComponent(typeof(UIPanel))]
public class UIScrollView : MonoBehaviour {
	public UIWidget.Pivot contentPivot = UIWidget.Pivot.TopLeft;

	Vector3 mStartPosition;
	Vector2 mStartClipOffset;
	bool mStartKept;

	void Start() {
		keepStart();
	}

	// The start is where the view stands when it starts or is first reset, whichever comes first.
	void keepStart() {
		if (mStartKept) {
			return;
		}
		mStartKept = true;
		mStartPosition = transform.localPosition;
		UIPanel panel = GetComponent<UIPanel>();
		mStartClipOffset = panel != null ? panel.clipOffset : Vector2.zero;
	}

	/// <summary>Scrolls back to the start: the view's position and its panel's clip offset as they first were.</summary>
	public void ResetPosition() {
		keepStart();
		transform.localPosition = mStartPosition;
		UIPanel panel = GetComponent<UIPanel>();
		if (panel != null) {
			panel.clipOffset = mStartClipOffset;
		}
	}
}
