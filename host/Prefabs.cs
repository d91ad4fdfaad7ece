// The start (host): the Control prefabs, which Unity would load from the game's prefab files. Each concrete
// Control type of the Game assembly gets one, holding what its code implies the file held and no more: a
// panel; for each click handler xxxClick(GameObject) a button object named so that ButtonClick finds the
// handler again ("Xxx", with its collider and ctrl); for each getXxxText(ManagedLabel) a code-managed label
// "Xxx"; windows also get the close and back buttons Control handles; each control a [SerializeField] field
// names (a card inside a window) is a child built the same way, linked to its parent. The engine stand-in
// fills the other serialized fields as Unity's serializer does; where the control's code asks an object of
// its fields, or that object's parent, for a component (goGrid.GetComponent<UIGrid>(),
// lblName.transform.parent.GetComponent<UIInput>(), read from the compiled code), that object carries it:
// a parent asked for is put between the field's object and the control (an input over its label). A
// control with onSelectTab(UIToggle) has tabs: its toggle lists hold "Tab_1" to "Tab_4", each calling
// onSelectTab when it changes and showing its own page, the entry of the same place in its grid lists.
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
			tabs(go, ctrl);
			if (nesting >= MaxNesting)
				return;
			for (Type t = type; t != typeof(Control); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields(Members)) {
					if (f.IsDefined(typeof(SerializeField)) && typeof(Control).IsAssignableFrom(f.FieldType) && !f.FieldType.IsAbstract
					    && f.GetValue(ctrl) == null)
						f.SetValue(ctrl, part(child(go, childName(f.Name)), f.FieldType, ctrl, nesting));
				}
				foreach (Asked asked in componentsAsked(t)) {
					object value = asked.field.GetValue(ctrl);
					GameObject target = value as GameObject ?? (value as Component)?.gameObject;
					if (target == null || asked.component.IsAbstract || !typeof(Component).IsAssignableFrom(asked.component))
						continue;
					if (asked.parent) {
						GameObject holder = target.transform.parent.gameObject;
						if (holder == go) {
							holder = child(go, target.name + asked.component.Name.Replace("UI", ""));
							target.transform.SetParent(holder.transform, false);
						}
						target = holder;
					}
					if (target.GetComponent(asked.component) != null)
						continue;
					if (typeof(Control).IsAssignableFrom(asked.component))
						part(target, asked.component, ctrl, nesting);
					else if (target.AddComponent(asked.component) is UIInput input)
						input.label = target.GetComponentInChildren<UILabel>(true);
				}
			}
		}

		const int TabCount = 4;

		/// <summary>
		/// The tabs of a control that has onSelectTab(UIToggle): TabCount toggles in each empty serialized
		/// list or array of toggles, TabCount grids in each of grids; tab i shows grid i.
		/// </summary>
		static void tabs(GameObject go, Control ctrl) {
			if (ctrl.GetType().GetMethod("onSelectTab", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new[] { typeof(UIToggle) }, null) == null)
				return;
			List<FieldInfo> toggles = new List<FieldInfo>(), grids = new List<FieldInfo>();
			for (Type t = ctrl.GetType(); t != typeof(Control); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields(Members)) {
					if (!f.IsPublic && !f.IsDefined(typeof(SerializeField)) || (f.GetValue(ctrl) as System.Collections.ICollection)?.Count != 0)
						continue;
					Type element = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType.GetGenericArguments()[0];
					if (element == typeof(UIToggle))
						toggles.Add(f);
					else if (element == typeof(UIGrid))
						grids.Add(f);
				}
			}
			foreach (FieldInfo f in grids)
				fillList(ctrl, f, i => child(go, objectName(childName(f.Name)) + "_" + i).AddComponent<UIGrid>());
			foreach (FieldInfo f in toggles) {
				fillList(ctrl, f, i => {
					GameObject tab = child(go, "Tab_" + i);
					UIToggle toggle = tab.AddComponent<UIToggle>();
					EventDelegate.Add(toggle.onChange, new EventDelegate(ctrl, "onSelectTab", toggle));
					UIToggledObjects page = tab.AddComponent<UIToggledObjects>();
					foreach (FieldInfo g in grids)
						page.activate.Add(((Component)((System.Collections.IList)g.GetValue(ctrl))[i - 1]).gameObject);
					return toggle;
				});
			}
		}

		/// <summary>
		/// Sets the list or array field to TabCount items made by make(1) to make(TabCount).
		/// </summary>
		static void fillList(Control ctrl, FieldInfo f, Func<int, Component> make) {
			Type element = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType.GetGenericArguments()[0];
			Array items = Array.CreateInstance(element, TabCount);
			for (int i = 1; i <= TabCount; i++)
				items.SetValue(make(i), i - 1);
			f.SetValue(ctrl, f.FieldType.IsArray ? items : Activator.CreateInstance(f.FieldType, items));
		}

		static Control part(GameObject go, Type type, Control parent, int nesting) {
			Control ctrl = (Control)go.AddComponent(type);
			Control.Link(ctrl, parent, parent);
			fill(go, ctrl, nesting + 1);
			return ctrl;
		}

		struct Asked {
			public FieldInfo field;
			public bool parent;
			public Type component;
		}

		/// <summary>
		/// The GameObject and component fields of type whose object, or that object's parent, its code asks
		/// for a component: an ldfld of the field, then calls of get_gameObject, get_transform and at most
		/// one get_parent, then GetComponent&lt;T&gt;().
		/// </summary>
		static List<Asked> componentsAsked(Type type) {
			List<Asked> found = new List<Asked>();
			List<MethodBase> methods = new List<MethodBase>(type.GetMethods(Members | BindingFlags.Static));
			foreach (Type nested in type.GetNestedTypes(BindingFlags.NonPublic))
				methods.AddRange(nested.GetMethods(Members | BindingFlags.Static));
			foreach (MethodBase m in methods) {
				byte[] il = m.GetMethodBody()?.GetILAsByteArray();
				for (int i = 0; il != null && i + 10 <= il.Length; i++) {
					if (il[i] != Ldfld)
						continue;
					try {
						FieldInfo f = m.Module.ResolveField(BitConverter.ToInt32(il, i + 1));
						if (f.DeclaringType != type || f.FieldType != typeof(GameObject) && !typeof(Component).IsAssignableFrom(f.FieldType))
							continue;
						int parents = 0;
						for (int j = i + 5; j + 5 <= il.Length && (il[j] == Callvirt || il[j] == Call) && parents < 2; j += 5) {
							MethodBase call = m.Module.ResolveMethod(BitConverter.ToInt32(il, j + 1));
							if (call.Name == "get_parent")
								parents++;
							else if (call.Name == "GetComponent" && call.IsGenericMethod && (call.DeclaringType == typeof(GameObject) || call.DeclaringType == typeof(Component))) {
								found.Add(new Asked { field = f, parent = parents == 1, component = call.GetGenericArguments()[0] });
								break;
							} else if (call.Name != "get_gameObject" && call.Name != "get_transform")
								break;
						}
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
