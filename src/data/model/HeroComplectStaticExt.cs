/*
 * Localizes a set's name from its server string id, or logs an error and returns null when none is
 * assigned.
 */
using UnityEngine;

namespace dalbelix.data.model
{
	public static class HeroComplectStaticExt
	{
		public static string GetName(this HeroComplectStatic self)
		{
			if (!self.Name.HasValue)
			{
				Debug.LogError("Для комплекта ID=" + self.Id + " не назначено Name");
				return null;
			}

			return LocalizationExt.Get(self.Name.GetValueOrDefault().Id.ToString());
		}
	}
}
