/*
 * Tracks which UI windows are open and in what order, using a shared static list whose last entry
 * is the topmost. Each add or remove renumbers panel depths in list order, shows or hides a null
 * window and moves the viewport HUD panels above or below the open windows. A running counter
 * hands increasing sortingOrder values to panels as they are added. Show and hide notifications
 * hide the HUD pieces while an Interface or SmallInterface window is up and restore them once the
 * stack is empty, then let quest logic react. Escape handling, viewport show and hide, load
 * screens and system dialogs all go through the static instance set while this component is
 * enabled.
 */
using System;
using System.Collections.Generic;
using dalbelix.communication;
using dalbelix.controllers;
using dalbelix.data;
using dalbelix.data.payment;
using dalbelix.integration;
using dalbelix.quest;
using dalbelix.ui.map;
using dalbelix.ui.Mobile.loadscreen;
using dalbelix.ui.popups;
using dalbelix.ui.viewport;
using local;
using UnityEngine;

namespace dalbelix.components
{
    [ExecuteInEditMode]
    public class ControlManager : MonoBehaviour
    {
        /// <summary>
        /// Set on enable and cleared on disable. Most helpers return early when it is null, but the
        /// null-window, load-screen and progress helpers and SortStack read it directly.
        /// </summary>
        public static ControlManager instance = null;

        /// <summary>
        /// Open windows in the order they were shown: index 0 is the oldest and the last index is
        /// the topmost, which Escape and VisibleStackTopMostClose close first.
        /// </summary>
        private static List<Control> VisibleStack = new List<Control>();
        /// <summary>
        /// Counter that AddPanel copies into panel sortingOrder. It restarts at 30 when a control
        /// is added to an empty stack and is set to 20 when SortStack finds the stack empty.
        /// </summary>
        private static int SortingValue = 5;
        public static bool ClickTransparent = true;

        public NullWindow nullWindow;

        public ParallaxLoadScreen loadScreen;

        /// <summary>
        /// Invoked with false when the stack ends an add with exactly one entry, and with true when
        /// a removal leaves it empty; nothing is invoked without a subscriber.
        /// </summary>
        public static Action<bool> ClickTransparency;

        /// <summary>
        /// Used by SetNotificationBeforeShow for both depth and sortingOrder, far above the depths
        /// SortStack hands out from 4 upward.
        /// </summary>
        public const int CONTROL_DEPTH_NOTIFICATION = 999;
        public const int CONTROL_DEPTH_TOP_LEVEL = 1000;

        /// <summary>
        /// Read through isViewportFullscreen and written only by SetViewportFullScreenMode, and
        /// only in City or Map mode.
        /// </summary>
        public bool _viewportFullscreen = false;

        /// <summary>
        /// Heights reserved for the top and bottom HUD bars, subtracted from the screen heights in
        /// SetMobileMainScrollView.
        /// </summary>
        public const int TOP_GUI_HEIGHT = 170;
        public const int TOP_LEFT_GUI_HEIGHT = 170;
        public const int BOTTOM_GUI_HEIGHT = 240;

        /// <summary>
        /// Prefab references, not live objects. Every use resolves each one through
        /// Controls.instance.get to its pooled instance and skips any that resolve to null.
        /// </summary>
        public List<Control> viewportPrefabs;

        private void OnEnable()
        {
            instance = this;
        }

        private void OnDisable()
        {
            instance = null;
        }

        /// <summary>
        /// Escape is ignored until the tutorial is finished. It closes the lens overlay first, then
        /// the topmost stacked window, and only with nothing open does it ask to confirm quitting.
        /// </summary>
        void Update()
        {
            if (QuestHelper.isTutorialFinished() && Input.GetKeyDown(KeyCode.Escape))
            {
                if (Controls.get<LensControl>().isActiveAndEnabled)
                {
                    Controls.get<LensControl>().HideControl();
                }
                else if (VisibleStack.Count > 0)
                {
                    VisibleStackTopMostClose();
                }
                else
                {
                    Controls.get<AssistantSmallControl>().Set(
                            2,
                            Localization.Get("CONFIRM_QUIT"),
                            Localization.Get("OK"))
                        .SetAction(10, 0, null)
                        .ShowControl();
                }
            }
        }

        /// <summary>
        /// Runs only when both singletons exist and the game is in City or Map mode. Besides
        /// showing the HUD panels, it runs several one-time setups, each guarded by its own check:
        /// tracking, tutorial file parsing, push registration and social login. It also requests a
        /// promo once the tutorial is done.
        /// </summary>
        public static void ShowViewport()
        {
            if (null == instance || null == Controls.instance)
            {
                return;
            }

            if (
                GameController.CurrentMode != GameMode.City &&
                GameController.CurrentMode != GameMode.Map
            )
                return;

            foreach (var prefab in instance.viewportPrefabs)
            {
                Control viewportPrefab = Controls.instance.get(prefab);
                if (null != viewportPrefab)
                {
                    viewportPrefab.ShowControl();
                }
            }


            if (!TrackingHelper.IsInitialized())
            {
                TrackingHelper.InitTracking();
            }


            if (PaymentHelper.superDealOnStart && QuestHelper.isTutorialFinished())
            {
                PaymentHelper.getPromo();
            }

            if (TrackingHelper.getInstance().needGetCurrentState)
            {
                TrackingHelper.getRetentionRateTrackingState(1);
            }

            if (!QuestHelper.isTutorialFileLoaded)
            {
                QuestHelper.parseTutorialQuestFile();
                if (null != Loader.instance)
                {
                    Loader.instance.SetLoggedInState(MyConn.instance().serverId, MyConn.instance().globalId,
                        Loader.instance.settings != null ? Loader.instance.settings.Token : null);
                }
            }

            if (!PushNotificator.isRegistered() && GameState.settings.Push)
                PushNotificator.register();

            if (!SocialLogin.IsInitialized())
            {
                SocialLogin.Initialize();
            }

            CityMapController.getInstance().SetBordersOffset(true, true);
            // Replays the show path for the oldest open window. If that window is an Interface or
            // SmallInterface, the HUD pieces shown above are hidden again.
            if (VisibleStack.Count > 0)
            {
                OnControlShowHide(VisibleStack[0], true);
            }
        }

        /// <summary>
        /// Unlike ShowViewport, this does not check the game mode before hiding the HUD panels.
        /// </summary>
        public static void HideViewport()
        {
            if (null == instance || null == Controls.instance)
            {
                return;
            }

            foreach (var prefab in instance.viewportPrefabs)
            {
                var viewportPrefab = Controls.instance.get(prefab);
                if (null != viewportPrefab)
                {
                    viewportPrefab.HideControl();
                }
            }

            CityMapController.getInstance().SetBordersOffset(true, false);
        }

        /// <summary>
        /// Starts at the given control itself and climbs through at most five Control ancestors to
        /// the first one of type Interface. It then finds the transform named tabName under it and
        /// switches that object's UIToggle on. The walk stops at a control with no parent transform
        /// before checking its type, and any missing link makes the method do nothing.
        /// </summary>
        public static void OpenTab(Control control, string tabName)
        {
            if (null == instance)
                return;

            if (null == control)
                return;

            Control parentControl = null;
            Control currentControl = control;
            int sec = 5;
            while (null != currentControl && null != currentControl.transform.parent && sec > 0)
            {
                sec--;
                if (currentControl.getType() == ControlType.Interface)
                {
                    parentControl = currentControl;
                    break;
                }

                // GetComponentInParent starts at the parent transform, so this skips the current
                // control and lands on the nearest Control above it.
                currentControl = currentControl.transform.parent.GetComponentInParent<Control>();
            }

            if (null == parentControl)
                return;

            Transform tabInit = parentControl.transform.Find(tabName);
            if (null == tabInit)
                return;

            UIToggle toggle = tabInit.GetComponent<UIToggle>();
            if (null == toggle)
                return;

            toggle.value = true;
        }

        /// <summary>
        /// The control must carry a UIPanel. It gets the fixed notification value instead of the
        /// stack's counters.
        /// </summary>
        public static void SetNotificationBeforeShow(Control control)
        {
            control.GetComponent<UIPanel>().depth = ControlManager.CONTROL_DEPTH_NOTIFICATION;
            control.GetComponent<UIPanel>().sortingOrder = ControlManager.CONTROL_DEPTH_NOTIFICATION;
        }

        /// <summary>
        /// Sizes the main scroll view's panel to the height left between the HUD bars at the active
        /// height, and offsets it by half the difference from the manual height. Example: manual
        /// 1280 and active 1136 give max 870, min 726 and yOffset 72, so SetRect(0, 72,
        /// manualWidth, 726).
        /// </summary>
        public static void SetMobileMainScrollView(Control mobileControl)
        {
            mobileControl.MainScrollView.ResetPosition();
            if (GameController.UIRoot() == null)
                return;

            float fh = GameController.UIRoot().activeHeight;
            float fManualHeigth = GameController.UIRoot().manualHeight;
            int manualWidth = GameController.UIRoot().manualWidth;
            const int BannerHeight = 0;

            UIPanel p = mobileControl.MainScrollView.gameObject.GetComponent<UIPanel>();
            if (p != null)
            {
                int maxHeight = (int) fManualHeigth - TOP_GUI_HEIGHT - BOTTOM_GUI_HEIGHT - BannerHeight;
                int minHeight = (int) fh - TOP_GUI_HEIGHT - BOTTOM_GUI_HEIGHT - BannerHeight;
                int yOffset = (maxHeight - minHeight) / 2;
                p.SetRect(0, yOffset, manualWidth, minHeight);
            }

            // Also advances the shared sorting counter for this panel.
            ControlManager.AddPanel(p);
        }

        /// <summary>
        /// Re-adding a control that is already open moves it to the top instead of duplicating it.
        /// When the stack was empty, the counter restarts at 30, so the first panel gets
        /// sortingOrder 31.
        /// </summary>
        public static void VisibleStackAdd(Control control)
        {
            if (VisibleStack.Contains(control))
            {
                VisibleStack.Remove(control);
            }

            if (VisibleStack.Count < 1)
            {
                SortingValue = 30;
            }

            VisibleStack.Add(control);
            AddPanel(control.GetComponent<UIPanel>());
            SortStack();

            // Fires whenever the stack ends with exactly one entry, which also includes re-adding
            // the only open control.
            if (VisibleStack.Count == 1 && ClickTransparency != null)
            {
                ClickTransparency(false);
            }
        }

        /// <summary>
        /// Removing a control that is not on the stack still re-sorts, and fires the callback with
        /// true if the stack is empty.
        /// </summary>
        public static void VisibleStackRemove(Control control)
        {
            VisibleStack.Remove(control);
            SortStack();
            if (VisibleStack.Count == 0 && ClickTransparency != null)
            {
                ClickTransparency(true);
            }
        }

        /// <summary>
        /// Only hides the topmost control; whether it leaves the stack depends on what its
        /// HideControl does.
        /// </summary>
        public static void VisibleStackTopMostClose()
        {
            if (VisibleStack.Count > 0)
            {
                SoundPlayerFunctions.PlaySoundOnCloseClick();
                VisibleStack[VisibleStack.Count - 1].HideControl();
            }
        }

        /// <summary>
        /// Reads the count once, then asks for that many topmost closes, each acting on whatever is
        /// topmost at that moment.
        /// </summary>
        public static void CloseVisibleStack()
        {
            int i = VisibleStack.Count;
            for (int j = 0; j < i; j++)
            {
                ControlManager.VisibleStackTopMostClose();
            }
        }

        public static void HideAllVisibleStackControls()
        {
            // Iterates over a copy so that hiding, which may change VisibleStack, cannot break the
            // enumeration.
            List<Control> temp = new List<Control>(VisibleStack);

            foreach (Control c in temp)
            {
                c.HideControl();
            }
        }

        public static bool isAnyControlOpened()
        {
            if (VisibleStack.Count > 0)
                return true;

            return false;
        }

        public static void ShowNullWindow()
        {
            instance.nullWindow.active = true;
        }

        public static void HideNullWindow()
        {
            instance.nullWindow.active = false;
        }

        public static void UpdateLoadingProgress(float progressValue)
        {
            if (instance.loadScreen != null)
            {
                instance.loadScreen.UpdateProgress(progressValue);
            }
        }

        /// <summary>
        /// Reuses the pooled small assistant dialog with a localized message; the numeric arguments
        /// to Set and SetAction are interpreted by AssistantSmallControl.
        /// </summary>
        public static void ShowMaintenanceWindow()
        {
            Controls.get<AssistantSmallControl>().Set(
                    1,
                    Localization.Get("MAINTENANCE_MESSAGE"), Localization.Get("CLOSE"))
                .SetAction(10, 0, null)
                .ShowControl();
        }

        public static void ShowWrongAPKWindow()
        {
            Controls.get<AssistantSmallControl>().Set(
                    1,
                    Localization.Get("WRONG_APK_VERSION"), Localization.Get("OK"))
                .SetAction(11, 0, null)
                .ShowControl();
        }

        public static void ShowBannedWarning()
        {
            Controls.get<AssistantSmallControl>().Set(
                    1,
                    Localization.Get("ERROR_DESCRIPTION_USER_BANNED"), Localization.Get("OK"))
                .SetAction(10, 0, null)
                .ShowControl();
        }

        /// <summary>
        /// Hides the small assistant dialog whatever message it currently shows, not only the
        /// maintenance one.
        /// </summary>
        public static void HideMaintenenaceWindow()
        {
            if (Controls.get<AssistantSmallControl>().isActiveAndEnabled)
            {
                Controls.get<AssistantSmallControl>().HideControl();
            }
        }

        public static void ShowLoadScreen()
        {
            if (instance.loadScreen != null)
            {
                instance.loadScreen.gameObject.SetActive(true);
            }
        }

        public static void HideLoadScreen()
        {
            if (instance.loadScreen != null)
            {
                instance.loadScreen.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Walks the stack from oldest to topmost, giving each panel depth 4, 5, 6 and so on and
        /// copying that depth to all its child panels. The null window then takes the topmost depth
        /// and a sortingOrder one below the topmost panel's.
        /// </summary>
        private static void SortStack()
        {
            int sortingOrder = 3;
            int sortingRef = 0;

            bool hasSmallOpened = false;
            bool isBankOpened = false;

            foreach (Control control in VisibleStack)
            {
                sortingOrder += 1;
                control.GetComponent<UIPanel>().depth = sortingOrder;
                sortingRef = control.GetComponent<UIPanel>().sortingOrder;

                var childControlPanels = control.GetComponentsInChildren<UIPanel>();

                foreach (var controlPanel in childControlPanels)
                {
                    controlPanel.depth = control.GetComponent<UIPanel>().depth;
                }

                if (control.getType() == ControlType.SmallInterface) hasSmallOpened = true;
                // Bank windows are recognised by class name, so renaming those classes changes how
                // the viewport is layered.
                if (control.GetType().Name == "BankControl" || control.GetType().Name == "BankDetailControl")
                    isBankOpened = true;
            }

            if (VisibleStack.Count > 0)
            {
                // The null window is visible only while at least one SmallInterface is open.
                if (hasSmallOpened)
                    ShowNullWindow();
                else
                    HideNullWindow();

                instance.nullWindow.depth = sortingOrder;
                instance.nullWindow.sortingOrder = sortingRef - 1;
            }
            else
            {
                // With nothing open, the null window keeps its previous sortingOrder, which the
                // viewport calculation below still reads.
                SortingValue = 20;
                HideNullWindow();
            }

            // The viewport HUD goes just under the null window when a small or bank window is
            // open, and 50 above it otherwise. Example: three windows with the top panel at
            // sortingOrder 40 give the null window 39, and the viewport either 38 with depth 5 or
            // 89 with depth 7.
            int newSortingOrderVal = (hasSmallOpened || isBankOpened)
                ? instance.nullWindow.sortingOrder - 1
                : instance.nullWindow.sortingOrder + 50;
            int newDepthVal;

            if (hasSmallOpened || isBankOpened)
            {
                newDepthVal = sortingOrder - 1;
            }
            else
            {
                newDepthVal = sortingOrder + 1;
            }

            ChangeVieportPrefabsDepth(newSortingOrderVal, newDepthVal);
        }

        /// <summary>
        /// Normally takes the next counter value; with oldSorting the panel shares the current
        /// value without advancing it.
        /// </summary>
        public static void AddPanel(UIPanel panel, bool oldSorting = false)
        {
            if (!oldSorting)
            {
                SortingValue++;
            }

            panel.sortingOrder = SortingValue;
        }

        public static void AddSorting()
        {
            // Advances the counter without assigning it, so the next AddPanel skips one value.
            SortingValue++;
        }

        /// <summary>
        /// Ignored outside City and Map mode. Opening an Interface or SmallInterface leaves
        /// fullscreen and hides HUD pieces. Closing one brings them back only if VisibleStack is
        /// already empty, so the stack has to be updated before this call.
        /// </summary>
        public static void OnControlShowHide(Control ctrl, bool visible)
        {
            if (null == instance || null == Controls.instance)
            {
                return;
            }

            if (
                GameController.CurrentMode != GameMode.City &&
                GameController.CurrentMode != GameMode.Map
            )
                return;

            if (null != ctrl)
            {
                QuestHelper.OnShowHideControl(ctrl, visible);
            }

            if (visible)
            {
                if (ctrl.getType() == ControlType.Interface || ctrl.getType() == ControlType.SmallInterface)
                {
                    // Leaving fullscreen first shows five HUD pieces; the hides below then leave
                    // only the top and bottom mobile bars visible.
                    SetViewportFullScreenMode(false);
                    CityMapController.getInstance().SetBordersOffset(true, false);
                    Controls.get<ViewPortProgressMobile>().HideControl();
                    Controls.get<ViewPortTopLeftMobile>().HideControl();
                    Controls.get<ViewPortBottom>().HideControl();
                    Controls.get<ViewPortQuestLine>().HideControl();
                }
            }

            if (!visible)
            {
                if (ctrl.getType() == ControlType.Interface || ctrl.getType() == ControlType.SmallInterface)
                {
                    if (VisibleStack.Count <= 0)
                    {
                        CityMapController.getInstance().SetBordersOffset(true, true);
                        Controls.get<ViewPortBottom>().ShowControl();
                        Controls.get<ViewPortProgressMobile>().ShowControl();
                        Controls.get<ViewPortTopLeftMobile>().ShowControl();
                        Controls.get<ViewPortQuestLine>().ShowControl();
                    }
                }
            }

            // Runs on every accepted show or hide, after the HUD changes.
            QuestEventHandler.checkNeededGameStates();
        }

        /// <summary>
        /// Puts one depth and sortingOrder, as computed by SortStack, on every live viewport panel.
        /// </summary>
        public static void ChangeVieportPrefabsDepth(int newSortingOrder, int newDepth)
        {
            if (null == instance || null == Controls.instance)
            {
                return;
            }

            foreach (var prefab in instance.viewportPrefabs)
            {
                var viewportPrefab = Controls.instance.get(prefab);
                if (null != viewportPrefab)
                {
                    UIPanel panel = viewportPrefab.GetComponent<UIPanel>();
                    panel.depth = newDepth;
                    panel.sortingOrder = newSortingOrder;
                }
            }
        }

        /// <summary>
        /// Clicks reach quest handling only once both singletons exist.
        /// </summary>
        public static void OnExecuteClick(Control ctrl, string ctrlName, string SID)
        {
            if (null == instance || null == Controls.instance)
            {
                return;
            }

            QuestHelper.OnClickControl(ctrl, ctrlName, SID);
        }

        public void UpdateViewPortsPosition()
        {
            if (null == instance || null == Controls.instance)
            {
                return;
            }

            foreach (var prefab in instance.viewportPrefabs)
            {
                var viewportPrefab = Controls.instance.get(prefab);
                if (null != viewportPrefab)
                {
                    viewportPrefab.UpdatePosition();
                }
            }
        }

        /// <summary>
        /// False while no ControlManager is enabled.
        /// </summary>
        public static bool isViewportFullscreen()
        {
            if (instance == null)
                return false;

            return instance._viewportFullscreen;
        }

        /// <summary>
        /// Ignored outside City and Map mode, leaving the flag unchanged there. Fullscreen hides
        /// the top, bottom, progress and quest HUD pieces; leaving it shows them again.
        /// </summary>
        public static void SetViewportFullScreenMode(bool isFullScreen)
        {
            if (null == instance || null == Controls.instance)
            {
                return;
            }

            if (
                GameController.CurrentMode != GameMode.City &&
                GameController.CurrentMode != GameMode.Map
            )
                return;

            instance._viewportFullscreen = isFullScreen;

            if (isFullScreen)
            {
                Controls.get<ViewPortTopMobile>().HideControl();
                Controls.get<ViewPortBottomMobile>().HideControl();
                Controls.get<ViewPortBottom>().HideControl();
                Controls.get<ViewPortProgressMobile>().HideControl();
                Controls.get<ViewPortQuestLine>().HideControl();
            }
            else
            {
                Controls.get<ViewPortBottomMobile>().ShowControl();
                Controls.get<ViewPortTopMobile>().ShowControl();
                Controls.get<ViewPortBottom>().ShowControl();
                Controls.get<ViewPortProgressMobile>().ShowControl();
                Controls.get<ViewPortQuestLine>().ShowControl();
            }
        }
    }
}
