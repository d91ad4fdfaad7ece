/*
 * Animation layer kinds, where Default is the zero value and so the default.
 */
namespace dalbelix.animation.bin {
	public enum LayerType {
		Default,
		Idle,
		Upgrade,
		Build
	}
}
