/*
 * Control kinds; Dialog is an alias that shares Interface's value, zero.
 */
namespace dalbelix.components {
	public enum ControlType {
		Interface,
		Window,
		SliderCard,
		Viewport,
		Notification,
		Indicator,
		SmallInterface,
		Dialog = Interface
	}	
}
