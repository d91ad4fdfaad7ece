/*
 * Localizes a hero material's name and type name from their server string ids. Each method logs an
 * error and returns null when its id is unset.
 */
using UnityEngine;

namespace dalbelix.data.model
{
	public static class HeroMaterialExt
	{
		public static string GetName(this HeroMaterialsStatic self)
		{
			if (!self.Name.HasValue)
			{
				Debug.LogError("Для HeroMaterialsStatic ID=" + self.Id + " не назначено Name");
				return null;
			}

			return LocalizationExt.Get(self.Name.GetValueOrDefault().Id.ToString());
		}
		
		public static string GetTypeName(this HeroMaterialsStatic self)
		{
			if (!self.TypeName.HasValue)
			{
				Debug.LogError("Для HeroMaterialsStatic ID=" + self.Id + " не назначено TypeName");
				return null;
			}

			return LocalizationExt.Get(self.TypeName.GetValueOrDefault().Id.ToString());
		}
	}
}
