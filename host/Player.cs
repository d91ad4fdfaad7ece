// The start (host): the player at the screen. Runs the engine's frames and carries out the player's lines:
// "click NAME-OR-PATH" (the button or toggle gets OnClick), "type NAME-OR-PATH TEXT" (the text goes into
// the UIInput), "slide NAME-OR-PATH VALUE" (the slider is dragged to VALUE, 0..1), "tap X Y" (the pointer
// is pressed and released on tile X Y of the map shown), "key KEY" (the key is pressed for one frame:
// escape, return, tab), "screen" (the visible UI and its buttons), "wait SECONDS" (frames go on), "quit".
// NAME-OR-PATH is an object's name or the end of its path under "UI Root"; of several visible matches the
// one drawn on top is taken, as NGUI's camera does: the highest sorting order, then depth, of its panel;
// like that camera, it hits no object whose collider the code has disabled (KHAWUIHelper.SetButtonState).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;
using dalbelix.animation;
using dalbelix.components;
using dalbelix.controllers;
using UnityEngine;

namespace Host {
	public class Player {
		public const int FrameMilliseconds = 16;
		public const string Usage = "click NAME-OR-PATH | type NAME-OR-PATH TEXT | slide NAME-OR-PATH VALUE | tap X Y | key KEY | screen | wait SECONDS | quit";

		readonly Scene scene;
		readonly TextWriter output;

		public Player(Scene scene, TextWriter output) {
			this.scene = scene;
			this.output = output;
		}

		/// <summary>
		/// Carries out one line; false for quit.
		/// </summary>
		public bool Execute(string line) {
			string[] words = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
				return true;
			float seconds, value;
			int x, y;
			KeyCode key;
			switch (words[0]) {
				case "click" when words.Length >= 2:
					// As NGUI's camera does: OnClick to every script of the object clicked.
					MonoBehaviour clicked = find<MonoBehaviour>(line.Trim().Substring(words[0].Length).Trim(), c => c is ButtonClick || c is UIToggle);
					if (clicked != null)
						clicked.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
					break;
				case "type" when words.Length == 3:
					UIInput input = find<UIInput>(words[1], c => true);
					if (input != null)
						input.value = words[2];
					break;
				case "slide" when words.Length == 3 && float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out value):
					// As NGUI's drag does: the slider's value is set and its onChange is run.
					UISlider slider = find<UISlider>(words[1], c => true);
					if (slider != null)
						slider.value = value;
					break;
				case "tap" when words.Length == 3 && int.TryParse(words[1], out x) && int.TryParse(words[2], out y):
					tap(x, y);
					break;
				case "key" when words.Length == 2 && Enum.TryParse(words[1], true, out key):
					Input.PressKey(key);
					break;
				case "screen" when words.Length == 1:
					// A blank line ends each screen.
					output.WriteLine(Describe());
					break;
				case "wait" when words.Length == 2 && float.TryParse(words[1], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out seconds):
					Run(seconds);
					break;
				case "quit" when words.Length == 1:
					Quit(scene);
					return false;
				default:
					output.WriteLine(Usage);
					break;
			}
			output.Flush();
			return true;
		}

		/// <summary>
		/// Unity's quit: OnApplicationQuit to the scene and no frame after it; the socket's own thread is
		/// given a moment to close the connection.
		/// </summary>
		public static void Quit(Scene scene) {
			scene.Quit();
			Thread.Sleep(500);
		}

		/// <summary>
		/// Runs frames for the given wall-clock time (one frame at least).
		/// </summary>
		public static void Run(float seconds) {
			Stopwatch clock = Stopwatch.StartNew();
			do {
				PlayerLoop.RunFrame();
				Thread.Sleep(FrameMilliseconds);
			} while (clock.Elapsed.TotalSeconds < seconds);
		}

		/// <summary>
		/// The visible UI as the NGUI screen prints it, then the buttons that can be clicked.
		/// </summary>
		public string Describe() {
			StringBuilder sb = new StringBuilder(UIScreen.Describe(scene.uiRoot));
			foreach (ButtonClick button in visible<ButtonClick>())
				sb.Append(path(button.transform)).Append(": button\n");
			return sb.ToString();
		}

		/// <summary>
		/// The press and release of the pointer on the centre of tile x y of the map shown (the world map's
		/// tiles as its coordinate labels name them, or the city's), one frame apart, as the engine's input
		/// gives them to the map's TouchController.
		/// </summary>
		void tap(int x, int y) {
			TouchController touch;
			Vector3 world;
			if (GameController.CurrentMode == GameMode.Map) {
				GlobalMapController map = GlobalMapController.getInstance();
				touch = map.GetComponent<TouchController>();
				world = map.transform.TransformPoint(MapObjectsCollection.MapTileCenter(x, y));
			} else {
				CityMapController city = CityMapController.getInstance();
				touch = city.touchController;
				world = city.transform.TransformPoint(CityMapController.TileToPixel(new Vector2(x, y)));
			}
			Tap(touch, world);
		}

		/// <summary>
		/// The press of the pointer on the place of the screen that shows the given point of the world, a
		/// frame, and its release (the frame after the release is the caller's).
		/// </summary>
		public static void Tap(TouchController touch, Vector3 world) {
			// The inverse of the map camera's view: it sees twice its size from the bottom of the screen to the top.
			float pixel = 2f * touch.MapCamera.orthographicSize / Screen.height;
			Input.mousePosition = new Vector3(Screen.width / 2f + (world.x - touch.CameraWorldPosition.x) / pixel,
				Screen.height / 2f + (world.y - touch.CameraWorldPosition.y) / pixel);
			Input.SetMouseButton(0, true);
			Run(0f);
			Input.SetMouseButton(0, false);
		}

		T find<T>(string nameOrPath, Predicate<T> kind) where T : Behaviour {
			T found = null;
			foreach (T c in visible<T>().FindAll(kind)) {
				string p = path(c.transform);
				if ((c.name == nameOrPath || p == nameOrPath || p.EndsWith("/" + nameOrPath)) && (found == null || drawnOrder(c).CompareTo(drawnOrder(found)) >= 0))
					found = c;
			}
			if (found == null)
				output.WriteLine("nothing visible to {0} named \"{1}\"", typeof(T) == typeof(UIInput) ? "type in" : typeof(T) == typeof(UISlider) ? "slide" : "click", nameOrPath);
			return found;
		}

		/// <summary>
		/// Where NGUI draws an object: by its panel's sorting order, then the panel's depth (of equals,
		/// the later in the tree is drawn over the earlier).
		/// </summary>
		static (int, int) drawnOrder(Component c) {
			UIPanel panel = c.GetComponentInParent<UIPanel>();
			return panel != null ? (panel.sortingOrder, panel.depth) : (int.MinValue, int.MinValue);
		}

		List<T> visible<T>() where T : Behaviour {
			List<T> list = new List<T>();
			foreach (T c in scene.uiRoot.GetComponentsInChildren<T>())
				if (c.enabled && c.GetComponent<Collider>()?.enabled != false)
					list.Add(c);
			return list;
		}

		static string path(Transform t) {
			string p = t.name;
			for (t = t.parent; t != null; t = t.parent)
				p = t.name + "/" + p;
			return p;
		}
	}
}
