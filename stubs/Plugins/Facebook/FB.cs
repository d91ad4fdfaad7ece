// Stand-in for the Facebook SDK (a sign-in service), the members FaceBookSDK calls. Init succeeds;
// a log-in answers "cancelled, not logged in" unless a test's own call to SetTestUser has set a user.
using System.Collections.Generic;

namespace Facebook.Unity
{
	public delegate void InitDelegate();
	public delegate void HideUnityDelegate(bool isUnityShown);
	public delegate void FacebookDelegate<T>(T result);

	public enum HttpMethod
	{
		GET
	}

	public class AccessToken
	{
		public static AccessToken CurrentAccessToken { get; internal set; }

		public string UserId { get; private set; }
		public IEnumerable<string> Permissions { get; private set; }

		internal AccessToken(string userId, IEnumerable<string> permissions)
		{
			UserId = userId;
			Permissions = permissions;
		}
	}

	public interface ILoginResult
	{
		AccessToken AccessToken { get; }
		bool Cancelled { get; }
	}

	public interface IGraphResult
	{
		string RawResult { get; }
		IDictionary<string, object> ResultDictionary { get; }
	}

	class LoginResult : ILoginResult
	{
		public AccessToken AccessToken { get; set; }
		public bool Cancelled { get; set; }
	}

	class GraphResult : IGraphResult
	{
		public string RawResult { get; set; }
		public IDictionary<string, object> ResultDictionary { get; set; }
	}

	public static class FB
	{
		static string testUserId;
		static Dictionary<string, object> testProfile;

		public static bool IsInitialized { get; private set; }
		public static bool IsLoggedIn { get { return AccessToken.CurrentAccessToken != null; } }
		public static string ClientToken { get; set; }

		/// <summary>Only a test calls this: the next log-in succeeds as this user with this profile.</summary>
		public static void SetTestUser(string userId, Dictionary<string, object> profile)
		{
			testUserId = userId;
			testProfile = profile;
		}

		public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity, string authResponse)
		{
			IsInitialized = true;
			if (onInitComplete != null)
				onInitComplete();
		}

		public static void ActivateApp()
		{
		}

		public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
		{
			LoginResult result = new LoginResult();
			if (testUserId != null)
				AccessToken.CurrentAccessToken = result.AccessToken = new AccessToken(testUserId, new List<string>(permissions));
			else
				result.Cancelled = true;
			if (callback != null)
				callback(result);
		}

		public static void LogOut()
		{
			AccessToken.CurrentAccessToken = null;
		}

		/// <summary>Answers the "/me" profile of the logged-in user; anything else gets an empty result.</summary>
		public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback, IDictionary<string, string> formData)
		{
			GraphResult result = new GraphResult { ResultDictionary = new Dictionary<string, object>() };
			if (IsLoggedIn && query.StartsWith("/me") && testProfile != null)
			{
				result.ResultDictionary = new Dictionary<string, object>(testProfile);
				result.ResultDictionary["id"] = AccessToken.CurrentAccessToken.UserId;
			}
			result.RawResult = Newtonsoft.Json.JsonConvert.SerializeObject(result.ResultDictionary);
			if (callback != null)
				callback(result);
		}
	}
}
