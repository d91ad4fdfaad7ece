/*
 * Turns a TroopUpgradeCost's base amounts into the values the player is charged, rounding each
 * result to an int. Duration is scaled by the city's productivity entry 6 and by 1 minus bonus 53.
 * Every resource cost uses one shared multiplier of 1 minus bonus 52.
 */
using System;
using System.Collections.Generic;

namespace dalbelix.data.model
{
	public static class TroopUpgradeCostExt
	{
		public static int GetTime(this TroopUpgradeCost self)
		{
			Dictionary<int, int> prod = GameState.selfCity.productivity();

			float time = prod[6];

			// Example: ProductivityAmount 7200 with prod[6] of 3600 makes the divisor 1, giving
			// 7200. A bonus 53 of 0.25 then yields 5400.
			int cost = (int)System.Math.Round((double)(self.ProductivityAmount / (time / 3600)));

			float bonusTimeSpeed = 1f;
			bonusTimeSpeed -= Bonus.getBonusAmountByType(53, true);
			cost = (int)System.Math.Round((double)(cost*bonusTimeSpeed));

			return cost;
		}

		public static int GetCostFuel(this TroopUpgradeCost self)
		{
			int cost = (int)System.Math.Round((double)(self.CostStone * GetBonusCost(self)));
			return cost;
		}

		public static int GetCostEnergy(this TroopUpgradeCost self)
		{
			int cost = (int)System.Math.Round((double)(self.CostFood * GetBonusCost(self)));
			return cost;
		}

		public static int GetCostMetal(this TroopUpgradeCost self)
		{
			int cost = (int)System.Math.Round((double)(self.CostIron * GetBonusCost(self)));
			return cost;
		}

		public static int GetCostMoney(this TroopUpgradeCost self)
		{
			int cost = (int)System.Math.Round((double)(self.CostSilver * GetBonusCost(self)));
			return cost;
		}

		public static int GetCostPlastic(this TroopUpgradeCost self)
		{
			int cost = (int)System.Math.Round((double)(self.CostWood * GetBonusCost(self)));
			return cost;
		}

		/// <summary>
		/// Example: CostIron 1000 with bonus 52 of 0.1 gives a multiplier of 0.9, so GetCostMetal
		/// returns 900.
		/// </summary>
		private static float GetBonusCost(this TroopUpgradeCost self)
		{
			float bonusCost = 1f;
			bonusCost -= Bonus.getBonusAmountByType(52, true);
			return bonusCost;
		}

	}
}
