/*
 * Server event statuses with explicit values 0–5, where STATUS_UNKNOWN is the default.
 */
namespace dalbelix.communication {
	public enum ServerEventStatus {
		STATUS_UNKNOWN = 0,	
		STATUS_NEW = 1,	
		STATUS_MODIFIED = 2,	
		STATUS_CANCELED = 3,	
		STATUS_FINISHED = 4,
		STATUS_FAILED = 5
	}
}
