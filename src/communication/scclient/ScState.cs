/*
 * Socket states with explicit values 0–6, where NotInitialized is the default.
 */
namespace dalbelix.communication.scclient {
	public enum ScState {
		NotInitialized = 0,
		NotConnected = 1,
		Connected = 2,
		NotAuthenticated = 3,
		Authenticated = 4,
		Disconnected = 5,
		Errored = 6
	}	
}
