/*
 * Display and animation states of a control, where Hidden is the default.
 */
namespace dalbelix.components {
	public enum ControlState {
		Hidden,
		Show,
		ShowAnimation,
		HideAnimation,
		Hide,
		Visible
	}	
}
