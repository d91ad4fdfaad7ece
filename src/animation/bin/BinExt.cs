using dalbelix.components;
using UnityEngine;

namespace dalbelix.animation.bin {
	public static class BinExt {
		/// <summary>
		/// A MapObject that shows one atlas sprite still: one Idle layer holding one frame at the
		/// object's position, sized as the sprite. Null when no atlas holds a sprite of that name.
		/// </summary>
		public static MapObject createMapObject(string imageName) {
			UISpriteData sprite = KHAWUIHelper.GetSprite(imageName);
			if (sprite == null) {
				return null;
			}

			MapObject mo = new MapObject();
			mo.Name = imageName;
			mo.PixelSize = new Vector2(sprite.width, sprite.height);
			Layer layer = new Layer();
			layer.Type = LayerType.Idle;
			layer.Frames = new Frame[] { new Frame { ImageName = imageName, Size = mo.PixelSize } };
			mo.Layers.Add(layer);
			return mo;
		}
	}
}
