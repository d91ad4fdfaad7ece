/*
 * Wraps the Odnoklassniki SDK for social login. Awake starts initialization if needed, and Start
 * initializes again and fetches the profile at once when a session already exists. Login runs
 * OK.Auth, and onLogged moves on to FetchOKProfile on success. The profile callback packs the
 * user's names and uid into a JSON object for SocialLogin.onSocialLogged. The access token is only
 * ever logged as set or not set.
 */
using UnityEngine;
using Odnoklassniki;

namespace dalbelix.integration {
	class OdnoklassnikiSDK : MonoBehaviour {
		
		private void Start(){
			Debug.Log("[Osnoklassniki SDK] Trying to initialize Osnoklassniki SDK");
			Debug.Log ("[Osnoklassniki SDK] token is: " + (string.IsNullOrEmpty (OK.AccessToken) ? "not set" : "set"));

			// On success with an existing session, the profile is fetched without a new login.
			OK.Init ((success) => {
				if (success){
					Debug.Log("[Osnoklassniki SDK] Has been initialized");
					if(OK.IsLoggedIn){
						Debug.Log("[Osnoklassniki SDK] already logged. Fetching Profile");
						FetchOKProfile();
					}
				} else {
					Debug.Log("[Osnoklassniki SDK] Hasnt been initialized");
				}
			});
		}
		
		private void Awake() {
			if (!OK.IsInitialized) {
				// Initialize the Odnoklassniki SDK
				OK.Init((success) => {
					if (success){
						Debug.Log("[Osnoklassniki SDK] Has been initialized");
					}
				});
			}
		}
		
		/// <summary>
		/// Does nothing before the SDK is initialized; the result arrives in onLogged.
		/// </summary>
		public static void Login() {
			if (OK.IsInitialized) {
				Debug.Log ("[Odnoklassniki SDK] trying to log in with read permissions");

				OK.Auth (onLogged);
			}
		}
		
		public static void onLogged(bool success) {
			if (success) {
				Debug.Log ("[Odnoklassniki Logged IN]");
				var nToken = OK.AccessToken;
				Debug.Log (string.IsNullOrEmpty (nToken) ? "token not set" : "token set");

				FetchOKProfile();
			} else {
				Debug.Log ("[Odnoklassniki DOESNT Logged IN]");
			}
		}
		
		/// <summary>
		/// Requests uid, names, email and profile link, but only when the SDK is initialized and
		/// logged in; otherwise it only logs both flags.
		/// </summary>
		public static void FetchOKProfile(){
			Debug.Log ("[Odnoklassniki SDK:] Trying to fetch user's profile data");
			if (OK.IsInitialized && OK.IsLoggedIn) {
				OK.GetCurrentUser (FetchOKProfileCallback, new string[]{"uid","last_name","email","first_name","url_profile"});
			} else {
				Debug.Log (string.Format ("[Odnoklassniki SDK] cant fetch Odnoklassniki user profile. Odnoklassniki initialized: {0},Odnoklassniki logged: {1}", 
				                          OK.IsInitialized, OK.IsLoggedIn));
			}
		}
		
		/// <summary>
		/// Skips null user info. Identity and profile share the same uid-based link, and network is
		/// set to odnoklassniki.
		/// </summary>
		private static void FetchOKProfileCallback (OKUserInfo userInfo)
		{
			Debug.Log ("[Odnoklassniki RESULT]" + userInfo);
			if (userInfo != null) {
				Debug.Log ("OK firstName " + userInfo.firstName);
				Debug.Log ("OK lastName " + userInfo.lastName);
				Debug.Log ("OK uid " + userInfo.uid);
				Debug.Log ("OK hasEmail " + userInfo.hasEmail);
				Debug.Log ("Odnoklassniki READY TO MAP ACCOUNT");

				Debug.Log ("ADVERTISING ID: " + OK.AdvertisingId);

				var userInfos = new com.synelix.json.JSONObject ();
				userInfos.putString ("first_name", userInfo.firstName);
				userInfos.putString ("last_name", userInfo.lastName);
				userInfos.putString ("identity", "http://odnoklassniki.ru/" + userInfo.uid);
				userInfos.putString ("profile", "http://odnoklassniki.ru/" + userInfo.uid);
				userInfos.putString ("uid", userInfo.uid);
				userInfos.putString ("network", "odnoklassniki");

				SocialLogin.onSocialLogged(userInfos);
			}
		}
		
		/// <summary>
		/// onLoggedOut only writes a log line.
		/// </summary>
		public static void LogOut() {
			if (OK.IsInitialized && OK.IsLoggedIn) {
				Debug.Log ("[Odnoklassniki SDK] trying to log out");
				OK.Logout ();
				
				onLoggedOut ();
			}
		}
		
		static void onLoggedOut(){
			Debug.Log ("[Odnoklassniki ] Trying to send logout request to server");
		}
		
		public static bool isPartnerInitialized(){
			return OK.IsInitialized;
		}
		
		public static bool isLogged(){
			Debug.Log (string.Format ("[Odnoklassniki SDK] getting isLogged . Is Initialized : {0}. is logged: {1}", OK.IsInitialized, OK.IsLoggedIn));
			return OK.IsInitialized && OK.IsLoggedIn;
		}
	}
}
