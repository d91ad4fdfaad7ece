// Stand-in for the Unity engine (a host that is not rebuilt here): what Unity's serializer does for the
// scripts. A serialized field is an instance field that is public or [SerializeField], not [NonSerialized],
// readonly or const, of a type Unity can save.
// - prepare (AddComponent, in place of the prefab file that would have held the fields): serialized lists
//   and arrays are empty, never null; each null reference to a GameObject or to a component is linked to
//   the child of that name (the field's name less its lower-case type prefix: lblPageLabel -> PageLabel,
//   goGrid -> Grid), which is made, carrying the component, when there is none; a bounded number of levels
//   deep. References to the game's controls (types deriving from dalbelix.components.Control) stay null:
//   the game's own code links them; so do the fields of the kits' own components (the NGUI and plugin
//   stand-ins), which name assets, not parts of a prefab.
// - Instantiate: the copy's serialized fields get the original's values; references into the copied tree
//   point at the copies, lists, arrays and [Serializable] objects are copied deeply.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine {
    internal static class Serialization {
        internal const int MaxFillDepth = 3;
        const string ControlTypeName = "dalbelix.components.Control";
        static readonly Assembly engine = typeof(Object).Assembly;
        static readonly HashSet<string> kits = new HashSet<string> { "UnityEngine", "NGUI", "Plugins" };
        static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

        static FieldInfo[] serializedFields(Type type) {
            lock (fieldCache) {
                if (fieldCache.TryGetValue(type, out var found))
                    return found;
                var list = new List<FieldInfo>();
                for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour)
                                    && t != typeof(Component) && t != typeof(object); t = t.BaseType) {
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
                        if (t.Assembly == engine ? !f.IsInitOnly : isSerialized(f))
                            list.Add(f);
                    }
                }
                found = list.ToArray();
                fieldCache[type] = found;
                return found;
            }
        }

        static bool isSerialized(FieldInfo f) {
            return !f.IsInitOnly && !f.IsLiteral && !f.IsDefined(typeof(NonSerializedAttribute))
                   && (f.IsPublic || f.IsDefined(typeof(SerializeField))) && isSerializable(f.FieldType, true);
        }

        static bool isSerializable(Type t, bool allowCollection) {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t))
                return true;
            if (t.IsArray)
                return allowCollection && t.GetArrayRank() == 1 && isSerializable(t.GetElementType(), false);
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
                return allowCollection && isSerializable(t.GetGenericArguments()[0], false);
            if (t.IsValueType && t.Assembly == engine)
                return true;
            return !t.IsAbstract && !t.IsGenericType && t.IsDefined(typeof(SerializableAttribute), false)
                   && t.Assembly != typeof(object).Assembly && !typeof(Delegate).IsAssignableFrom(t);
        }

        static bool isControl(Type t) {
            for (; t != null; t = t.BaseType)
                if (t.FullName == ControlTypeName)
                    return true;
            return false;
        }

        /// <summary>The child name of a field: its name less leading '_' and its lower-case prefix.</summary>
        internal static string childName(string field) {
            string n = field.TrimStart('_');
            int i = 0;
            while (i < n.Length && char.IsLower(n[i]))
                i++;
            return i < n.Length && i > 0 && char.IsUpper(n[i]) ? n.Substring(i) : n;
        }

        internal static void prepare(Component c) {
            Type type = c.GetType();
            if (type.Assembly == engine)
                return;
            GameObject owner = c.gameObject;
            foreach (var f in serializedFields(type)) {
                Type ft = f.FieldType;
                if (f.GetValue(c) != null)
                    continue;
                if (ft.IsArray) {
                    f.SetValue(c, Array.CreateInstance(ft.GetElementType(), 0));
                } else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) {
                    f.SetValue(c, Activator.CreateInstance(ft));
                } else if (owner.fillDepth < MaxFillDepth && fillable(ft) && !kits.Contains(f.DeclaringType.Assembly.GetName().Name)) {
                    f.SetValue(c, childFor(owner, childName(f.Name), ft));
                }
            }
        }

        static bool fillable(Type t) {
            if (t == typeof(GameObject))
                return true;
            return typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && t != typeof(Component)
                   && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && !isControl(t);
        }

        static Object childFor(GameObject owner, string name, Type t) {
            Transform existing = findDescendant(owner.transform, name);
            if (existing != null) {
                if (t == typeof(GameObject))
                    return existing.gameObject;
                Component found = existing.gameObject.GetComponent(t);
                if (found != null)
                    return found;
            }
            GameObject child = existing != null ? existing.gameObject : new GameObject(name);
            if (existing == null) {
                child.fillDepth = owner.fillDepth + 1;
                child.transform.SetParent(owner.transform, false);
            }
            if (t == typeof(GameObject))
                return child;
            return child.AddComponent(t);
        }

        static Transform findDescendant(Transform t, string name) {
            foreach (var c in t.childList)
                if (c.name == name)
                    return c;
            foreach (var c in t.childList) {
                Transform found = findDescendant(c, name);
                if (found != null)
                    return found;
            }
            return null;
        }

        #region instantiate
        /// <summary>Copies the tree of objects and components (no life-cycle call); map gets original -> copy.</summary>
        internal static GameObject cloneTree(GameObject src, Dictionary<Object, Object> map) {
            var copy = new GameObject(src.name);
            copy.setActiveSelfRaw(src.activeSelf);
            copy.layer = src.layer;
            copy.fillDepth = src.fillDepth;
            map[src] = copy;
            Transform st = src.transform, ct = copy.transform;
            map[st] = ct;
            ct.localPosition = st.localPosition;
            ct.localRotation = st.localRotation;
            ct.localScale = st.localScale;
            foreach (var comp in src.components) {
                if (comp is Transform)
                    continue;
                Component cc = copy.addComponentRaw(comp.GetType());
                if (comp is Behaviour b)
                    ((Behaviour)cc).enabled = b.enabled;
                map[comp] = cc;
            }
            foreach (var child in st.childList) {
                GameObject cc = cloneTree(child.gameObject, map);
                cc.transform.setParentNoActivation(ct, false);
            }
            return copy;
        }

        internal static void copyFields(Dictionary<Object, Object> map) {
            foreach (var pair in map) {
                if (!(pair.Key is Component) || pair.Key is Transform)
                    continue;
                foreach (var f in serializedFields(pair.Key.GetType()))
                    f.SetValue(pair.Value, copyValue(f.GetValue(pair.Key), map, 0));
            }
        }

        static object copyValue(object v, Dictionary<Object, Object> map, int depth) {
            if (v == null)
                return null;
            if (v is Object o)
                return map.TryGetValue(o, out var copy) ? copy : o;
            Type t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || v is string || t.IsValueType && t.Assembly == engine)
                return v;
            if (v is Array a) {
                Array na = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++)
                    na.SetValue(copyValue(a.GetValue(i), map, depth), i);
                return na;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) {
                var nl = (IList)Activator.CreateInstance(t);
                foreach (var item in (IList)v)
                    nl.Add(copyValue(item, map, depth));
                return nl;
            }
            if (depth >= 7 || !isSerializable(t, false))
                return v;
            object n = RuntimeHelpers.GetUninitializedObject(t);
            for (Type bt = t; bt != null && bt != typeof(object) && bt != typeof(ValueType); bt = bt.BaseType) {
                foreach (var f in bt.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    f.SetValue(n, isSerialized(f) ? copyValue(f.GetValue(v), map, depth + 1) : f.GetValue(v));
            }
            return n;
        }
        #endregion
    }
}
