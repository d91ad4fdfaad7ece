/*
 * Localizes a city's active name from its server string id, logging an error and returning null
 * when none is assigned.
 */
using UnityEngine;

namespace dalbelix.data.model
{
	public static class DarkLegionCityNamesExt
	{
		public static string GetActiveCityName(this DarkLegionCityNames self)
		{
			if (!self.DarkLegionActiveCityName.HasValue)
			{
				Debug.LogError("Для DarkLegionCityNames ID=" + self.Id + " не назначено DarkLegionActiveCityName");
				return null;
			}
			
			return LocalizationExt.Get(self.DarkLegionActiveCityName.GetValueOrDefault().Id.ToString());
		}
	}
}
