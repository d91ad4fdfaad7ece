/*
 * Maps integer troop and trap ids to tiers, localized category labels, display orders and trap
 * image offsets, and finds troops in the static troopsDict or in the self city's production queue.
 * The id constants are the values every method switches on: troops use 1 to 19, traps use 20 to
 * 35, and a separate set of type codes is compared with Troop.FType. The two order lists are built
 * on first request and cached in static fields, so every caller gets the same List instance. When
 * nothing matches, lookups return Defaults.Troop, Vector2.zero, tier 0 or an empty string instead
 * of throwing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace dalbelix.data.model
{
	public class TroopHelper {
		
		/// <summary>
		/// Troop ids. The tier switch, the order lists and GetRandomTroop depend on these exact
		/// values, so renumbering changes their results.
		/// </summary>
		public const int ID_VOLUNTEER            = 1;
		public const int ID_PARATROOPER          = 2;
		public const int ID_STORMTROOPER         = 3;
		public const int ID_SPECIAL_FORCES       = 4;
		public const int ID_MOTORIZED_INFANTRY   = 5;
		public const int ID_ARMORED_JEEP         = 6;
		public const int ID_BTR                  = 7;
		public const int ID_BMP                  = 8;
		public const int ID_SMALL_TANK           = 9;
		public const int ID_LIGHT_TANK           = 10;
		public const int ID_MEDIUM_TANK          = 11;
		public const int ID_HEAVY_TANK           = 12;

		public const int ID_COMBAT_BPLA          = 13;
		public const int ID_LIGHT_HELICOPTER     = 14;
		public const int ID_PERCUSSION_HELICOPTER= 15;
		public const int ID_AIRCRAFT             = 16;

		/// <summary>
		/// ID_SCOUT_BPLA, ID_SABOUTER and ID_ROCKET_SYSTEM appear in no tier case, so
		/// getTroopTierById returns 0 for them. They are also absent from the upgrade order.
		/// </summary>
		public const int ID_SCOUT_BPLA           = 17;

		public const int ID_SABOUTER             = 18;
		public const int ID_ROCKET_SYSTEM        = 19;


		/// <summary>
		/// Trap ids continue after the troop ids without overlap, from 20 to 35. GetRandomTroop
		/// uses the last of them, TRAP_AIR_DEFENSE_SYSTEM, as its exclusive upper bound.
		/// </summary>
		public const int TRAP_BARBWIRE = 20;
		public const int TRAP_PERSONNEL_MINES = 21;
		public const int TRAP_FORTIFIED_MACHINEGUN_POINT = 22;
		public const int TRAP_AUTOMATIC_FORTIFIED_MACHINEGUN = 23;
		public const int TRAP_THORNS_CHAIN = 24;
		public const int TRAP_THORNS_TAPE = 25;
		public const int TRAP_AUTOMATIC_CANNON = 26;
		public const int TRAP_AUTOMATIC_FIRE_COMPLEX = 27;
		public const int TRAP_ANTITANK_HEDGEHOG = 28;
		public const int TRAP_ANTITANK_MINE = 29;
		public const int TRAP_PORTABLE_ANTITANK_ROCKET_COMPLEX = 30;
		public const int TRAP_ANTITANK_COMPLEX = 31;
		public const int TRAP_ANTIAIRCRAFT_MACHINE_GUN = 32;
		public const int TRAP_ANTIAIRCRAFT_SYSTEM = 33;
		public const int TRAP_ANTIAIRCRAFT_MISSILE_SYSTEM = 34;
		public const int TRAP_AIR_DEFENSE_SYSTEM = 35;
		/// <summary>
		/// Type codes compared with Troop.FType. They are a separate number space from the ids
		/// above, so TYPE_INFANTRY and ID_VOLUNTEER share the value 1 without naming the same
		/// thing.
		/// </summary>
		public const int TYPE_INFANTRY = 1;
		public const int TYPE_LIGHT_TECHNICS = 2;
		public const int TYPE_HEAVY_TECHNICS = 3;
		public const int TYPE_BATTERING_RAM = 4;
		public const int TYPE_BALLISTA = 5;
		public const int TYPE_SCOUTS = 6;
		public const int TYPE_SETTLERS = 7;
		public const int TYPE_DEFENCES = 10;
		public const int TYPE_AVIATION = 11;

		/// <summary>
		/// Null until getSortingOrder or getUpgradeOrder first fills it.
		/// </summary>
		private static List<int> sortingOrder;
		private static List<int> upgradeOrder;
		
		/// <summary>
		/// Each tier holds exactly four ids: troops fill tiers 1 to 4 and traps fill tiers 5 to 8.
		/// For example, ID_LIGHT_TANK (10) gives 2 and TRAP_ANTITANK_MINE (29) gives 6. Any id not
		/// listed, including 0, unknown values and the three untiered troops, returns 0.
		/// </summary>
		public static int getTroopTierById(int troopId) {
			int tier = 0;
			switch (troopId) {
				case TroopHelper.ID_VOLUNTEER:
				case TroopHelper.ID_MOTORIZED_INFANTRY:
				case TroopHelper.ID_SMALL_TANK:
				case TroopHelper.ID_COMBAT_BPLA:
					tier = 1;
					break;
				case TroopHelper.ID_PARATROOPER:
				case TroopHelper.ID_ARMORED_JEEP:
				case TroopHelper.ID_LIGHT_TANK:
				case TroopHelper.ID_LIGHT_HELICOPTER:
					tier = 2;
					break;
				case TroopHelper.ID_STORMTROOPER:
				case TroopHelper.ID_BTR:
				case TroopHelper.ID_MEDIUM_TANK:
				case TroopHelper.ID_PERCUSSION_HELICOPTER:
					tier = 3;
					break;
				case TroopHelper.ID_SPECIAL_FORCES:
				case TroopHelper.ID_BMP:
				case TroopHelper.ID_HEAVY_TANK:
				case TroopHelper.ID_AIRCRAFT:
					tier = 4;
					break;
				case TroopHelper.TRAP_BARBWIRE:
				case TroopHelper.TRAP_THORNS_CHAIN:
				case TroopHelper.TRAP_ANTITANK_HEDGEHOG:
				case TroopHelper.TRAP_ANTIAIRCRAFT_MACHINE_GUN:
					tier = 5;
					break;
				case TroopHelper.TRAP_PERSONNEL_MINES:
				case TroopHelper.TRAP_THORNS_TAPE:
				case TroopHelper.TRAP_ANTITANK_MINE:
				case TroopHelper.TRAP_ANTIAIRCRAFT_SYSTEM:
					tier = 6;
					break;
				case TroopHelper.TRAP_FORTIFIED_MACHINEGUN_POINT:
				case TroopHelper.TRAP_AUTOMATIC_CANNON:
				case TroopHelper.TRAP_PORTABLE_ANTITANK_ROCKET_COMPLEX:
				case TroopHelper.TRAP_ANTIAIRCRAFT_MISSILE_SYSTEM:
					tier = 7;
					break;
				case TroopHelper.TRAP_AUTOMATIC_FORTIFIED_MACHINEGUN:
				case TroopHelper.TRAP_AUTOMATIC_FIRE_COMPLEX:
				case TroopHelper.TRAP_ANTITANK_COMPLEX:
				case TroopHelper.TRAP_AIR_DEFENSE_SYSTEM:
					tier = 8;
					break;
			}
			return tier;
		}

		/// <summary>
		/// TYPE_BATTERING_RAM and TYPE_BALLISTA share one label. TYPE_SETTLERS, TYPE_DEFENCES and
		/// unknown codes fall through to string.Empty.
		/// </summary>
		public static string getTroopCategoryByType(int troopType) {
			string category = string.Empty;
			switch (troopType) {
				case TYPE_INFANTRY:
					category = Localization.Get("INFANTRY_TEXT");
					break;
				case TYPE_LIGHT_TECHNICS:
					category = Localization.Get("LIGHT_TECHNICS");
					break;
				case TYPE_HEAVY_TECHNICS:
					category = Localization.Get("HEAVY_TECHNICS");
					break;
				case TYPE_SCOUTS:
					category = Localization.Get("SCOUTS");
					break;
				case TYPE_AVIATION:
					category = Localization.Get("AVIATION");
					break;
				case TYPE_BATTERING_RAM:
				case TYPE_BALLISTA:
					category = Localization.Get("SIEGE_TECHNICS");
					break;
			}
			return category;
		}

		/// <summary>
		/// Lists tiers 1 to 4 in the same four-per-tier grouping as getTroopTierById, then the
		/// three untiered troops, then trap tiers 5 to 8. The cached instance is returned, so a
		/// caller that adds to or sorts it changes the order for every later caller.
		/// </summary>
		public static List<int> getSortingOrder() {
			if (sortingOrder == null) {
				sortingOrder = new List<int>();
				sortingOrder.Add(TroopHelper.ID_VOLUNTEER);
				sortingOrder.Add(TroopHelper.ID_MOTORIZED_INFANTRY);
				sortingOrder.Add(TroopHelper.ID_SMALL_TANK);
				sortingOrder.Add(TroopHelper.ID_COMBAT_BPLA);

				sortingOrder.Add(TroopHelper.ID_PARATROOPER);
				sortingOrder.Add(TroopHelper.ID_ARMORED_JEEP);
				sortingOrder.Add(TroopHelper.ID_LIGHT_TANK);
				sortingOrder.Add(TroopHelper.ID_LIGHT_HELICOPTER);

				sortingOrder.Add(TroopHelper.ID_STORMTROOPER);
				sortingOrder.Add(TroopHelper.ID_BTR);
				sortingOrder.Add(TroopHelper.ID_MEDIUM_TANK);
				sortingOrder.Add(TroopHelper.ID_PERCUSSION_HELICOPTER);

				sortingOrder.Add(TroopHelper.ID_SPECIAL_FORCES);
				sortingOrder.Add(TroopHelper.ID_BMP);
				sortingOrder.Add(TroopHelper.ID_HEAVY_TANK);
				sortingOrder.Add(TroopHelper.ID_AIRCRAFT);

				// The untiered troops sit between tier 4 and the traps. ID_SCOUT_BPLA comes after
				// the other two even though its id is lower.
				sortingOrder.Add(TroopHelper.ID_SABOUTER);
				sortingOrder.Add(TroopHelper.ID_ROCKET_SYSTEM);

				sortingOrder.Add(TroopHelper.ID_SCOUT_BPLA);
				
				sortingOrder.Add(TroopHelper.TRAP_BARBWIRE);
				sortingOrder.Add(TroopHelper.TRAP_THORNS_CHAIN);
				sortingOrder.Add(TroopHelper.TRAP_ANTITANK_HEDGEHOG);
				sortingOrder.Add(TroopHelper.TRAP_ANTIAIRCRAFT_MACHINE_GUN);

				sortingOrder.Add(TroopHelper.TRAP_PERSONNEL_MINES);
				sortingOrder.Add(TroopHelper.TRAP_THORNS_TAPE);
				sortingOrder.Add(TroopHelper.TRAP_ANTITANK_MINE);
				sortingOrder.Add(TroopHelper.TRAP_ANTIAIRCRAFT_SYSTEM);

				sortingOrder.Add(TroopHelper.TRAP_FORTIFIED_MACHINEGUN_POINT);
				sortingOrder.Add(TroopHelper.TRAP_AUTOMATIC_CANNON);
				sortingOrder.Add(TroopHelper.TRAP_PORTABLE_ANTITANK_ROCKET_COMPLEX);
				sortingOrder.Add(TroopHelper.TRAP_ANTIAIRCRAFT_MISSILE_SYSTEM);

				sortingOrder.Add(TroopHelper.TRAP_AUTOMATIC_FORTIFIED_MACHINEGUN);
				sortingOrder.Add(TroopHelper.TRAP_AUTOMATIC_FIRE_COMPLEX);
				sortingOrder.Add(TroopHelper.TRAP_ANTITANK_COMPLEX);
				sortingOrder.Add(TroopHelper.TRAP_AIR_DEFENSE_SYSTEM);
			}
			return sortingOrder;
		}

		/// <summary>
		/// Uses the same order as getSortingOrder for tiers 1 to 4 but stops after ID_AIRCRAFT, so
		/// untiered troops and traps have no place in it. It is also cached and shared.
		/// </summary>
		public static List<int> getUpgradeOrder() {
			if (upgradeOrder == null) {
				upgradeOrder = new List<int>();
				upgradeOrder.Add(TroopHelper.ID_VOLUNTEER);
				upgradeOrder.Add(TroopHelper.ID_MOTORIZED_INFANTRY);
				upgradeOrder.Add(TroopHelper.ID_SMALL_TANK);
				upgradeOrder.Add(TroopHelper.ID_COMBAT_BPLA);

				upgradeOrder.Add(TroopHelper.ID_PARATROOPER);
				upgradeOrder.Add(TroopHelper.ID_ARMORED_JEEP);
				upgradeOrder.Add(TroopHelper.ID_LIGHT_TANK);
				upgradeOrder.Add(TroopHelper.ID_LIGHT_HELICOPTER);

				upgradeOrder.Add(TroopHelper.ID_STORMTROOPER);
				upgradeOrder.Add(TroopHelper.ID_BTR);
				upgradeOrder.Add(TroopHelper.ID_MEDIUM_TANK);
				upgradeOrder.Add(TroopHelper.ID_PERCUSSION_HELICOPTER);

				upgradeOrder.Add(TroopHelper.ID_SPECIAL_FORCES);
				upgradeOrder.Add(TroopHelper.ID_BMP);
				upgradeOrder.Add(TroopHelper.ID_HEAVY_TANK);
				upgradeOrder.Add(TroopHelper.ID_AIRCRAFT);
			}
			return upgradeOrder;
		}

		// -- helpers

		public static Troop getTroopById(int troopId) {
			// An id missing from troopsDict yields Defaults.Troop, so callers always get an object
			// and must test it themselves.
			Troop troop;
			if (GameStateStatic.troopsDict.ContainsKey(troopId)) {
				troop = GameStateStatic.troopsDict[troopId];
			} else {
				troop = Defaults.Troop;
			}
			return troop;
		}

		/// <summary>
		/// Returns each trap's offset for its large image; non-trap ids get Vector2.zero.
		/// TRAP_ANTITANK_HEDGEHOG and TRAP_ANTIAIRCRAFT_MACHINE_GUN share (35, -18).
		/// </summary>
		public static Vector2 getTrapBigImagePositionById(int troopId) {
			switch (troopId) {
				case TroopHelper.TRAP_BARBWIRE:						return new Vector2( 33f, -95f);
				case TroopHelper.TRAP_PERSONNEL_MINES:				return new Vector2( 44f, -76f);
				case TroopHelper.TRAP_FORTIFIED_MACHINEGUN_POINT:	return new Vector2( 41f, -34f);
				case TroopHelper.TRAP_AUTOMATIC_FORTIFIED_MACHINEGUN: return new Vector2(34f,-35f);
				case TroopHelper.TRAP_THORNS_CHAIN:					return new Vector2(47f,-52f);
				case TroopHelper.TRAP_THORNS_TAPE:					return new Vector2(42f,-69f);
				case TroopHelper.TRAP_AUTOMATIC_CANNON:				return new Vector2(34f,-50f);
				case TroopHelper.TRAP_AUTOMATIC_FIRE_COMPLEX:		return new Vector2(45f,-39f);
				case TroopHelper.TRAP_ANTITANK_HEDGEHOG:			return new Vector2(35f,-18f);
				case TroopHelper.TRAP_ANTITANK_MINE:					return new Vector2(38f,-56f);
				case TroopHelper.TRAP_PORTABLE_ANTITANK_ROCKET_COMPLEX: return new Vector2(34f,-47f);
				case TroopHelper.TRAP_ANTITANK_COMPLEX:				return new Vector2(55f,-51f);
				case TroopHelper.TRAP_ANTIAIRCRAFT_MACHINE_GUN:		return new Vector2(35f,-18f);
				case TroopHelper.TRAP_ANTIAIRCRAFT_SYSTEM:			return new Vector2(26f,-38f);
				case TroopHelper.TRAP_ANTIAIRCRAFT_MISSILE_SYSTEM:	return new Vector2(22f,-52f);
				case TroopHelper.TRAP_AIR_DEFENSE_SYSTEM:			return new Vector2(29f,-50f);
				default:
					return Vector2.zero;
			}
		}

		/// <summary>
		/// Offsets for the small image, keyed by the same trap ids. No value matches the
		/// large-image table, so the two tables must be edited separately.
		/// </summary>
		public static Vector2 getTrapSmallImagePositionById(int troopId) {
			switch (troopId) {
				case TroopHelper.TRAP_BARBWIRE:						return new Vector2(427f,-394f);
				case TroopHelper.TRAP_PERSONNEL_MINES:				return new Vector2(582f,-354f);
				case TroopHelper.TRAP_FORTIFIED_MACHINEGUN_POINT:	return new Vector2(494f,-378f);
				case TroopHelper.TRAP_AUTOMATIC_FORTIFIED_MACHINEGUN: return new Vector2(458f,-367f);
				case TroopHelper.TRAP_THORNS_CHAIN:					return new Vector2(441f,-368f);
				case TroopHelper.TRAP_THORNS_TAPE:					return new Vector2(479f,-368f);
				case TroopHelper.TRAP_AUTOMATIC_CANNON:				return new Vector2(496f,-348f);
				case TroopHelper.TRAP_AUTOMATIC_FIRE_COMPLEX:		return new Vector2(375f,-387f);
				case TroopHelper.TRAP_ANTITANK_HEDGEHOG:			return new Vector2(499f,-354f);
				case TroopHelper.TRAP_ANTITANK_MINE:					return new Vector2(563f,-348f);
				case TroopHelper.TRAP_PORTABLE_ANTITANK_ROCKET_COMPLEX: return new Vector2(427f,-334f);
				case TroopHelper.TRAP_ANTITANK_COMPLEX:				return new Vector2(534f,-355f);
				case TroopHelper.TRAP_ANTIAIRCRAFT_MACHINE_GUN:		return new Vector2(469f,-344f);
				case TroopHelper.TRAP_ANTIAIRCRAFT_SYSTEM:			return new Vector2(453f,-361f);
				case TroopHelper.TRAP_ANTIAIRCRAFT_MISSILE_SYSTEM:	return new Vector2(461f,-364f);
				case TroopHelper.TRAP_AIR_DEFENSE_SYSTEM:			return new Vector2(531f,-344f);
				default:
					return Vector2.zero;
			}
		}

		public static Troop GetRandomTroop() {
			// Unity's integer Random.Range excludes its maximum, so ids 1 to 34 are drawn. The
			// loop redraws until the id is a key in troopsDict, which skips ids absent from the
			// loaded data.
			int troopId = UnityEngine.Random.Range(1, TroopHelper.TRAP_AIR_DEFENSE_SYSTEM);
			while (!GameStateStatic.troopsDict.ContainsKey(troopId)) {
				troopId = UnityEngine.Random.Range(1, TroopHelper.TRAP_AIR_DEFENSE_SYSTEM);
			}
			return GameStateStatic.troopsDict[troopId];
		}

		/// <summary>
		/// Walks the self city's production queue in dictionary enumeration order and returns the
		/// first queued troop whose FType equals troopType.
		/// </summary>
		public static Troop GetTroopInQueueByType(int troopType) {
			Dictionary<int, CityBuildingQueueProduction> troopQueue = GameState.selfCity.productionTroops();
			foreach (CityBuildingQueueProduction queue in troopQueue.Values) {
				Troop troop = GameStateStatic.troopsDict[queue.TroopId];
				if (troop.FType == troopType) {
					return troop;
				} else {
					// Ballista and battering ram count as one group: asking for either type
					// matches a queued troop of either type.
					if (troopType == TYPE_BALLISTA || troopType == TYPE_BATTERING_RAM) {
						if (troop.FType == TYPE_BALLISTA || troop.FType == TYPE_BATTERING_RAM) {
							return troop;
						}
					}
				}
			}
			// Reached when nothing queued matches, which includes an empty queue.
			return Defaults.Troop;
		}
	}
}
