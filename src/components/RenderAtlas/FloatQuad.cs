namespace dalbelix.components.RenderAtlas {
	/// <summary>
	/// Four floats of a sprite quad: left (x), bottom or top (y), right (z), top or bottom (w),
	/// for vertices or texture coordinates.
	/// </summary>
	public struct FloatQuad
	{
		public float x, y, z, w;

		public FloatQuad(float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}
	}
}
