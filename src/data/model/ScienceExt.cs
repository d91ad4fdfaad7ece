/*
 * Derives values for sciences in the research tree: tree position, research time and costs with
 * bonuses, restrictions, the next, previous and highest level of a science type, whether the
 * player has researched it, and localized texts. Static dictionaries cache results built from
 * GameStateStatic and none is ever cleared. The restriction and max-level caches are filled only
 * once, so static game data must be loaded before their first use.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Newtonsoft.Json;

namespace dalbelix.data.model
{
	public static class ScienceExt
	{
		/// <summary>
		/// Keyed by FType, not Id, so every science of a type shares the position computed for the
		/// first one seen.
		/// </summary>
		private static Dictionary<int, UnityEngine.Vector2Int> _sciencePosition = new Dictionary<int, UnityEngine.Vector2Int>();
		private static Dictionary<int, List<ScienceRestriction>> ScienceRestrictions = new Dictionary<int, List<ScienceRestriction>>();
		private static Dictionary<int, int> SciencesMaxLevel = new Dictionary<int, int>();
		private static Dictionary<int, int> NextSciences = new Dictionary<int, int>();
		
		public static Vector2Int GetPosition(this Science self)
		{
			if(!_sciencePosition.ContainsKey(self.FType))
			{
				Vector2Int position = new Vector2Int ();
				// PositionInTree packs x * 1000 + y, so 3012 gives x 3 and y 12.
				position.x = self.PositionInTree / 1000;
				position.y = self.PositionInTree % 1000;

				_sciencePosition.Add (self.FType, position);
			}
			
			return _sciencePosition[self.FType];
		}

		/// <summary>
		/// Same scheme as room build time, but with one bonus and productivity entry 7: seconds =
		/// round(ProductivityAmount / (rate / 3600)), then scaled by 1 minus the bonus and rounded
		/// up.
		/// </summary>
		public static int GetResearchingTime(this Science self)
		{
			float building_point = 1f;
			building_point -= Bonus.getBonusAmountByType(18, true);

			Dictionary<int, int> cityProductivity = GameState.selfCity.productivity();
			float performance = cityProductivity[7];
			int building_time = (int)Math.Round((double)(self.ProductivityAmount / (performance / 3600f)));
			building_time = (int)Math.Ceiling(building_time * building_point);

			return building_time;
		}

		/// <summary>
		/// Получает рестрикции текущей науки
		/// </summary>
		public static List<ScienceRestriction> GetScienceRestrictions(this Science self)
		{
			// Built once from the whole list. Every ScienceId gets an entry, but only building and
			// science restrictions are kept, and each list is sorted by FType in descending order.
			if(ScienceRestrictions.Count < 1)
			{
				foreach(ScienceRestriction restr in GameStateStatic.scienceRestrictionsList)
				{
					if(!ScienceRestrictions.ContainsKey(restr.ScienceId))
					{
						ScienceRestrictions.Add (restr.ScienceId, new List<ScienceRestriction>());
					}
					
					if(restr.FType == CommonConstants.RESTRICTION_TYPE_BUILDING || restr.FType == CommonConstants.RESTRICTION_TYPE_SCIENCE)
						ScienceRestrictions[restr.ScienceId].Add(restr);
				}
				
				foreach(int restr in ScienceRestrictions.Keys)
				{
					ScienceRestrictions[restr].Sort((x, y) => y.FType.CompareTo(x.FType));
				}
			}
			
			// A science with no restrictions gets a cached empty list. The cached list itself is
			// returned, so changing it changes what later calls get.
			if(!ScienceRestrictions.ContainsKey(self.Id))
			{
				ScienceRestrictions.Add (self.Id, new List<ScienceRestriction>());
			}

			return ScienceRestrictions[self.Id];
		}

		/// <summary> Получает максимальный левел текущего типа или текущий левел, если тип не найден. </summary>
		/// <returns>Максимальный левел в списке GameStateStatic.sciencesDict.</returns>
		public static int GetMaxLevel(this Science self)
		{
			// Filled once with the highest level seen for each FType; a type missing from the
			// cache falls back to the science's own level.
			if (SciencesMaxLevel.Count < 1)
			{
				foreach(Science science in GameStateStatic.sciencesDict.Values)
				{
					if(!SciencesMaxLevel.ContainsKey(science.FType))
					{
						SciencesMaxLevel.Add(science.FType, science.Level);
					}
					
					if(SciencesMaxLevel[science.FType] < science.Level)
						SciencesMaxLevel[science.FType] = science.Level;
				}
			}

			if(SciencesMaxLevel.ContainsKey(self.FType))
			{
				return SciencesMaxLevel[self.FType];
			}

			return self.Level;
		}

		/// <summary> Получает следующий левел  </summary>
		/// <returns>Следующий левел в списке GameStateStatic.sciencesDict.</returns>
		public static Science NextLevel(this Science self)
		{
			// The whole next-level map is rebuilt whenever this Id is absent, which includes ids
			// not in sciencesDict; a stored 0 means no next level.
			if(!NextSciences.ContainsKey(self.Id))
			{
				Dictionary<int, Dictionary<int, int>> temp = new Dictionary<int, Dictionary<int, int>>();
				foreach(Science science in GameStateStatic.sciencesDict.Values)
				{
					NextSciences[science.Id] = 0;
					
					if(!temp.ContainsKey(science.FType))
					{
						temp.Add(science.FType, new Dictionary<int, int>());
					}
					
					if(!temp[science.FType].ContainsKey(science.Level))
					{
						// When one type has duplicate levels, the first id seen keeps the slot.
						temp[science.FType].Add(science.Level, science.Id);
					}
					
					// Because sciencesDict is not visited in level order, links are made both
					// ways: forward if level + 1 was already seen, and back from level - 1 to this
					// one. E.g. with ids 11 (level 2) then 10 (level 1), visiting 10 finds level 2
					// and stores 10 -> 11.
					if(temp[science.FType].ContainsKey(science.Level + 1))
					{
						NextSciences[science.Id] = temp[science.FType][science.Level + 1];
					}
					
					if(temp[science.FType].ContainsKey(science.Level - 1))
					{
						NextSciences[temp[science.FType][science.Level - 1]] = science.Id;
					}
				}
			}
			
			if(!NextSciences.ContainsKey(self.Id) || NextSciences[self.Id] == 0)
			{
				return Defaults.Science;
			}

			return GameStateStatic.sciencesDict[NextSciences[self.Id]];
		}

		/// <summary> Получает предыдущий левел  </summary>
		/// <returns>Предыдущий левел в списке GameStateStatic.sciencesDict.</returns>
		public static Science PreviousLevel(this Science self)
		{
			// A science at level 1 or lower has no previous level.
			if (self.Level - 1 < 1)
				return Defaults.Science;
			
			foreach(Science science in GameStateStatic.sciencesDict.Values)
			{
				if (science.FType == self.FType && science.Level == self.Level-1)
					return science;
			}
			return Defaults.Science;
		}

		/// <summary> Освоена ли наука </summary>
		public static bool IsResearched(this Science self)
		{
			Dictionary<int, int> userScienceDictionary = GameState.selfUser.UserSciences();
			if (userScienceDictionary.ContainsKey(self.FType))
			{
				// The user's entry for this FType selects a citySciencesList element whose
				// ScienceId gives the level reached; e.g. level 3 reached and self at level 2
				// gives true.
				if (GameStateStatic.sciencesDict[GameState.citySciencesList[userScienceDictionary[self.FType]].ScienceId].Level >= self.Level)
					return true;
			}
			return false;
		}

		public static int GetCostFuel(this Science self)
		{
			// Uses the same cost mapping as RoomExt: each cost is multiplied by the factor below
			// and rounded with ties to even.
			int result = (int)Math.Round((double)(self.CostStone * GetBonusCost(self)));
			return result;
		}
		
		public static int GetCostEnergy(this Science self)
		{
			int result = (int)Math.Round((double)(self.CostFood * GetBonusCost(self)));
			return result;
		}
		
		public static int GetCostMetal(this Science self)
		{
			int result = (int)Math.Round((double)(self.CostIron * GetBonusCost(self)));
			return result;
		}
		
		public static int GetCostMoney(this Science self)
		{
			int result = (int)Math.Round((double)(self.CostSilver * GetBonusCost(self)));
			return result;
		}
		
		public static int GetCostPlastic(this Science self)
		{
			int result = (int)Math.Round((double)(self.CostWood * GetBonusCost(self)));
			return result;
		}

		private static float GetBonusCost(this Science self)
		{
			// Two bonus amounts are subtracted, e.g. 0.1 and 0.05 leave a factor of 0.85.
			float building_point = 1f;
			building_point -= Bonus.getBonusAmountByType(51, true);
			building_point -= Bonus.getBonusAmountByType(162, true);
			
			return building_point;
		}
		
		public static string GetName (this Science self)
		{
			if (self.Name == null)
			{
				// A missing text field is logged and null is returned.
				UnityEngine.Debug.LogError("Для науки ID=" + self.Id + " не назначено Name");
				return null;
			}
			return LocalizationExt.Get(self.Name.Value.Id.ToString());
		}
		
		public static string GetDescription (this Science self)
		{
			if (self.Description == null)
			{
				UnityEngine.Debug.LogError("Для науки ID=" + self.Id + " не назначено Description");
				return null;
			}
			
			string strFormat = LocalizationExt.Get(self.Description.Value.Id.ToString());    
			var args = new System.Collections.Generic.List<string>();
			// Only the first substitution value is used.
			if(self.Description.Value.SubstLength > 0)
				args.Add(self.Description.Value.Subst(0));
			
			string result = null;
			
			if (strFormat != null && args != null && args.Count > 0)
				result = string.Format(strFormat, args.ToArray());
			else
			{
				result = strFormat;
			}
			
			// Formats only when text and a substitution value exist.
			if (result != null && args.Count > 0)
				result = string.Format(strFormat, args.ToArray());
			
			return result;
		}
		
		public static string GetDescription2 (this Science self)
		{
			if (self.Description2 == null)
			{
				UnityEngine.Debug.LogError("Для науки ID=" + self.Id + " не назначено Description2");
				return null;
			}
			
			string strFormat = LocalizationExt.Get(self.Description2.Value.Id.ToString());    
			var args = new System.Collections.Generic.List<string>();
			if(self.Description2.Value.SubstLength > 0)
				args.Add(self.Description2.Value.Subst(0));
			
			string result = null;
			
			if (strFormat != null && args != null && args.Count > 0)
				result = string.Format(strFormat, args.ToArray());
			else
			{
				result = strFormat;
			}
			
			// Formats only when localized text and a substitution value both exist.
			if (result != null && args.Count > 0)
				result = string.Format(strFormat, args.ToArray());
			
			return result;
		}
		
		public static string GetScienceDescriptionParam(this Science self)
		{
			// Each suffix ends with a closing parenthesis. ParamType1 1 gives a percent sign, 2 to
			// 5 add a localized unit, and any other value gives just ")".
			switch (self.ParamType1)
			{
				case 1:
					return "%)";
					
				case 2:
					return Localization.Get("SHT") + ")";
					
				case 3:
					return " " + Localization.Get("LVL") + ")";
					
				case 4:
					return " " + Localization.Get("CELLS") + ")";
					
				case 5:
					return " " + Localization.Get("COINS") + ")";
					
				default:
					return ")";
			}
		}
	}
}
