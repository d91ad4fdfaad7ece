/*
 * City interaction modes, where None is the zero default and Normal comes next.
 */
using UnityEngine;

namespace dalbelix.controllers {
	public enum CityMode {
		None,
		Normal,
		Constructor,
		Build,
		BuildNew,
		Destroy
	}
}
