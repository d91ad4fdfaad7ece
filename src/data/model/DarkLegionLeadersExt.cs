/*
 * Localizes a leader's name from its server string id, logging an error and returning null when
 * none is assigned.
 */
using UnityEngine;

namespace dalbelix.data.model
{
	public static class DarkLegionLeadersExt
	{
		public static string GetName(this DarkLegionLeaders self)
		{
			if (!self.DarkLegionLeaderName.HasValue)
			{
				Debug.LogError("Для DarkLegionLeaders ID=" + self.Id + " не назначено DarkLegionLeaderName");
				return null;
			}
			
			return LocalizationExt.Get(self.DarkLegionLeaderName.GetValueOrDefault().Id.ToString());
		}
	}
}
