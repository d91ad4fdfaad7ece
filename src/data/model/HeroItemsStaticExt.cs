/*
 * Hero item helpers: the improvement quest lookup, the bonus description, craft time and silver
 * cost reduced by slot- or rarity-specific bonus fractions, the localized category and name, and
 * whether a given hero wears the item.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace dalbelix.data.model
{
	public static class HeroItemsStaticExt
	{
		/// <summary>
		/// The slot switches below match the literal numbers 1 to 6, so changing these aliases does
		/// not change those switches.
		/// </summary>
		public const int SLOT_HELMETS = CommonConstants.Equipment.HELMET, SLOT_ARMOR = CommonConstants.Equipment.BODY, SLOT_AMULETS = CommonConstants.Equipment.DEVICE, SLOT_BOOTS = CommonConstants.Equipment.BOOTS, SLOT_WEAPONS = CommonConstants.Equipment.WEAPON, SLOT_GLOVES = CommonConstants.Equipment.GLOVES;
		public const int TYPE_DAMAGED = 1;
		public const int TYPE_USUAL = 2;
		public const int TYPE_UNUSUAL = 3;
		public const int TYPE_RARE = 4;
		public const int TYPE_LEGENDARY = 5;
		public const int TYPE_UNIQUE = 6;
		
		public static bool IsImprovable(this HeroItemsStatic self)
		{
			// IsImprovable tests whether the returned quest has a positive Id. The search returns
			// the first quest in dictionary enumeration order whose ItemId matches, or
			// Defaults.HeroItemQuest.
			return self.FindImprovapleQuest().Id > 0;
		}
		
		public static HeroItemQuest FindImprovapleQuest(this HeroItemsStatic self)
		{
			foreach(var heroItemQuest in GameStateStatic.heroItemQuestsDict.Values)
			{
				if(heroItemQuest.ItemId == self.Id)
					return heroItemQuest;
			}
			return Defaults.HeroItemQuest;
		}
		
		public static string GetBonusDescriptionString(this HeroItemsStatic self)
		{
			// Wraps every bonus row for this item as a Bonus. No rows gives an empty string.
			var list = GameStateStatic.heroItemsBonusDict.Values
				.Where(x => x.ItemId == self.Id)
				.Select(x => new Bonus(x.BonusType, x.Amount, x.FStatic))
				.ToList();
			
			return list.Count > 0 ? Bonus.getBonusesDescription(list) : string.Empty;
		}
		
		public static int GetHeroItemCraftTimeWithBonus(this HeroItemsStatic self)
		{
			// Each slot subtracts its bonus fraction from 1 before CostTime is scaled and
			// truncated. Example: CostTime 3600 with a 0.25 bonus gives 2700. Slots outside 1 to 6
			// keep the full time.
			float costTimeModifier = 1f;
			
			switch (self.Slot)
			{
				case 1:
					costTimeModifier -= Bonus.getBonusAmountByType(230, true);
					break;
					
				case 2:
					costTimeModifier -= Bonus.getBonusAmountByType(231, true);
					break;
					
				case 3:
					costTimeModifier -= Bonus.getBonusAmountByType(232, true);
					break;
					
				case 4:
					costTimeModifier -= Bonus.getBonusAmountByType(233, true);
					break;
					
				case 5:
					costTimeModifier -= Bonus.getBonusAmountByType(234, true);
					break;
					
				case 6:
					costTimeModifier -= Bonus.getBonusAmountByType(235, true);
					break;
			}
			
			return (int)(self.CostTime * costTimeModifier);
		}
		
		public static int GetHeroItemCraftMoneyCostWithBonus(this HeroItemsStatic self)
		{
			// Rarities from damaged to legendary reduce CostSilver by their own bonus fraction.
			// TYPE_UNIQUE and any other type keep the full cost. Example: CostSilver 1000 with a
			// 0.5 bonus gives 500.
			float moneyCostModifier = 1f;
			
			switch (self.FType)
			{
				case TYPE_DAMAGED:
					moneyCostModifier -= Bonus.getBonusAmountByType(238, true);
					break;
					
				case TYPE_USUAL:
					moneyCostModifier -= Bonus.getBonusAmountByType(239, true);
					break;
					
				case TYPE_UNUSUAL:
					moneyCostModifier -= Bonus.getBonusAmountByType(240, true);
					break;
					
				case TYPE_RARE:
					moneyCostModifier -= Bonus.getBonusAmountByType(241, true);
					break;
					
				case TYPE_LEGENDARY:
					moneyCostModifier -= Bonus.getBonusAmountByType(242, true);
					break;
			}
			
			return (int)(self.CostSilver * moneyCostModifier);
		}
		
		public static string GetItemCategoryString(this HeroItemsStatic self)
		{
			// Slots 1 to 6 map to fixed localization keys, and any other slot uses the SOON key.
			string ret = "SOON";
			
			switch (self.Slot)
			{
				case 1:
					ret = "HELMETS";
					break;
					
				case 2:
					ret = "ARMOR";
					break;
					
				case 3:
					ret = "AMULETS";
					break;
					
				case 4:
					ret = "BOOTS";
					break;
					
				case 5:
					ret = "WEAPONS";
					break;
					
				case 6:
					ret = "GLOVES";
					break;
			}
			
			return Localization.Get(ret);
		}
		
		public static string GetName(this HeroItemsStatic self)
		{
			// A missing Name logs an error and returns null instead of a string.
			if (!self.Name.HasValue)
			{
				Debug.LogError("Для HeroItemsStatic ID=" + self.Id + " не назначено Name");
				return null;
			}

			return LocalizationExt.Get(self.Name.GetValueOrDefault().Id.ToString());
		}
		
		public static bool IsDressed(this HeroItemsStatic self, int heroId)
		{
			// True when any of this hero's rows for the item has IsDressed == 1, so an undressed
			// duplicate does not hide a dressed copy.
			return GameState.heroUserItemsList
				.Where(items => items.ItemId == self.Id && items.HeroId == heroId)
				.Any(items => items.IsDressed == 1);
		}
	}
}
