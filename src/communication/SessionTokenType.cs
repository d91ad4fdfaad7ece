/*
 * Session token kinds, where Empty is the zero value and so the default.
 */
namespace dalbelix.communication {
	public enum SessionTokenType
	{
		Empty,
		Login,
		PlayMode,
		Logoff
	}
}
