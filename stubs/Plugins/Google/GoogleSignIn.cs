// Stand-in for Google Sign-In (a sign-in service), the members GoogleSDK calls. A sign-in answers
// as cancelled unless a test's own call to SetTestUser has set a user.
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Google
{
	public class GoogleSignInConfiguration
	{
		public bool UseGameSignIn;
		public bool RequestIdToken;
		public string WebClientId;
	}

	public class GoogleSignInUser
	{
		public string DisplayName;
		public string Email;
		public string FamilyName;
		public string GivenName;
		public string UserId;
	}

	public enum GoogleSignInStatusCode
	{
		Canceled,
		Error
	}

	public class GoogleSignIn
	{
		public class SignInException : Exception
		{
			public GoogleSignInStatusCode Status { get; private set; }

			public SignInException(GoogleSignInStatusCode status, string message) : base(message)
			{
				Status = status;
			}
		}

		static GoogleSignIn defaultInstance;
		static GoogleSignInUser testUser;
		GoogleSignInUser signedIn;

		public static GoogleSignInConfiguration Configuration { get; set; }

		public static GoogleSignIn DefaultInstance
		{
			get
			{
				if (defaultInstance == null)
					defaultInstance = new GoogleSignIn();
				return defaultInstance;
			}
		}

		/// <summary>Only a test calls this: the next sign-in succeeds as this user.</summary>
		public static void SetTestUser(GoogleSignInUser user)
		{
			testUser = user;
		}

		public Task<GoogleSignInUser> SignIn()
		{
			if (testUser == null)
				return Task.FromCanceled<GoogleSignInUser>(new CancellationToken(true));
			signedIn = testUser;
			return Task.FromResult(signedIn);
		}

		/// <summary>Succeeds only for a user already signed in.</summary>
		public Task<GoogleSignInUser> SignInSilently()
		{
			if (signedIn == null)
				return Task.FromException<GoogleSignInUser>(new SignInException(GoogleSignInStatusCode.Error, "Not signed in"));
			return Task.FromResult(signedIn);
		}

		public void SignOut()
		{
			signedIn = null;
		}

		public void Disconnect()
		{
			signedIn = null;
		}
	}
}
