/*
 * Answers questions about a PremiumItems record using GameStateStatic restrictions and the
 * player's GameState.userPremiumItemsList. It covers building and science restrictions, interface
 * category membership, owned count, Code2 classification, and localized name and description.
 * Failed lookups give 0, false, string.Empty or a Defaults object. The text helpers log an error
 * and return null when the Name or Description key is absent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using dalbelix;

namespace dalbelix.data.model
{
    public static class PremiumItemsExt
    {
        public static List<PremiumItemRestriction> GetPremiumItemRestrictions(this PremiumItems self)
        {
            // Only building and science restrictions are kept, ordered by FType descending, so the
            // larger of the two constants comes first.
            return GameStateStatic.premiumItemRestrictionsList.Where(x => x.PremiumItemId == self.Id && (x.FType == CommonConstants.RESTRICTION_TYPE_BUILDING || x.FType == CommonConstants.RESTRICTION_TYPE_SCIENCE)).OrderByDescending(x => x.FType).ToList();
        }

        public static bool IsShowInCategory(this PremiumItems self, int categoryId)
        {
            // An item with no ShowInterfaceIds belongs to no category.
            if (self.ShowInterfaceIds.HasValue)
            {
                ShowInterfaceIds k = self.ShowInterfaceIds.GetValueOrDefault();
                for (int i = 0; i < k.InterfaceIdsLength; i++)
                {
                    if (k.InterfaceIds(i) == categoryId)
                        return true;
                }
            }
            return false;
        }

        public static int GetItemsCount(this PremiumItems self)
        {
            // The first owned record for this item supplies ItemCount. An item the player does not
            // own gives 0.
            return GameState.userPremiumItemsList.Exists(x => x.ItemId == self.Id) ? GameState.userPremiumItemsList.Find(x => x.ItemId == self.Id).ItemCount : 0;
        }

        public static string GetItemValue(this PremiumItems self)
        {
            // Returns the raw first name parameter, without localization or number formatting.
            return self.Name.GetValueOrDefault().SubstLength > 0 ? self.Name.GetValueOrDefault().Subst(0) : string.Empty;
        }

        public static string GetName(this PremiumItems self)
        {
            if (!self.Name.HasValue)
            {
                UnityEngine.Debug.LogError("Для айтема ID=" + self.Id + " не назначено Name");
                return null;
            }

            string result = LocalizationExt.Get(self.Name.Value.Id.ToString());
            List<string> substitutions = new List<string>();

            if (self.Name.Value.SubstLength > 0)
            {
                long v = 0;
                string vs = self.Name.Value.Subst(0);
                // A numeric parameter such as "25000" goes through getFormattedNumber before being
                // inserted into the localized template. Other text goes in unchanged.
                substitutions.Add(long.TryParse(vs, out v) ? DALBELIXHelper.getFormattedNumber(v) : vs);
            }

            string l_result = null;
            if (result != null && substitutions != null && substitutions.Count > DALBELIXSystemConst.ZERO_COUNT)
            {
                l_result = string.Format(result, substitutions.ToArray());
            }
            else
            {
                l_result = result;
            }
            if (l_result != null && substitutions.Count > DALBELIXSystemConst.ZERO_COUNT)
            {
                l_result = string.Format(result, substitutions.ToArray());
            }
            return l_result;
        }

        public static string GetDescription(this PremiumItems self)
        {
            if (!self.Description.HasValue)
            {
                UnityEngine.Debug.LogError("Для айтема ID=" + self.Id + " не назначено Description");
                return null;
            }

            string result = LocalizationExt.Get(self.Description.Value.Id.ToString());
            List<string> substitutions = new List<string>();

            if (self.Description.Value.SubstLength > 0)
            {
                // Description parameters, unlike name parameters, are inserted as raw text.
                substitutions.Add(self.Description.Value.Subst(0));
            }

            string l_result = null;
            if (result != null && substitutions != null && substitutions.Count > DALBELIXSystemConst.ZERO_COUNT)
            {
                l_result = string.Format(result, substitutions.ToArray());
            }
            else
            {
                l_result = result;
            }
            if (l_result != null && substitutions.Count > DALBELIXSystemConst.ZERO_COUNT)
            {
                l_result = string.Format(result, substitutions.ToArray());
            }
            return l_result;
        }

        public static bool IsTutorialBeginnerChest(this PremiumItems self)
        {
            return (self.Code2 == "for_tutorial") ? true : false;
        }

        public static bool IsHeroPremiumPack(this PremiumItems self)
        {
            // Three Code2 values count as packs: the hero, runes and hero item premium pack codes
            // from PremiumAwardsExt.
            return (self.Code2 == PremiumAwardsExt.AIT_HERO_PREMIUM_PACK || self.Code2 == PremiumAwardsExt.AIT_RUNES_PREMIUM_PACK || self.Code2 == PremiumAwardsExt.AIT_HERO_ITEM_PREMIUM_PACK) ? true : false;
        }

        public static UserPremiumItems GetUserPremiumItem(this PremiumItems self)
        {
            // Returns Defaults.UserPremiumItems rather than null when the player owns none of this
            // item.
            return GameState.userPremiumItemsList.Exists(x => x.ItemId == self.Id) ? GameState.userPremiumItemsList.Find(x => x.ItemId == self.Id) : Defaults.UserPremiumItems;
        }

        public static PremiumAwards getAward(this PremiumItems self)
        {
            // A missing Awards gives a default PremiumAwards value rather than an error.
            return self.Awards.GetValueOrDefault();
        }
    }
}
