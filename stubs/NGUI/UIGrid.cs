// Replacement for the NGUI kit (outside code that is not served): UIGrid (children laid out in cells of one
// size, maxPerLine to a line) and UITable (children of their own sizes laid out in rows of `columns`).
// Both work on their children in hierarchy order; with hideInactive the inactive ones are left out.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour {
	public enum Arrangement {
		Horizontal,
		Vertical,
	}

	public Arrangement arrangement = Arrangement.Horizontal;
	/// <summary>Cells to a line (a row when horizontal, a column when vertical); 0 puts all on one line.</summary>
	public int maxPerLine;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public bool hideInactive = true;

	/// <summary>A new list of the children, in hierarchy order.</summary>
	public List<Transform> GetChildList() {
		return UITable.childList(transform, hideInactive);
	}

	/// <summary>The child at that place of GetChildList, or null past its end.</summary>
	public Transform GetChild(int index) {
		List<Transform> list = GetChildList();
		return index >= 0 && index < list.Count ? list[index] : null;
	}

	/// <summary>Takes the child off the grid and lays out the rest; false when it was not one of them.</summary>
	public bool RemoveChild(Transform t) {
		if (t == null || t.parent != transform) {
			return false;
		}
		t.SetParent(null);
		Reposition();
		return true;
	}

	/// <summary>Puts child i in cell i, counting along the line from the grid's origin (lines go down or right).</summary>
	public void Reposition() {
		List<Transform> list = GetChildList();
		for (int i = 0; i < list.Count; i++) {
			int along = maxPerLine > 0 ? i % maxPerLine : i;
			int line = maxPerLine > 0 ? i / maxPerLine : 0;
			int column = arrangement == Arrangement.Horizontal ? along : line;
			int row = arrangement == Arrangement.Horizontal ? line : along;
			Transform t = list[i];
			t.localPosition = new Vector3(column * cellWidth, -row * cellHeight, t.localPosition.z);
		}
	}
}

public class UITable : MonoBehaviour {
	/// <summary>Children to a row; 0 puts them all in one column.</summary>
	public int columns;
	public bool hideInactive = true;

	/// <summary>A new list of the children, in hierarchy order.</summary>
	public List<Transform> GetChildList() {
		return childList(transform, hideInactive);
	}

	internal static List<Transform> childList(Transform parent, bool hideInactive) {
		List<Transform> list = new List<Transform>();
		for (int i = 0; i < parent.childCount; i++) {
			Transform child = parent.GetChild(i);
			if (!hideInactive || child.gameObject.activeSelf) {
				list.Add(child);
			}
		}
		return list;
	}

	/// <summary>
	/// Lays the children out from the table's origin, left to right and down, each row as high as its
	/// tallest child and each column as wide as its widest; a child's size is the
	/// box around the active widgets under it.
	/// </summary>
	public void Reposition() {
		List<Transform> list = GetChildList();
		int perRow = columns > 0 ? columns : 1;
		Rect[] bounds = new Rect[list.Count];
		int rowCount = (list.Count + perRow - 1) / perRow;
		float[] columnWidth = new float[perRow];
		float[] rowHeight = new float[rowCount];
		for (int i = 0; i < list.Count; i++) {
			bounds[i] = NGUIMath.CalculateRelativeWidgetBounds(list[i]);
			columnWidth[i % perRow] = Mathf.Max(columnWidth[i % perRow], bounds[i].width);
			rowHeight[i / perRow] = Mathf.Max(rowHeight[i / perRow], bounds[i].height);
		}
		float y = 0f;
		for (int row = 0; row < rowCount; row++) {
			float x = 0f;
			for (int column = 0; column < perRow && row * perRow + column < list.Count; column++) {
				int i = row * perRow + column;
				Transform t = list[i];
				t.localPosition = new Vector3(x - bounds[i].xMin, y - bounds[i].yMax, t.localPosition.z);
				x += columnWidth[column];
			}
			y -= rowHeight[row];
		}
	}
}
