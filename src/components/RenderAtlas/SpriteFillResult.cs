/*
 * Sprite fill outcome: a success flag, an atlas id, and two FloatQuad values.
 */
using UnityEngine;

namespace dalbelix.components.RenderAtlas {
	public struct SpriteFillResult
	{
		public bool succsess;
		public int  atlasId;
		public FloatQuad v, u;
	}
}
