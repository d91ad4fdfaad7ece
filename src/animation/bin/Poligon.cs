using UnityEngine;

namespace dalbelix.animation.bin {
	/// <summary>
	/// A convex outline in map pixels that a point (the camera) must stay in. Each edge i runs from
	/// point i to point i + 1 and has a normale: the outward direction along which a point beyond
	/// that edge is brought back onto it. The center lies inside and tells which side of an edge is
	/// inside.
	/// </summary>
	public class Poligon {
		public Vector2[] points;
		public Vector2[] norms;
		public Vector2 center;

		public Poligon(params Vector2[] points) {
			this.points = points;
			norms = new Vector2[points.Length];
		}

		/// <summary>
		/// A four-cornered outline, corners in drawing order; its center starts at their mean.
		/// </summary>
		public static Poligon Rect(Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3) {
			Poligon result = new Poligon(p0, p1, p2, p3);
			result.center = (result.points[0] + result.points[1] + result.points[2] + result.points[3]) / 4f;
			return result;
		}

		public void SetEdgeNormale(int edge, Vector2 normale) {
			norms[edge] = normale;
		}

		public void SetCenter(float x, float y) {
			center = new Vector2(x, y);
		}

		private static float cross(Vector2 a, Vector2 b) {
			return a.x * b.y - a.y * b.x;
		}

		/// <summary>
		/// True when p is beyond edge i: on the other side of its line than the center.
		/// </summary>
		private bool outside(int i, Vector2 p) {
			Vector2 a = points[i];
			Vector2 e = points[(i + 1) % points.Length] - a;
			return cross(e, p - a) * cross(e, center - a) < 0f;
		}

		public bool Contains(Vector2 p) {
			for (int i = 0; i < points.Length; i++) {
				if (outside(i, p)) {
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// The point moved back inside: for each edge it is beyond, it slides back against that
		/// edge's normale onto the edge line. A second pass settles corners; a point still outside
		/// goes to the center.
		/// </summary>
		public Vector2 Clamp(Vector2 p) {
			for (int pass = 0; pass < 2; pass++) {
				for (int i = 0; i < points.Length; i++) {
					if (!outside(i, p)) {
						continue;
					}
					Vector2 a = points[i];
					Vector2 e = points[(i + 1) % points.Length] - a;
					float along = cross(e, norms[i]);
					if (along == 0f) {
						return center;
					}
					p -= norms[i] * (cross(e, p - a) / along);
				}
			}
			return Contains(p) ? p : center;
		}
	}
}
