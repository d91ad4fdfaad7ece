/*
 * Builds display data for a monster record. GetName looks up the localized text for SecondName and
 * fills in its first parameter, formatting it as a number when it parses as a long.
 * getEnergyCampaign scales EnergyCampaign down by the amount that global::dalbelix.Bonus returns
 * for bonus type 237.
 */
namespace Assets.dalbelix.data.model
{
	public static class MonstersExt
	{
		public static string GetName(this global::dalbelix.data.model.Monsters self)
		{
			if (!self.SecondName.HasValue)
			{
				UnityEngine.Debug.LogError("Для монстра ID=" + self.Id + " не назначено SecondName");
				return null;
			}

			string result = LocalizationExt.Get(self.SecondName.Value.Id.ToString());

			System.Collections.Generic.List<string> substitutions = new System.Collections.Generic.List<string>();

			if (self.SecondName.Value.SubstLength > 0)
			{
				long v = 0;
				string vs = self.SecondName.Value.Subst(0);
				// Only the first parameter is used. A value such as "1500" goes through
				// getFormattedNumber; text that is not a number is inserted unchanged.
				substitutions.Add(long.TryParse(vs, out v) ? System.Convert.ToString(global::dalbelix.data.DALBELIXHelper.getFormattedNumber(v))  : vs);
			}
			string l_result = null;
			if (result != null && substitutions != null && substitutions.Count > 0)
			{
				l_result = string.Format(result, substitutions.ToArray());
			}
			else
			{
				l_result = result;
			}
			if (l_result != null && substitutions.Count > 0)
			{
				l_result = string.Format(result, substitutions.ToArray());
			}
			return l_result;
		}

        public static int getEnergyCampaign(this global::dalbelix.data.model.Monsters self)
        {
            // The bonus acts as a fraction off the cost. With EnergyCampaign 10 and a bonus of
            // 0.25, the result is Mathf.Round(7.5) = 8.
            return (int)UnityEngine.Mathf.Round(self.EnergyCampaign * (1 - global::dalbelix.Bonus.getBonusAmountByType(237, true)));
        }

    }
}
