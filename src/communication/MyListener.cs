/*
 * Tracks a socket connection's lifecycle as two pieces of state, a connection state (connected,
 * disconnected, errored, authenticated or not) and an online flag, and raises ConnectedState or
 * OnlineState when they change. Each state handler sets currentState, compares it with
 * previousState, fires ConnectedState with the new and old state on a change, then records the new
 * state as previous. Online becomes true after a successful authentication and false after a
 * failed one, a disconnect or a connect error. onSetAuthToken merges a received token into the
 * owning connection's session token and replays queued requests the first time a positive wrapper
 * id appears.
 */
using UnityEngine;
using System;
using dalbelix.communication.scclient;

namespace dalbelix.communication
{
    public class MyListener : BasicListener
    {
        /// <summary>
        /// Connection whose session token onSetAuthToken merges into and logs.
        /// </summary>
        private readonly MyConn myConn;

        /// <summary>
        /// Last state reported through ConnectedState; it starts at the enum's default value, so
        /// the first handler call fires only if its state differs from that default.
        /// </summary>
        private ScState previousState;
        private ScState currentState;

        private bool isOnline;

        /// <summary>
        /// Scratch flag reused inside each handler, first for the state comparison and then for the
        /// online comparison.
        /// </summary>
        private bool stateChanged;

        /// <summary>
        /// Invoked as (new state, previous state); null means no subscriber and the change is
        /// recorded silently.
        /// </summary>
        public Action<ScState, ScState> ConnectedState;
        public Action<bool> OnlineState;

        /// <summary>
        /// Used to log a connect error only when its message differs from the last one logged;
        /// onConnected clears both messages, so the first error after a successful connect is
        /// logged again.
        /// </summary>
        private string lastErrMessage;
        private string currentErrMessage;

        public MyListener(MyConn myConn)
        {
            this.myConn = myConn;
        }

        public ScState CurrentState
        {
            get { return currentState; }
        }

        public bool IsOnline
        {
            get { return isOnline; }
        }

        public new void onConnected(ScSocket socket)
        {
            lastErrMessage = null;
            currentErrMessage = null;
            currentState = ScState.Connected;
            stateChanged = previousState != currentState;
            if (stateChanged)
            {
                if (ConnectedState != null)
                    ConnectedState(currentState, previousState);
                previousState = currentState;
            }
        }

        public new void onDisconnected(ScSocket socket)
        {
            currentState = ScState.Disconnected;
            stateChanged = previousState != currentState;
            if (stateChanged)
            {
                if (ConnectedState != null)
                    ConnectedState(currentState, previousState);
                previousState = currentState;
            }

            // The flag changes only if it was online before: true becomes false and fires
            // OnlineState(false), while false stays silent.
            stateChanged = isOnline;
            isOnline = false;
            if (stateChanged && OnlineState != null)
            {
                OnlineState(isOnline);
            }
        }

        public new void onConnectError(ScSocket socket, Exception e)
        {
            currentState = ScState.Errored;
            stateChanged = previousState != currentState;
            if (stateChanged)
            {
                if (ConnectedState != null)
                    ConnectedState(currentState, previousState);
                previousState = currentState;
            }

            currentErrMessage = e.Message;
            if (currentErrMessage != lastErrMessage)
            {
                lastErrMessage = currentErrMessage;
                UnityEngine.Debug.Log("on connect error got called: " + currentErrMessage);
            }

            stateChanged = isOnline;
            isOnline = false;
            if (stateChanged && OnlineState != null)
            {
                OnlineState(isOnline);
            }
        }

        public new void onAuthentication(ScSocket socket, bool status)
        {
            // A true status maps to Authenticated and a false one to NotAuthenticated.
            currentState = status ? ScState.Authenticated : ScState.NotAuthenticated;
            stateChanged = previousState != currentState;
            if (stateChanged)
            {
                if (ConnectedState != null)
                    ConnectedState(currentState, previousState);
                previousState = currentState;
            }
            else
            {
                // A repeated successful authentication still notifies subscribers, with both
                // arguments Authenticated because previousState already equals currentState; a
                // repeated failure stays silent.
                if (currentState == ScState.Authenticated && ConnectedState != null)
                {
                    ConnectedState(currentState, previousState);
                }
            }

            // Online mirrors the authentication result, and OnlineState fires only when status
            // differs from the stored flag.
            stateChanged = (isOnline != status);
            isOnline = status;
            if (stateChanged && OnlineState != null)
            {
                OnlineState(isOnline);
            }
        }

        public new void onSetAuthToken(com.synelix.json.JSONObject jAuthToken, ScSocket socket, ITimeStamp ts)
        {
            UnityEngine.Debug.Log(string.Format("onSetAuthToken before {0}", myConn.sessionToken));
            // Captured before the merge so the old and new wrapper ids can be compared.
            int wrapperIdOld = myConn.sessionToken.wrapperId;
            myConn.sessionToken.merge(jAuthToken, ts);
            synelix.Log.dbg("MyConnQueue", string.Format("onSetAuthToken wrapperId: old={0}, new={1}", wrapperIdOld, myConn.sessionToken.wrapperId), 6);
            // True only on the move from an id below 1 to one above 0: old 0 and new 7 sends the
            // queued requests, while old 7 and new 9 does not.
            if (myConn.sessionToken.wrapperId > 0 && wrapperIdOld < 1)
            {
                MyConn.sendRequestsAfterReconnect();
            }
            UnityEngine.Debug.Log(string.Format("onSetAuthToken  after {0}", myConn.sessionToken));
            UnityEngine.Debug.Log(string.Format("server id: {0}, global id: {1}, user id: {2}, language: {3}, "
                    + "server listens: [{4}], client listens: [{5}], server channels: [{6}]",
                    myConn.sessionToken.serverId, myConn.sessionToken.globalID, myConn.sessionToken.localId, myConn.sessionToken.Language,
                    String.Join(", ", myConn.sessionToken.ServerListeners), String.Join(", ", myConn.sessionToken.ClientListeners),
                    String.Join(", ", myConn.sessionToken.ServerChannels)));
        }
    }
}
