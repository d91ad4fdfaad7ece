using System;

namespace dalbelix.animation.bin {
	/// <summary>
	/// A whole-number pair: a size or a position in city tiles. A default Point is (0, 0).
	/// </summary>
	[Serializable]
	public struct Point {
		public int x;
		public int y;

		public Point(int x, int y) {
			this.x = x;
			this.y = y;
		}
	}
}
