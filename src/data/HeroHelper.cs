/*
 * Picks hero items and materials that have at least one craft recipe in the static craft tables.
 * The full item and material lists are built once and cached in static fields, so later changes to
 * the static dictionaries are not seen. The per-slot list is rebuilt on every call. The comparers
 * order by level or type, then by Id.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using dalbelix.data.model;

namespace dalbelix.data {
	public static class HeroHelper {

		/// <summary>
		/// Cache for the full item list; callers get this shared list itself, so changing it
		/// changes later results.
		/// </summary>
		private static List<HeroItemsStatic> _getAllHeroItems = null;
		public static List<HeroItemsStatic> getAllHeroItems() {
			if (_getAllHeroItems != null) {
				return _getAllHeroItems;
			}

			List<HeroItemsStatic> items = new List<HeroItemsStatic>();
			foreach (HeroItemsStatic item in GameStateStatic.heroItemsStaticsDict.Values) {
				List<HeroItemCraftStatic> resitems = GameStateStatic.heroItemCraftStaticsDict.Values.Where(x => x.ItemId == item.Id).ToList();
				if (resitems.Count > 0) {
					items.Add(item);
				}
			}

			_getAllHeroItems = items;
			return _getAllHeroItems;
		}

		/// <summary>
		/// Not cached: it filters by slot, then keeps the items that have a recipe, on every call.
		/// </summary>
		public static List<HeroItemsStatic> getHeroItemsBySlot(int slot) {
			List<HeroItemsStatic> items = new List<HeroItemsStatic>();

			List<HeroItemsStatic> preFilterItems = GameStateStatic.heroItemsStaticsDict.Values.Where(x => x.Slot == slot).ToList();
			foreach (HeroItemsStatic item in preFilterItems) {
				List<HeroItemCraftStatic> resitems = GameStateStatic.heroItemCraftStaticsDict.Values.Where(x => x.ItemId == item.Id).ToList();
				if (resitems.Count > 0) {
					items.Add(item);
				}
			}

			return items;
		}

		private static List<HeroMaterialsStatic> _getAllHeroMaterials = null;
		public static List<HeroMaterialsStatic> getAllHeroMaterials() {
			if (_getAllHeroMaterials != null) {
				return _getAllHeroMaterials;
			}

			List<HeroMaterialsStatic> materials = new List<HeroMaterialsStatic>();
			foreach (HeroMaterialsStatic item in GameStateStatic.heroMaterialsStaticsDict.Values) {
				List<HeroMaterialCraftStatic> resitems = GameStateStatic.heroMaterialCraftStaticsDict.Values.Where(x => x.ResultMaterialId == item.Id).ToList();
				if (resitems.Count > 0) {
					materials.Add(item);
				}
			}

			_getAllHeroMaterials = materials;
			// Sorted by FType and then Id before the cached list is returned.
			_getAllHeroMaterials.Sort(CompareHeroMaterials);
			return _getAllHeroMaterials;
		}
		public const int HERO_LEVEL_FOR_GIBBETING = 15;

		/// <summary>
		/// Orders by Level ascending and breaks ties by Id; it returns 0 only when both Level and
		/// Id are equal.
		/// </summary>
		public static int CompareHeroItemsByHeroLevel(HeroItemsStatic item1, HeroItemsStatic item2) {
			if (item1.Level < item2.Level) {
				return -1;
			} else if (item1.Level > item2.Level) {
				return 1;
			} else if (item1.Level == item2.Level) {
				if (item1.Id < item2.Id) {
					return -1;
				} else if (item1.Id > item2.Id) {
					return 1;
				}
			}
			return 0;
		}

		/// <summary>
		/// Same ordering scheme as above, with FType in place of Level.
		/// </summary>
		public static int CompareHeroMaterials(HeroMaterialsStatic item1, HeroMaterialsStatic item2) {
			if (item1.FType < item2.FType) {
				return -1;
			} else if (item1.FType > item2.FType) {
				return 1;
			} else if (item1.FType == item2.FType) {
				if (item1.Id < item2.Id) {
					return -1;
				} else if (item1.Id > item2.Id) {
					return 1;
				}
			}
			return 0;
		}

	}
}
