/*
 * Pools control instances by runtime type. On enable it indexes the inspector prefab list by type.
 * get<T> looks up the prefab, and get(prefab) either reuses an existing instance or instantiates a
 * new one. free parks a control back under this object. Interface, SmallInterface, Viewport and
 * Notification controls share one instance per type, while other types reuse only instances that
 * have been freed back under the pool.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace dalbelix.components
{
    /// <summary>
    /// Pool of game controls
    /// </summary>
    [ExecuteInEditMode]
    public class Controls : MonoBehaviour
    {
        public static Controls instance = null;

        /// <summary>
        /// Each prefab's runtime type must be unique, because OnEnable adds them to a dictionary
        /// and a duplicate type throws.
        /// </summary>
        public List<Control> prefabs;

        private Dictionary<Type, Control> typeRegistry;
        /// <summary>
        /// Every instance created so far, per type, in creation order; index 0 is the one reused
        /// for the four shared window types.
        /// </summary>
        private Dictionary<Type, List<Control>> instances;

        public Dictionary<string, Control> DevNamedInstances;

        private void OnDisable()
        {
            instance = null;
        }

        private void OnEnable()
        {
            instance = this;
            if (null == typeRegistry)
            {
                typeRegistry = new Dictionary<Type, Control>();
            }
            else
            {
                // Re-enabling starts from empty registries, so instances created earlier are no
                // longer tracked.
                typeRegistry.Clear();
            }

            if (null == instances)
            {
                instances = new Dictionary<Type, List<Control>>();
            }
            else
            {
                instances.Clear();
            }

            foreach (var prefab in prefabs)
            {
                typeRegistry.Add(prefab.GetType(), prefab);
            }

            Debug.Log(string.Format("{0} controls loaded", typeRegistry.Count));
        }

        /// <summary>
        /// Returns null, and logs an error, when no prefab of exactly type T is registered.
        /// </summary>
        private static T getPrefab<T>() where T : Control
        {
            if (null == instance)
            {
                return null;
            }

            var type = typeof(T);
            if (!instance.typeRegistry.ContainsKey(type))
            {
                Debug.LogError(string.Format("Control with name {0} has no prefab", type));
                return null;
            }

            var prefab = instance.typeRegistry[type];
            return prefab as T;
        }

        private Control createNewInstance(Control prefab, GameObject parent = null)
        {
            var type = prefab.GetType();
            if (!instance.instances.ContainsKey(type))
            {
                instance.instances.Add(type, new List<Control>());
            }

            GameObject newObject;
            if (null != parent)
            {
                newObject = GameObject.Instantiate(prefab.gameObject, parent.transform) as GameObject;
            }
            else
            {
                newObject = GameObject.Instantiate(prefab.gameObject, instance.transform) as GameObject;
            }

            // Numbers instances per type from 1, so the third one gets the suffix _instance3.
            newObject.name = string.Format("{0}_instance{1}", prefab.getName(), (instance.instances[type].Count + 1));
            Control newControl = newObject.GetComponent<Control>();
            instance.instances[type].Add(newControl);
            Control.ConnectToObject(newControl, prefab, parent);

            return newControl;
        }

        public Control get(Control prefab, GameObject parent = null)
        {
            var type = prefab.GetType();
            var prefabType = prefab.getType();
            var needNewInstance = false;
            if (!instance.instances.ContainsKey(type))
            {
                needNewInstance = true;
            }
            else if (prefabType != ControlType.Interface && prefabType != ControlType.SmallInterface
                                                         && prefabType != ControlType.Viewport &&
                                                         prefabType != ControlType.Notification)
            {
                // For ordinary types, destroyed entries are purged, since Unity objects compare
                // equal to null once destroyed. The first instance still parented under the pool,
                // one returned by free, is then reattached; if every instance is in use, a new one
                // is made.
                instance.instances[type].RemoveAll(c => null == c);
                foreach (var pc in instance.instances[type])
                {
                    if (null == pc)
                    {
                        throw new Exception(
                            "TODO: необходимо разобраться по какой именно причине здесь может оказаться control == null");
                    }

                    if (pc.transform.IsChildOf(transform))
                    {
                        Control.ConnectToObject(pc, prefab, parent);
                        return pc;
                    }
                }

                needNewInstance = true;
            }
            else if (instance.instances[type].Count < 1)
            {
                needNewInstance = true;
            }
            else
            {
                Control instanceControl = instance.instances[type][0];
                Control.ConnectToObject(instanceControl, prefab, parent);
                return instanceControl;
            }

            return needNewInstance ? instance.createNewInstance(prefab, parent) : null;
        }

        public static T get<T>(GameObject parent = null) where T : Control
        {
            T Prefab = getPrefab<T>();
            if (null != Prefab)
            {
                var control = instance.get(Prefab, parent);
                return control as T;
            }

            return null;
        }

        /// <summary>
        /// The control's exact type must be registered, or the dictionary lookup throws.
        /// </summary>
        public static void put(Control control, GameObject parent)
        {
            var prefab = instance.typeRegistry[control.GetType()] as Control;
            Control.ConnectToObject(control, prefab, parent);
        }

        /// <summary>
        /// Deactivates the control, moves it under the pool and resets it, which makes it eligible
        /// for reuse by get for ordinary types.
        /// </summary>
        public static void free(Control ctrl)
        {
            if (null == instance)
            {
                return;
            }

            ctrl.gameObject.SetActive(false);
            ctrl.transform.SetParent(instance.transform);
            Control.ResetControl(ctrl);
        }
    }
}
