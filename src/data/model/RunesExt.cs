/*
 * Gives localized text for runes. GetName looks up the name by its string id, and GetDescription
 * also fills the first substitution value into the description. Each method logs an error and
 * returns null when its field is missing.
 */
using System.Collections.Generic;
using System.Linq;

namespace dalbelix.data.model
{
	public static class RunesExt
	{
		public static string GetName (this Runes self)
		{
			if (self.Name == null)
			{
				UnityEngine.Debug.LogError("Для руны ID=" + self.Id + " не назначено Name");
				return null;
			}
			return LocalizationExt.Get(self.Name.Value.Id.ToString());
		}
		
		public static string GetDescription (this Runes self)
		{
			if (self.Description == null)
			{
				UnityEngine.Debug.LogError("Для руны ID=" + self.Id + " не назначено Description");
				return null;
			}
			
			string strFormat = LocalizationExt.Get(self.Description.Value.Id.ToString());    
			
			var args = new System.Collections.Generic.List<string>();
			
			// Any substitution values after the first are ignored, so text referencing {1} makes
			// string.Format throw.
			if(self.Description.Value.SubstLength > 0)
				args.Add(self.Description.Value.Subst(0));
			
			string result = null;
			
			if (strFormat != null && args != null && args.Count > 0)
				result = string.Format(strFormat, args.ToArray());
			else
			{
				result = strFormat;
			}
			
			// Formats only when a substitution value exists; otherwise the text is returned as is.
			if (result != null && args.Count > 0)
				result = string.Format(strFormat, args.ToArray());
			
			return result;
		}
	}
}
