using System;

namespace dalbelix.animation.info {
	/// <summary>
	/// An image code's drawable: either a MapObject name (Bin) or a sprite name (Img).
	/// </summary>
	[Serializable]
	public class BinOrImgWithId {
		public int Id;
		public string Bin;
		public string Img;

		public bool IsBin() {
			return !string.IsNullOrEmpty(Bin);
		}

		public bool IsImg() {
			return !string.IsNullOrEmpty(Img);
		}
	}
}
