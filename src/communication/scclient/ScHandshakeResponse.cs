namespace dalbelix.communication.scclient {
	/// <summary>
	/// The server's answer to the handshake: the id it gave this socket and whether the token was
	/// accepted.
	/// </summary>
	public class ScHandshakeResponse {
		public string id;
		public bool isAuthenticated;
	}
}
