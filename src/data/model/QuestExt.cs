/*
 * Turns server-sent localized strings for quests into display text. The string id is looked up
 * through LocalizationExt.Get and, when the server sent a substitution value, that value is placed
 * into the text with string.Format. GetDescription and GetName send a quest's Description or Name
 * through this lookup, and return a fixed placeholder message instead when the field is missing.
 */
using System;
using System.Collections.Generic;

namespace dalbelix.data.model
{
	public static class QuestExt
	{
		///\brief Интерпретация ServerLocalizedString
		///\param serverLocalizedString То, что пришло с сервера как описание квеста
		///\param withStringFormat Used only for Quest.Description and Quest.Description2 strings!   
		[Obsolete("Использовать ManagedLabel!!! Подстановку параметров использовать нельзя. Временный хак.")]
		public static string GetServerLocalizedString(ServerLocalizedString serverLocalizedString, bool withStringFormat = false)
		{
			string strFormat = LocalizationExt.Get(serverLocalizedString.Id.ToString());

			List<string> args = new List<string>();

			// Only the first substitution value is used and any further ones are ignored, so
			// localized text that references {1} or higher makes string.Format throw
			// FormatException.
			if(serverLocalizedString.SubstLength > 0)
				args.Add(serverLocalizedString.Subst(0));

			string result = null;

			if (strFormat != null && args != null && args.Count > 0)
				result = string.Format(strFormat, args.ToArray());
			else
			{
				result = strFormat;
			}

			if (result != null && withStringFormat && args != null && args.Count > 0)
				result = string.Format(strFormat, args.ToArray());

			return result;
		}
		
		[Obsolete("Использовать ManagedLabel!!! Подстановку параметров использовать нельзя. Заменено на временный хак.")]
		public static string GetDescription(this Quest self)
		{
			if (self.Description == null)
				return "Gamedesigner заполни Quest.Description";
			return GetServerLocalizedString(self.Description.Value);
		}
		
		[Obsolete("Использовать ManagedLabel!!! Подстановку параметров использовать нельзя. Заменено на временный хак.")]
		public static string GetName(this Quest self)
		{
			if (self.Name == null)
				return "Gamedesigner заполни Quest.Name";
			return GetServerLocalizedString(self.Name.Value);
		}
	}
}
