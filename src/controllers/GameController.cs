/*
 * Switches the game between its top-level modes (city, global map, maintenance, wrong APK, banned,
 * load screen) and between city sub-modes. The static Show methods and SetCityMode only record
 * target values; Update notices when a target differs from the current value and starts a
 * coroutine that runs the transition. A mode transition calls the will-leave and will-enter hooks,
 * waits while the switch overlay fades in, shows the new mode and only then leaves the old one.
 * Update also watches the screen size and full-screen flag and repositions the viewports when
 * either changes.
 */
using System.Collections;
using dalbelix.animation;
using dalbelix.communication;
using dalbelix.components;
using dalbelix.data;
using dalbelix.quest;
using dalbelix.ui.map;
using dalbelix.ui.popups;
using dalbelix.ui.viewport;
using UnityEngine;

namespace dalbelix.controllers
{
    public class GameController : MonoBehaviour
    {
        private static GameMode currentMode;
        private static GameMode targetMode;
        public static CityMode CurrentCityMode;
        private static CityMode targetCityMode = CityMode.Normal;
        /// <summary>
        /// Set at the end of each mode switch to the id that switch was started with; -1 until the
        /// first switch finishes.
        /// </summary>
        public static int CurrentCityId = -1;
        /// <summary>
        /// Last id passed to ShowCity; the map requests leave it unchanged, so a switch to the map
        /// also carries it.
        /// </summary>
        private static int targetCityId = -1;

        public CityMapController cityMapController;
        public GlobalMapController globalMapController;
        private static SwitchStateControl switchMapControl;

        static UIRoot _UIRoot;
        static GameObject GO_UIRoot = null;

        // Ipad and other computers size checker
        private bool isFullScreen;
        /// <summary>
        /// Starts at zero so the first Update normally sees a size change and positions the
        /// viewports.
        /// </summary>
        private Vector2 oldScreenSize = Vector2.zero;

        public static GameMode CurrentMode
        {
            get { return currentMode; }
        }

        public static GameMode TargetMode
        {
            get { return targetMode; }
        }

        /// <summary>
        /// Looks up the object named "UI Root" once and caches it; a failed lookup is not cached,
        /// so it is retried on the next call.
        /// </summary>
        public static GameObject GOUIRoot()
        {
            if (GO_UIRoot != null)
                return GO_UIRoot;
            GO_UIRoot = GameObject.Find("UI Root");
            return GO_UIRoot;
        }

        /// <summary>
        /// Caches the UIRoot component of that object in the same way.
        /// </summary>
        public static UIRoot UIRoot()
        {
            if (_UIRoot != null)
                return _UIRoot;
            _UIRoot = GOUIRoot().GetComponent<UIRoot>();
            return _UIRoot;
        }

        void Awake()
        {
            ControlManager.ClickTransparency += onClickTransparency;
        }

        void Start()
        {
            StartCoroutine(setInitialState());
        }

        /// <summary>
        /// Waits one second of real time, unaffected by Time.timeScale, then takes both map
        /// controllers out of their enabled state, so neither is active until SwitchMode enters
        /// one.
        /// </summary>
        private IEnumerator setInitialState()
        {
            yield return new WaitForSecondsRealtime(1f);
            
            cityMapController.leaveEnabledState();
            globalMapController.leaveEnabledState();
        }

        /// <summary>
        /// Raised by ControlManager; only in city mode after the tutorial does it toggle the touch
        /// controller between interactive and automatic handling.
        /// </summary>
        private void onClickTransparency(bool enableClicks)
        {
            if (currentMode != GameMode.City || !QuestHelper.isTutorialFinished())
                return;
            cityMapController.touchController.BaseBode = enableClicks
                ? TouchControllerBaseMode.Interractive
                : TouchControllerBaseMode.Automatic;
        }

        void Update()
        {
            if (oldScreenSize.x != Screen.width || oldScreenSize.y != Screen.height || isFullScreen != Screen.fullScreen)
            {
                oldScreenSize = new Vector2(Screen.width, Screen.height);
                isFullScreen = Screen.fullScreen;
                ControlManager.instance.UpdateViewPortsPosition();
            }

            if (currentMode != targetMode)
            {
                // StartCoroutine runs SwitchMode up to its first yield at once, so a refused
                // switch out of Banned or WrongAPK has already reset targetMode before the next
                // line, and currentMode stays unchanged.
                StartCoroutine(SwitchMode(currentMode, targetMode, targetCityId));
                currentMode = targetMode;
            }else if (currentMode == GameMode.City && targetCityMode != CurrentCityMode)
            {
                // City sub-mode changes are handled here only while in city mode; the coroutine
                // sets CurrentCityMode one frame later, so Update can still see the difference on
                // the next frame.
                StartCoroutine(SwitchCityConstructorMode(targetCityMode));
            }
        }

        /// <summary>
        /// Runs one top-level transition with the modes and city id captured when it started.
        /// Unless refused, it waits a frame, calls the hooks of the old and new mode in a fixed
        /// order, polls every half second while an active switch overlay is still fading in, then
        /// shows the new mode.
        /// </summary>
        private IEnumerator SwitchMode(GameMode current, GameMode target, int cityId)
        {
            Debug.Log("SwitchMode");
            if (current == GameMode.Banned || (current == GameMode.WrongAPK && target != GameMode.Banned))
            {
                // Banned cannot be left, and wrong APK only for Banned.
                targetMode = current;
                currentMode = current;
                yield break;
            }
            // Yielding a plain value waits one frame.
            yield return true;
            // The overlay and the server notice are skipped when coming from the load screen or
            // from the default mode at startup.
            if (current != target && current != GameMode.LoadScreen && current != default(GameMode))
            {
                if (target == GameMode.Map)
                    MyConn.EnterGlobalMap();
                ShowSwitchStateControl(target);
            }
            // Will leave the old mode
            if (current == GameMode.City)
                cityMapController.willLeaveEnabledState();
            else if (current == GameMode.Map)
                globalMapController.willLeaveEnabledState();
            // Will enter the new mode
            if (target == GameMode.City)
                cityMapController.willEnterEnabledState();
            else if (target == GameMode.Map)
                globalMapController.willEnterEnabledState();
            // Waiting for holding screen
            if (IsSwitchStateControlActive())
                while (switchMapControl.FadingIn)
                    yield return new WaitForSeconds(0.5f);

            // Show target mode
            switch (target)
            {
                case GameMode.City:
                    // The city controller is enabled before ShowCity loads the requested id; for
                    // the map below the order is the other way round.
                    cityMapController.enterEnabledState();
                    cityMapController.ShowCity(cityId);
                    // A sub-mode requested together with the city is applied only once the city is
                    // shown.
                    if (targetCityMode != CurrentCityMode)
                        StartCoroutine(SwitchCityConstructorMode(targetCityMode));
                    break;
                case GameMode.Map:
                    // cityId here is targetCityId as last set by ShowCity.
                    globalMapController.ShowMap(cityId);
                    globalMapController.enterEnabledState();
                    break;
                case GameMode.Maintenance:
                    ControlManager.ShowMaintenanceWindow();
                    break;
                case GameMode.WrongAPK:
                    ControlManager.ShowWrongAPKWindow();
                    break;
                case GameMode.Banned:
                    ControlManager.ShowBannedWarning();
                    break;
            }

            // The old mode is torn down only after the new one has been shown.
            switch (current)
            {
                case GameMode.City:
                    cityMapController.leaveEnabledState();
                    break;
                case GameMode.Map:
                    // Map indicators are cleared before the global map controller is disabled.
                    MapObjectsCollection.removeAllMapIndicators();
                    globalMapController.leaveEnabledState();
                    break;
                case GameMode.Maintenance:
                    ControlManager.HideMaintenenaceWindow();
                    break;
                case GameMode.WrongAPK:
                    if (target != GameMode.Banned)
                        target = GameMode.WrongAPK;
                    break;
                case GameMode.Banned:
                    target = GameMode.Banned; //cant move anywhere 
                    break;
            }

            yield return true;
            // Updated only after one more frame, so code reading CurrentCityId during the switch
            // still sees the previous id.
            CurrentCityId = cityId;
        }

        /// <summary>
        /// Applies a city sub-mode after waiting one frame. Constructor, Build and BuildNew share
        /// one setup: hidden building indicators and borders offset with (true, false). Normal and
        /// Destroy first cancel any object being moved; Normal shows indicators only if the player
        /// setting allows them and uses (true, true), while Destroy always shows them. Any other
        /// value only updates CurrentCityMode.
        /// </summary>
        private IEnumerator SwitchCityConstructorMode(CityMode target)
        {
            yield return true;
            if (target == CityMode.Constructor)
            {
                CurrentCityMode = target;
                ControlManager.ShowViewport();
                CityMapController.getInstance().HideBuildingIndicators();
                CityMapController.getInstance().SetBordersOffset(true, false);
            }
            else if (target == CityMode.Build)
            {
                CurrentCityMode = target;
                ControlManager.ShowViewport();
                CityMapController.getInstance().HideBuildingIndicators();
                CityMapController.getInstance().SetBordersOffset(true, false);
            }
            else if (target == CityMode.BuildNew)
            {
                CurrentCityMode = target;
                ControlManager.ShowViewport();
                CityMapController.getInstance().HideBuildingIndicators();
                CityMapController.getInstance().SetBordersOffset(true, false);
            }
            else if (target == CityMode.Normal)
            {
                cityMapController.CancelMovingObject();
                CurrentCityMode = target;
                ControlManager.ShowViewport();

                if (GameState.settings.Indicators)
                    CityMapController.getInstance().ShowBuildingIndicators();
                else
                    CityMapController.getInstance().HideBuildingIndicators();

                CityMapController.getInstance().SetBordersOffset(true, true);
            }
            else if (target == CityMode.Destroy)
            {
                cityMapController.CancelMovingObject();
                CurrentCityMode = target;
                ControlManager.ShowViewport();
                CityMapController.getInstance().ShowBuildingIndicators();
                CityMapController.getInstance().SetBordersOffset(true, false);
            }
            else
            {
                CurrentCityMode = target;
            }

            yield return true;
        }

        /// <summary>
        /// Background sound and the server notice happen at once, while the actual switch waits for
        /// the next Update.
        /// </summary>
        public static void ShowCity(int cityId, CityMode mode = CityMode.Normal)
        {
            targetMode = GameMode.City;
            SoundPlayerFunctions.PlaySoundMainBackgroundOnChangeView(targetMode);
            targetCityMode = mode;
            targetCityId = cityId;
            MyConn.EnterCity();
        }

        public static void ShowGlobalMap(int cityId)
        {
            targetMode = GameMode.Map;
            SoundPlayerFunctions.PlaySoundMainBackgroundOnChangeView(targetMode);
        }

        /// <summary>
        /// Starts moving the map to the tile right away, before Update has begun the switch;
        /// callback is handed on to that move.
        /// </summary>
        public static void ShowGlobalMapOnTile(Vector2 tile, System.Action callback = null)
        {
            targetMode = GameMode.Map;
            GlobalMapController.getInstance().MoveGlobalMapToTile(tile, 0.01f, callback);
        }

        public static void ShowMaintenanceWindow()
        {
            targetMode = GameMode.Maintenance;
        }

        public static void ShowWrongAPKWindow()
        {
            targetMode = GameMode.WrongAPK;
        }

        public static void ShowBannedWindow()
        {
            targetMode = GameMode.Banned;
        }

        public static void ShowLoadScreen()
        {
            targetMode = GameMode.LoadScreen;
        }

        /// <summary>
        /// The top viewport control is refreshed now, although CurrentCityMode changes only when
        /// the sub-mode coroutine runs.
        /// </summary>
        public static void SetCityMode(CityMode mode)
        {
            targetCityMode = mode;
            Controls.get<ViewPortTopMobile>().UpdateControl();
        }

        /// <summary>
        /// Fetches the switch-state control on first use and keeps it in a static field for later
        /// calls.
        /// </summary>
        public static void ShowSwitchStateControl(GameMode target)
        {
            if (switchMapControl == null)
                switchMapControl = Controls.get<SwitchStateControl>();
            switchMapControl.SwitchMode(target);
        }

        public static void NotifySwitchStateControl()
        {
            if (switchMapControl == null)
                return;
            switchMapControl.Notify();
        }

        /// <summary>
        /// Reports false until ShowSwitchStateControl has fetched the control, so SwitchMode skips
        /// the fade wait in that case.
        /// </summary>
        public static bool IsSwitchStateControlActive()
        {
            if (switchMapControl == null)
                return false;
            return switchMapControl.Animating;
        }
    }
}
