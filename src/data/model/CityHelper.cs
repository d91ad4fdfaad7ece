/*
 * Static lookups over the shared GameState collections for a user's cities, city owners, guard
 * types and last attack or capture times. The dictionary lookups return 0 when the key is absent
 * instead of throwing.
 */
using System.Collections.Generic;
using System.Linq;
using dalbelix.communication;
using dalbelix.controllers;

namespace dalbelix.data.model
{
	public class CityHelper
	{
		public static List<City> getCitiesListByUserId(int userId)
		{
			// Only for the player's own id, cities with State 5 that no own army is heading to or
			// stationed in are collected and requested through MyConn.GetData. The request is
			// skipped when none qualify.
			if (userId == GameState.selfUserId)
			{
				var citiesIds = GameState.citysList
					.FindAll(city => city.UserId == userId 
									&& city.State == 5 
									&& !GameState.armysList.Exists(army => army.UserId == userId 
										&& (army.DestCityId == city.Id || army.StationedCityId == city.Id)))
					.Select(city => city.Id)
					.ToList();
				if (citiesIds.Count > 0) MyConn.GetData(DALBELIXDataSources.City, citiesIds.ToArray());
			}
			
			// Returns every city of the user, whatever its State.
			return GameState.citysList.FindAll(city => city.UserId == userId);
		}
		
		public static string TranslitCityName(string name, int state = 0)
		{
			return DALBELIXHelper.translitString(name, state);
		}
		
		public static int getUserGuardType(TileInfo tileInfo)
		{
			// Only tile states 1 and 4 are looked up, and the tile's mapObjectId is used as a city
			// id. Any other state, an unknown owner, or an owner without a user_doms entry yields
			// 0.
			if (tileInfo.state == 1 
				|| tileInfo.state == 4)
			{
				var userId = getCityOwnerIdByCityId(tileInfo.mapObjectId);
				if (userId > 0 && GameState.user_doms.ContainsKey(userId))
					return GameState.user_doms[userId];
			}
			return 0;
		}
		
		public static int getCityOwnerIdByCityId(int cityId)
		{
			return GameState.city_owners.ContainsKey(cityId) ? GameState.city_owners[cityId] : 0;
		}
		
		public static int getLastAttackTime(TileInfo tileInfo)
		{
			// State 3 reads the capture map and every other state reads the attack map. Both are
			// keyed by mapObjectId and yield 0 when the key is absent.
			if (tileInfo.state == 3) 
				return GameState.city_captures.ContainsKey(tileInfo.mapObjectId) ? GameState.city_captures[tileInfo.mapObjectId] : 0;
			
			return GameState.city_attacks.ContainsKey(tileInfo.mapObjectId) ? GameState.city_attacks[tileInfo.mapObjectId] : 0;
		}
	}
}
