/*
 * Holds the game design tables decoded from a FlatBuffers StaticDataVersions answer and replaces
 * them in one Parse call. Parse copies each row vector of StaticData into its dictionary or list
 * through the two fill overloads. Each overload clears its target first. Parse then calls
 * buildTrees, which derives the science and talent trees from the restriction lists and from the
 * science and talent tables filled just before. Last, it copies the version bytes into Versions.
 * All state is public static, so readers elsewhere see each table as Parse leaves it, and the
 * trees are correct only after the tables they read have been filled.
 */
using System;
using System.Collections.Generic;
using dalbelix.data.model;

namespace dalbelix.data
{
    /// <summary>
    /// The game design tables, filled from the server's get_static answer. Dictionaries are keyed
    /// by each row's Id (for the per-level tables, such as heroStaticsDict, clanLevelsDict,
    /// userTitlesDict and vipDailyPointsDict, the Id is the level or day the code looks up).
    /// Versions is what the client sends with its next get_static request.
    /// </summary>
    public static class GameStateStatic
    {
        /// <summary>
        /// Stays an empty array until a Parse finds a versions vector; an answer without one leaves
        /// the previous bytes in place.
        /// </summary>
        public static byte[] Versions = new byte[0];

        /// <summary>
        /// Each dictionary holds at most one row per Id; when an answer repeats an Id, the later
        /// row replaces the earlier one in fill.
        /// </summary>
        public static Dictionary<int, Avatar> avatarsDict = new Dictionary<int, Avatar>();
        public static Dictionary<int, BonusType> bonusTypesDict = new Dictionary<int, BonusType>();
        public static Dictionary<int, Building> buildingsDict = new Dictionary<int, Building>();
        public static Dictionary<int, BuildingProductivity> buildingProductivitysDict = new Dictionary<int, BuildingProductivity>();
        /// <summary>
        /// Restriction tables are lists in the answer's row order with no key, so repeated rows are
        /// all kept; buildTrees walks the science and talent ones.
        /// </summary>
        public static List<BuildingRestriction> buildingRestrictionsList = new List<BuildingRestriction>();
        public static Dictionary<int, ClanBattlePointsBonus> clanBattlePointsBonusDict = new Dictionary<int, ClanBattlePointsBonus>();
        public static Dictionary<int, ClanLevel> clanLevelsDict = new Dictionary<int, ClanLevel>();
        public static Dictionary<int, ClanPrizeChests> clanPrizeChestsDict = new Dictionary<int, ClanPrizeChests>();
        public static Dictionary<int, ClanPrizeLevelPoints> clanPrizeLevelPointsDict = new Dictionary<int, ClanPrizeLevelPoints>();
        public static Dictionary<int, ClanRangHelper> clanRangHelpersDict = new Dictionary<int, ClanRangHelper>();
        public static Dictionary<int, DailyQuest> dailyQuestsDict = new Dictionary<int, DailyQuest>();
        public static Dictionary<int, DarkLegionCityNames> darkLegionCityNamesDict = new Dictionary<int, DarkLegionCityNames>();
        public static Dictionary<int, DarkLegionLeaders> darkLegionLeadersDict = new Dictionary<int, DarkLegionLeaders>();
        public static Dictionary<int, HeroAttackStatic> heroAttackStaticsDict = new Dictionary<int, HeroAttackStatic>();
        public static Dictionary<int, HeroCityMaterialProbStatic> heroCityMaterialProbStaticsDict = new Dictionary<int, HeroCityMaterialProbStatic>();
        public static Dictionary<int, HeroComplectBonusStatic> heroComplectBonusStaticsDict = new Dictionary<int, HeroComplectBonusStatic>();
        public static Dictionary<int, HeroComplectStatic> heroComplectStaticsDict = new Dictionary<int, HeroComplectStatic>();
        public static Dictionary<int, HeroItemCraftStatic> heroItemCraftStaticsDict = new Dictionary<int, HeroItemCraftStatic>();
        public static Dictionary<int, HeroItemQuest> heroItemQuestsDict = new Dictionary<int, HeroItemQuest>();
        public static Dictionary<int, HeroItemsBonus> heroItemsBonusDict = new Dictionary<int, HeroItemsBonus>();
        public static Dictionary<int, HeroItemsStatic> heroItemsStaticsDict = new Dictionary<int, HeroItemsStatic>();
        public static Dictionary<int, HeroMaterialCraftStatic> heroMaterialCraftStaticsDict = new Dictionary<int, HeroMaterialCraftStatic>();
        public static Dictionary<int, HeroMaterialsStatic> heroMaterialsStaticsDict = new Dictionary<int, HeroMaterialsStatic>();
        public static Dictionary<int, HeroPremiumPackMaterialTypeImage> heroPremiumPackMaterialTypeImagesDict = new Dictionary<int, HeroPremiumPackMaterialTypeImage>();
        public static Dictionary<int, HeroStatic> heroStaticsDict = new Dictionary<int, HeroStatic>();
        public static Dictionary<int, HeroTalentBonus> heroTalentBonusDict = new Dictionary<int, HeroTalentBonus>();
        public static List<HeroTalentRestriction> heroTalentRestrictionsList = new List<HeroTalentRestriction>();
        public static Dictionary<int, HeroTalentStatic> heroTalentStaticsDict = new Dictionary<int, HeroTalentStatic>();
        public static Dictionary<int, Mercenaries> mercenariesDict = new Dictionary<int, Mercenaries>();
        public static Dictionary<int, Monsters> monstersDict = new Dictionary<int, Monsters>();
        public static Dictionary<int, NpcCityNames> npcCityNamesDict = new Dictionary<int, NpcCityNames>();
        public static Dictionary<int, NpcUserNames> npcUserNamesDict = new Dictionary<int, NpcUserNames>();
        public static Dictionary<int, OnlineBonusTime> onlineBonusTimesDict = new Dictionary<int, OnlineBonusTime>();
        public static List<PremiumItemRestriction> premiumItemRestrictionsList = new List<PremiumItemRestriction>();
        public static Dictionary<int, PremiumItems> premiumItemsDict = new Dictionary<int, PremiumItems>();
        public static Dictionary<int, PurchasePositions> purchasePositionsDict = new Dictionary<int, PurchasePositions>();
        public static Dictionary<int, Quest> questsDict = new Dictionary<int, Quest>();
        public static Dictionary<int, QuestCondition> questConditionsDict = new Dictionary<int, QuestCondition>();
        public static Dictionary<int, Research> researchsDict = new Dictionary<int, Research>();
        public static List<ResearchRestriction> researchRestrictionsList = new List<ResearchRestriction>();
        public static Dictionary<int, ResourcePoints> resourcePointsDict = new Dictionary<int, ResourcePoints>();
        public static Dictionary<int, Room> roomsDict = new Dictionary<int, Room>();
        public static Dictionary<int, RoomBonus> roomBonusDict = new Dictionary<int, RoomBonus>();
        public static List<RoomRestriction> roomRestrictionsList = new List<RoomRestriction>();
        public static Dictionary<int, Runes> runesDict = new Dictionary<int, Runes>();
        public static Dictionary<int, Science> sciencesDict = new Dictionary<int, Science>();
        public static Dictionary<int, ScienceBonus> scienceBonusDict = new Dictionary<int, ScienceBonus>();
        public static List<ScienceRestriction> scienceRestrictionsList = new List<ScienceRestriction>();
        public static Dictionary<int, Subscription> subscriptionsDict = new Dictionary<int, Subscription>();
        public static Dictionary<int, SubscriptionBonus> subscriptionBonusDict = new Dictionary<int, SubscriptionBonus>();
        public static Dictionary<int, Timers> timersDict = new Dictionary<int, Timers>();
        public static Dictionary<int, Troop> troopsDict = new Dictionary<int, Troop>();
        public static List<TroopRestriction> troopRestrictionsList = new List<TroopRestriction>();
        public static Dictionary<int, TroopUpgrade> troopUpgradesDict = new Dictionary<int, TroopUpgrade>();
        public static Dictionary<int, TroopUpgradeCost> troopUpgradeCostsDict = new Dictionary<int, TroopUpgradeCost>();
        public static Dictionary<int, UserTitle> userTitlesDict = new Dictionary<int, UserTitle>();
        public static Dictionary<int, Vip> vipsDict = new Dictionary<int, Vip>();
        public static Dictionary<int, VipBonus> vipBonusDict = new Dictionary<int, VipBonus>();
        public static Dictionary<int, VipDailyPoints> vipDailyPointsDict = new Dictionary<int, VipDailyPoints>();

        /// <summary>
        /// Links of the science tree by science FType: a science whose restriction of type 5 asks
        /// for science type Value / 100 hangs below that science.
        /// </summary>
        public static Dictionary<int, List<int>> staticScienceTree = new Dictionary<int, List<int>>();
        /// <summary>
        /// Reverse of staticScienceTree: each child science type maps to the types it hangs below.
        /// link keeps the two maps mirrored, so every edge appears in both.
        /// </summary>
        public static Dictionary<int, List<int>> staticScienceTreeReverse = new Dictionary<int, List<int>>();
        /// <summary>
        /// Links of the hero talent tree by talent FType, from the talent restrictions: type 7 asks
        /// for talent type Value, type 8 for talent type Value / 100 at level Value % 100.
        /// </summary>
        public static Dictionary<int, List<int>> staticTalentTree = new Dictionary<int, List<int>>();
        /// <summary>
        /// Reverse of staticTalentTree, child talent type to its parent types, filled by the same
        /// link calls as the forward map.
        /// </summary>
        public static Dictionary<int, List<int>> staticTalentTreeReverse = new Dictionary<int, List<int>>();

        /// <summary>
        /// Replaces every table with the rows of data. False when data carries no StaticData, in
        /// which case nothing is changed.
        /// </summary>
        public static bool Parse(StaticDataVersions data)
        {
            // Checked before any table is cleared, so a false result keeps the previous tables,
            // trees and Versions intact.
            if (!data.StaticData.HasValue)
            {
                return false;
            }
            // Each Length and row pair below is the FlatBuffers vector count and its indexed
            // getter, passed to fill as a method group.
            StaticData s = data.StaticData.GetValueOrDefault();
            // Key selectors read Id from the decoded row. The order of these fills matters only
            // where later code reads an earlier table, as the price list call and buildTrees do.
            fill(avatarsDict, s.AvatarLength, s.Avatar, x => x.Id);
            fill(bonusTypesDict, s.BonusTypeLength, s.BonusType, x => x.Id);
            fill(buildingsDict, s.BuildingLength, s.Building, x => x.Id);
            fill(buildingProductivitysDict, s.BuildingProductivityLength, s.BuildingProductivity, x => x.Id);
            fill(buildingRestrictionsList, s.BuildingRestrictionLength, s.BuildingRestriction);
            fill(clanBattlePointsBonusDict, s.ClanBattlePointsBonusLength, s.ClanBattlePointsBonus, x => x.Id);
            fill(clanLevelsDict, s.ClanLevelLength, s.ClanLevel, x => x.Id);
            fill(clanPrizeChestsDict, s.ClanPrizeChestsLength, s.ClanPrizeChests, x => x.Id);
            fill(clanPrizeLevelPointsDict, s.ClanPrizeLevelPointsLength, s.ClanPrizeLevelPoints, x => x.Id);
            fill(clanRangHelpersDict, s.ClanRangHelperLength, s.ClanRangHelper, x => x.Id);
            fill(dailyQuestsDict, s.DailyQuestLength, s.DailyQuest, x => x.Id);
            fill(darkLegionCityNamesDict, s.DarkLegionCityNamesLength, s.DarkLegionCityNames, x => x.Id);
            fill(darkLegionLeadersDict, s.DarkLegionLeadersLength, s.DarkLegionLeaders, x => x.Id);
            fill(heroAttackStaticsDict, s.HeroAttackStaticLength, s.HeroAttackStatic, x => x.Id);
            fill(heroCityMaterialProbStaticsDict, s.HeroCityMaterialProbStaticLength, s.HeroCityMaterialProbStatic, x => x.Id);
            fill(heroComplectBonusStaticsDict, s.HeroComplectBonusStaticLength, s.HeroComplectBonusStatic, x => x.Id);
            fill(heroComplectStaticsDict, s.HeroComplectStaticLength, s.HeroComplectStatic, x => x.Id);
            fill(heroItemCraftStaticsDict, s.HeroItemCraftStaticLength, s.HeroItemCraftStatic, x => x.Id);
            fill(heroItemQuestsDict, s.HeroItemQuestLength, s.HeroItemQuest, x => x.Id);
            fill(heroItemsBonusDict, s.HeroItemsBonusLength, s.HeroItemsBonus, x => x.Id);
            fill(heroItemsStaticsDict, s.HeroItemsStaticLength, s.HeroItemsStatic, x => x.Id);
            fill(heroMaterialCraftStaticsDict, s.HeroMaterialCraftStaticLength, s.HeroMaterialCraftStatic, x => x.Id);
            fill(heroMaterialsStaticsDict, s.HeroMaterialsStaticLength, s.HeroMaterialsStatic, x => x.Id);
            fill(heroPremiumPackMaterialTypeImagesDict, s.HeroPremiumPackMaterialTypeImageLength, s.HeroPremiumPackMaterialTypeImage, x => x.Id);
            fill(heroStaticsDict, s.HeroStaticLength, s.HeroStatic, x => x.Id);
            fill(heroTalentBonusDict, s.HeroTalentBonusLength, s.HeroTalentBonus, x => x.Id);
            fill(heroTalentRestrictionsList, s.HeroTalentRestrictionLength, s.HeroTalentRestriction);
            fill(heroTalentStaticsDict, s.HeroTalentStaticLength, s.HeroTalentStatic, x => x.Id);
            fill(mercenariesDict, s.MercenariesLength, s.Mercenaries, x => x.Id);
            fill(monstersDict, s.MonstersLength, s.Monsters, x => x.Id);
            fill(npcCityNamesDict, s.NpcCityNamesLength, s.NpcCityNames, x => x.Id);
            fill(npcUserNamesDict, s.NpcUserNamesLength, s.NpcUserNames, x => x.Id);
            fill(onlineBonusTimesDict, s.OnlineBonusTimeLength, s.OnlineBonusTime, x => x.Id);
            fill(premiumItemRestrictionsList, s.PremiumItemRestrictionLength, s.PremiumItemRestriction);
            fill(premiumItemsDict, s.PremiumItemsLength, s.PremiumItems, x => x.Id);
            fill(purchasePositionsDict, s.PurchasePositionsLength, s.PurchasePositions, x => x.Id);
            // The bank's positions are known once their table is here (PaymentListener.doInit runs before).
            dalbelix.data.payment.PriceListNew.loadPositionsFromStatic();
            fill(questsDict, s.QuestLength, s.Quest, x => x.Id);
            fill(questConditionsDict, s.QuestConditionLength, s.QuestCondition, x => x.Id);
            fill(researchsDict, s.ResearchLength, s.Research, x => x.Id);
            fill(researchRestrictionsList, s.ResearchRestrictionLength, s.ResearchRestriction);
            fill(resourcePointsDict, s.ResourcePointsLength, s.ResourcePoints, x => x.Id);
            fill(roomsDict, s.RoomLength, s.Room, x => x.Id);
            fill(roomBonusDict, s.RoomBonusLength, s.RoomBonus, x => x.Id);
            fill(roomRestrictionsList, s.RoomRestrictionLength, s.RoomRestriction);
            fill(runesDict, s.RunesLength, s.Runes, x => x.Id);
            fill(sciencesDict, s.ScienceLength, s.Science, x => x.Id);
            fill(scienceBonusDict, s.ScienceBonusLength, s.ScienceBonus, x => x.Id);
            fill(scienceRestrictionsList, s.ScienceRestrictionLength, s.ScienceRestriction);
            fill(subscriptionsDict, s.SubscriptionLength, s.Subscription, x => x.Id);
            fill(subscriptionBonusDict, s.SubscriptionBonusLength, s.SubscriptionBonus, x => x.Id);
            fill(timersDict, s.TimersLength, s.Timers, x => x.Id);
            fill(troopsDict, s.TroopLength, s.Troop, x => x.Id);
            fill(troopRestrictionsList, s.TroopRestrictionLength, s.TroopRestriction);
            fill(troopUpgradesDict, s.TroopUpgradeLength, s.TroopUpgrade, x => x.Id);
            fill(troopUpgradeCostsDict, s.TroopUpgradeCostLength, s.TroopUpgradeCost, x => x.Id);
            fill(userTitlesDict, s.UserTitleLength, s.UserTitle, x => x.Id);
            fill(vipsDict, s.VipLength, s.Vip, x => x.Id);
            fill(vipBonusDict, s.VipBonusLength, s.VipBonus, x => x.Id);
            fill(vipDailyPointsDict, s.VipDailyPointsLength, s.VipDailyPoints, x => x.Id);

            // Runs after every fill, since it reads scienceRestrictionsList, sciencesDict,
            // heroTalentRestrictionsList and heroTalentStaticsDict; run earlier, it would build
            // the trees from the previous answer's tables.
            buildTrees();

            // The versions vector is optional in the answer; when it is absent the previous
            // Versions bytes stay.
            ArraySegment<byte>? versions = data.GetStaticVersionsBytesBytes();
            if (versions.HasValue)
            {
                ArraySegment<byte> segment = versions.GetValueOrDefault();
                // Array.Copy moves the segment's bytes into a new array of exactly Count bytes, so
                // Versions no longer shares the received buffer; e.g. Offset 40 and Count 12 copy
                // bytes 40 to 51 of segment.Array.
                Versions = new byte[segment.Count];
                Array.Copy(segment.Array, segment.Offset, Versions, 0, segment.Count);
            }
            // True once every table has been replaced, whether or not versions came with the data.
            return true;
        }

        /// <summary>
        /// Clears dict and refills it from rows 0 to length - 1, skipping a row that reads as null.
        /// For example, rows with Ids 7, 9, 7 leave two entries, and key 7 holds the third row. A
        /// length of 0 leaves the table empty rather than unchanged.
        /// </summary>
        private static void fill<T>(Dictionary<int, T> dict, int length, Func<int, T?> row, Func<T, int> key) where T : struct
        {
            dict.Clear();
            for (int i = 0; i < length; i++)
            {
                T? item = row(i);
                if (item.HasValue)
                {
                    // Indexer assignment rather than Add, so a repeated Id overwrites instead of
                    // throwing.
                    dict[key(item.GetValueOrDefault())] = item.GetValueOrDefault();
                }
            }
        }

        /// <summary>
        /// Same as the dictionary overload without a key: rows keep the answer's order, null rows
        /// are skipped, and length 0 leaves the list empty.
        /// </summary>
        private static void fill<T>(List<T> list, int length, Func<int, T?> row) where T : struct
        {
            list.Clear();
            for (int i = 0; i < length; i++)
            {
                T? item = row(i);
                if (item.HasValue)
                {
                    list.Add(item.GetValueOrDefault());
                }
            }
        }

        /// <summary>
        /// Rebuilds both tree pairs from scratch on each call, so links from restrictions that a
        /// new answer dropped do not survive.
        /// </summary>
        private static void buildTrees()
        {
            // Forward and reverse maps are cleared together so the two never hold links from
            // different answers.
            staticScienceTree.Clear();
            staticScienceTreeReverse.Clear();
            foreach (ScienceRestriction restriction in scienceRestrictionsList)
            {
                // Other restriction types are ignored. So is a restriction whose ScienceId has no
                // row in sciencesDict, so no link names an unknown science.
                if (restriction.FType == CommonConstants.RESTRICTION_TYPE_SCIENCE && sciencesDict.ContainsKey(restriction.ScienceId))
                {
                    // The parent is Value / 100 by integer division, and the child is the FType of
                    // the restricted science; e.g. Value 1203 links parent 12 to that science's
                    // type and drops the remainder 3.
                    link(staticScienceTree, staticScienceTreeReverse, restriction.Value / 100, sciencesDict[restriction.ScienceId].FType);
                }
            }

            staticTalentTree.Clear();
            staticTalentTreeReverse.Clear();
            foreach (HeroTalentRestriction restriction in heroTalentRestrictionsList)
            {
                if (restriction.FType == CommonConstants.RESTRICTION_TYPE_TALENT)
                {
                    // Value is the parent talent type as it stands. HeroTalentType is linked as
                    // the child with no lookup, so it need not exist in heroTalentStaticsDict.
                    link(staticTalentTree, staticTalentTreeReverse, restriction.Value, restriction.HeroTalentType);
                }
                else if (restriction.FType == CommonConstants.RESTRICTION_TYPE_TALENT_LEVEL && heroTalentStaticsDict.ContainsKey(restriction.HeroTalentType))
                {
                    // Here HeroTalentType is a key into heroTalentStaticsDict and the child is
                    // that row's FType; e.g. Value 704 links parent 7 and drops level 4.
                    link(staticTalentTree, staticTalentTreeReverse, restriction.Value / 100, heroTalentStaticsDict[restriction.HeroTalentType].FType);
                }
            }
        }

        /// <summary>
        /// Adds the edge parent to child in tree and child to parent in reverse, creating a list
        /// the first time a key appears. The Contains checks keep each list free of repeats, so the
        /// same restriction given twice adds one edge.
        /// </summary>
        private static void link(Dictionary<int, List<int>> tree, Dictionary<int, List<int>> reverse, int parent, int child)
        {
            if (!tree.ContainsKey(parent))
            {
                tree.Add(parent, new List<int>());
            }
            if (!tree[parent].Contains(child))
            {
                tree[parent].Add(child);
            }
            if (!reverse.ContainsKey(child))
            {
                reverse.Add(child, new List<int>());
            }
            if (!reverse[child].Contains(parent))
            {
                reverse[child].Add(parent);
            }
        }
    }
}
