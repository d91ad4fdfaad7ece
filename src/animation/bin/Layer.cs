using System;

namespace dalbelix.animation.bin {
	/// <summary>
	/// One image layer of a MapObject. A layer with one frame is drawn still; with more frames it
	/// plays at FrameRate frames a second. Depth is added to the object's depth when the layer sits
	/// in another atlas than the object's first static layer.
	/// </summary>
	[Serializable]
	public class Layer {
		public LayerType Type;
		public int Depth;
		public float FrameRate;
		public Frame[] Frames = new Frame[0];

		public int FramesCount {
			get { return Frames == null ? 0 : Frames.Length; }
		}
	}
}
