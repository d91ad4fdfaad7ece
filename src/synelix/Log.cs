using System;
using System.Collections.Generic;

namespace synelix
{
	/// <summary>
	/// Tagged logging onto the Unity console: d and i as messages, w as warnings, e as errors. dbg
	/// lines are written only for tags that setDbgLoggingConstants has not switched off; their
	/// priority follows the d/i/w/e levels 3 to 6, so 5 is a warning and 6 an error.
	/// </summary>
	public static class Log
	{
		private static readonly Dictionary<string, bool> dbgTags = new Dictionary<string, bool>();

		public static void setDbgLoggingConstants(string tag, bool enabled)
		{
			lock (dbgTags)
			{
				dbgTags[tag] = enabled;
			}
		}

		public static void dbg(string tag, string message, int priority = 3)
		{
			bool enabled;
			lock (dbgTags)
			{
				if (!dbgTags.TryGetValue(tag, out enabled))
					enabled = true;
			}
			if (!enabled)
				return;
			if (priority >= 6)
				e(tag, message);
			else if (priority == 5)
				w(tag, message);
			else
				d(tag, message);
		}

		public static void d(object message)
		{
			UnityEngine.Debug.Log(message);
		}

		public static void d(string tag, string message)
		{
			UnityEngine.Debug.Log(string.Format("[{0}] {1}", tag, message));
		}

		public static void i(string tag, string message)
		{
			UnityEngine.Debug.Log(string.Format("[{0}] {1}", tag, message));
		}

		public static void w(object message)
		{
			UnityEngine.Debug.LogWarning(message);
		}

		public static void w(string tag, string message)
		{
			UnityEngine.Debug.LogWarning(string.Format("[{0}] {1}", tag, message));
		}

		public static void e(object message)
		{
			UnityEngine.Debug.LogError(message);
		}

		public static void e(string tag, string message)
		{
			UnityEngine.Debug.LogError(string.Format("[{0}] {1}", tag, message));
		}

		public static void e(string tag, string message, Exception ex)
		{
			UnityEngine.Debug.LogError(string.Format("[{0}] {1}: {2}", tag, message, ex));
		}

		/// <summary>
		/// The name of the object's class, for log lines.
		/// </summary>
		public static string GetType(object o)
		{
			return o != null ? o.GetType().Name : "null";
		}
	}
}
