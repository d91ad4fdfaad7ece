/*
 * Zoom modes, including the transitions into and out of a fixed zoom.
 */
namespace dalbelix.components {
	public enum TouchControllerZoomingMode {
		Interractive,
		EnteringFixedZoom,
		LeavingFixedZoom,
		FixedZoom
	}
}
