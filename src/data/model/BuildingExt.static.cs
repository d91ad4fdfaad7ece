/*
 * Extension methods that turn a static Building definition into game values. They cover build and
 * demolition times from entry 5 of the current city's productivity, resource costs scaled by 1
 * minus the active bonuses for the location type, and durability and demolition time summed over
 * lower levels. They also give next and maximum levels, restrictions, texts and image keys. The
 * maximum level per FType is cached in BuildingMaxLevelByType.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace dalbelix.data.model
{
	public static class BuildingExt
	{
		private static Dictionary<int,int> BuildingMaxLevelByType = new Dictionary<int, int>();
		/// <summary>
		/// ProductivityAmount divided by the per-second rate (entry 5 / 3600) is rounded, then
		/// multiplied by 1 minus bonus 11 and a location bonus, and rounded up. 7200 at 1800 per
		/// hour gives 14400; a multiplier of 0.75 makes that 10800. Entry 5 must exist or the
		/// indexer throws.
		/// </summary>
		public static int GetBuildingTime(this Building self)
		{
			float bonusCost = 1f;
			bonusCost -= Bonus.getBonusAmountByType(11, true);
			switch (self.LocationType)
			{
				case BuildingHelper.LOCATION_TYPE_CITY:
					bonusCost -= Bonus.getBonusAmountByType(127, true);
					break;
				case BuildingHelper.LOCATION_TYPE_MAIN:
					bonusCost -= Bonus.getBonusAmountByType(126, true);
					break;
				case BuildingHelper.LOCATION_TYPE_RESOURECE:
					bonusCost -= Bonus.getBonusAmountByType(122, true);
					break;
				case BuildingHelper.LOCATION_TYPE_WALL:
					break;
			}
			Dictionary<int, int> param = GameState.selfCity.productivity();
			float value = param[5];
			int time = (int)System.Math.Round(self.ProductivityAmount / (value / 3600f));
			time = (int)System.Math.Ceiling(time * bonusCost);
			return time;
		}

		/// <summary>
		/// The same base time as GetBuildingTime, with no bonus.
		/// </summary>
		public static int GetDestroyingTime(this Building self)
		{
			Dictionary<int, int> param = GameState.selfCity.productivity();
			float value = param[5];
			return (int)System.Math.Round(self.ProductivityAmount / (value / 3600f));
		}

		/// <summary>
		/// Adds GetDestroyingTime for every level of this FType up to this one and halves the total
		/// with integer division: 100 + 200 + 301 = 601 gives 300.
		/// </summary>
		public static int GetDestroyingTotalTime(this Building self)
		{
			int time = 0;
			foreach (Building building in GameStateStatic.buildingsDict.Values)
			{
				if (building.FType == self.FType && building.Level <= self.Level)
				{
					time += building.GetDestroyingTime();
				}
			}
			return time / 2;
		}
		public static List<BuildingRestriction> GetBuildingRestrictions(this Building self)
		{
			return GameStateStatic.buildingRestrictionsList.Where(x => x.BuildingId == self.Id && (x.FType == CommonConstants.RESTRICTION_TYPE_BUILDING || x.FType == CommonConstants.RESTRICTION_TYPE_SCIENCE)).OrderBy(x=>x.Id).ToList();
		}
		
		/// <summary>
		/// The Value of the first count restriction in list order, or 0 when there is none.
		/// </summary>
		public static int GetRestrictionCount(this Building self)
		{
			List<BuildingRestriction> list = GameStateStatic.buildingRestrictionsList.Where(x => x.BuildingId == self.Id && x.FType == CommonConstants.RESTRICTION_TYPE_COUNT).ToList();
			return list.Count > 0 ? list[0].Value : 0;
		}

		/// <summary>
		/// Scans the definitions only on the first call for each FType; later calls read the cache.
		/// </summary>
		public static int GetMaxLevel(this Building self)
		{
			if ( !BuildingMaxLevelByType.ContainsKey(self.FType) )
			{
				int maxLevel = GameStateStatic.buildingsDict.Values.Where(x=>x.FType == self.FType).Max(x=>x.Level);
				BuildingMaxLevelByType.Add(self.FType, maxLevel);
			}
			return BuildingMaxLevelByType[self.FType];
		}

		/// <summary>
		/// Returns Defaults.Building at the top level, where no level + 1 exists.
		/// </summary>
		public static Building NextLevel(this Building self)
		{
			foreach (Building building in GameStateStatic.buildingsDict.Values)
			{
				if (building.FType == self.FType && building.Level == self.Level + 1)
				{
					return building;
				}
			}
			return Defaults.Building;
		}
		
		/// <summary>
		/// The cost getters read differently named fields: fuel uses CostStone, energy CostFood,
		/// metal CostIron, money CostSilver and plastic CostWood. Each is rounded after scaling, so
		/// a CostStone of 1000 at 0.75 gives 750.
		/// </summary>
		public static int GetCostFuel(this Building self)
		{
			int cost = (int)System.Math.Round(self.CostStone * self.GetBonusCost());
			return cost;
		}

		public static int GetCostEnergy(this Building self)
		{
			int cost = (int)System.Math.Round(self.CostFood * self.GetBonusCost());
			return cost;
		}

		public static int GetCostMetal(this Building self)
		{
			int cost = (int)System.Math.Round(self.CostIron * self.GetBonusCost());
			return cost;
		}

		public static int GetCostMoney(this Building self)
		{
			int cost = (int)System.Math.Round(self.CostSilver * self.GetBonusCost());
			return cost;
		}

		public static int GetCostPlastic(this Building self)
		{
			int cost = (int)System.Math.Round(self.CostWood * self.GetBonusCost());
			return cost;
		}
		/// <summary>
		/// Subtracts bonus 10 and one location bonus from 1; walls and unlisted location types get
		/// only bonus 10.
		/// </summary>
		private static float GetBonusCost(this Building self)
		{
			float bonusCost = 1f;
			bonusCost -= Bonus.getBonusAmountByType(10, true);
			switch (self.LocationType)
			{
				case BuildingHelper.LOCATION_TYPE_CITY:
					bonusCost -= Bonus.getBonusAmountByType(123, true);
					break;
				case BuildingHelper.LOCATION_TYPE_MAIN:
					bonusCost -= Bonus.getBonusAmountByType(120, true);
					break;
				case BuildingHelper.LOCATION_TYPE_RESOURECE:
					bonusCost -= Bonus.getBonusAmountByType(119, true);
					break;
				case BuildingHelper.LOCATION_TYPE_WALL:
					break;
			}
			return bonusCost;
		}
		public static int GetDurability(this Building self)
		{
			// Cumulative: adds the Durability of every level of this FType up to this one.
			int result = GameStateStatic.buildingsDict.Values.Where(x => x.FType == self.FType && x.Level <= self.Level).Sum(x => x.Durability);
			return result;
		}
		
		public static string GetName(this Building self)
		{
			if (!self.Name.HasValue)
			{
				UnityEngine.Debug.LogError("Для здания ID="+self.Id+" не назначено Name");
				return null;
			}
			return self.Name.Value.Id.ToString().Get();
		}

		public static string GetDescription(this Building self)
		{
			if (!self.Description.HasValue)
			{
				UnityEngine.Debug.LogError("Для здания ID="+self.Id+" не назначено Description");
				return null;
			}
			return self.Description.Value.Id.ToString().Get();
		}

		public static string GetDescription1(this Building self)
		{
			if (!self.Description1.HasValue)
			{
				UnityEngine.Debug.LogError("Для здания ID="+self.Id+" не назначено Description1");
				return null;
			}
			string text = self.Description1.Value.Id.ToString().Get();
			List<string> substs = new List<string>();
			// Only the first substitution is used. A value that parses as a long is shown through
			// getFormattedNumber, anything else as it stands, and string.Format puts it into the
			// text. A null text gives null.
			if (self.Description1.Value.SubstLength > 0)
			{
				long r = 0;
				var subst = self.Description1.Value.Subst(0);
				substs.Add( long.TryParse( subst, out r) ? DALBELIXHelper.getFormattedNumber(r) : subst );
			}
			
			string result = null;
			if (text != null && substs != null && substs.Count > 0)
			{
				result = string.Format(text, substs.ToArray());
			}
			else
			{
				result = text;
			}

			if (result != null && substs.Count > 0)
			{
				result = string.Format(text, substs.ToArray());
			}
			
			return result;
		}

		public static string GetDescription2(this Building self)
		{
			if (!self.Description2.HasValue)
			{
				UnityEngine.Debug.LogError("Для здания ID="+self.Id+" не назначено Description2");
				return null;
			}
			return self.Description2.Value.Id.ToString().Get();
		}

		public static string GetImage(this Building self)
		{
			// "barracks" becomes "barracks_big" here, "barracks_sm" for the card and
			// "icon_barracks_sm" for the icon.
			return self.Image + "_big";
		}
		
		public static string GetImageForDetailInfoCard(this Building self)
		{
			return self.GetImage();
		}

		public static string GetImageCard(this Building self)
		{
			return self.Image + "_sm";
		}
		
		public static string GetImageIcon(this Building self)
		{
			return "icon_" + self.Image + "_sm";
		}
	}
}
