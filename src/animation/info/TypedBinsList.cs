using System;
using System.Collections.Generic;

namespace dalbelix.animation.info {
	/// <summary>
	/// MapObject names of one kind, in bin order (a level, a variant), named (world map) or typed
	/// (city, rooms, misc).
	/// </summary>
	[Serializable]
	public class TypedBinsList {
		public string Name;
		public int Type;
		public List<string> Bins = new List<string>();
	}
}
