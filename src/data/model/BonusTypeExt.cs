/*
 * Returns the text looked up from the Id of a bonus type's Description, or logs an error and
 * returns null when none is set.
 */
using dalbelix.data.model;

namespace dalbelix.data.model {
	public static class BonusTypeExt {
		public static string GetDescription(this BonusType self) {
			if (!self.Description.HasValue) {
				UnityEngine.Debug.LogError("Для улучшения ID="+self.Id+" не назначено Description");
				return null;
			}
			return self.Description.Value.Id.ToString().Get();
		}
	}
}
