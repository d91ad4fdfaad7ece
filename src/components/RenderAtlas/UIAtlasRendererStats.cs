using System;

namespace dalbelix.components.RenderAtlas
{
	/// <summary>
	/// Sizes saved for one atlas renderer so its buffers can be presized. IsValid requires positive
	/// vertex and uv counts and valid triangle stats.
	/// </summary>
	[Serializable]
	/// <summary>
	/// Ui atlas renderer stats.
	/// </summary>
	public class UIAtlasRendererStats
	{
		/// <summary>
		/// The layer.
		/// </summary>
		public int layer;
		
		/// <summary>
		/// The lay identifier.
		/// </summary>
		public int layId;
		
		/// <summary>
		/// The atlas identifier.
		/// </summary>
		public int atlasId;
		
		/// <summary>
		/// Max vertex count.
		/// </summary>
		public int v2;
		
		/// <summary>
		/// Max uv count.
		/// </summary>
		public int u2;
		
		/// <summary>
		/// Triangles cache stats.
		/// </summary>
		public IntDictValueListStats t2;
		
		/// <summary>
		/// Gets a value indicating whether this <see cref="UIAtlasRendererStats"/> is valid.
		/// </summary>
		/// <value><c>true</c> if is valid; otherwise, <c>false</c>.</value>
		public bool IsValid
		{
			get
			{
				return v2 > 0 && u2 > 0 && null != t2 && t2.IsValid;
			}
		}
	}
}
