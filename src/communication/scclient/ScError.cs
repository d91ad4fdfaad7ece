using System;
using System.Collections.Generic;

namespace dalbelix.communication.scclient {
	/// <summary>
	/// An error as it travels on the wire: a message and the messages of its inner errors.
	/// </summary>
	public class ScError {
		public string message;
		public string[] inner;

		public Exception toException() {
			if (inner == null || inner.Length < 1)
				return new Exception(message);
			return new Exception(string.Format("{0} ({1})", message, string.Join("; ", inner)));
		}
	}

	public static class ScErrorHelper {
		/// <summary>
		/// The message of e, and those of its inner exceptions from the outermost inward.
		/// </summary>
		public static ScError fromException(Exception e) {
			ScError error = new ScError();
			error.message = e.Message;
			List<string> inner = new List<string>();
			for (Exception i = e.InnerException; i != null; i = i.InnerException)
				inner.Add(i.Message);
			error.inner = inner.Count > 0 ? inner.ToArray() : null;
			return error;
		}
	}
}
