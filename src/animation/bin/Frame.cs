/*
 * Serializable animation frame holding its position, size and image name.
 */
using System;
using UnityEngine;

namespace dalbelix.animation.bin {
	[Serializable]
	public struct Frame {
		public Vector2 Position;
		public  Vector2 Size;

		public string ImageName;
	}
}
