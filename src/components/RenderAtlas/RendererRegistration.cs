/*
 * Pairs an int registration id with an int registration mode.
 */
namespace dalbelix.components.RenderAtlas {
	public struct RendererRegistration
	{
		public int regId;
		public int regMode;
	}
}
