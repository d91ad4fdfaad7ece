using System;
using System.Collections.Generic;
using UnityEngine;

namespace dalbelix.animation.bin {
	/// <summary>
	/// A drawable of the city or the world map: its layers of frames, its size in pixels and in
	/// city tiles, the click areas (relative to its position, y up) and where its level indicator
	/// sits. KHAWUIHelper holds the catalogue, found by Name.
	/// </summary>
	[Serializable]
	public class MapObject {
		public int Id;
		public string Name;
		public int ObjectType;
		public Vector2 PixelSize;
		public Point TileSize;
		public Vector2 levelIndicatorPos;
		public List<Rectangle> Areas = new List<Rectangle>();
		public List<Layer> Layers = new List<Layer>();

		/// <summary>
		/// The layers drawn in the given state, in their stored order: those whose Type is that
		/// state. An object with no layer for a state draws nothing in it.
		/// </summary>
		public IEnumerable<Layer> SelectLayer(LayerType type) {
			foreach (Layer layer in Layers) {
				if (layer != null && layer.Type == type) {
					yield return layer;
				}
			}
		}
	}
}
