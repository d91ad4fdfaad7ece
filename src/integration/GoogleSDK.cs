/*
 * Wraps Google Sign-In for social login through one instance that the static methods reach via
 * _instance. Start registers that instance, gets the Firebase auth object, configures sign-in to
 * request an ID token for the web client id and keeps the default sign-in client. Every sign-in
 * path continues in OnAuthenticationFinished. On success it calls onLogged, which stores the user
 * and has FetchFireBaseProfileCallback build the profile JSON for SocialLogin.onSocialLogged.
 * currentUser is the state that isLogged reads and LogOut clears.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine.UI;
using Google;
using Firebase.Auth;
using dalbelix.data;
using dalbelix.data.model;
using dalbelix.communication;

namespace dalbelix.integration {
	public class GoogleSDK : MonoBehaviour {

		public FirebaseAuth auth;
		private Text statusText;
		
		private Google.GoogleSignInConfiguration configuration;
		private GoogleSignIn googleSDK;
		private GoogleSignInUser currentUser;
		/// <summary>
		/// Set only in Start, so static Login, LogOut and the status queries do nothing or report
		/// false until a GoogleSDK has started.
		/// </summary>
		private static GoogleSDK _instance = null;

		private string webClientId = "YOUR_WEB_CLIENT_ID.apps.googleusercontent.com";

		List<string> messages = new List<string>();

		public static GoogleSDK getInstance(){
			return _instance;
		}

		private void Start(){
			Debug.Log( "[GOOGLE SDK] START" );
			_instance = this;
			auth = FirebaseAuth.GetAuth(Firebase.FirebaseApp.DefaultInstance);
			GoogleSignIn.Configuration = configuration = new GoogleSignInConfiguration() { 
				RequestIdToken = true,
				WebClientId = webClientId
			};

			Debug.Log( "[GOOGLE SDK] CONFIG: " + GoogleSignIn.Configuration.WebClientId );
			googleSDK = GoogleSignIn.DefaultInstance;
			Debug.Log( "[GOOGLE SDK] STARTED" );
		}

		/// <summary>
		/// Uses the configuration from Start unchanged, unlike the instance handlers below.
		/// </summary>
		public static void Login ()
		{
			Debug.Log ("[GOOGLE SDK] Login");
			if (_instance == null) {
				return;
			}

			Debug.Log ("[GOOGLE SDK] Login READY");

			GoogleSignIn.DefaultInstance.SignIn().ContinueWith(
				OnAuthenticationFinished);

		}


		/// <summary>
		/// Sets both flags on every call, so a normal sign-in asks for an ID token and the game
		/// sign-in in OnGamesSignIn does not.
		/// </summary>
		public void OnSignIn() {
			Debug.Log ("[GOOGLE SDK] ON SIGN IN");
			GoogleSignIn.Configuration = configuration;
			GoogleSignIn.Configuration.UseGameSignIn = false;
			GoogleSignIn.Configuration.RequestIdToken = true;
			AddStatusText("Calling SignIn");

			GoogleSignIn.DefaultInstance.SignIn().ContinueWith(
				OnAuthenticationFinished);
		}

		public void OnSignOut() {
			Debug.Log ("[GOOGLE SDK] ON SIGN OUT");
			AddStatusText("Calling SignOut");
			GoogleSignIn.DefaultInstance.SignOut();
		}

		public void OnDisconnect() {
			Debug.Log ("[GOOGLE SDK] ON DISCONNECT");
			AddStatusText("Calling Disconnect");
			GoogleSignIn.DefaultInstance.Disconnect();
		}

		/// <summary>
		/// On a fault this reports only the first inner exception and casts it to SignInException.
		/// A cancel does nothing, and only a successful result reaches onLogged.
		/// </summary>
		internal static void OnAuthenticationFinished(Task<GoogleSignInUser> task) {
			Debug.Log ("[GOOGLE SDK] OnAuthenticationFinished");
			if (task.IsFaulted) {
				using(IEnumerator<Exception> enumerator = task.Exception.InnerExceptions.GetEnumerator()) {
					if (enumerator.MoveNext()) {
						GoogleSignIn.SignInException error = 
							(GoogleSignIn.SignInException)enumerator.Current;
						Debug.Log("[GOOGLE SDK] Got Error: " + error.Status + " " + error.Message);
					} else {
						Debug.Log("[GOOGLE SDK] Got Unexpected Exception?!?" + task.Exception);
					}
				}
			} else if (task.IsCanceled) {
			} else {
				Debug.Log("[GOOGLE SDK] Welcome: " + task.Result.DisplayName + "!");
				onLogged(task.Result);
			}
		}


		public void OnSignInSilently() {
			Debug.Log ("[GOOGLE SDK] ON SIGN SILENTLY");
			GoogleSignIn.Configuration = configuration;
			GoogleSignIn.Configuration.UseGameSignIn = false;
			GoogleSignIn.Configuration.RequestIdToken = true;
			AddStatusText("Calling SignIn Silently");

			GoogleSignIn.DefaultInstance.SignInSilently().ContinueWith(
				OnAuthenticationFinished);
		}


		public void OnGamesSignIn() {
			GoogleSignIn.Configuration = configuration;
			GoogleSignIn.Configuration.UseGameSignIn = true;
			GoogleSignIn.Configuration.RequestIdToken = false;

			AddStatusText("Calling Games SignIn");

			GoogleSignIn.DefaultInstance.SignIn().ContinueWith(
				OnAuthenticationFinished);
		}


		/// <summary>
		/// Keeps the last five messages, so adding a sixth drops the oldest. The label is updated
		/// only when statusText is set.
		/// </summary>
		private void AddStatusText(string text) {
			if (messages.Count == 5) {
				messages.RemoveAt(0);
			}
			messages.Add(text);
			string txt = "";
			foreach (string s in messages) {
				txt += "\n" + s;
			}
			if (statusText != null) {
				statusText.text = txt;
			}
		}
		
		/// <summary>
		/// Only this logout clears currentUser; OnSignOut and OnDisconnect leave it as is, so
		/// isLogged keeps its value after them.
		/// </summary>
		public static void LogOut() {
		    if( _instance != null && _instance.googleSDK != null ){
				Debug.Log( "[Google SDK] trying to log out" );
				_instance.googleSDK.SignOut();
				_instance.currentUser = null;
				onLoggedOut();
			}
		}
		
		static void onLogged( GoogleSignInUser result ) {
			Debug.Log("[Google Logged IN]");
			Debug.LogFormat("User signed in successfully: {0} ({1})",
				result.DisplayName, result.UserId);

			_instance.currentUser = result;
			FetchFireBaseProfileCallback(result);
		}

		/// <summary>
		/// Skips a null user. Otherwise it builds the same field layout as the other providers,
		/// with a Google profile link as identity and profile and network set to googleplus.
		/// </summary>
		private static void FetchFireBaseProfileCallback (GoogleSignInUser result)
		{
			if (result != null) {
				Debug.Log("[Google SDK RESULT]" + result.ToString());

				var firstName = result.GivenName;
				var lastname = result.FamilyName;
				var email = result.Email;

				Debug.Log("Google READY TO MAP ACCOUNT");

				var userInfo = new com.synelix.json.JSONObject ();
				userInfo.putString ("first_name", result.GivenName);
				userInfo.putString ("last_name", result.FamilyName);
				userInfo.putString ("identity", "https://plus.google.com/u/0/"+result.UserId+"/");
				userInfo.putString ("profile", "https://plus.google.com/u/0/"+result.UserId+"/");
				userInfo.putString ("uid", result.UserId);
				userInfo.putString ("network", "googleplus");

				SocialLogin.onSocialLogged(userInfo);
			}
		}

		static void onLoggedOut (){
			Debug.Log ("[Google SDK] Trying to send logout request to server");
		}

		/// <summary>
		/// True once Start has stored the default sign-in client.
		/// </summary>
		public static bool isPartnerInitialized () {
			if (_instance != null) {
				return _instance.googleSDK != null;
			}
			return false;
		}

		public static bool isLogged () {
			if (_instance != null) {
				return _instance.currentUser != null;
			}

			return false;
		}
	}
}
