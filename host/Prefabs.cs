// The start (host): the Control prefabs, which Unity would load from the game's prefab files. Each concrete
// Control type of the Game assembly gets one, holding what its code implies the file held and no more: a
// panel; for each click handler xxxClick(GameObject) a button object named so that ButtonClick finds the
// handler again ("Xxx", with its collider and ctrl); for each getXxxText(ManagedLabel) a code-managed label
// "Xxx"; windows also get the close and back buttons Control handles; each control a [SerializeField] field
// names (a card inside a window) is a child built the same way, linked to its parent. The engine stand-in
// fills the other serialized fields as Unity's serializer does; where the control's code asks an object of
// its fields for a component (goGrid.GetComponent<UIGrid>(), read from the compiled code), the object
// carries it.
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

		const int MaxNesting = 2;

		static Control build(Type type, GameObject holder) {
			GameObject go = new GameObject(type.Name);
			go.transform.SetParent(holder.transform, false);
			// Saved inactive: an instance wakes when ShowControl activates it, once Controls has linked it.
			go.SetActive(false);
			go.AddComponent<UIPanel>();
			Control ctrl = (Control)go.AddComponent(type);
			ctrl.initialize(type.Name);
			fill(go, ctrl, 0);
			return ctrl;
		}

		static void fill(GameObject go, Control ctrl, int nesting) {
			Type type = ctrl.GetType();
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
			if (nesting >= MaxNesting)
				return;
			for (Type t = type; t != typeof(Control); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields(Members)) {
					if (f.IsDefined(typeof(SerializeField)) && typeof(Control).IsAssignableFrom(f.FieldType) && !f.FieldType.IsAbstract
					    && f.GetValue(ctrl) == null)
						f.SetValue(ctrl, part(child(go, childName(f.Name)), f.FieldType, ctrl, nesting));
				}
				foreach (KeyValuePair<FieldInfo, Type> asked in componentsAsked(t)) {
					GameObject target = asked.Key.GetValue(ctrl) as GameObject;
					if (target == null || asked.Value.IsAbstract || target.GetComponent(asked.Value) != null)
						continue;
					if (typeof(Control).IsAssignableFrom(asked.Value))
						part(target, asked.Value, ctrl, nesting);
					else if (typeof(Component).IsAssignableFrom(asked.Value) && !asked.Value.IsAbstract)
						target.AddComponent(asked.Value);
				}
			}
		}

		static Control part(GameObject go, Type type, Control parent, int nesting) {
			Control ctrl = (Control)go.AddComponent(type);
			Control.Link(ctrl, parent, parent);
			fill(go, ctrl, nesting + 1);
			return ctrl;
		}

		/// <summary>
		/// The GameObject fields of type whose object its code asks for a component, with that component's
		/// type: an ldfld of the field right before a call of GameObject.GetComponent&lt;T&gt;().
		/// </summary>
		static List<KeyValuePair<FieldInfo, Type>> componentsAsked(Type type) {
			List<KeyValuePair<FieldInfo, Type>> found = new List<KeyValuePair<FieldInfo, Type>>();
			List<MethodBase> methods = new List<MethodBase>(type.GetMethods(Members | BindingFlags.Static));
			foreach (Type nested in type.GetNestedTypes(BindingFlags.NonPublic))
				methods.AddRange(nested.GetMethods(Members | BindingFlags.Static));
			foreach (MethodBase m in methods) {
				byte[] il = m.GetMethodBody()?.GetILAsByteArray();
				for (int i = 0; il != null && i + 10 <= il.Length; i++) {
					if (il[i] != Ldfld || il[i + 5] != Callvirt && il[i + 5] != Call)
						continue;
					try {
						FieldInfo f = m.Module.ResolveField(BitConverter.ToInt32(il, i + 1));
						MethodBase call = m.Module.ResolveMethod(BitConverter.ToInt32(il, i + 6));
						if (f.FieldType == typeof(GameObject) && f.DeclaringType == type && call.Name == "GetComponent"
						    && call.DeclaringType == typeof(GameObject) && call.IsGenericMethod)
							found.Add(new KeyValuePair<FieldInfo, Type>(f, call.GetGenericArguments()[0]));
					} catch (Exception e) when (e is ArgumentException || e is BadImageFormatException) {
						// not an instruction start: the bytes only looked like one
					}
				}
			}
			return found;
		}

		const byte Ldfld = 0x7B, Call = 0x28, Callvirt = 0x6F;

		/// <summary>
		/// The engine's rule for the object a field names: less leading '_' and its lower-case prefix
		/// ("_dailyQuestChestCard" is "QuestChestCard").
		/// </summary>
		static string childName(string field) {
			string n = field.TrimStart('_');
			int i = 0;
			while (i < n.Length && char.IsLower(n[i]))
				i++;
			return i > 0 && i < n.Length && char.IsUpper(n[i]) ? n.Substring(i) : n;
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
