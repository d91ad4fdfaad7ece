/*
 * Serializable rectangle given by four float edges, not by origin and size.
 */
using System;

namespace dalbelix.animation.bin {
	[Serializable]
	public struct Rectangle {
		public float left;
		public float top;
		public float right;
		public float bottom;
	}
}
