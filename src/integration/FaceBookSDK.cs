/*
 * Wraps the Facebook SDK for social login. Awake initializes the SDK or, if it is already
 * initialized, sends an app activation; Start then calls init again with no callbacks. Login asks
 * for profile and email read permissions, and onLogged passes a logged-in result on to
 * FetchFBProfile. That method's Graph request for names, email and id ends in
 * FetchFBProfileCallback, which packs the fields into a JSON object for
 * SocialLogin.onSocialLogged. Logout and the status queries read the SDK's static state directly.
 */
using UnityEngine;
using System.Collections.Generic;
using Facebook.Unity;

namespace dalbelix.integration
{
	class FaceBookSDK : MonoBehaviour
	{
		private void Start(){
			Debug.Log("[FACEBOOK SDK] Trying to initialize FB SDK");
			FB.Init ((InitDelegate)null, null, null);
		}

		/// <summary>
		/// Unity calls Awake before Start, so this is the first init attempt and the only one that
		/// installs the init and visibility callbacks.
		/// </summary>
		private void Awake() {
			if (!FB.IsInitialized) {
				// Initialize the Facebook SDK
				FB.Init(InitCallback, OnHideUnity, null);
			} else {
				// Already initialized, signal an app activation App Event
				FB.ActivateApp();
			}
		}

		/// <summary>
		/// Reports success only when a user is also logged in, so an init that finishes with no
		/// session logs the failure message.
		/// </summary>
		private void InitCallback ()
		{
			if (FB.IsInitialized && FB.IsLoggedIn) {
				Debug.Log ("[FACEBOOK SDK] FaceBook has been initialized");
			} else {
				Debug.Log ("[FACEBOOK SDK] Failed to Initialize the Facebook SDK");
			}
		}

		/// <summary>
		/// Stops game time while the SDK's own UI hides the game and restores normal speed when the
		/// game is shown again.
		/// </summary>
		private void OnHideUnity (bool isGameShown)
		{
			if (!isGameShown) {
				// Pause the game - we want to stop the game running in the background.
				Time.timeScale = 0;
			} else {
				// Resume the game - we're getting focus again
				Time.timeScale = 1;
			}
		}
		
		/// <summary>
		/// Does nothing before the SDK is initialized; the login result arrives in onLogged.
		/// </summary>
		public static void Login() {
			if (FB.IsInitialized) {
				Debug.Log ("[FaceBook SDK] trying to log in with read permissions");
				var perms = new List<string> (){"public_profile", "email"};
				FB.LogInWithReadPermissions (perms, onLogged);
			}
		}

		/// <summary>
		/// onLoggedOut only writes a log line.
		/// </summary>
		public static void LogOut() {
			if (FB.IsInitialized && FB.IsLoggedIn) {
				Debug.Log ("[FaceBook SDK] trying to log out");
				FB.LogOut ();

				onLoggedOut ();
			}
		}
		
		/// <summary>
		/// Goes on to the profile fetch only when the SDK reports a logged-in user; otherwise it
		/// only logs.
		/// </summary>
		static void onLogged(ILoginResult result) {
			if (FB.IsLoggedIn) {
				Debug.Log ("[FB Logged IN]");
				var aToken = AccessToken.CurrentAccessToken;
				Debug.Log (aToken.UserId);
				Debug.Log (result.AccessToken.UserId);
				// Print current access token's granted permissions
				foreach (string perm in aToken.Permissions) {
					Debug.Log (perm);
				}

				FetchFBProfile();

				Debug.Log("FB READY TO MAP ACCOUNT");
			} else {
				Debug.Log ("[FB DOESNT Logged IN]");
			}
		}

		public static void FetchFBProfile(){
			Debug.Log ("[FACEBOOK SDK:] Trying to fetch user's profile data");
			if (FB.IsInitialized && FB.IsLoggedIn) {
				FB.API ("/me?fields=first_name,last_name,email", HttpMethod.GET, FetchFBProfileCallback, new Dictionary<string, string> ());
			} else {
				Debug.Log (string.Format ("[FACEBOOK SDK] cant fetch FB user profile. FB initialized: {0},FB logged: {1}",FB.IsInitialized,FB.IsLoggedIn ));
			}
		}

		/// <summary>
		/// Each field falls back to an empty string when its key is missing. Identity and profile
		/// both get the same id-based link, and network is fixed to facebook.
		/// </summary>
		private static void FetchFBProfileCallback (IGraphResult result)
		{
			Debug.Log ("[FB RESULT]" + result.RawResult);
			foreach (KeyValuePair<string, object> kvp in result.ResultDictionary) {
				Debug.Log (string.Format ("FB RESULT {0}: {1}", kvp.Key, kvp.Value));
			}
			var dict = result.ResultDictionary;
			if (dict != null) {
				var firstName = (dict.ContainsKey ("first_name")) ? dict ["first_name"].ToString () : string.Empty;
				var lastname = (dict.ContainsKey ("last_name")) ? dict ["last_name"].ToString () : string.Empty;
				var email = (dict.ContainsKey ("email")) ? dict ["email"].ToString () : string.Empty;
				var userId = (dict.ContainsKey ("id")) ? dict ["id"].ToString () : string.Empty;

				var userInfo = new com.synelix.json.JSONObject ();

				userInfo.putString ("first_name", (dict.ContainsKey ("first_name")) ? dict ["first_name"].ToString () : string.Empty);
				userInfo.putString ("last_name", (dict.ContainsKey ("last_name")) ? dict ["last_name"].ToString () : string.Empty);
				userInfo.putString ("identity", "http://facebook.com/id" + userId);
				userInfo.putString ("profile", "http://facebook.com/id" + userId);
				userInfo.putString ("uid", userId);
				userInfo.putString ("network", "facebook");

				SocialLogin.onSocialLogged(userInfo);
			}
		}

		static void onLoggedOut(){
			Debug.Log ("[FACEBOOK ] Trying to send logout request to server");
		}

		public static bool isPartnerInitialized(){
			return FB.IsInitialized;
		}

		public static bool isLogged(){
			Debug.Log (string.Format ("[FACEBOOK SDK] getting isLogged . Is Initialized : {0}. is logged: {1}, token: {2}", 
				FB.IsInitialized, FB.IsLoggedIn, FB.ClientToken));
			return FB.IsInitialized && FB.IsLoggedIn;
		}
	}
}
