namespace dalbelix.communication.scclient {
	/// <summary>
	/// The kinds of message a client sends. Their codes mirror the server's: the server sends an ack
	/// as -1, a publish as -4 and an emit as -5, the client an ack as 1, a subscription change as 4
	/// and an emit as 5. A pong is the bare number 2. Fields left at int.MinValue count as unset.
	/// </summary>
	public abstract class ScClientEvent {
		public const int Unset = int.MinValue;
		public int code;

		protected ScClientEvent(int code) {
			this.code = code;
		}
	}

	public class ScClientEmit : ScClientEvent {
		public const int Code = 5;
		/// <summary>
		/// The call id the server answers an ack to; unset when no answer is wanted.
		/// </summary>
		public int cid;
		public int iEvent;

		public ScClientEmit(int cid, int iEvent) : base(Code) {
			this.cid = cid;
			this.iEvent = iEvent;
		}
	}

	/// <summary>
	/// An emit of the event "#handshake"; the codec fills in that event's id.
	/// </summary>
	public class ScClientHandshake : ScClientEmit {
		public ScClientHandshake(int cid) : base(cid, Unset) {
		}
	}

	public class ScClientAck : ScClientEvent {
		public const int Code = 1;
		/// <summary>
		/// The call id of the server emit being answered.
		/// </summary>
		public int rid;

		public ScClientAck(int rid) : base(Code) {
			this.rid = rid;
		}
	}

	public class ScClientPubSub : ScClientEvent {
		public const int Code = 4;
		public int cid;
		public int iChannel;

		public ScClientPubSub(int cid, int iChannel) : base(Code) {
			this.cid = cid;
			this.iChannel = iChannel;
		}
	}

	public class ScClientPong : ScClientEvent {
		public ScClientPong() : base(2) {
		}
	}
}
