using System;
using System.Collections;
using UnityEngine;
using dalbelix.communication;
using dalbelix.controllers;

namespace local
{
    /// <summary>
    /// What the loader keeps of a login: the server, the global user id and the token the game
    /// logged in with.
    /// </summary>
    [Serializable]
    public class LoaderSettings
    {
        public int ServerId;
        public int GlobalId;
        public string Token;
    }

    /// <summary>
    /// The start of the game: it sits in the scene, creates the connection once the scene has
    /// started (the connection then gets its token, connects and logs in by itself) and keeps the
    /// logged-in state the game hands it once the city is shown. The connection is closed when
    /// the application quits.
    /// </summary>
    public class Loader : MonoBehaviour
    {
        public static Loader instance = null;

        /// <summary>
        /// Null until SetLoggedInState is first called.
        /// </summary>
        public LoaderSettings settings;

        void Awake()
        {
            // Set before the connection is made: MyConn reads Loader.instance when it is built.
            instance = this;
        }

        IEnumerator Start()
        {
            // The login enters the city, so the scene's maps take their initial state first:
            // GameController switches both off a moment after the start.
            while (CityMapController.getInstance().enabled || GlobalMapController.getInstance().enabled)
            {
                yield return null;
            }
            MyConn.instance();
        }

        void OnDestroy()
        {
            if (instance == this)
            {
                instance = null;
            }
        }

        void OnApplicationQuit()
        {
            MyConn.Shutdown();
        }

        /// <summary>
        /// The connection logged in to serverId as the user globalId, with token.
        /// </summary>
        public void SetLoggedInState(int serverId, int globalId, string token)
        {
            if (null == settings)
            {
                settings = new LoaderSettings();
            }
            settings.ServerId = serverId;
            settings.GlobalId = globalId;
            settings.Token = token;
            Debug.Log(string.Format("Loader: logged in to server {0} as {1}", serverId, globalId));
        }
    }
}
