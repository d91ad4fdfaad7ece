// Replacement for the NGUI kit (outside code that is not served): UIRect and UIWidget, the base of what the
// UI shows. A widget keeps its colour, alpha, size, depth and pivot; nothing is drawn (UIScreen lists it).
using System;
using UnityEngine;

public abstract class UIRect : MonoBehaviour {
	/// <summary>Where one edge of a rectangle is held: the target's position plus absolute.</summary>
	[Serializable]
	public class AnchorPoint {
		public Transform target;
		public float relative;
		public int absolute;
	}

	public AnchorPoint bottomAnchor = new AnchorPoint();

	public abstract float alpha { get; set; }

	/// <summary>Moves the anchored edges to their targets.</summary>
	public virtual void UpdateAnchors() {
	}

	/// <summary>This rectangle's alpha times the alpha of every other panel on its object and above it.</summary>
	public float finalAlpha {
		get {
			float result = alpha;
			for (Transform t = transform; t != null; t = t.parent) {
				UIPanel panel = t.GetComponent<UIPanel>();
				if (panel != null && panel != this) {
					result *= panel.alpha;
				}
			}
			return result;
		}
	}
}

public class UIWidget : UIRect {
	public enum Pivot {
		TopLeft,
		Top,
		TopRight,
		Left,
		Center,
		Right,
		BottomLeft,
		Bottom,
		BottomRight,
	}

	[SerializeField] Color mColor = Color.white;
	[SerializeField] Pivot mPivot = Pivot.Center;
	[SerializeField] int mWidth = 100;
	[SerializeField] int mHeight = 100;
	[SerializeField] int mDepth;

	public Color color {
		get { return mColor; }
		set { mColor = value; }
	}

	public override float alpha {
		get { return mColor.a; }
		set { mColor.a = value; }
	}

	public Pivot pivot {
		get { return mPivot; }
		set { mPivot = value; }
	}

	public int width {
		get { return mWidth; }
		set { mWidth = Math.Max(value, 0); }
	}

	public int height {
		get { return mHeight; }
		set { mHeight = Math.Max(value, 0); }
	}

	public int depth {
		get { return mDepth; }
		set { mDepth = value; }
	}

	public void SetDimensions(int w, int h) {
		width = w;
		height = h;
	}

	/// <summary>
	/// With a bottom anchor target, the bottom edge moves to the target (the bottom edge of the target's
	/// widget, raised by relative times its height, or the target's position) plus absolute; the top
	/// edge stays where it is.
	/// </summary>
	public override void UpdateAnchors() {
		Transform target = bottomAnchor.target;
		if (target == null || transform.parent == null) {
			return;
		}
		Vector3 point = target.position;
		UIWidget targetWidget = target.GetComponent<UIWidget>();
		if (targetWidget != null) {
			Vector2 offset = NGUIMath.GetPivotOffset(targetWidget.pivot);
			float bottom = -offset.y * targetWidget.height + bottomAnchor.relative * targetWidget.height;
			point = target.TransformPoint(new Vector3(0f, bottom, 0f));
		}
		float newBottom = transform.parent.InverseTransformPoint(point).y + bottomAnchor.absolute;
		Vector2 pivotOffset = NGUIMath.GetPivotOffset(mPivot);
		Vector3 pos = transform.localPosition;
		float top = pos.y + (1f - pivotOffset.y) * mHeight;
		height = Mathf.RoundToInt(top - newBottom);
		transform.localPosition = new Vector3(pos.x, top - (1f - pivotOffset.y) * mHeight, pos.z);
	}
}

public class UILabel : UIWidget {
	[SerializeField] string mText = "";
	[SerializeField] Color mEffectColor = Color.black;

	public string text {
		get { return mText; }
		set { mText = value ?? ""; }
	}

	public Color effectColor {
		get { return mEffectColor; }
		set { mEffectColor = value; }
	}
}
