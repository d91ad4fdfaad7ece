/*
 * Ways a session can log in; ByGlobalId is the zero default.
 */
namespace dalbelix.communication {
	public enum SessionLoginMode
	{
		ByGlobalId,
		ByGid,
		ByPartnerIdPartnerType,
	}
}
