/*
 * Payment lifecycle states, where New is the zero value and so the default.
 */
namespace com.synelix.api {
	public enum PaymentState {
		New,
		Registering,
		Registered,
		Started,
		Failed,
		Finished
	}
}
