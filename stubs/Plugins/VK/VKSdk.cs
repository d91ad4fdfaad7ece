// Stand-in for a VK (VKontakte) sign-in (a sign-in service). The game's code names no VK SDK, so this is the
// one call SocialLogin makes for the network "vkontakte": a log-in answers "not signed in" (no user).
using System;

namespace VK
{
	/// <summary>The profile of the user signed in.</summary>
	public class VKUser
	{
		public string uid;
		public string firstName;
		public string lastName;
	}

	public static class VKSdk
	{
		/// <summary>Answers with the user signed in, or null: nobody is signed in.</summary>
		public static void Login(Action<VKUser> callback)
		{
			callback(null);
		}
	}
}
