/*
 * Kinds of socket message; Event is the zero value and so the default.
 */
namespace dalbelix.communication.scclient {
	public enum ScType {
		Event,
		Channel,
		Ack
	}
}
