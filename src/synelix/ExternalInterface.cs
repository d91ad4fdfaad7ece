using System;

namespace synelix
{
	/// <summary>
	/// The bridge to the side that hosts the game (the web page or the native app). A call goes to the
	/// handler the start registers; the handler answers through the callback with a code (0 for
	/// success) and a text. With no handler registered nothing can answer, so the call fails at once.
	/// </summary>
	public static class ExternalInterface
	{
		public delegate void CallHandler(string method, object args, Action<int, string> callback, bool async);

		public const int ErrorNoHandler = -1;

		private static CallHandler handler;

		public static void SetHandler(CallHandler callHandler)
		{
			handler = callHandler;
		}

		public static void Call(string method, object args, Action<int, string> callback, bool async)
		{
			CallHandler h = handler;
			if (h == null)
			{
				UnityEngine.Debug.LogWarning(string.Format("ExternalInterface.Call(\"{0}\"): no handler registered", method));
				if (callback != null)
					callback(ErrorNoHandler, null);
				return;
			}
			h(method, args, callback, async);
		}
	}
}
