/*
 * Base touch modes, where Interractive is the zero default and Automatic is the alternative.
 */
namespace dalbelix.components {
	public enum TouchControllerBaseMode {
		Interractive,
		Automatic
	}
}
