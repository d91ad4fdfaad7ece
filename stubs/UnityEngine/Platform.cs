// Stand-in for the Unity engine (a host that is not rebuilt here): the player's clock and surroundings.
// Time is advanced by the PlayerLoop; Screen, Input, Application and the device facts are plain values
// that the start program (host/) or a test sets.
using System.Collections.Generic;

namespace UnityEngine {
    public static class Time {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        public static int frameCount { get; private set; }
        public static float timeScale { get; set; } = 1f;

        internal static void advance(float unscaled) {
            frameCount++;
            unscaledDeltaTime = unscaled;
            realtimeSinceStartup += unscaled;
            deltaTime = unscaled * timeScale;
            time += deltaTime;
        }

        internal static void reset() {
            time = deltaTime = unscaledDeltaTime = realtimeSinceStartup = 0f;
            frameCount = 0;
            timeScale = 1f;
        }
    }

    public static class Screen {
        public static int width = 1280;
        public static int height = 720;
        public static bool fullScreen;
    }

    /// <summary>
    /// The player's input, which the host gives: a key pressed or a mouse button changed now counts from
    /// the next frame (GetKeyDown / GetMouseButtonDown / GetMouseButtonUp are true during that frame only);
    /// the pointer position and the tilt are plain values; scrolling adds up until the next frame.
    /// </summary>
    public static class Input {
        static readonly object gate = new object();
        static readonly HashSet<KeyCode> keysQueued = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        static readonly List<(int button, bool pressed)> buttonsQueued = new List<(int, bool)>();
        static readonly HashSet<int> buttonsHeld = new HashSet<int>();
        static readonly HashSet<int> buttonsDown = new HashSet<int>();
        static readonly HashSet<int> buttonsUp = new HashSet<int>();
        static Vector2 scrollQueued;

        public static Vector3 acceleration;
        public static Vector3 mousePosition;
        public static Vector2 mouseScrollDelta { get; private set; }

        public static void PressKey(KeyCode key) {
            lock (gate)
                keysQueued.Add(key);
        }

        public static void SetMouseButton(int button, bool pressed) {
            lock (gate)
                buttonsQueued.Add((button, pressed));
        }

        public static void Scroll(Vector2 delta) {
            lock (gate)
                scrollQueued += delta;
        }

        public static bool GetKeyDown(KeyCode key) {
            return keysDown.Contains(key);
        }

        public static bool GetMouseButtonDown(int button) {
            return buttonsDown.Contains(button);
        }

        public static bool GetMouseButtonUp(int button) {
            return buttonsUp.Contains(button);
        }

        internal static void beginFrame() {
            keysDown.Clear();
            buttonsDown.Clear();
            buttonsUp.Clear();
            lock (gate) {
                keysDown.UnionWith(keysQueued);
                keysQueued.Clear();
                foreach (var (button, pressed) in buttonsQueued) {
                    if (pressed && buttonsHeld.Add(button))
                        buttonsDown.Add(button);
                    else if (!pressed && buttonsHeld.Remove(button))
                        buttonsUp.Add(button);
                }
                buttonsQueued.Clear();
                mouseScrollDelta = scrollQueued;
                scrollQueued = Vector2.zero;
            }
        }
    }

    public static class Application {
        public static bool isPlaying = true;
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
        public static SystemLanguage systemLanguage = SystemLanguage.English;
        /// <summary>The last address OpenURL was asked to show (nothing is opened).</summary>
        public static string lastOpenedURL;
        /// <summary>Set by Quit; the host ends its loop when it sees it.</summary>
        public static bool quitRequested;

        public static void OpenURL(string url) {
            lastOpenedURL = url;
            Debug.Log("Application.OpenURL: " + url);
        }

        public static void Quit() {
            quitRequested = true;
        }
    }

    public static class SystemInfo {
        public static int graphicsShaderLevel = 50;
        public static string graphicsDeviceVersion = "OpenGL 4.5 (stand-in)";
    }

    public sealed class QualitySettings : Object {
        public static ColorSpace activeColorSpace = ColorSpace.Gamma;
    }

    public enum RuntimePlatform {
        WindowsPlayer = 2,
        LinuxPlayer = 13
    }

    public enum ColorSpace {
        Gamma = 0
    }

    public enum SystemLanguage {
        English = 10
    }

    public enum KeyCode {
        Tab = 9,
        Return = 13,
        Escape = 27
    }
}
