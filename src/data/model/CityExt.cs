/*
 * Derives per-city state for one City by filtering the shared GameState lists by city id and
 * looking up static definitions in GameStateStatic. The collection accessors feed the higher-level
 * checks: resource getters interpolate stored amounts to the current server time, restriction
 * counters test required buildings, sciences, rooms and research, and type lookups find buildings
 * of a given kind. The gold-cost helpers combine interpolated stock, build time and bonuses into a
 * single speed-up price. Every method rebuilds its collections from GameState on each call and
 * caches nothing, so results follow whatever GameState holds at that moment. Lookups that find
 * nothing return the matching Defaults object, 0 or an empty string, while direct dictionary
 * indexing throws on missing keys.
 */
using dalbelix.data.model;
using System.Collections.Generic;
using System.Linq;
using synelix.framework.sourses.evvinix.utils.atlas;
using System;
using synelix;
using synelix.framework.scale;
using UnityEngine;

namespace dalbelix.data.model
{
	public static class CityExt
	{
		/// <summary>
		/// Consulted by getStoredResourceAtTime to decide whether an interpolated amount may drop
		/// below zero. Every entry is false, so amounts are clamped at 0, and a resId that is not a
		/// key throws KeyNotFoundException.
		/// </summary>
		public static readonly Dictionary<int, bool> canBeNegative = new Dictionary<int, bool>() {
			{ 1, false },
			{ 2, false },
			{ 3, false },
			{ 4, false },
			{ 5, false }
		};

		/// <summary>
		/// Research ids of this city in list order. The result is empty when the city has
		/// researched nothing.
		/// </summary>
		public static List<int> cityResearch(this City self)
		{
			var cityResearchs = new List<int>();

			foreach (var record in GameState.cityResearchsList.Where(x => x.CityId == self.Id))
			{
				cityResearchs.Add(record.ResearchId);
			}

			return cityResearchs;
		}

		/// <summary>
		/// Keyed by the CityBuilding row Id. ToDictionary throws ArgumentException if two rows of
		/// this city share an Id.
		/// </summary>
		public static Dictionary<int, CityBuilding> buildings(this City self)
		{
			return GameState.cityBuildingsList
				.Where(x => x.CityId == self.Id)
				.ToDictionary(x => x.Id);
		}

		/// <summary>
		/// Same rows as buildings() but as a list in GameState order, which the type lookups below
		/// depend on when they return the first match.
		/// </summary>
		public static List<CityBuilding> buildingsValues(this City self)
		{
			return GameState.cityBuildingsList
				.Where(x => x.CityId == self.Id)
				.ToList();
		}

		// Only the first queued entry per building id is kept.
		public static Dictionary<int, CityQueueBuilding> productionBuildings(this City self)
		{
			Dictionary<int, CityQueueBuilding> newDictionary = new Dictionary<int, CityQueueBuilding>();
			// Adding without the ContainsKey check would throw on a second queue entry for the
			// same BuildingId.
			foreach (CityQueueBuilding queueBuilding in GameState.cityQueueBuildingsList.Where(x => x.CityId == self.Id))
			{
				if(!newDictionary.ContainsKey(queueBuilding.BuildingId))
					newDictionary.Add(queueBuilding.BuildingId, queueBuilding);
			}
			return newDictionary;
		}

		public static Dictionary<int, CityQueueBuildingDestroy> destroyBuildings(this City self)
		{
			// Keyed by BuildingId, so two destroy-queue rows for the same building in one city
			// would make ToDictionary throw.
			return GameState.cityQueueBuildingDestroysList
				.Where(x => x.CityId == self.Id)
				.ToDictionary(x => x.BuildingId);
		}

		public static List<CityBuilding> restoreBuildings(this City self)
		{
			// Buildings of this city whose DestroyTime is above 0. FindAll returns a new list, so
			// callers can change it.
			return GameState.cityBuildingsList
				.FindAll(x => x.CityId == self.Id && x.DestroyTime > 0);
		}

		public static Dictionary<int, CityBuildingQueueProduction> productionTroops(this City self)
		{
			// Keyed by TroopId, so at most one production row per troop type is expected for each
			// city.
			return GameState.cityBuildingQueueProductionsList
				.Where(x => x.CityId == self.Id)
				.ToDictionary(x => x.TroopId);
		}

		public static Dictionary<int, CityTroop> troops(this City self)
		{
			return GameState.cityTroopsList
				.Where(x => x.CityId == self.Id)
				.ToDictionary(x => x.TroopId);
		}

		public static Dictionary<int, CityRoom> rooms(this City self)
		{
			// Rooms are keyed by FType rather than row Id, which gives one room per type.
			return GameState.cityRoomsList
				.Where(x => x.CityId == self.Id)
				.ToDictionary(x => x.FType);
		}

		public static Dictionary<int, CityRoomBonus> roomBonus(this City self)
		{
			return GameState.cityRoomBonusList.Where(x => x.CityId == self.Id)
				.ToDictionary(x => x.Id);
		}

		public static Dictionary<int, CityQueueRoom> productionRooms(this City self)
		{
			return GameState.cityQueueRoomsList
				.Where(x => x.CityId == self.Id)
				.ToDictionary(x => x.FType);
		}

		public static Dictionary<int, int> productivity(this City self)
		{
			// Maps productivity type to Amount. getProductivityByResId indexes this directly and
			// throws if the city has no row for the type.
			return GameState.cityProductivitysList
				.Where(x => x.CityId == self.Id)
				.ToDictionary(x => x.ProductivityType, x => x.Amount);
		}

		public static long getStoreFuel(this City self)
		{
			// Returns the interpolated current amount, not the raw Store field; the cast to long
			// truncates the fraction.
			return (long)getStoredResourceAtNowTime(self, CommonConstants.Resources.FUEL);
		}

		public static long getStoreEnergy(this City self)
		{
			return (long)getStoredResourceAtNowTime(self, CommonConstants.Resources.ENERGY);
		}

		public static long getStoreMetal(this City self)
		{
			return (long)getStoredResourceAtNowTime(self, CommonConstants.Resources.METAL);
		}

		public static long getStoreMoney(this City self)
		{
			return (long)getStoredResourceAtNowTime(self, CommonConstants.Resources.MONEY);
		}

		public static long getStorePlastic(this City self)
		{
			return (long)getStoredResourceAtNowTime(self, CommonConstants.Resources.PLASTIC);
		}

		public static long getMaxFuel(this City self)
		{
			// Fuel reads the Stone fields here and in the switches below; the other resources
			// follow the same fixed mapping to Food, Iron, Silver and Wood.
			return (long)self.MaxStone;
		}

		public static long getMaxEnergy(this City self)
		{
			return (long)self.MaxFood;
		}

		public static long getMaxMetal(this City self)
		{
			return (long)self.MaxIron;
		}

		public static long getMaxMoney(this City self)
		{
			return (long)self.MaxSilver;
		}

		public static long getMaxPlastic(this City self)
		{
			return (long)self.MaxWood;
		}

		public static long getResourceCount(this City self, int resId)
		{
			// Returns the raw stored amount as of ResourcesTimestamp, with no time interpolation.
			// An unknown resId falls through to 0.
			switch (resId)
			{
				case CommonConstants.Resources.MONEY:
					return (long)self.StoreSilver;
				case CommonConstants.Resources.FUEL:
					return (long)self.StoreStone;
				case CommonConstants.Resources.ENERGY:
					return (long)self.StoreFood;
				case CommonConstants.Resources.METAL:
					return (long)self.StoreIron;
				case CommonConstants.Resources.PLASTIC:
					return (long)self.StoreWood;
			}

			return 0;
		}

		public static long getMaxResourceCount(this City self, int resId)
		{
			// Uses the same resource-to-field mapping as getResourceCount, so that stored and
			// maximum amounts pair up.
			switch (resId)
			{
				case CommonConstants.Resources.MONEY:
					return (long)self.MaxSilver;
				case CommonConstants.Resources.FUEL:
					return (long)self.MaxStone;
				case CommonConstants.Resources.ENERGY:
					return (long)self.MaxFood;
				case CommonConstants.Resources.METAL:
					return (long)self.MaxIron;
				case CommonConstants.Resources.PLASTIC:
					return (long)self.MaxWood;
			}

			return 0;
		}

		private static double getStoredResourceAtNowTime(this City self, int resId)
		{
			// GameState.currentServerTime must be on the same time scale as ResourcesTimestamp for
			// the elapsed time to be meaningful.
			return self.getStoredResourceAtTime(resId, GameState.currentServerTime);
		}

		private static double getStoredResourceAtTime(this City self, int resId, double time)
		{
			// Linear production since the last snapshot: productivity is per hour, so it is
			// divided by 3600 and multiplied by elapsed seconds. For example, count 500,
			// productivity 3600 and 10 s elapsed give 510.
			var count     = (double)self.getResourceCount(resId);
			var maxCount  = (double)self.getMaxResourceCount(resId);
			var productivity = (double)self.getProductivityByResId(resId);
			var storedCount  = productivity / 3600.0 * (time - self.ResourcesTimestamp) + count;

			// When the snapshot already holds at least the maximum (for example 1200 against a cap
			// of 1000), production cannot add more, so the amount stays 1200. Consumption can
			// still lower it, clamped at 0.
			if (count >= maxCount)
			{
				// "used limit" case
				if (storedCount >= count) {
					return count;
				} else {
					return canBeNegative[resId] ? storedCount : Math.Max(0.0, storedCount);
				}
			}

			// not "used limit" case
			return canBeNegative[resId] ? Math.Min(storedCount, maxCount) : Math.Min(Math.Max(0.0, storedCount), maxCount);
		}

		private static int getProductivityByResId(this City self, int resId)
		{
			// Each resource reads its matching ProductivityType key from productivity(), which is
			// rebuilt on every call. An unknown resId yields 0 production.
			switch (resId)
			{
				case CommonConstants.Resources.MONEY:
					return self.productivity()[CommonConstants.ProductivityType.SILVER];
				case CommonConstants.Resources.FUEL:
					return self.productivity()[CommonConstants.ProductivityType.STONE];
				case CommonConstants.Resources.ENERGY:
					return self.productivity()[CommonConstants.ProductivityType.FOOD];
				case CommonConstants.Resources.METAL:
					return self.productivity()[CommonConstants.ProductivityType.IRON];
				case CommonConstants.Resources.PLASTIC:
					return self.productivity()[CommonConstants.ProductivityType.WOOD];
			}

			return 0;
		}

		public static int getNeededRoomRestrictionsCount(this City self, Room room) {
			// The list collects distinct unmet restrictions so that the returned count measures
			// what is missing.
			List<RoomRestriction> neededRestrictions = new List<RoomRestriction>();
			if (room.Id < 1)
				return 0;
			// Restriction Value packs two numbers: Value % 100 is the level and Value / 100 is the
			// type. For example, 1203 means a building of type 12 at level 3 or higher.
			foreach(var restriction in room.GetRoomRestrictions())
			{
				if (restriction.FType == CommonConstants.RESTRICTION_TYPE_BUILDING){
					if (!self.checkCityBuildingByLevel(restriction.Value % 100, restriction.Value / 100) && !neededRestrictions.Contains(restriction))
						neededRestrictions.Add(restriction);
				} else if (restriction.FType == CommonConstants.RESTRICTION_TYPE_ROOM) {
					if(!self.checkCityRoomByLevel(restriction.Value % 100, restriction.Value / 100))
						neededRestrictions.Add(restriction);
				}
			}
			
			return neededRestrictions.Count;
		}

		public static int getNeededUnitRestrictionsCount(this City self, Troop unit) {
			// Units with IsZombie == 1 never report restrictions.
			if (unit.IsZombie == 1)
				return 0;
			List<TroopRestriction> neededRestrictions = new List<TroopRestriction>();
			foreach (var restriction in unit.GetTroopRestriction()) {
				if (restriction.FType == CommonConstants.RESTRICTION_TYPE_RESEARCH) {
					// researchsDict is indexed directly, so an unknown research id throws. A
					// research with Id 0 or lower is treated as already met.
					var research = GameStateStatic.researchsDict[restriction.Value];
					// The city's research list is rebuilt from GameState for every research
					// restriction.
					var citysResearch = self.cityResearch();
					if (research.Id > 0 && !citysResearch.Contains(research.Id)) {
						neededRestrictions.Add(restriction);
					}
				} else if (restriction.FType == CommonConstants.RESTRICTION_TYPE_BUILDING) {
					if (!self.checkCityBuildingByLevel(restriction.Value % 100, restriction.Value / 100) && !neededRestrictions.Contains(restriction))
						neededRestrictions.Add(restriction);
				} else if (restriction.FType == CommonConstants.RESTRICTION_TYPE_SCIENCE) {
					if(!self.checkCityScienceByLevel(restriction.Value % 100, restriction.Value / 100))
						neededRestrictions.Add(restriction);
				}
			}
			return neededRestrictions.Count;
		}

		public static bool checkCountCityBuildingByType(this City self, int type, int checkCount) {
			// Counts both existing buildings of the type and new constructions still in the queue.
			var buildingsCount = 0;
			var currentBuildings = self.buildingsValues();	
			
			foreach(var building in currentBuildings) {
				if (GameStateStatic.buildingsDict[building.BuildingId].FType == type)
					buildingsCount++;
			}

			var productionBuildings = self.productionBuildings();	
			foreach(var building in productionBuildings.Values) {
				// Only queued entries whose target definition is level 1 are counted, which
				// matches a new building rather than an upgrade of an existing one.
				if (GameStateStatic.buildingsDict[building.BuildingId].FType == type) {
					if (GameStateStatic.buildingsDict[building.BuildingId].Level == 1)
						buildingsCount++;
				}
			}

			// Returns true while another building of the type fits. For example, with checkCount
			// 2, one built and one queued at level 1, the count is 2 and the result is false.
			return buildingsCount < checkCount;
		}

		public static int getNeededBuildingRestrictionCount(this City self, Building building) {
			List<BuildingRestriction> neededRestrictions = new List<BuildingRestriction>();
			if (building.Id < 1)
				return 0;
			var restrictions = building.GetBuildingRestrictions();
			
			foreach(var restriction in restrictions) {
				if (restriction.FType == CommonConstants.RESTRICTION_TYPE_BUILDING){
					if (!self.checkCityBuildingByLevel(restriction.Value % 100, restriction.Value / 100)) {
						// Value2 is an alternative building requirement. The restriction counts as
						// unmet only when Value fails and Value2 is 0 or also fails.
						if (restriction.Value2 == 0 || !self.checkCityBuildingByLevel(restriction.Value2 % 100, restriction.Value2 / 100)) {
							if (!neededRestrictions.Contains(restriction))
								neededRestrictions.Add(restriction);
						}
					}
				} else if (restriction.FType == CommonConstants.RESTRICTION_TYPE_SCIENCE) {
					if(!self.checkCityScienceByLevel(restriction.Value % 100, restriction.Value / 100))
						neededRestrictions.Add(restriction);
				}
			}
			
			return neededRestrictions.Count;
		}

		public static int getNeededPremiumItemRestrictionsCount(this City self, PremiumItems item) {
			if (item.Id < 1)
				return 0;
			List<PremiumItemRestriction> restrictions = new List<PremiumItemRestriction>();
			foreach (var restriction in item.GetPremiumItemRestrictions()) {
				if (restriction.FType == CommonConstants.RESTRICTION_TYPE_BUILDING){
					if (!self.checkCityBuildingByLevel(restriction.Value % 100, restriction.Value / 100) && !restrictions.Contains(restriction))
						restrictions.Add(restriction);
				} else if (restriction.FType == CommonConstants.RESTRICTION_TYPE_SCIENCE){
					if(!self.checkCityScienceByLevel(restriction.Value % 100, restriction.Value / 100))
						restrictions.Add(restriction);
				}
			}
			return restrictions.Count;
		}

		public static int getNeededScienceRestrictionsCount(this City self, Science science) {
			if (science.Id < 1)
				return 0;
			List<ScienceRestriction> restrictions = new List<ScienceRestriction>();
			if (science.Id == 402) {
				synelix.Log.e("GETTING RESTRICTIONS FOR SCIENCE 402");
				synelix.Log.e(science.GetScienceRestrictions().Count.ToString());
			}
			// Only building and science restrictions are evaluated here; other FType values are
			// ignored.
			foreach (var restriction in science.GetScienceRestrictions()) {
				if (restriction.FType == CommonConstants.RESTRICTION_TYPE_BUILDING){
					if (!self.checkCityBuildingByLevel(restriction.Value % 100, restriction.Value / 100) && !restrictions.Contains(restriction))
						restrictions.Add(restriction);
				} else if (restriction.FType == CommonConstants.RESTRICTION_TYPE_SCIENCE){
					if(!self.checkCityScienceByLevel(restriction.Value % 100, restriction.Value / 100))
						restrictions.Add(restriction);
				}
			}
			return restrictions.Count;
		}

		public static bool checkCityBuildingByLevel(this City self, int level, int type) {
			// A university requirement is met only in the player's capital, so it always fails for
			// any other city.
			if (self.Id != GameState.selfCapitalCity.Id && type == CommonConstants.BuildingType.UNIVERSITY) {
				return false;
			}
			var buildings = self.buildingsValues();
			foreach(var building in buildings) {
				// The definition is resolved through CityBuildingExt.BuildingId rather than the
				// raw field, and an id missing from buildingsDict throws. Any building of the
				// right type with Level at least the requested level satisfies the check.
				var buildingInCity = GameStateStatic.buildingsDict[CityBuildingExt.BuildingId(building)];
				if(buildingInCity.Level >= level && buildingInCity.FType == type) {
					return true;
				}
			}
			return false;
		}

		public static bool checkCityScienceByLevel(this City self, int level, int type) {
			// Also indexes sciencesDict directly, so an unknown ScienceId in citySciencesList
			// throws during the scan.
			if (GameState.citySciencesList.Any(x => GameStateStatic.sciencesDict[x.ScienceId].FType == type && GameStateStatic.sciencesDict[x.ScienceId].Level >= level && x.CityId == self.Id))
				return true;
			return false;
		}

		public static bool checkCityRoomByLevel(this City self, int level, int type) {
			// Walks every entry of cityRoomsList and returns on the first room whose definition
			// has the type and at least the level.
			foreach(var room in GameState.cityRoomsList) {
				var curRoom = GameStateStatic.roomsDict[room.RoomId];
				if(curRoom.Level >= level && curRoom.FType == type)
					return true;
			}
			return false;
		}

		public static CityScience getCityScienceByScienceType(this City self, int fType) {
			// The Any call followed by Find evaluates the same predicate twice; the Find result is
			// the first match in list order.
			if(GameState.citySciencesList.Any(x=> GameStateStatic.sciencesDict[x.ScienceId].FType == fType && x.CityId == self.Id)) {
				return GameState.citySciencesList.Find(x=>GameStateStatic.sciencesDict[x.ScienceId].FType == fType && x.CityId == self.Id);
			}
			return Defaults.CityScience;
		}

		public static Building getBuildingInCityByType(this City self, int type) {
			return self.getBuildingInCityByTypes(new int[]{ type });
		}

		/// <summary>
		/// withDestroyId chooses between the CityBuildingExt.BuildingId mapping and the raw
		/// BuildingId field. Ids missing from buildingsDict are skipped instead of throwing, and
		/// the first match in buildingsValues order wins.
		/// </summary>
		public static Building getBuildingInCityByTypes(this City self, int[] types, bool withDestroyId = true) {
			var buildings = self.buildingsValues();
			
			foreach (var building in buildings) {
				var buildingId = withDestroyId ? CityBuildingExt.BuildingId(building) : building.BuildingId;
				if (GameStateStatic.buildingsDict.ContainsKey(buildingId)) {
					var buildingInfo = GameStateStatic.buildingsDict[buildingId];
					if (types.Contains(buildingInfo.FType))
						return buildingInfo;
				}
			}
			
			return Defaults.Building;
		}

		public static List<Building> getBuildingsInCityByType(this City self, int type) {
			return self.getBuildingsInCityByTypes(new int[]{ type });
		}

		/// <summary>
		/// Collects the definitions of every matching building, so several buildings of one type
		/// each appear once in the result.
		/// </summary>
		public static List<Building> getBuildingsInCityByTypes(this City self, int[] types) {
			var buildings = self.buildingsValues();
			var outList = new List<Building>();
			foreach (var building in buildings) {
				if (GameStateStatic.buildingsDict.ContainsKey(CityBuildingExt.BuildingId(building))) {
					var buildingInfo = GameStateStatic.buildingsDict[CityBuildingExt.BuildingId(building)];
					if (types.Contains(buildingInfo.FType))
						outList.Add(buildingInfo);
				}
			}
			return outList;
		}

		public static CityBuilding getCityBuildingByTroop(this City self, Troop troop) {
			if (troop.Id < 1)
				return Defaults.CityBuilding;
			var cityBuilding = Defaults.CityBuilding;
			// Troop ids come in fixed groups mapped to a producing building type. Ids outside the
			// listed groups keep Defaults.CityBuilding.
			switch (troop.Id) {
				case 1:
				case 2:
				case 3:
				case 4: cityBuilding = self.getCityBuildingByType(CommonConstants.BuildingType.BARRACKS); break;
				case 9:
				case 10:
				case 11:
				case 12:cityBuilding = self.getCityBuildingByType(CommonConstants.BuildingType.SHOOTING_RANGE); break;
				case 5:
				case 6:
				case 7:
				case 8:cityBuilding = self.getCityBuildingByType(CommonConstants.BuildingType.STABLE); break;
				case 13:
				case 14:
				case 15:
				case 16:cityBuilding = self.getCityBuildingByType(CommonConstants.BuildingType.MAGE_TOWER); break;
				case 18:
				case 19: cityBuilding = self.getCityBuildingByType(CommonConstants.BuildingType.WORKSHOP); break;
				case 17: cityBuilding = self.getCityBuildingByType(CommonConstants.BuildingType.ARMORY); break;
			}
			// FType 10 overrides the id-based choice, so such troops resolve to the wall even when
			// their id also matched a case above.
			if (troop.FType == 10)
				cityBuilding = self.getCityBuildingByType(CommonConstants.BuildingType.WALL);
			return cityBuilding;
		}

		public static CityBuilding getCityBuildingByType(this City self, int type) {
			var buildings = self.buildingsValues();
			foreach (var building in buildings) {
				// Unlike checkCityBuildingByLevel, this lookup uses the raw BuildingId and skips
				// unknown ids.
				if (GameStateStatic.buildingsDict.ContainsKey(building.BuildingId))
				if (GameStateStatic.buildingsDict[building.BuildingId].FType == type) {
					return building;
				}
			}
			
			return Defaults.CityBuilding;
		}

		public static List<CityBuilding> getCityBuildingsByType(this City self, int type) {
			var buildings = self.buildingsValues();
			var outList = new List<CityBuilding>();
			foreach (var building in buildings) {
				if (GameStateStatic.buildingsDict.ContainsKey(building.BuildingId)) {
					if (GameStateStatic.buildingsDict[building.BuildingId].FType == type) {
						outList.Add(building);
					}
				}
			}
			
			return outList;
		}

		/// <summary>
		/// Active if any room bonus of the city has an Expire later than the current server time.
		/// </summary>
		public static bool roomBonusActive(this City self) {
			var bonus = self.roomBonus();
			foreach (var record in bonus.Values)
				if (record.Expire > GameState.currentServerTime)
					return true;
			return false;
		}

		public static double getActiveRoomBonusAmountByType(this City self, int type)
		{
			// Room bonuses apply only to the player's capital. For any other city, or when no
			// bonus is active, this returns 0.
			return self.roomBonusActive() && self.Id == GameState.selfCapitalCityId ? self.getRoomBonusAmountByType(type) : 0.0;
		}

		public static double getRoomBonusAmountByType(this City self, int type)
		{
			// Reads the global GameState.roomBonuses table, so the result does not depend on which
			// city self is.
			return GameState.roomBonuses.ContainsKey(type) ? GameState.roomBonuses[type] : 0.0;
		}


		public static Room getRoomByBonusTypeAndAmount(this City self, int type, float amount) {
			foreach(var room in GameStateStatic.roomBonusDict.Values) {
				// Amount is compared with exact float equality, so the passed amount must match
				// the stored value bit for bit.
				if (room.BonusType == type && room.Amount == amount)
					return GameStateStatic.roomsDict[room.RoomId];
			}
			return Defaults.Room;
		}

		public static int getAvalibleTraps(this City self) {
			int traps = 0;
			Building buildingDefence = self.getBuildingInCityByType(CommonConstants.BuildingType.WALL);
			if (buildingDefence.Id < 1)
				return 0;
			// Wall Specific is the base trap capacity; with no wall, or zero capacity, no traps
			// are available.
			traps = (int)buildingDefence.Specific;
			if(traps > 0)
			{
				var curTraps = 0;
				// Capacity is scaled by 1 + bonus 146 and truncated. For example, 100 with a 0.2
				// bonus gives 120.
				var railgunBonus = 1.0f + Bonus.getBonusAmountByType(146, true);
				traps = (int)(traps*railgunBonus);
				var citytroops = self.troops();
				foreach(var unitKey in citytroops.Keys)
				{
					Troop unit = GameStateStatic.troopsDict[citytroops[unitKey].TroopId];
					if (unit.IsTrap == 1)
						curTraps += citytroops[unitKey].TroopCount;
				}
				var cityProductionTroops = self.productionTroops();
				foreach (CityBuildingQueueProduction troop in cityProductionTroops.Values)
				{
					if (GameStateStatic.troopsDict[troop.TroopId].IsTrap == 1)
					{
						// Queued traps count only when their CityBuildingId belongs to this city.
						// The building dictionary is rebuilt for each queued trap row.
						Dictionary<int, CityBuilding> cityBuildings = self.buildings();
						if (cityBuildings.ContainsKey(troop.CityBuildingId))
						{
							curTraps += troop.TroopCount;
						}
					}
				}
				// Free slots are capacity minus existing and queued traps. For example, 120 minus
				// (70 + 30) leaves 20; a full or overfilled wall returns 0.
				if (traps > curTraps)
					return traps - curTraps;
			}
			return 0;
		}

		/// <summary>
		/// When no cost is positive, resCount stays 0 and the resource term counts as 0, so only
		/// duration contributes.
		/// </summary>
		private static long getcost(this City self, Dictionary<int, long> cost, int duration, float additionalCoefficient = 1.0f, int minCost = 10)
		{
			long gold = 0;

			// Integer division truncates the duration, so for example 119 becomes 1.
			duration = duration / 60;
			int resCount = 0;
			long neededResource = 0;

			// The speed-up coefficients come from the castle for the capital and from the main
			// building otherwise, and are looked up in GameState.selfCity. Without that building,
			// k0 0.1 and tper 5325 are used.
			int speeditBuildingType = self.Id == GameState.selfCapitalCityId ? CommonConstants.BuildingType.CASTLE : CommonConstants.BuildingType.MAIN_BUILDING;

			float k0 = 0.1f;
			float tper = 5325f;
			Building speeditBuilding = GameState.selfCity.getBuildingInCityByType(speeditBuildingType);
			if (speeditBuilding.Id > 0)
			{
				k0 = speeditBuilding.Specific3;
				tper = speeditBuilding.Specific4;
			}

			foreach (int key in cost.Keys)
			{
				if (cost[key] > 0)
				{
					resCount++;
					long currentCityResource = 0;
					// Each currency key maps to the interpolated stock of its resource. An unknown
					// key leaves the stock at 0, so the whole cost counts as missing.
					if (key == CommonConstants.CURRENCY_FOOD_CURRENCY)
					{
						currentCityResource = self.getStoreEnergy();
					}
					else if (key == CommonConstants.CURRENCY_WOOD_CURRENCY)
					{
						currentCityResource = self.getStorePlastic();
					}
					else if (key == CommonConstants.CURRENCY_IRON_CURRENCY)
					{
						currentCityResource = self.getStoreMetal();
					}
					else if (key == CommonConstants.CURRENCY_SILVER_CURRENCY)
					{
						currentCityResource = self.getStoreMoney();
					}
					else if (key == CommonConstants.CURRENCY_STONE_CURRENCY)
					{
						currentCityResource = self.getStoreFuel();
					}
					long neededCount = cost[key] - currentCityResource;
					// Only shortfalls are added; resources already covered contribute 0 and never
					// offset others.
					neededResource += Math.Max(0, neededCount);
				}
			}

			float complectationBonus = 1.0f - Bonus.getBonusAmountByType(134, true);
			// neededResource / resCount is integer (long) division before the float steps. For
			// example, shortfalls of 800 and 0 over two costs give 400; 400 / 5325 * 60 ≈ 4.51,
			// plus 10 from the duration, makes 14.51; times k0 0.1 is 1.45, which rounds to 1.
			gold = (long)Math.Round((neededResource / Math.Max(1, resCount) / tper * 60f + duration) * k0 * complectationBonus * additionalCoefficient);

			// The minimum applies last, so the example above charges minCost 10.
			gold = Math.Max(minCost, gold);
			return gold;
		}

		public static long getGoldDynamicCost(this City self, Building building)
		{
			var cost = new Dictionary<int, long>();
			cost.Add(CommonConstants.CURRENCY_FOOD_CURRENCY, building.GetCostEnergy());
			cost.Add(CommonConstants.CURRENCY_WOOD_CURRENCY, building.GetCostPlastic());
			cost.Add(CommonConstants.CURRENCY_IRON_CURRENCY, building.GetCostMetal());
			cost.Add(CommonConstants.CURRENCY_SILVER_CURRENCY, building.GetCostMoney());
			cost.Add(CommonConstants.CURRENCY_STONE_CURRENCY, building.GetCostFuel());

			// Dictionary.Add throws on duplicate keys, so the five currency constants must be
			// distinct.
			return self.getcost(cost, building.GetBuildingTime());
		}

		public static long getGoldDynamicCost(this City self, Room room)
		{
			var cost = new Dictionary<int, long>();
			cost.Add(CommonConstants.CURRENCY_FOOD_CURRENCY, room.GetCostEnergy());
			cost.Add(CommonConstants.CURRENCY_WOOD_CURRENCY, room.GetCostPlastic());
			cost.Add(CommonConstants.CURRENCY_IRON_CURRENCY, room.GetCostMetal());
			cost.Add(CommonConstants.CURRENCY_SILVER_CURRENCY, room.GetCostMoney());
			cost.Add(CommonConstants.CURRENCY_STONE_CURRENCY, room.GetCostFuel());

			return self.getcost(cost, room.GetBuildingTime());
		}

		public static long getDynamicCostGold(this City self, Science science)
		{
			var cost = new Dictionary<int, long>();
			cost.Add(CommonConstants.CURRENCY_FOOD_CURRENCY, science.GetCostEnergy());
			cost.Add(CommonConstants.CURRENCY_WOOD_CURRENCY, science.GetCostPlastic());
			cost.Add(CommonConstants.CURRENCY_IRON_CURRENCY, science.GetCostMetal());
			cost.Add(CommonConstants.CURRENCY_SILVER_CURRENCY, science.GetCostMoney());
			cost.Add(CommonConstants.CURRENCY_STONE_CURRENCY, science.GetCostFuel());

			return self.getcost(cost, science.GetResearchingTime());
		}

		public static long getDynamicCostGold(this City self, Troop troop, int unitCount)
		{
			var cost = new Dictionary<int, long>();
			cost.Add(CommonConstants.CURRENCY_FOOD_CURRENCY, troop.GetCostEnergy(unitCount));
			cost.Add(CommonConstants.CURRENCY_WOOD_CURRENCY, troop.GetCostPlastic(unitCount));
			cost.Add(CommonConstants.CURRENCY_IRON_CURRENCY, troop.GetCostMetal(unitCount));
			cost.Add(CommonConstants.CURRENCY_SILVER_CURRENCY, troop.GetCostMoney(unitCount));
			cost.Add(CommonConstants.CURRENCY_STONE_CURRENCY, troop.GetCostFuel(unitCount));
			// Troop production uses coefficient 1.3 and a production time that depends on whether
			// a hero is in the city.
			return self.getcost(cost, troop.GetProductionTime(unitCount, self.HeroInCity > 0), 1.3f);
		}

		public static int carriageCapacity(this City self)
		{
			var modificator = 1.0f + Bonus.getBonusAmountByType(20, true);
			// Base capacity times 1 + bonus 20, rounded to the nearest integer.
			var carriageCapacity = (int)Math.Round(CommonConstants.CARRIAGE_CAPACITY * modificator);
			return carriageCapacity;
		}

		public static string GetCoordString(this City self)
		{
			// CellCoordinates packs x in the low four decimal digits and y above them. For
			// example, 1230045 formats as "45:123".
			return string.Format("{0}:{1}", self.CellCoordinates % 10000, self.CellCoordinates / 10000);
		}

		public static Vector2 getVectorCoordinates(this City self) {
			return new Vector2(self.CellCoordinates % 10000, self.CellCoordinates / 10000);
		}
		public static long GetAllResoursesCount(this City self)
		{
			// Sums the five interpolated stocks; each is already truncated to long.
			return (long)(
			self.getStoreFuel() +
			self.getStoreEnergy() +
			self.getStoreMetal() +
			self.getStoreMoney() +
			self.getStorePlastic()
			);
		}

		public static string GetCityIcon(this City self)
		{
			// Returns null when there is no icon entry for the city, but an empty string for known
			// entries with no icon, so callers can tell the two cases apart.
			if (GameState.city_imgs != null && GameState.city_imgs.ContainsKey(self.Id))
			{
				int iconNum = GameState.city_imgs[self.Id];
				// The entry packs the type in iconNum / 256 and the subtype in iconNum % 256. For
				// example, 261 gives type 1 and subtype 5.
				int type = Mathf.FloorToInt((int)(iconNum / 256));
				int subtype = (int)(iconNum % 256);
				switch (type)
				{
					case 1: // город игрока
						int levelFactor = 1;
						// Player city subtypes are bucketed in steps of 5: below 5 is level 1,
						// below 10 level 2, and so on, with 20 and above capped at level 5.
						if (subtype < 5)
							levelFactor = 1;
						else if (subtype < 10)
							levelFactor = 2;
						else if (subtype < 15)
							levelFactor = 3;
						else if (subtype < 20)
							levelFactor = 4;
						else levelFactor = 5;
						return string.Format("player_city_lvl_{0}_miniature", levelFactor);
						break;
					case 2:
						return string.Empty; 
						break;
					case 3: // npc-город
						return string.Format("npc_city_lvl_{0}_miniature", subtype);
						break;
					case 4: // npc-город
						return string.Format("npc_city_lvl_{0}_miniature", subtype);
						break;
					case 5: // база добычи
						string resourceType = null;
						// resourcePointsDict is indexed by Slot1, so a missing resource point
						// throws instead of returning an empty name.
						switch (GameStateStatic.resourcePointsDict[self.Slot1].FType)
						{
							case 1: resourceType = "plastic"; break;	//Wood
							case 2: resourceType = "energy"; break;		//Food
							case 3: resourceType = "money"; break;		//Silver
							case 5: resourceType = "metal"; break;		//Iron
							case 6: resourceType = "oil"; break;		//Stone
							case 8: return "diamonds_deposit_1_miniature";	//Diamond
							default: return string.Empty;
						}
						return string.Format("{0}_resource_1_miniature", resourceType);
						break;
					case 6:
						// Type 6 has an icon only when State is 12; in every other state it
						// returns an empty string.
						if(self.State == 12)
							return "boss_npc_1_destroyed_miniature";
						else
							return string.Empty;
						break;
					case 7:
						return string.Empty; 
						break;
					case 8: // лагерь
						return "player_encampment_1_miniature";
						break;
					case 9:
						return string.Empty;
						break;
					default:
						return string.Empty;
						break;
				}
			}
			else
			{
				return null;
			}
		}

		public static string GetName(this City self)
		{
			return CityHelper.TranslitCityName(self.Name, self.State);
		}

		public static int MaxTroopsInArmy(this City self, bool hero)
		{
			var controlCenter = self.getBuildingInCityByType(CommonConstants.BuildingType.COLLECTION_POINT);
			// The collection point's Specific2 is truncated to int first, then the flat bonus 37
			// is added and the sum is scaled by 1 + bonus 114. For example, 50 + 10 = 60, and 60 *
			// 1.1 = 66.
			float count = (int)controlCenter.Specific2;		//баз вместимость
			count += Bonus.getBonusAmountByType(37, hero);
			count *= 1f + Bonus.getBonusAmountByType(114, hero);
			return (int)Math.Round(count);
		}

		public static int GetIntelligenceLevel(this City self)
		{
			int level = 0;
			// Reads the armory of GameState.selfCity whatever city self is, and returns 0 when
			// that city has none.
			Building intellectBuilding = GameState.selfCity.getBuildingInCityByType(CommonConstants.BuildingType.ARMORY);
			if (intellectBuilding.Id > 0)
				level = intellectBuilding.Level;
			return level;
		}

		public static int GetMaxArmyCount(this City self, bool withDynamic)
		{
			Building controlCenterCurLevel = GameState.selfCity.getBuildingInCityByType(CommonConstants.BuildingType.COLLECTION_POINT);
			if (controlCenterCurLevel.Id > 0)
			{
				// Specific plus bonus 38, truncated toward zero. The result is 0 without a
				// collection point, and the bonus is then not applied.
				return (int)(controlCenterCurLevel.Specific + Bonus.getBonusAmountByType(38, withDynamic));
			}
			return 0;
		}

		public static int GetAvailableDefenceTroopsInCity(this City self)
		{
			// Defence capacity is the collection point's Specific3 plus bonus 300, both truncated
			// to int.
			int totalOnDefense = (int)self.getBuildingInCityByType(CommonConstants.BuildingType.COLLECTION_POINT).Specific3;
			totalOnDefense += (int)Bonus.getBonusAmountByType(300, false);

			if (totalOnDefense > 0)
			{
				// && binds tighter than ||, so an army counts either when its mission is defence
				// heading to this city or when its send mission is defence stationed here.
				var armiesIds = GameState.armysList.Where(x => x.MissionType == ArmyHelper.MISSION_TYPE_DEFENCE && x.DestCityId == self.Id ||
														  x.SendMissionType == ArmyHelper.MISSION_TYPE_DEFENCE && x.StationedCityId == self.Id).Select(army => army.Id).ToList();
				var troops = GameState.armyTroopsList.Where(x => armiesIds.Contains(x.ArmyId)).ToList();
				int curOnDefense = 0;
				foreach(var curTroops in troops)
					curOnDefense += curTroops.TroopCount;

				// Troops already defending are subtracted with no clamp, so the result goes below
				// zero when they exceed the capacity.
				totalOnDefense -= curOnDefense;
			}
			return totalOnDefense;

		}

	}
}
