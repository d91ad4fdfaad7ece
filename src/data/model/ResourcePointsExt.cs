/*
 * Reads map resource points: their award amount, the matching city store, icons, localized texts
 * and how fast an army gathers from them. getResourceCollectSpeed turns the per-minute
 * accumulation rate into units per second and applies bonuses only for the player's own points.
 * The getCollect methods combine that speed with army timestamps and capacity to give gathered and
 * maximum amounts.
 */
using UnityEngine;
using System.Globalization;

namespace dalbelix.data.model
{
	public static class ResourcePointsExt
	{
		public const int TYPE_WOOD    = 1; //Пластик
		public const int TYPE_FOOD    = 2; 
		public const int TYPE_SILVER  = 3; // Деньги
		public const int TYPE_IRON    = 5; //Металл
		public const int TYPE_STONE   = 6; //Нефть
		public const int TYPE_CRYSTALL = 8; //Алмазы
		
		/// <summary>
		/// Point ids that getResourceCollectSpeed and getCollectFullCount test to pick the crystal
		/// bonus and the capacity divisor.
		/// </summary>
		public const int FIELD_ID_CRYSTAL = 26;
		public const int FIELD_ID_CRYSTAL_TOURNAMENT = 28;
		
		public const int CRISTAL_CAPACITY = 1000;
		public const float CRISTAL_SPEED = 30f;

		public static float GetAwardFloat (this ResourcePoints self)
		{
			// Award is expected as two parts separated by a colon, and only the second is parsed
			// culture-independently, so "3:1500" gives 1500. A value without a colon throws
			// IndexOutOfRangeException, and a non-numeric part throws FormatException.
			return float.Parse(self.Award.Split(':')[1], CultureInfo.InvariantCulture.NumberFormat);
		}

		public static float GetCollectedResourceFloat (this ResourcePoints self, City city)
		{
			// TYPE_CRYSTALL reads the city's StoreGold, and an unknown type gives 0.
			switch (self.FType)
			{
			case TYPE_WOOD: return city.StoreWood;
			case TYPE_FOOD: return city.StoreFood;
			case TYPE_SILVER: return city.StoreSilver;
			case TYPE_IRON: return city.StoreIron;
			case TYPE_STONE: return city.StoreStone;
			case TYPE_CRYSTALL: return city.StoreGold;
			default: return 0f;
			}
		}

		public static string GetResourceIcon (this ResourcePoints self)
		{
			switch (self.FType)
			{
			case TYPE_WOOD: return "icon_resources_plast_small_mob";
			case TYPE_FOOD: return "icon_resources_energy_small_mob";
			case TYPE_SILVER: return "icon_resources_money_small_mob";
			case TYPE_IRON: return "icon_resources_metall_small_mob";
			case TYPE_STONE: return "icon_resources_oil_small_mob";
			case TYPE_CRYSTALL: return "icon_quests_res_diamonds_mob";
			// An unknown type falls back to the same icon as TYPE_FOOD.
			default: return "icon_resources_energy_small_mob";
			}
		}

		public static string GetName (this ResourcePoints self)
		{
			if (self.Name == null)
			{
				Debug.LogError("Для ресурсной точки ID=" + self.Id + " не назначено Name");
				return null;
			}
			return LocalizationExt.Get(self.Name.Value.Id.ToString());
		}
		
		public static string GetDescription (this ResourcePoints self)
		{
			if (self.Description == null)
			{
				Debug.LogError("Для ресурсной точки ID=" + self.Id + " не назначено Description");
				return null;
			}
			return LocalizationExt.Get(self.Description.Value.Id.ToString());
		}
		
		public static string GetDescription2 (this ResourcePoints self)
		{
			if (self.Description2 == null)
			{
				Debug.LogError("Для ресурсной точки ID=" + self.Id + " не назначено Description2");
				return null;
			}
			
			string strFormat = LocalizationExt.Get(self.Description2.Value.Id.ToString());    
			
			var args = new System.Collections.Generic.List<string>();
			
			if(self.Description2.Value.SubstLength > 0)
			{
				long n = 0;
				string substr = self.Description2.Value.Subst(0);
				// A numeric substitution value is shown through DALBELIXHelper.getFormattedNumber;
				// any other text passes through unchanged.
				args.Add(long.TryParse(substr, out n) ? DALBELIXHelper.getFormattedNumber(n) : substr);
			}
			
			string result = null;
			
			if (strFormat != null && args != null && args.Count > 0)
				result = string.Format(strFormat, args.ToArray());
			else
			{
				result = strFormat;
			}
			
			// Formats only when text and at least one substitution value exist.
			if (result != null && args.Count > 0)
				result = string.Format(strFormat, args.ToArray());
			
			return result;
		}
		
		public static string getIcon(this ResourcePoints self)
		{
			switch(self.FType)
			{
				// Cases use the raw values of the TYPE_ constants, and unknown types give an empty
				// string.
				case 1:
					return "plastic_resource_1_miniature";
				case 2:
					return "energy_resource_1_miniature";
				case 3:
					return "money_resource_1_miniature";
				case 5:
					return "metal_resource_1_miniature";
				case 6:
					return "oil_resource_1_miniature";
				case 8:
					return "diamonds_deposit_1_miniature";
				default:
					return string.Empty;
			}
		}
		
		public static string getIconSmall(this ResourcePoints self)
		{
			switch(self.FType)
			{
				case 1:
					return "icon_plastic_resource_sm";
				case 2:
					return "icon_energy_resource_sm";
				case 3:
					return "icon_money_resource_sm";
				case 5:
					return "icon_metal_resource_sm";
				case 6:
					return "icon_oil_resource_sm";
				case 8:
					return "icon_diamonds_resource_sm";
				default:
					return "icon_global_tile_empty";
			}
		}

		/// <summary> Скорость добычи ресурсов </summary>
		/// <returns> Добыча в секунду</returns>
		public static float getResourceCollectSpeed(this ResourcePoints self, int ownerUserId, bool withHero = false)
		{
			// Points owned by someone else use the raw rate with no bonus, converted from per
			// minute to per second.
			if (ownerUserId != GameState.selfUserId)
				return self.RateOfAccumulation / 60f;
			
			float mod = 1f;
			if (self.Id == ResourcePointsExt.FIELD_ID_CRYSTAL || self.Id == ResourcePointsExt.FIELD_ID_CRYSTAL_TOURNAMENT)
				mod += Bonus.getBonusAmountByType(253, withHero);
			else
				mod += Bonus.getBonusAmountByType(130, withHero);
			// Example: a rate of 600 with a bonus of 0.2 gives 600 / 60 * 1.2 = 12 per second.
			return self.RateOfAccumulation / 60f * mod;
		}

		public static int getCollectProgressCount(this ResourcePoints self, Army army, int full)
		{
			// Aim1 minus the server time is taken as the seconds still left, and that much
			// gathering is subtracted from full. E.g. full 1000 with 50 seconds left at 12 per
			// second gives 400, and the result never drops below 0.
			return Mathf.Max(0, (int)(full - (army.Aim1 - GameState.currentServerTime) * self.getResourceCollectSpeed(GameState.selfUserId, army.HeroId > 0)));
		}
		
		public static int getCollectProgressCountEnemy(this ResourcePoints self, Army army)
		{
			// for enemies
			float resourceCollectSpeed = self.getResourceCollectSpeed(army.UserId, army.HeroId > 0);
			// Counts gathering from MoveFinish up to now at the owner's speed, so bonuses apply
			// only when the army belongs to the player; there is no upper limit.
			return Mathf.Max(0, (int)((GameState.currentServerTime - army.MoveFinish) * resourceCollectSpeed));
		}
		
		public static int getCollectFullCount(this ResourcePoints self, Army army, City ownerCity)
		{
			int full = ArmyHelper.getArmyCapacity(GameState.armyTroopsList.FindAll(x => x.ArmyId == army.Id), army.HeroId > 0);
			if (self.Id == ResourcePointsExt.FIELD_ID_CRYSTAL || self.Id == ResourcePointsExt.FIELD_ID_CRYSTAL_TOURNAMENT)
				full /= (ResourcePointsExt.CRISTAL_CAPACITY);
			// The cap is the award minus the owner city's store of this resource plus what the
			// army has already captured, e.g. min(25, 100 - 90 + 0) = 10.
			return (int)Mathf.Min(full, self.GetAwardFloat() - self.GetCollectedResourceFloat(ownerCity) + ArmyHelper.getCapturedResourcesForFild(army));
		}
	}
}
