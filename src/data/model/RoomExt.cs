/*
 * Computes derived values for headquarters rooms: build time from city productivity and bonuses,
 * resource costs after a discount bonus, the next and highest level of a room's type, its
 * restrictions, localized texts and image names. Levels of a type are found by scanning
 * GameStateStatic.roomsDict on every call. RoomHelper holds the type ids used in the image
 * switches, plus per-type layout data for drawing building images.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace dalbelix.data.model
{
	public static class RoomExt
	{
		public static int GetBuildingTime(this Room self)
		{
			// Starts at 1 and subtracts two bonuses, so a total bonus of 0.25 leaves 0.75 of the
			// time.
			float building_point = 1f;
			building_point -= Bonus.getBonusAmountByType(16, true);
			building_point -= Bonus.getBonusAmountByType(121, true);

			Dictionary<int, int> cityProductivity = GameState.selfCity.productivity();
			// Productivity entry 5 is read as an hourly rate; a city without that key throws
			// KeyNotFoundException.
			float performance = cityProductivity[5];
			// Gives the seconds to finish as ProductivityAmount divided by the per-second rate:
			// e.g. 1000 at 3600 per hour gives 1000 seconds, then 750 after a 0.25 bonus, and the
			// Ceiling step keeps a fractional second.
			int building_time = (int)Math.Round((double)(self.ProductivityAmount / (performance / 3600f)));
			building_time = (int)Math.Ceiling(building_time * building_point);
            
			return building_time;
		}
		
		/// <summary>
		/// Получает рестрикции текущей палаты
		/// </summary>
		public static List<RoomRestriction> GetRoomRestrictions(this Room self)
		{
			// Keeps only building and room restrictions, in Id order, and builds a new list on
			// every call.
			return GameStateStatic.roomRestrictionsList.Where(x => x.RoomId == self.Id && (x.FType == CommonConstants.RESTRICTION_TYPE_BUILDING || x.FType == CommonConstants.RESTRICTION_TYPE_ROOM)).OrderBy(x => x.Id).ToList();
		}

		/// <summary> Получает максимальный левел текущего типа или текущий левел, если выше нет. </summary>
		/// <returns>Максимальный левел в списке GameStateStatic.roomsDict.</returns>
		public static int GetMaxLevel(this Room self)
		{
			// Because the scan starts from the room's own level, the result is never lower than
			// that level.
			int maxLevel = self.Level;
			foreach(Room room in GameStateStatic.roomsDict.Values)
			{
				if(room.FType == self.FType && room.Level > maxLevel)
					maxLevel = room.Level;
			}
			return maxLevel;
		}

		/// <summary> Получает следующий левел  </summary>
		/// <returns>Следующий левел в списке GameStateStatic.roomsDict.</returns>
		public static Room NextLevel(this Room self)
		{
			// Returns the first room of the same type one level higher, or Defaults.Room when the
			// room is already at the top.
			foreach(Room room in GameStateStatic.roomsDict.Values)
			{
				if (room.FType == self.FType && room.Level == self.Level + 1)
					return room;
			}
			return Defaults.Room;
		}
		
		public static int GetCostFuel(this Room self)
		{
			// GetCostFuel reads CostStone, and the sibling methods read CostFood, CostIron,
			// CostSilver and CostWood. Each cost is multiplied by the discount factor and rounded
			// with Math.Round's default to-even rule, e.g. 1000 with a 0.1 bonus gives 900.
			int result = (int)Math.Round((double)(self.CostStone * GetBonusCost(self)));
			return result;
		}
		
		public static int GetCostEnergy(this Room self)
		{
			int result = (int)Math.Round((double)(self.CostFood * GetBonusCost(self)));
			return result;
		}
		
		public static int GetCostMetal(this Room self)
		{
			int result = (int)Math.Round((double)(self.CostIron * GetBonusCost(self)));
			return result;
		}
		
		public static int GetCostMoney(this Room self)
		{
			int result = (int)Math.Round((double)(self.CostSilver * GetBonusCost(self)));
			return result;
		}
		
		public static int GetCostPlastic(this Room self)
		{
			int result = (int)Math.Round((double)(self.CostWood * GetBonusCost(self)));
			return result;
		}

		private static float GetBonusCost(this Room self)
		{
			// The factor is 1 minus one bonus amount, and all five cost methods share it.
			float building_point = 1f;
			building_point -= Bonus.getBonusAmountByType(22, true);

			return building_point;
		}
		
		public static string GetName (this Room self)
		{
			if (self.Name == null)
			{
				// A missing Name is logged as an error and null is returned, so callers must
				// handle null.
				UnityEngine.Debug.LogError("Для палаты ID=" + self.Id + " не назначено Name");
				return null;
			}
			return LocalizationExt.Get(self.Name.Value.Id.ToString());
		}
		
		public static string GetDescription (this Room self)
		{
			if (self.Description == null)
			{
				UnityEngine.Debug.LogError("Для палаты ID=" + self.Id + " не назначено Description");
				return null;
			}
			
			string strFormat = LocalizationExt.Get(self.Description.Value.Id.ToString());    
			
			var args = new System.Collections.Generic.List<string>();
			
			// Only the first substitution value from the server is used, so text referencing {1}
			// or higher makes string.Format throw.
			if(self.Description.Value.SubstLength > 0)
				args.Add(self.Description.Value.Subst(0));
			
			string result = null;
			
			if (strFormat != null && args != null && args.Count > 0)
				result = string.Format(strFormat, args.ToArray());
			else
			{
				result = strFormat;
			}
			
			// Formats only when text and a substitution value both exist; otherwise the raw text is returned.
			if (result != null && args.Count > 0)
				result = string.Format(strFormat, args.ToArray());
			
			return result;
		}
		
		public static string GetDescription2 (this Room self)
		{
			if (self.Description2 == null)
			{
				UnityEngine.Debug.LogError("Для палаты ID=" + self.Id + " не назначено Description2");
				return null;
			}
			return LocalizationExt.Get(self.Description2.Value.Id.ToString());
		}
		
		public static string GetDescriptionAdd (this Room self)
		{
			if (self.DescriptionAdd == null)
			{
				UnityEngine.Debug.LogError("Для палаты ID=" + self.Id + " не назначено DescriptionAdd");
				return null;
			}
			return LocalizationExt.Get(self.DescriptionAdd.Value.Id.ToString());
		}
		
		public static string GetImage(this Room self)
		{
			// GetImage and GetImageCard build the same name, e.g. Image "armory" gives
			// "armory_big".
			return self.Image + "_big";
		}
		
		public static string GetSceneImage(this Room self)
		{
			// Handles the seven type ids named in RoomHelper, and any other type returns null.
			switch (self.FType)
			{
				case 1:
				return "war_extension_center";
				
				case 4:
					return "OpCenter";
					
				case 5:
					return "armory";
					
				case 6:
					return "construction_extension_center";
					
				case 7:
					return "hq_science_center";
					
				case 8:
					return "electro";
					
				case 10:
					return "hq_radio_center";
			}
			return null;
		}
		
		public static string GetImageCard(this Room self)
		{
			return self.Image + "_big";
		}
		
		public static string GetImageIcon(this Room self)
		{
			// E.g. Image "armory" gives "icon_armory_sm".
			return "icon_" + self.Image + "_sm";
		}
	}
	
	/// <summary>
	/// Named type ids that match the cases in RoomExt.GetSceneImage and in the layout switches
	/// below.
	/// </summary>
	public class RoomHelper
    {
        public const int headquarters_war_extension_center = 1;
        public const int headquarters_operation_center = 4;
        public const int headquarters_armory = 5;
        public const int headquarters_construction_extension_center = 6;
        public const int headquarters_science_center = 7;
        public const int headquarters_energy_station = 8;
        public const int headquarters_radio_center = 10;
        
        public static Room getRoomByLevelAndType(int level, int type)
        {
            Room res = Defaults.Room;
            // Returns Defaults.Room when no room matches; Single throws InvalidOperationException if
            // more than one room matches the type and level.
            if (GameStateStatic.roomsDict.Values.Any(x => x.FType == type && x.Level == level))
                res = GameStateStatic.roomsDict.Values.Single(x => x.FType == type && x.Level == level);
            return res;
        }
        
        /// <summary>
        /// Offset for a building image by room type; unknown types get Vector2.zero.
        /// </summary>
        public static UnityEngine.Vector2 getBuildingImagePositionNewByType(int type)
        {
            switch(type)
            {
            case 1:
                return new UnityEngine.Vector2(-50f, 10f);
            case 4:
                return new UnityEngine.Vector2(0f, -40f);
            case 5:
                return new UnityEngine.Vector2(0f, -40f);
            case 6:
                return new UnityEngine.Vector2(-20f, -20f);
            case 7:
                return new UnityEngine.Vector2(-20f, -20f);
            case 8:
                return new UnityEngine.Vector2(20f, -40f);
            case 10:
                return new UnityEngine.Vector2(-20f, -40f);
            default:
                return UnityEngine.Vector2.zero;
            }
        }
        
        /// <summary>
        /// Image size by room type; unknown types get Vector2Int.zero.
        /// </summary>
        public static UnityEngine.Vector2Int getBuildingImageSizeByType(int type)
        {
            switch(type)
            {
            case 1:
                return new UnityEngine.Vector2Int(302, 268);
            case 4:
                return new UnityEngine.Vector2Int(675, 534);
            case 5:
                return new UnityEngine.Vector2Int(540, 356);
            case 6:
                return new UnityEngine.Vector2Int(436, 407);
            case 7:
                return new UnityEngine.Vector2Int(504, 386);
            case 8:
                return new UnityEngine.Vector2Int(444, 376);
            case 10:
                return new UnityEngine.Vector2Int(423, 523);
            default:
                return UnityEngine.Vector2Int.zero;
            }
        }
        
        /// <summary>
        /// Scale by room type with z kept at 1; an unknown type gets Vector3.zero, so its z is 0 as
        /// well.
        /// </summary>
        public static UnityEngine.Vector3 getBuildingImageScaleByType(int type)
        {
            switch(type)
            {
            case 1:
                return new UnityEngine.Vector3(1.3f, 1.3f, 1f);
            case 4:
                return new UnityEngine.Vector3(0.81f, 0.81f, 1f);
            case 5:
                return new UnityEngine.Vector3(1.13f, 1.13f, 1f);
            case 6:
                return new UnityEngine.Vector3(1f, 1f, 1f);
            case 7:
                return new UnityEngine.Vector3(1f, 1f, 1f);
            case 8:
                return new UnityEngine.Vector3(1f, 1f, 1f);
            case 10:
                return new UnityEngine.Vector3(1.07f, 1.07f, 1f);
            default:
                return UnityEngine.Vector3.zero;
            }
        }
    }
}
