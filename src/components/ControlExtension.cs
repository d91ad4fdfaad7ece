/*
 * Finds the nearest enclosing control whose exact runtime type is T. It climbs at most five
 * parents and stops early at the root. If no parent matches, it scans the root's registered
 * controls for the same exact type, and returns null when nothing matches.
 */
using UnityEngine;

namespace dalbelix.components
{
    public static class ControlExtension
    {
        public static T getParent<T>(this Control control) where T : Control
        {
            Control current = control;
            int deepness = 5;
            while (!current.isRoot() && deepness > 0)
            {
                deepness--;
                current = current.getParentControl();
                // An exact type comparison, so a subclass of T does not match.
                if (current.GetType() == typeof(T))
                {
                    return current as T;
                }
            }

            var registeredControls = control.getRootControl().getRegisteredControls();
            if (registeredControls != null && registeredControls.Count > 0)
            {
                foreach (var regControl in registeredControls)
                {
                    if (regControl.GetType() == typeof(T))
                    {
                        return regControl as T;
                    }
                }
            }

            return null;
        }
    }
}
