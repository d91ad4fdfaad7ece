/*
 * Reads a user's daily quest: its name from the static quest table's Description, whether its
 * finish time has passed on the server clock, and its rewards parsed from the Award JSON string.
 * GetAwards turns each reward entry into a UserDailyQuestAward whose type is the JSON key. That
 * award then resolves its own icon, count, name, description and rarity by switching on the same
 * key against the static rune, material, premium item and resource tables. Keys the parser does
 * not recognise are dropped, so the award class must handle every key GetAwards creates.
 */
using System.Collections.Generic;
using com.synelix.json;
using UnityEngine;

namespace dalbelix.data.model
{
    public static class UserDailyQuestExt
    {
        /// <summary>
        /// DquestId is read through the dailyQuestsDict indexer, so it must exist there. A
        /// Description without a value is logged and returns null, which callers must handle.
        /// </summary>
        public static string GetName(this UserDailyQuest self)
        {
            if (GameStateStatic.dailyQuestsDict[self.DquestId].Description.HasValue == false)
            {
                Debug.LogError("��� DailyQuest ID=" + self.DquestId + " �� ��������� Description");
                return null;
            }
            // The Description's Id is turned into a string and passed through the string extension
            // Get to produce the returned text.
            return (GameStateStatic.dailyQuestsDict[self.DquestId].Description).GetValueOrDefault().Id.ToString().Get();
        }

        public static bool IsFinished(this UserDailyQuest self)
        {
            // A FinishTime of 0 or less means the quest is never reported finished. Otherwise it
            // counts as finished once server time reaches FinishTime.
            if (self.FinishTime > 0 && self.FinishTime <= GameState.currentServerTime)
                return true;
            return false;
        }

        /// <summary>
        /// Produces one award per item. Each premium item id in the array becomes its own award,
        /// and rune and material objects give one award per id key. Example:
        /// {"runes":{"5":2},"gold":100} yields a runes award with runedId 5 and runesCount 2, plus
        /// a gold award with resourcesCount 100, in getKeys order.
        /// </summary>
        public static List<UserDailyQuestAward> GetAwards(this UserDailyQuest self)
        {
            List<UserDailyQuestAward> result = new List<UserDailyQuestAward>();
            JSONObject json = JSONObject.FromString(self.Award);
            // If the string does not parse to an object, the empty list is returned.
            if (json != null)
            {
                foreach (string key in json.getKeys())
                {
                    switch (key)
                    {
                        case "premium_items":
                            {
                                JSONArray json_premium_items = json.getJSONArray(key);
                                if (json_premium_items != null)
                                {
                                    for (int i = 0; i < json_premium_items.length(); i++)
                                    {
                                        UserDailyQuestAward award = new UserDailyQuestAward(key);
                                        award.premiumItemId = json_premium_items.getInt(i);
                                        result.Add(award);
                                    }
                                }
                                break;
                            }
                        case "runes":
                            {
                                JSONObject json_runes = json.getJSONObject(key);
                                if (json_runes != null)
                                {
                                    foreach (string subKey in json_runes.getKeys())
                                    {
                                        UserDailyQuestAward award = new UserDailyQuestAward(key);
                                        // Rune and material keys are ids written as text.
                                        // int.Parse throws on a key that is not numeric.
                                        award.runedId = int.Parse(subKey);
                                        award.runesCount = json_runes.getInt(subKey);
                                        result.Add(award);
                                    }
                                }
                                break;
                            }
                        case "materials":
                            {
                                JSONObject json_materials = json.getJSONObject(key);
                                if (json_materials != null)
                                {
                                    foreach (string subKey in json_materials.getKeys())
                                    {
                                        UserDailyQuestAward award = new UserDailyQuestAward(key);
                                        award.materialId = int.Parse(subKey);
                                        award.materialsCount = json_materials.getInt(subKey);
                                        result.Add(award);
                                    }
                                }
                                break;
                            }
                        case "food":
                        case "stone":
                        case "wood":
                        case "silver":
                        case "iron":
                        case "gold":
                            {
                                UserDailyQuestAward award = new UserDailyQuestAward(key);
                                // The resource id comes from the key name through
                                // resourceByStaticNames, and the count is the integer stored under
                                // that key.
                                award.resourceId = CommonConstants.Resources.resourceByStaticNames[key];
                                award.resourcesCount = json.getInt(key);
                                result.Add(award);
                                break;
                            }
                        // Any other key, including "exp", is skipped without error.
                        default:
                            {
                                break;
                            }
                    }
                }
            }
            return result;
        }
    }


    /// <summary>
    /// Holds one reward. The type decides which id and count fields are meaningful; the rest stay
    /// 0.
    /// </summary>
    public class UserDailyQuestAward
    {
        public string type;
        public int premiumItemId;
        public int materialId;
        public int materialsCount;
        public int runedId;
        public int runesCount;
        public int resourceId;
        public int resourcesCount;
        public int expCount;
        /// <summary>
        /// expCount is stored only when type is "exp"; for every other type the argument is
        /// ignored.
        /// </summary>
        public UserDailyQuestAward(string type, int expCount = 0)
        {
            this.type = type;
            if (type == "exp")
                this.expCount = expCount;
        }

        /// <summary>
        /// Rune and material ids missing from their tables fall back to Defaults objects. Any entry
        /// whose Id is not positive leaves the icon empty. Resource types index resourceIcons
        /// directly by resourceId, and "exp" uses a fixed icon name.
        /// </summary>
        public string GetIcon()
        {
            string icon = string.Empty;
            switch (type)
            {
                case "premium_items":
                    PremiumItems pi = PremiumItemHelper.getPremiumItemById(premiumItemId);
                    if (pi.Id > 0)
                        icon = pi.Icon;
                    break;

                case "runes":

                    Runes r = GameStateStatic.runesDict.ContainsKey(runedId) ? GameStateStatic.runesDict[runedId] : Defaults.Runes;
                    if (r.Id > 0)
                        icon = r.Image;
                    break;

                case "materials":

                    HeroMaterialsStatic m = GameStateStatic.heroMaterialsStaticsDict.ContainsKey(materialId) ? GameStateStatic.heroMaterialsStaticsDict[materialId] : Defaults.HeroMaterialsStatic;
                    if (m.Id > 0)
                        icon = m.Image;
                    break;

                case "food":
                case "stone":
                case "wood":
                case "silver":
                case "iron":
                case "gold":
                    icon = CommonConstants.Resources.resourceIcons[resourceId];
                    break;

                case "exp":
                    icon = "quest_exp_icon";
                    break;
            }
            return icon;
        }

        /// <summary>
        /// Premium items always count 1, because GetAwards creates one award per item id. Unknown
        /// types count 0.
        /// </summary>
        public int GetCount()
        {
            int count = 0;

            switch (type)
            {
                case "premium_items":
                    count = 1;
                    break;

                case "runes":
                    count = runesCount;
                    break;

                case "materials":
                    count = materialsCount;
                    break;

                case "food":
                case "stone":
                case "wood":
                case "silver":
                case "iron":
                case "gold":
                    count = resourcesCount;
                    break;

                case "exp":
                    count = expCount;
                    break;
            }
            return count;
        }

        /// <summary>
        /// Uses the same lookup and Id &gt; 0 check as GetIcon. Resource types read resourceNames,
        /// and "exp" uses a localized label.
        /// </summary>
        public string GetName()
        {
            string name = string.Empty;
            switch (type)
            {
                case "premium_items":
                    PremiumItems pi = PremiumItemHelper.getPremiumItemById(premiumItemId);
                    if (pi.Id > 0)
                        name = pi.GetName();
                    break;

                case "runes":

                    Runes r = GameStateStatic.runesDict.ContainsKey(runedId) ? GameStateStatic.runesDict[runedId] : Defaults.Runes;
                    if (r.Id > 0)
                        name = r.GetName();
                    break;

                case "materials":

                    HeroMaterialsStatic m = GameStateStatic.heroMaterialsStaticsDict.ContainsKey(materialId) ? GameStateStatic.heroMaterialsStaticsDict[materialId] : Defaults.HeroMaterialsStatic;
                    if (m.Id > 0)
                        name = m.GetName();
                    break;

                case "food":
                case "stone":
                case "wood":
                case "silver":
                case "iron":
                case "gold":
                    name = CommonConstants.Resources.resourceNames[resourceId];
                    break;
                case "exp":
                    name = Localization.Get("HERO_EXPERIENCE");
                    break;
            }
            return name;
        }

        /// <summary>
        /// Only runes and materials have a description: the rune's own text or the material's type
        /// name. Every other type returns an empty string.
        /// </summary>
        public string GetDescription()
        {
            string description = string.Empty;
            switch (type)
            {
                case "runes":
                    Runes r = GameStateStatic.runesDict.ContainsKey(runedId) ? GameStateStatic.runesDict[runedId] : Defaults.Runes;
                    if (r.Id > 0)
                        description += r.GetDescription();
                    break;

                case "materials":

                    HeroMaterialsStatic m = GameStateStatic.heroMaterialsStaticsDict.ContainsKey(materialId) ? GameStateStatic.heroMaterialsStaticsDict[materialId] : Defaults.HeroMaterialsStatic;
                    if (m.Id > 0)
                        description += m.GetTypeName();
                    break;
            }

            return description;
        }

        /// <summary>
        /// Rarity is the FType of the rune or material. It is 0 for other types or when the entry's
        /// Id is not positive.
        /// </summary>
        public int GetRarityType()
        {
            int rarity = 0;

            switch (type)
            {
                case "runes":
                    Runes r = GameStateStatic.runesDict.ContainsKey(runedId) ? GameStateStatic.runesDict[runedId] : Defaults.Runes;
                    if (r.Id > 0)
                        rarity = r.FType;
                    break;

                case "materials":

                    HeroMaterialsStatic m = GameStateStatic.heroMaterialsStaticsDict.ContainsKey(materialId) ? GameStateStatic.heroMaterialsStaticsDict[materialId] : Defaults.HeroMaterialsStatic;
                    if (m.Id > 0)
                        rarity = m.FType;
                    break;
            }
            return rarity;
        }
    }
}
