/*
 * How a component's content is managed; Localized is the zero default.
 */
namespace dalbelix.components {
	public enum ManagedType {
		Localized,
		ServerLocalized,
		CodeManaged,
		Ignored
	}
}
