using System.Collections.Generic;
using UnityEngine;
using dalbelix.components;
using dalbelix.controllers;
using dalbelix.data;

namespace dalbelix {
    /// <summary>
    /// The KHAWUIHelper calls on UI objects, written as calls on the objects themselves, and the
    /// kit's objects brought back to their initial state.
    /// </summary>
    public static class KHAWUIExtensions {
        /// <summary>
        /// A control of type T from the pool, placed under this object.
        /// </summary>
        public static T get<T>(this GameObject parent) where T : Control {
            return Controls.get<T>(parent);
        }

        public static void setControlImage(this UISprite sprite, string spriteName) {
            KHAWUIHelper.setControlImage(sprite, spriteName);
        }

        public static void setControlImageAndRestrictImageSize(this UISprite sprite, string spriteName) {
            KHAWUIHelper.setControlImageAndRestrictImageSize(sprite, spriteName);
        }

        public static void setItemBGColor(this UISprite bg, int itemType, float alpha = 0.5f) {
            KHAWUIHelper.setItemBGColor(bg, itemType, alpha);
        }

        public static void setItemBGImage(this UISprite bg, int itemType, bool isSmall, float alpha = 0.5f) {
            KHAWUIHelper.setItemBGImage(bg, itemType, isSmall, alpha);
        }

        /// <summary>
        /// As DALBELIXHelper.getFormattedNumber: 1234567 gives "1 234 567".
        /// </summary>
        public static string getFormattedNumber(this int num) {
            return ((long)num).getFormattedNumber();
        }

        public static GameObject getControlChildByName(this GameObject parent, string childName) {
            return KHAWUIHelper.getControlChildByName(parent, childName);
        }

        public static void scrollSliderToElement(this GameObject scroller, string elementName) {
            KHAWUIHelper.scrollSliderToElement(scroller, elementName);
        }

        public static void SetButtonState(this GameObject button, bool enabled) {
            KHAWUIHelper.SetButtonState(enabled, button);
        }

        public static void SetSpriteGrayForScrollScience(this GameObject sprite, bool active) {
            KHAWUIHelper.SetSpriteGrayForScrollScience(active, sprite);
        }

        /// <summary>
        /// Returns each control still under the grid, shown or not, to the pool.
        /// </summary>
        public static void clear(this UIGrid grid) {
            removeChildControls(grid.transform);
        }

        /// <summary>
        /// Returns each control still under the table, shown or not, to the pool.
        /// </summary>
        public static void Clear(this UITable table) {
            removeChildControls(table.transform);
        }

        private static void removeChildControls(Transform parent) {
            var controls = new List<Control>();
            for (int i = 0; i < parent.childCount; i++) {
                var control = parent.GetChild(i).GetComponent<Control>();
                if (control != null) controls.Add(control);
            }
            foreach (var control in controls) control.RemoveControl();
        }

        /// <summary>
        /// Off, without notifying, and starting off: the tab the next show turns on, by its value or by
        /// startsActive, tells its change again (a window's HideControl clears its filled tabs so that
        /// they refill on that show).
        /// </summary>
        public static void ResetControl(this UIToggle toggle) {
            toggle.ResetToStartsActive();
        }

        /// <summary>
        /// Shows and hides the objects again by the value of the toggle on the same object.
        /// </summary>
        public static void ResetControl(this UIToggledObjects toggledObjects) {
            var toggle = toggledObjects.GetComponent<UIToggle>();
            var isOn = toggle != null && toggle.value;
            foreach (var go in toggledObjects.activate) {
                if (go != null) go.SetActive(isOn);
            }
            foreach (var go in toggledObjects.deactivate) {
                if (go != null) go.SetActive(!isOn);
            }
        }

        public static void ClearOnFinished(this UITweener tweener) {
            tweener.onFinished.Clear();
        }

        /// <summary>
        /// Scrolls to the end of the content: from the start position, the clip region moves down
        /// until its bottom meets the content's. Content no taller than the region stays at the start.
        /// </summary>
        public static void ResetPositionToBottom(this UIScrollView scrollView) {
            scrollView.ResetPosition();
            var panel = scrollView.GetComponent<UIPanel>();
            if (panel == null) return;
            var region = panel.baseClipRegion;
            var bounds = NGUIMath.CalculateRelativeWidgetBounds(scrollView.transform);
            if (bounds.height <= region.w) return;
            var offset = panel.clipOffset;
            var shift = bounds.yMin - (region.y - region.w / 2f) - offset.y;
            panel.clipOffset = new Vector2(offset.x, offset.y + shift);
            var position = scrollView.transform.localPosition;
            scrollView.transform.localPosition = new Vector3(position.x, position.y - shift, position.z);
        }

        /// <summary>
        /// Fits the clip region to the screen height less topOffset (the header above it), keeping
        /// its top edge where it is.
        /// </summary>
        public static void ResizeScrollViewOnMobiles(this UIScrollView scrollView, int topOffset = 0) {
            var panel = scrollView.GetComponent<UIPanel>();
            if (panel == null) return;
            var region = panel.baseClipRegion;
            var top = region.y + region.w / 2f;
            var height = GameController.UIRoot().activeHeight - topOffset;
            panel.baseClipRegion = new Vector4(region.x, top - height / 2f, region.z, height);
        }
    }
}
