using UnityEngine;
using dalbelix.animation;
using dalbelix.animation.bin;

namespace Assets.dalbelix.animation
{
	/// <summary>
	/// A cloud over the city: it drifts right at DriftSpeed pixels a second, from DriftPath left of
	/// where it was put to DriftPath right of it, then starts over. Clouds put on one spot are
	/// spread along the way by their random animTimeBase.
	/// </summary>
	public class CloudPosition : ObjectPosition
	{
		public const float DriftSpeed = 12f;
		public const float DriftPath = 4000f;

		private readonly Vector2 origin;

		public CloudPosition(CityObjectsCollection collection, int id, int ot, bool visible, MapObject mo, LayerType activeLayer, Vector2 pos, bool drawBounds = false, int depth = 0)
			: base(collection, id, ot, visible, mo, activeLayer, pos, drawBounds, depth)
		{
			origin = pos;
		}

		public override void Animate(float time)
		{
			if (Destroyed || !VisiblePassive)
				return;
			float x = (time + animTimeBase) * DriftSpeed % (2f * DriftPath) - DriftPath;
			Pos = new Vector2(origin.x + x, origin.y);
			base.Animate(time);
		}
	}
}
