using System;
using dalbelix.communication.scclient;

namespace dalbelix.communication {
	/// <summary>
	/// One queued wrapper request. Its request key is given when the request is first built with a
	/// known session wrapper id, and stays the same when the request is sent again after a
	/// reconnect; the server names it as "rk" in the answer. The request goes out as the string
	/// array [wrapper request id, session wrapper id, request key, params...], the params up to the
	/// last one given.
	/// </summary>
	public class RequestElement {
		private static int _lastRequestKey;

		private readonly Action<int> _callback;
		private readonly int _wrapperId;
		private readonly string[] _params;
		private long _requestTime = -1;

		/// <summary>
		/// The request key, 0 while none is given.
		/// </summary>
		public int realRequestId;

		public RequestElement(Action<int> callback, int wrapperId, string param1, string param2, string param3, string param4, string param5) {
			_callback = callback;
			_wrapperId = wrapperId;
			string[] all = new string[] { param1, param2, param3, param4, param5 };
			int count = all.Length;
			while (count > 0 && all[count - 1] == null)
				count--;
			_params = new string[count];
			Array.Copy(all, _params, count);
		}

		/// <summary>
		/// Null while the session has no wrapper id (below 1).
		/// </summary>
		public ScDataStringArray getRequest(int sessionWrapperId) {
			if (sessionWrapperId < 1)
				return null;
			if (realRequestId < 1)
				realRequestId = ++_lastRequestKey;
			ScDataStringArray request = new ScDataStringArray(_wrapperId)
				.addParam(sessionWrapperId.ToString())
				.addParam(realRequestId.ToString());
			foreach (string param in _params)
				request.addParam(param);
			return request;
		}

		public int getRequestId() {
			return realRequestId;
		}

		/// <summary>
		/// When the request was last sent, in the sender's milliseconds.
		/// </summary>
		public void setRequestTime(long time) {
			_requestTime = time;
		}

		public Action<int> getCallback() {
			return _callback;
		}
	}
}
