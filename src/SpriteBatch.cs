/*
 * Contract for adding a named sprite with position, depth, pivot, flip and rotation, returning an
 * int.
 */
using UnityEngine;

namespace dalbelix {
    public interface SpriteBatch {
		int AddSprite (string spriteName, Vector2 pos, int depth, UIWidget.Pivot ElementPivot, UIBasicSprite.Flip mFlip, float rotationAngle);
	}
}
