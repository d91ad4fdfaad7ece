// Replacement for the NGUI kit (outside code that is not served): NGUITools (switching UI objects) and
// NGUIMath (the kit's geometry helpers).
using UnityEngine;

public static class NGUITools {
	public static void SetActive(GameObject go, bool state) {
		if (go != null) {
			go.SetActive(state);
		}
	}
}

public static class NGUIMath {
	/// <summary>A rectangle in pixels of a width x height texture, measured from its top, as 0..1 texture coordinates (from the bottom).</summary>
	public static Rect ConvertToTexCoords(Rect rect, int width, int height) {
		Rect result = rect;
		if (width != 0f && height != 0f) {
			result.xMin = rect.xMin / width;
			result.xMax = rect.xMax / width;
			result.yMin = 1f - rect.yMax / height;
			result.yMax = 1f - rect.yMin / height;
		}
		return result;
	}

	/// <summary>Where the pivot sits in a rectangle, 0..1 from its left and from its bottom.</summary>
	public static Vector2 GetPivotOffset(UIWidget.Pivot pv) {
		Vector2 v = Vector2.zero;
		if (pv == UIWidget.Pivot.Top || pv == UIWidget.Pivot.Center || pv == UIWidget.Pivot.Bottom) {
			v.x = 0.5f;
		} else if (pv == UIWidget.Pivot.TopRight || pv == UIWidget.Pivot.Right || pv == UIWidget.Pivot.BottomRight) {
			v.x = 1f;
		}
		if (pv == UIWidget.Pivot.Left || pv == UIWidget.Pivot.Center || pv == UIWidget.Pivot.Right) {
			v.y = 0.5f;
		} else if (pv == UIWidget.Pivot.TopLeft || pv == UIWidget.Pivot.Top || pv == UIWidget.Pivot.TopRight) {
			v.y = 1f;
		}
		return v;
	}

	/// <summary>The box around the active widgets under t (t's own included), in t's local space.</summary>
	public static Rect CalculateRelativeWidgetBounds(Transform t) {
		bool any = false;
		float xMin = 0f, yMin = 0f, xMax = 0f, yMax = 0f;
		foreach (UIWidget w in t.GetComponentsInChildren<UIWidget>()) {
			if (!w.enabled) {
				continue;
			}
			Vector2 offset = GetPivotOffset(w.pivot);
			float left = -offset.x * w.width, bottom = -offset.y * w.height;
			Vector3 a = t.InverseTransformPoint(w.transform.TransformPoint(new Vector3(left, bottom, 0f)));
			Vector3 b = t.InverseTransformPoint(w.transform.TransformPoint(new Vector3(left + w.width, bottom + w.height, 0f)));
			if (!any) {
				xMin = Mathf.Min(a.x, b.x);
				xMax = Mathf.Max(a.x, b.x);
				yMin = Mathf.Min(a.y, b.y);
				yMax = Mathf.Max(a.y, b.y);
				any = true;
			} else {
				xMin = Mathf.Min(xMin, Mathf.Min(a.x, b.x));
				xMax = Mathf.Max(xMax, Mathf.Max(a.x, b.x));
				yMin = Mathf.Min(yMin, Mathf.Min(a.y, b.y));
				yMax = Mathf.Max(yMax, Mathf.Max(a.y, b.y));
			}
		}
		return new Rect(xMin, yMin, xMax - xMin, yMax - yMin);
	}
}
