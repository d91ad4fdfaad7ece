// The start (host): the Control prefabs, which Unity would load from the game's prefab files. Each concrete
// Control type of the Game assembly gets one, holding what its code implies the file held and no more: a
// panel; for each click handler xxxClick(GameObject) a button object named so that ButtonClick finds the
// handler again ("Xxx", with its collider and ctrl); for each getXxxText(ManagedLabel) a code-managed label
// "Xxx"; windows also get the close and back buttons Control handles. The engine stand-in fills the other
// serialized fields as Unity's serializer does.
using System;
using System.Collections.Generic;
using System.Reflection;
using dalbelix.components;
using UnityEngine;

namespace Host {
	public static class Prefabs {
		const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		/// <summary>
		/// One prefab per concrete Control type, made under holder (an inactive object, as prefab assets are
		/// not in the scene).
		/// </summary>
		public static List<Control> Build(GameObject holder) {
			List<Control> prefabs = new List<Control>();
			foreach (Type type in typeof(Control).Assembly.GetTypes()) {
				if (typeof(Control).IsAssignableFrom(type) && !type.IsAbstract && !type.ContainsGenericParameters)
					prefabs.Add(build(type, holder));
			}
			prefabs.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
			return prefabs;
		}

		static Control build(Type type, GameObject holder) {
			GameObject go = new GameObject(type.Name);
			go.transform.SetParent(holder.transform, false);
			go.AddComponent<UIPanel>();
			Control ctrl = (Control)go.AddComponent(type);
			ctrl.initialize(type.Name);
			bool window = isWindow(ctrl);
			HashSet<string> seen = new HashSet<string>();
			// ButtonClick and ManagedLabel look a method up on the control's type: its own methods, and the
			// non-private ones of its base classes.
			for (Type t = type; t != typeof(MonoBehaviour); t = t.BaseType) {
				if (t == typeof(Control) && !window)
					break;
				foreach (MethodInfo m in t.GetMethods(Members)) {
					ParameterInfo[] p = m.GetParameters();
					if (t != type && m.IsPrivate || p.Length != 1)
						continue;
					string n = m.Name;
					if (n.EndsWith(ButtonClick.ClickMethodSuffix) && m.ReturnType == typeof(bool) && p[0].ParameterType == typeof(GameObject)) {
						if (seen.Add(n))
							button(go, ctrl, objectName(n.Substring(0, n.Length - ButtonClick.ClickMethodSuffix.Length)));
					} else if (t != typeof(Control) && m.ReturnType == typeof(string) && p[0].ParameterType == typeof(ManagedLabel)
					           && n.StartsWith(ManagedLabel.TextMethodPrefix) && n.EndsWith(ManagedLabel.TextMethodSuffix)
					           && n.Length > ManagedLabel.TextMethodPrefix.Length + ManagedLabel.TextMethodSuffix.Length) {
						if (seen.Add(n))
							label(go, ctrl, n.Substring(ManagedLabel.TextMethodPrefix.Length, n.Length - ManagedLabel.TextMethodPrefix.Length - ManagedLabel.TextMethodSuffix.Length));
					}
				}
			}
			return ctrl;
		}

		static bool isWindow(Control ctrl) {
			ControlType type = ctrl.getType();
			return type == ControlType.Interface || type == ControlType.SmallInterface;
		}

		/// <summary>
		/// "allianceButton" gives "AllianceButton", which ButtonClick turns back into allianceButtonClick.
		/// </summary>
		static string objectName(string handler) {
			return char.ToUpperInvariant(handler[0]) + handler.Substring(1);
		}

		static void button(GameObject go, Control ctrl, string name) {
			GameObject b = child(go, name);
			ButtonClick click = b.GetComponent<ButtonClick>() ?? b.AddComponent<ButtonClick>();
			click.ctrl = ctrl;
		}

		static void label(GameObject go, Control ctrl, string name) {
			GameObject l = child(go, name);
			ManagedLabel managed = l.GetComponent<ManagedLabel>() ?? l.AddComponent<ManagedLabel>();
			managed.managedType = ManagedType.CodeManaged;
			managed.ctrl = ctrl;
		}

		/// <summary>
		/// The object of that name under go (the engine may have made it for a serialized field), or a new
		/// child.
		/// </summary>
		static GameObject child(GameObject go, string name) {
			foreach (Transform t in go.GetComponentsInChildren<Transform>(true)) {
				if (t.name == name && t != go.transform)
					return t.gameObject;
			}
			GameObject c = new GameObject(name);
			c.transform.SetParent(go.transform, false);
			return c;
		}
	}
}
