// Replacement for the NGUI kit (outside code that is not served): the text screen that stands in for the
// kit's renderer. It lists what the player would see under a root, in hierarchy order, one line per object:
// the object's path, then its label's text, its sprite's name, its toggle's value, its input's value, the
// vertices of its mesh (a map drawn by the game's own renderers).
// Inactive objects (and all under them), disabled components, widgets that are fully transparent (their
// own alpha times their panels') and empty labels and sprites are left out.
using System.Text;
using UnityEngine;

public static class UIScreen {
	/// <summary>The screen under root, one line per visible object ("UI Root/Window/Title: label "Hi"").</summary>
	public static string Describe(GameObject root) {
		StringBuilder sb = new StringBuilder();
		if (root != null && root.activeInHierarchy) {
			describe(root.transform, root.name, sb);
		}
		return sb.ToString();
	}

	static void describe(Transform t, string path, StringBuilder sb) {
		StringBuilder line = new StringBuilder();
		UILabel label = t.GetComponent<UILabel>();
		if (shows(label) && label.text.Length > 0) {
			add(line, "label \"" + escape(label.text) + "\"");
		}
		UISprite sprite = t.GetComponent<UISprite>();
		if (shows(sprite) && sprite.spriteName.Length > 0) {
			add(line, "sprite " + sprite.spriteName);
		}
		UIToggle toggle = t.GetComponent<UIToggle>();
		if (toggle != null && toggle.enabled && panelAlpha(t) > 0f) {
			add(line, "toggle " + (toggle.value ? "on" : "off"));
		}
		UIInput input = t.GetComponent<UIInput>();
		if (input != null && input.enabled && panelAlpha(t) > 0f) {
			add(line, "input \"" + escape(input.value) + "\"");
		}
		MeshFilter mesh = t.GetComponent<MeshFilter>();
		MeshRenderer meshRenderer = t.GetComponent<MeshRenderer>();
		if (mesh != null && mesh.sharedMesh != null && mesh.sharedMesh.vertexCount > 0 && (meshRenderer == null || meshRenderer.enabled)) {
			add(line, "mesh " + mesh.sharedMesh.vertexCount + " vertices");
		}
		if (line.Length > 0) {
			sb.Append(path).Append(": ").Append(line).Append('\n');
		}
		for (int i = 0; i < t.childCount; i++) {
			Transform child = t.GetChild(i);
			if (child.gameObject.activeSelf) {
				describe(child, path + "/" + child.name, sb);
			}
		}
	}

	static bool shows(UIWidget widget) {
		return widget != null && widget.enabled && widget.finalAlpha > 0f;
	}

	static float panelAlpha(Transform t) {
		float result = 1f;
		for (; t != null; t = t.parent) {
			UIPanel panel = t.GetComponent<UIPanel>();
			if (panel != null) {
				result *= panel.alpha;
			}
		}
		return result;
	}

	static void add(StringBuilder line, string part) {
		if (line.Length > 0) {
			line.Append(", ");
		}
		line.Append(part);
	}

	static string escape(string text) {
		return text.Replace("\\", "\\\\").Replace("\"", "\\\"").Replace("\n", "\\n").Replace("\r", "");
	}
}
