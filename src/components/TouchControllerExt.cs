/*
 * Keeps one TouchController per layer: the first GameObject queried on a layer supplies it (its
 * own or a newly added one), and later calls from any object on that layer reuse it.
 */
using System.Collections.Generic;
using UnityEngine;

namespace dalbelix.components
{
    public static class TouchControllerExt
    {
        private static Dictionary<int, TouchController> TouchControllers = new Dictionary<int, TouchController>();
        
        public static TouchController GetTouchController(this GameObject gameObject)
        {
            int layer = gameObject.layer;

            // Unity's overloaded == treats a destroyed controller as null, so a stale entry is
            // rebuilt from this object.
            if (TouchControllers.ContainsKey(layer) == false || null == TouchControllers[layer])
            {
                TouchController touchController = gameObject.GetComponent<TouchController>();
                if (null == touchController)
                {
                    touchController = gameObject.AddComponent<TouchController>();
                }
                
                if (TouchControllers.ContainsKey(layer) == false)
                {
                    TouchControllers.Add(layer,touchController);
                }
                else
                {
                    TouchControllers[layer] = touchController;
                }

                return touchController;
            }

            return TouchControllers[layer];
        }
    }
} // end dalbelix
