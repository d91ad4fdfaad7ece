using System;
using dalbelix.communication.scclient;

namespace dalbelix.communication {
	/// <summary>
	/// One server's clock, as an offset from this device's UTC clock. Each get_time answer carries
	/// the client time the request was sent at (the client's stopwatch, in seconds) and the server's
	/// Unix time in seconds; the sample with the shortest round trip sets the offset, taking the
	/// server time as read half-way through the trip.
	/// </summary>
	public class ServerTimeSync : ITimeStamp {
		private static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

		public readonly int serverId;
		public int attempts;
		public int inProgressRequestId = -1;
		public double lastSentTime;

		private double _offset;
		private double _bestRoundTrip = double.MaxValue;

		public ServerTimeSync(int serverId) {
			this.serverId = serverId;
		}

		public static double UtcNow {
			get { return (DateTime.UtcNow - Epoch).TotalSeconds; }
		}

		public double getUnixTimestamp() {
			return UtcNow + _offset;
		}

		/// <summary>
		/// nowMs is the client's stopwatch when the answer arrived.
		/// </summary>
		public void onGetTime(long nowMs, int requestId, double sentTime, double serverTime) {
			inProgressRequestId = -1;
			attempts++;
			double roundTrip = 1e-3 * nowMs - sentTime;
			if (roundTrip < 0 || roundTrip >= _bestRoundTrip)
				return;
			_bestRoundTrip = roundTrip;
			_offset = serverTime + 0.5 * roundTrip - UtcNow;
		}
	}
}
