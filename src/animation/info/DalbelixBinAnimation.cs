using System;
using System.Collections.Generic;

namespace dalbelix.animation.info {
	/// <summary>
	/// The catalogue that ties the server's image codes to MapObject names (read by MapImage.init):
	/// Map lists the world-map object kinds by Name, City/CityRooms/misc list city drawables by
	/// Type, MapComplex the tile objects and MapPixel the pixel sprites by Id, MapL0Images the
	/// background image of each layer-0 image id (by position).
	/// </summary>
	[Serializable]
	public class DalbelixBinAnimation {
		public List<TypedBinsList> Map = new List<TypedBinsList>();
		public List<BinOrImgWithId> MapComplex = new List<BinOrImgWithId>();
		public List<BinOrImgWithId> MapPixel = new List<BinOrImgWithId>();
		public List<string> MapL0Images = new List<string>();
		public List<TypedBinsList> City = new List<TypedBinsList>();
		public List<TypedBinsList> CityRooms = new List<TypedBinsList>();
		public List<TypedBinsList> misc = new List<TypedBinsList>();
	}
}
