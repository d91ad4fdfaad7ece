// Stand-in for the Odnoklassniki SDK (a sign-in service), the members OdnoklassnikiSDK calls. Init
// succeeds; Auth answers "not logged in" unless a test's own call to SetTestUser has set a user.
using System;

namespace Odnoklassniki
{
	public class OKUserInfo
	{
		public string uid;
		public string firstName;
		public string lastName;
		public bool hasEmail;
	}

	public static class OK
	{
		static OKUserInfo testUser;
		static string testToken;
		static OKUserInfo currentUser;

		public static bool IsInitialized { get; private set; }
		public static bool IsLoggedIn { get { return currentUser != null; } }
		public static string AccessToken { get; private set; }
		public static string AdvertisingId { get; private set; }

		/// <summary>Only a test calls this: the next Auth succeeds as this user with this token.</summary>
		public static void SetTestUser(OKUserInfo user, string token)
		{
			testUser = user;
			testToken = token;
		}

		public static void Init(Action<bool> callback)
		{
			IsInitialized = true;
			if (callback != null)
				callback(true);
		}

		public static void Auth(Action<bool> callback)
		{
			currentUser = testUser;
			AccessToken = testUser != null ? testToken : null;
			if (callback != null)
				callback(IsLoggedIn);
		}

		public static void Logout()
		{
			currentUser = null;
			AccessToken = null;
		}

		/// <summary>Hands over the logged-in user, or null when nobody is logged in.</summary>
		public static void GetCurrentUser(Action<OKUserInfo> callback, string[] fields)
		{
			if (callback != null)
				callback(currentUser);
		}
	}
}
