/*
 * Session languages, numbered from zero in declaration order, so Russian is the default.
 */
namespace dalbelix.communication {
	public enum SessionLanguage {
		Russian,
		English,
		German,
		French,
		Portuguese,
		Spanish,
		Persian
	}
}
