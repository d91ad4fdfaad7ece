using com.synelix.json;
using synelix;
using UnityEngine;

namespace dalbelix.integration
{
	/// <summary>
	/// Binds the game account to a social network account or to a web (e-mail) account. The network
	/// SDK components sign the player in; the profile they hand to onSocialLogged, or the e-mail and
	/// password typed in, go to the platform (synelix.ExternalInterface "MapAccount"), which binds the
	/// account and answers with the account now bound as JSON: network, first_name, last_name,
	/// email. The network names are the ones the settings windows pass to Login. Until the platform
	/// answers with an account, the game account counts as not mapped.
	/// </summary>
	public static class SocialLogin
	{
		private static bool initialized = false;
		private static JSONObject mappedAccount = null;

		public static bool IsInitialized()
		{
			return initialized;
		}

		/// <summary>
		/// Puts the network SDK components on a scene object, where they initialise their SDKs, and
		/// asks the platform for the account already bound.
		/// </summary>
		public static void Initialize()
		{
			if (initialized)
				return;
			initialized = true;
			GameObject go = new GameObject("SocialLogin");
			go.AddComponent<FaceBookSDK>();
			go.AddComponent<GoogleSDK>();
			go.AddComponent<OdnoklassnikiSDK>();
			ExternalInterface.Call("GetMappedAccount", null, onMappedAccount, true);
		}

		/// <summary>
		/// Starts the network's sign-in; its SDK calls onSocialLogged once the player is signed in.
		/// </summary>
		public static void Login(string network)
		{
			switch (network)
			{
				case "facebook":
					FaceBookSDK.Login();
					break;
				case "googleplus":
					GoogleSDK.Login();
					break;
				case "odnoklassniki":
					OdnoklassnikiSDK.Login();
					break;
				case "vkontakte":
					VK.VKSdk.Login(onVKLogged);
					break;
				default:
					Log.w("SocialLogin", "no sign-in for network " + network);
					break;
			}
		}

		/// <summary>
		/// The VK sign-in's answer: the profile of a user signed in goes to the platform as the other
		/// networks' do; no user means not signed in, and the account stays as it is.
		/// </summary>
		private static void onVKLogged(VK.VKUser user)
		{
			if (user == null)
			{
				Log.w("SocialLogin", "not signed in with vkontakte");
				return;
			}
			JSONObject userInfo = new JSONObject();
			userInfo.putString("first_name", user.firstName);
			userInfo.putString("last_name", user.lastName);
			userInfo.putString("identity", "https://vk.com/id" + user.uid);
			userInfo.putString("profile", "https://vk.com/id" + user.uid);
			userInfo.putString("uid", user.uid);
			userInfo.putString("network", "vkontakte");
			onSocialLogged(userInfo);
		}

		public static void onSocialLogged(JSONObject userInfo)
		{
			Log.i("SocialLogin", "signed in with " + userInfo.getString("network"));
			ExternalInterface.Call("MapAccount", userInfo.ToString(), onMappedAccount, true);
		}

		public static void MapToWebAccount(string email, string password)
		{
			ExternalInterface.Call("MapAccount", webAccount(email, password).ToString(), onMappedAccount, true);
		}

		/// <summary>
		/// Signs in with an existing web account: the platform checks e-mail and password and answers
		/// with the account bound, as for MapAccount.
		/// </summary>
		public static void CheckIsWebAccountExists(string email, string password)
		{
			ExternalInterface.Call("CheckAccount", webAccount(email, password).ToString(), onMappedAccount, true);
		}

		public static void LogOut()
		{
			switch (getMappingType())
			{
				case "facebook":
					FaceBookSDK.LogOut();
					break;
				case "googleplus":
					GoogleSDK.LogOut();
					break;
				case "odnoklassniki":
					OdnoklassnikiSDK.LogOut();
					break;
			}
			mappedAccount = null;
			ExternalInterface.Call("UnmapAccount", null, null, true);
		}

		public static bool isMapped()
		{
			return mappedAccount != null;
		}

		/// <summary>
		/// The bound network's name, "email" for a web account, or null when none is bound.
		/// </summary>
		public static string getMappingType()
		{
			return accountField("network");
		}

		public static string getPartnerInfo()
		{
			return (accountField("first_name") + " " + accountField("last_name")).Trim();
		}

		public static string getPartnerEmail()
		{
			return accountField("email") ?? string.Empty;
		}

		/// <summary>
		/// The icon sprite bears the bound network's name.
		/// </summary>
		public static string getSocialIcon()
		{
			return getMappingType();
		}

		private static JSONObject webAccount(string email, string password)
		{
			JSONObject account = new JSONObject();
			account.putString("network", "email");
			account.putString("email", email);
			account.putString("password", password);
			return account;
		}

		private static string accountField(string name)
		{
			if (mappedAccount == null || !mappedAccount.has(name))
				return null;
			return mappedAccount.getString(name);
		}

		private static void onMappedAccount(int code, string answer)
		{
			if (code != 0 || string.IsNullOrEmpty(answer))
			{
				Log.w("SocialLogin", string.Format("no account bound (code {0})", code));
				return;
			}
			mappedAccount = JSONObject.FromString(answer);
		}
	}
}
