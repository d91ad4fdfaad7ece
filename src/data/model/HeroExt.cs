/*
 * Hero helpers for talents and energy. Energy grows with elapsed server time at the level's
 * storage rate scaled by bonus type 226's neighbour 227, and is capped at the level's max energy
 * plus bonus type 226.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

namespace dalbelix.data.model
{
	public static class HeroExt
	{
		public static Dictionary<int, HeroTalentStatic> Talents(this HeroUser self)
		{
			Dictionary<int, HeroTalentStatic> dict = new Dictionary<int, HeroTalentStatic>();
			
			// Talents are keyed by their static FType. When several of the hero's talents share an
			// FType, the one later in heroUserTalentsList wins.
			List<HeroUserTalent> list = GameState.heroUserTalentsList.Where(x => x.HeroId == self.Id).ToList();
			
			foreach (var it in list)
			{
				HeroTalentStatic temp = GameStateStatic.heroTalentStaticsDict[it.HeroTalentId];
				if (!dict.Keys.Contains(temp.FType))
					dict.Add(temp.FType, temp);
				else
					dict[temp.FType] = temp;
			}
			
			return dict;
		}
		
		
		public static int getMaxHeroEnergy(int level)
		{
			// Same sum as getHeroMaxEnergy, but truncated to int.
			float maxHeroEnergy = GameStateStatic.heroStaticsDict[level].MaxEnergy + 
				Bonus.getBonusAmountByType(226, true);
			return (int)maxHeroEnergy;
		}
		
		public static float getRateEnergy(int level)
		{
			var initRateEnergy = GameStateStatic.heroStaticsDict[level].RateEnergyStorage;
			
			var bonusRateEnergy = 1 + Bonus.getBonusAmountByType(
				227, true);
			
			return initRateEnergy * bonusRateEnergy;
		}
		
		public static int getCurrentEnergy(this HeroUser self)
		{
			var maxHeroEnergy = self.getHeroMaxEnergy();
			var rateHeroEnergy = getRateEnergy(self.Level);
			// Elapsed server time is divided by 60 and multiplied by the rate, then rounded.
			// Example: Energy 10, 120 elapsed and rate 1.5 give 10 + 2 * 1.5 = 13.
			var newEnergy = Mathf.RoundToInt(self.Energy + (float)((GameState.currentServerTime - self.EnergyTimestamp) / 60d) * rateHeroEnergy);
			// The upper bound is the larger of max energy and stored Energy, so energy already
			// above max is kept but does not grow. Negative results become 0.
			return (int)Mathf.Clamp(newEnergy, 0, Mathf.Max(maxHeroEnergy, self.Energy));
		}
		
		public static float getHeroMaxEnergy(this HeroUser self)
		{
			float maxHeroEnergy = GameStateStatic.heroStaticsDict[self.Level].MaxEnergy + Bonus.getBonusAmountByType(226, true);
			return maxHeroEnergy;
		}
	}
}
