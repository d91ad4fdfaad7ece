/*
 * Holds the building-type and location-type codes, with lookups over GameStateStatic.buildingsDict
 * and GameState.cityBuildingsList that return Defaults.Building or Defaults.CityBuilding when
 * nothing matches. A static constructor fills a table of fixed sort priorities for named rooms;
 * getCityRoomSortPriority reads it before falling back to the object's own rank. Three switch
 * tables give each building type an image position, size and scale. Types not in the position and
 * size tables get zero vectors, and scale falls back to 1.
 */
using System.Linq;
using System.Collections.Generic;
using dalbelix.data.model;
using dalbelix.animation;
using UnityEngine;

namespace dalbelix.data.model
{
    public class BuildingHelper
    {
        /// <summary>
        /// Compared with Building.FType; 34 has no constant.
        /// </summary>
        public const int BUILDING_TYPE_WOODCUTTER_HUT = 1;
        public const int BUILDING_TYPE_FIELD = 2;
        public const int BUILDING_TYPE_STONE_MINE = 3;
        public const int BUILDING_TYPE_IRON_MINE = 4;
        public const int BUILDING_TYPE_MAIN_BUILDING = 5;
        public const int BUILDING_TYPE_WAREHOUSE = 6;
        public const int BUILDING_TYPE_WALL = 7;
        public const int BUILDING_TYPE_COLLECTION_POINT = 8;
        public const int BUILDING_TYPE_BARRACKS = 9;
        public const int BUILDING_TYPE_CACHE = 10;
        public const int BUILDING_TYPE_MARKET = 11;
        public const int BUILDING_TYPE_UNIVERSITY = 12;
        public const int BUILDING_TYPE_BLACKSMITH = 13;
        public const int BUILDING_TYPE_WORKSHOP = 14;
        public const int BUILDING_TYPE_MILL = 15;
        public const int BUILDING_TYPE_SAWMILL = 16;
        public const int BUILDING_TYPE_STONECUTTER = 17;
        public const int BUILDING_TYPE_SMELTERY = 18;
        public const int BUILDING_TYPE_CASTLE = 19;
        public const int BUILDING_TYPE_TEMPLE_FIRE = 20;
        public const int BUILDING_TYPE_TEMPLE_ICE = 21;
        public const int BUILDING_TYPE_TEMPLE_EMPTINESS = 22;
        public const int BUILDING_TYPE_SHOOTING_RANGE = 23;
        public const int BUILDING_TYPE_STABLE = 24;
        public const int BUILDING_TYPE_MAGE_TOWER = 25;
        public const int BUILDING_TYPE_BARN = 26;
        public const int BUILDING_TYPE_WAR_ACADEMY = 27;
        public const int BUILDING_TYPE_ARMORY = 28;
        public const int BUILDING_TYPE_TAVERN = 29;
        public const int BUILDING_TYPE_MINT = 30;
        public const int BUILDING_TYPE_SHACK = 31;
        public const int BUILDING_TYPE_HOSPITAL = 32;
        public const int BUILDING_TYPE_ALTAR = 33;
        public const int BUILDING_TYPE_CLANHALL = 35;
        public const int BUILDING_TYPE_MINISTRY_OF_FINANCE = 36;

        /// <summary>
        /// Matched against Building.LocationType by the time and cost bonuses in BuildingExt; no
        /// other location code is named.
        /// </summary>
        public const int LOCATION_TYPE_CITY = 1;
        public const int LOCATION_TYPE_MAIN = 2;
        public const int LOCATION_TYPE_RESOURECE = 4;
        public const int LOCATION_TYPE_WALL = 7;

        /// <summary>
        /// Priorities 143 to 150 for eight room names, set only by the static constructor.
        /// </summary>
        private static Dictionary<string, int> roomsSortPrority;
        private static List<int> sortingOrder;
        
        /// <summary>
        /// Created on the first call; after that every caller gets the same list instance and sees
        /// changes made by any other caller.
        /// </summary>
        public static List<int> getSortingOrder()
        {
            if (sortingOrder == null)
            {
                sortingOrder = new List<int>();
            }
            return sortingOrder;
        }

        /// <summary>
        /// Runs once before the class is first used, so roomsSortPrority is filled before any
        /// lookup.
        /// </summary>
        static BuildingHelper()
        {
            Dictionary<string, int> dict = new Dictionary<string, int>();
            dict.Add("headquarters_armory", 150);
            dict.Add("headquarters_main", 149);
            dict.Add("headquarters_operation_center", 148);
            dict.Add("headquarters_science_center", 147);
            dict.Add("headquarters_construction_extension_center", 146);
            dict.Add("headquarters_war_extension_center", 145);
            dict.Add("headquarters_energy_station", 144);
            dict.Add("headquarters_radio_center", 143);
            roomsSortPrority = dict;
        }

        /// <summary>
        /// Returns the first definition in buildingsDict value order with this level and FType, or
        /// Defaults.Building when none matches.
        /// </summary>
        public static Building getBuildingByLevelAndType(int level, int type)
        {
            if (GameStateStatic.buildingsDict.Values.Any(x => x.Level == level && x.FType == type))
            {
                return GameStateStatic.buildingsDict.Values.First(x => x.Level == level && x.FType == type);
            }
            return Defaults.Building;
        }

        public static Building getBuildingById(int id)
        {
            return GameStateStatic.buildingsDict.ContainsKey(id) ? GameStateStatic.buildingsDict[id] : Defaults.Building;
        }

        /// <summary>
        /// Returns the first building of the current city, in cityBuildingsList order, whose
        /// definition has this FType. Entries whose BuildingId is missing from buildingsDict are
        /// skipped rather than looked up. Returns Defaults.CityBuilding when nothing matches;
        /// getCityBuildingByType does the same for any city id.
        /// </summary>
        public static CityBuilding getMyCityBuildingByType(int type)
        {
            foreach (CityBuilding cityBuilding in GameState.cityBuildingsList)
            {
                if (cityBuilding.CityId == GameState.selfCityId && GameStateStatic.buildingsDict.ContainsKey(cityBuilding.BuildingId))
                {
                    if (GameStateStatic.buildingsDict[cityBuilding.BuildingId].FType == type)
                    {
                        return cityBuilding;
                    }
                }
            }
            return Defaults.CityBuilding;
        }

        public static CityBuilding getCityBuildingByType(int type, int cityId)
        {
            foreach (CityBuilding cityBuilding in GameState.cityBuildingsList)
            {
                if (cityBuilding.CityId == cityId && GameStateStatic.buildingsDict.ContainsKey(cityBuilding.BuildingId))
                {
                    if (GameStateStatic.buildingsDict[cityBuilding.BuildingId].FType == type)
                    {
                        return cityBuilding;
                    }
                }
            }
            return Defaults.CityBuilding;
        }

        /// <summary>
        /// Names in roomsSortPrority get their fixed value; every other name keeps op.sortRank.
        /// </summary>
        public static int getCityRoomSortPriority(ObjectPosition op)
        {
            return roomsSortPrority.ContainsKey(op.MO.Name) ? roomsSortPrority[op.MO.Name] : op.sortRank;
        }

        /// <summary>
        /// Unity's integer Random.Range excludes its upper bound, so only ids 1 to 599 can be
        /// drawn. Draws repeat until an id exists in buildingsDict, so at least one id in that
        /// range must exist for the loop to end.
        /// </summary>
        public static Building GetRandomBuilding()
        {
            int id = Random.Range(1, 600);
            while (!GameStateStatic.buildingsDict.ContainsKey(id))
            {
                id = Random.Range(1, 600);
            }
            return GameStateStatic.buildingsDict[id];
        }

        /// <summary>
        /// The four basic producers and BUILDING_TYPE_SHACK count; every other code, unknown ones
        /// included, gives false.
        /// </summary>
        public static bool isResourceBuilding(int type)
        {
            switch (type)
            {
                case BUILDING_TYPE_WOODCUTTER_HUT:
                case BUILDING_TYPE_FIELD:
                case BUILDING_TYPE_STONE_MINE:
                case BUILDING_TYPE_IRON_MINE:
                case BUILDING_TYPE_SHACK:
                    return true;
                default:
                    return false;
            }
        }

        public static Vector2 getBuildingImagePositionNewByType(int type, bool isShop = false)
        {
            // X values are offsets from -xposbasic: the warehouse lands at (-400 + 25, -282) =
            // (-375, -282). The main building, the three temples, barn, mint, altar, clan hall,
            // ministry of finance and unknown codes get Vector2.zero.
            int xposbasic = 400;
            switch (type)
            {
                case BUILDING_TYPE_WOODCUTTER_HUT:
                    return new Vector2(-xposbasic, -232);
                case BUILDING_TYPE_FIELD:
                    return new Vector2(-xposbasic + 10, -232);
                case BUILDING_TYPE_STONE_MINE:
                    return new Vector2(-xposbasic + 3, -271);
                case BUILDING_TYPE_IRON_MINE:
                    return new Vector2(-xposbasic + 10, -224);
                case BUILDING_TYPE_WAREHOUSE:
                    return new Vector2(-xposbasic + 25, -282);
                case BUILDING_TYPE_WALL:
                    return new Vector2(-xposbasic - 15, -302);
                case BUILDING_TYPE_COLLECTION_POINT:
                    return new Vector2(-xposbasic + 10, -254);
                case BUILDING_TYPE_BARRACKS:
                    return new Vector2(-xposbasic + 10, -287);
                case BUILDING_TYPE_CACHE:
                    return new Vector2(-xposbasic + 14, -238);
                case BUILDING_TYPE_MARKET:
                    return new Vector2(-xposbasic + 24, -280);
                case BUILDING_TYPE_UNIVERSITY:
                    return new Vector2(-xposbasic + 23, -263);
                case BUILDING_TYPE_BLACKSMITH:
                    return new Vector2(-xposbasic + 10, -240);
                case BUILDING_TYPE_WORKSHOP:
                    return new Vector2(-xposbasic + 20, -275);
                case BUILDING_TYPE_MILL:
                    return new Vector2(-xposbasic + 12, -230);
                case BUILDING_TYPE_SAWMILL:
                    return new Vector2(-xposbasic - 9, -250);
                case BUILDING_TYPE_STONECUTTER:
                    return new Vector2(-xposbasic - 2, -250);
                case BUILDING_TYPE_SMELTERY:
                    return new Vector2(-xposbasic - 24, -237);
                case BUILDING_TYPE_CASTLE:
                    return new Vector2(-xposbasic + 40, -296);
                case BUILDING_TYPE_SHOOTING_RANGE:
                    return new Vector2(-xposbasic + 10, -269);
                case BUILDING_TYPE_STABLE:
                    return new Vector2(-xposbasic + 16, -272);
                case BUILDING_TYPE_MAGE_TOWER:
                    return new Vector2(-xposbasic + 20, -310);
                case BUILDING_TYPE_WAR_ACADEMY:
                    return new Vector2(-xposbasic - 1, -268);
                case BUILDING_TYPE_ARMORY:
                    return new Vector2(-xposbasic + 16, -240);
                case BUILDING_TYPE_TAVERN:
                    return new Vector2(-xposbasic + 12, -252);
                case BUILDING_TYPE_SHACK:
                    return new Vector2(-xposbasic + 22, -268);
                case BUILDING_TYPE_HOSPITAL:
                    return new Vector2(-xposbasic + 10, -275);
                default:
                    return Vector2.zero;
            }
        }


        /// <summary>
        /// Covers the same types as getBuildingImagePositionNewByType; every other type returns
        /// Vector2Int.zero.
        /// </summary>
        public static Vector2Int getBuildingImageSizeByType(int type)
        {
            switch (type)
            {
                case BUILDING_TYPE_WOODCUTTER_HUT:
                    return new Vector2Int(481, 437);
                case BUILDING_TYPE_FIELD:
                    return new Vector2Int(396, 376);
                case BUILDING_TYPE_STONE_MINE:
                    return new Vector2Int(437, 301);
                case BUILDING_TYPE_IRON_MINE:
                    return new Vector2Int(401, 337);
                case BUILDING_TYPE_WAREHOUSE:
                    return new Vector2Int(377, 206);
                case BUILDING_TYPE_WALL:
                    return new Vector2Int(183, 605);
                case BUILDING_TYPE_COLLECTION_POINT:
                    return new Vector2Int(387, 257);
                case BUILDING_TYPE_BARRACKS:
                    return new Vector2Int(414, 227);
                case BUILDING_TYPE_CACHE:
                    return new Vector2Int(331, 275);
                case BUILDING_TYPE_MARKET:
                    return new Vector2Int(326, 165);
                case BUILDING_TYPE_UNIVERSITY:
                    return new Vector2Int(383, 225);
                case BUILDING_TYPE_BLACKSMITH:
                    return new Vector2Int(353, 226);
                case BUILDING_TYPE_WORKSHOP:
                    return new Vector2Int(391, 270);
                case BUILDING_TYPE_MILL:
                    return new Vector2Int(363, 257);
                case BUILDING_TYPE_SAWMILL:
                    return new Vector2Int(441, 312);
                case BUILDING_TYPE_STONECUTTER:
                    return new Vector2Int(319, 227);
                case BUILDING_TYPE_SMELTERY:
                    return new Vector2Int(389, 298);
                case BUILDING_TYPE_CASTLE:
                    return new Vector2Int(1016, 736);
                case BUILDING_TYPE_SHOOTING_RANGE:
                    return new Vector2Int(404, 278);
                case BUILDING_TYPE_STABLE:
                    return new Vector2Int(322, 220);
                case BUILDING_TYPE_MAGE_TOWER:
                    return new Vector2Int(887, 336);
                case BUILDING_TYPE_WAR_ACADEMY:
                    return new Vector2Int(349, 242);
                case BUILDING_TYPE_ARMORY:
                    return new Vector2Int(266, 263);
                case BUILDING_TYPE_TAVERN:
                    return new Vector2Int(234, 220);
                case BUILDING_TYPE_SHACK:
                    return new Vector2Int(257, 222);
                case BUILDING_TYPE_HOSPITAL:
                    return new Vector2Int(432, 240);
                default:
                    return Vector2Int.zero;
            }
        }

        /// <summary>
        /// Shrinks a few images; z stays 1 except for the shack, which is scaled 0.85 on all three
        /// axes. Every other type keeps a scale of 1.
        /// </summary>
        public static Vector3 getBuildingImageScaleByType(int type)
        {
            switch (type)
            {
                case BUILDING_TYPE_COLLECTION_POINT:
                    return new Vector3(0.8f, 0.8f, 1);
                case BUILDING_TYPE_BARRACKS:
                    return new Vector3(0.85f, 0.85f, 1);
                case BUILDING_TYPE_BLACKSMITH:
                    return new Vector3(0.85f, 0.85f, 1);
                case BUILDING_TYPE_WORKSHOP:
                    return new Vector3(0.85f, 0.85f, 1);
                case BUILDING_TYPE_STONECUTTER:
                    return new Vector3(0.9f, 0.9f, 1);
                case BUILDING_TYPE_STABLE:
                    return new Vector3(0.9f, 0.9f, 1);
                case BUILDING_TYPE_TAVERN:
                    return new Vector3(0.9f, 0.9f, 1);
                case BUILDING_TYPE_SHACK:
                    return new Vector3(0.85f, 0.85f, 0.85f);
                default:
                    return new Vector3(1f, 1f, 1f);
            }
        }
    }
}
