/*
 * Turns connection state changes into a delayed on-screen warning. The static connect() and
 * disconnect() only record a target mode; each frame Update compares it with the current mode,
 * calls onConnect or onDisconnect once per change and then stores the target as current. A
 * disconnect starts a coroutine that waits before showing a small assistant with the localized
 * connection-lost text, and a later connect stops that wait or hides the assistant. Both modes are
 * static, so any caller can request a change, but the handlers run only from a live instance's
 * Update.
 */
using System.Collections;
using dalbelix.components;
using dalbelix.data;
using dalbelix.ui.popups;
using UnityEngine;

namespace Assets.dalbelix.controllers
{
    public class DisconnectController : MonoBehaviour
    {
        public enum ConnectionMode
        {
            none,
            connected,
            disconnected
        }

        private const int DISCONNECT_TIMEOUT = 1;
        private static DisconnectController instance = null;

        private bool disconnectStart;
        private static ConnectionMode mode;
        private static ConnectionMode targetMode;
        private AssistantSmallControl assistant;
        private IEnumerator showAssistantEnumerator = null;

        private void onDisconnect()
        {
            // No warning coroutine is started while the game is on its load screen.
            if (global::dalbelix.controllers.GameController.CurrentMode == global::dalbelix.controllers.GameMode.LoadScreen || mode == ConnectionMode.disconnected)
                return;
            showAssistantEnumerator = ShowDisconnectAssistant();
            StartCoroutine(showAssistantEnumerator);
        }

        private void onConnect()
        {
            if (mode == ConnectionMode.connected)
                return;
            // disconnectStart is cleared only once the assistant has been shown, so the coroutine
            // is stopped only while it is still inside its wait.
            if (disconnectStart && showAssistantEnumerator != null)
                StopCoroutine(showAssistantEnumerator);
            if (assistant != null)
                assistant.HideControlForce();
        }

        private IEnumerator ShowDisconnectAssistant()
        {
            // show disconnect warning in timeout, not immediately
            disconnectStart = true;
            // A scaled-time wait of DISCONNECT_TIMEOUT seconds, so a connection that returns
            // within about a second stops the coroutine in onConnect before anything appears.
            yield return new WaitForSeconds(DISCONNECT_TIMEOUT);

            if (mode == ConnectionMode.connected)
                yield return true;

            assistant =
                    Controls.get<AssistantSmallControl>().Set(-1, Localization.Get("CONNECTION_LOST"), null);
            assistant.ShowControl();
            disconnectStart = false;

            yield return true;
        }

        void Update()
        {
            if (targetMode != mode)
            {
                if (targetMode == ConnectionMode.connected)
                    onConnect();
                else if (targetMode == ConnectionMode.disconnected)
                    onDisconnect();
                // Stored after the handler runs, so onConnect and onDisconnect still see the
                // previous mode.
                mode = targetMode;
            }
        }

        public static void connect()
        {
            targetMode = ConnectionMode.connected;
        }

        public static void disconnect()
        {
            targetMode = ConnectionMode.disconnected;
        }
    }
}
