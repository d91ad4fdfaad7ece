using System;

namespace dalbelix.communication.scclient {
	/// <summary>
	/// The kinds of message the codec reads from the server. cid is the call id the message carries,
	/// int.MinValue when it has none; a server message with a call id waits for the client's ack.
	/// </summary>
	public abstract class ScServerEvent {
		public const int Unset = int.MinValue;
		public readonly int cid;

		protected ScServerEvent(int cid) {
			this.cid = cid;
		}
	}

	public class ScServerPing : ScServerEvent {
		public ScServerPing() : base(Unset) {
		}
	}

	public class ScServerKickOut : ScServerEvent {
		public ScServerKickOut() : base(Unset) {
		}
	}

	/// <summary>
	/// The answer to the client emit that had this call id.
	/// </summary>
	public class ScServerAck : ScServerEvent {
		public ScServerAck(int cid) : base(Unset) {
			this.rid = cid;
		}

		public readonly int rid;
	}

	public class ScServerDisconnect : ScServerEvent {
		public ScServerDisconnect(int cid) : base(cid) {
		}
	}

	public class ScPublish : ScServerEvent {
		public ScPublish(int cid) : base(cid) {
		}
	}

	public class ScServerEmit : ScServerEvent {
		public readonly int iEvent;

		public ScServerEmit(int cid, int iEvent) : base(cid) {
			this.iEvent = iEvent;
		}
	}

	public class ScServerHandshake : ScServerEvent {
		public ScServerHandshake(int cid) : base(cid) {
		}
	}

	public class ScSetAuthToken : ScServerEvent {
		public ScSetAuthToken(int cid) : base(cid) {
		}
	}

	public class ScRemoveAuthToken : ScServerEvent {
		public ScRemoveAuthToken(int cid) : base(cid) {
		}
	}

	/// <summary>
	/// A message of a kind this client does not know; the server gets the error as the ack of its
	/// call id.
	/// </summary>
	public class AckUnsupportedClient : ScServerEvent {
		public readonly Exception error;

		public AckUnsupportedClient(int cid, Exception error) : base(cid) {
			this.error = error;
		}
	}
}
