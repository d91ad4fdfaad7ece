// Stand-in for Firebase (a sign-in service), the members GoogleSDK calls: the default app and its
// auth object, with no user signed in.
namespace Firebase
{
	public class FirebaseApp
	{
		public static FirebaseApp DefaultInstance { get; } = new FirebaseApp();
	}
}

namespace Firebase.Auth
{
	public class FirebaseAuth
	{
		static FirebaseAuth defaultAuth;

		public FirebaseApp App { get; private set; }

		public static FirebaseAuth GetAuth(FirebaseApp app)
		{
			if (defaultAuth == null || defaultAuth.App != app)
				defaultAuth = new FirebaseAuth { App = app };
			return defaultAuth;
		}
	}
}
