/*
 * Resolves premium reward data against GameStateStatic. PremiumAwardsExt names the award kinds as
 * strings and turns the ids stored in a PremiumAwards record into static objects, falling back to
 * Defaults entries when a lookup misses. PremiumItemHelper finds premium items by type or id,
 * picks acceleration timers for a given time and totals their cost. It also walks quest conditions
 * and logs award records whose first Exp entry cannot be read.
 */
using System;
using System.Collections.Generic;
using dalbelix;

namespace dalbelix.data.model
{
    public static class PremiumAwardsExt
	{
         #region константы awardType
         /*
         * Тип награды - Подписка на premiumItem
         */
        public const string AIT_SUBSCRIPTION = "subscription";
        /*Тип награды - Игровой предмет*/
        public const string AIT_PREMIUM_ITEM = "premium_items";
        /*Тип награды - Телепорт*/
        public const string AIT_TELEPORT = "teleport";
        /*Тип награды - Переименование*/
        public const string AIT_RENAME = "rename";
        /*Тип награды - Ускорение пользовательских операций*/
        public const string AIT_TIMER = "timer";
        /*Тип награды - Наемники*/
        public const string AIT_MERCENARIES = "mercenaries";
        /**
         * Тип награды - Одновременно несколько ресурсов
         */
        public const string AIT_RESOURCES = "resources";
        public const string AIT_GOLD = "gold";
        public const string AIT_FOOD = "food";
        public const string AIT_STONE = "stone";
        public const string AIT_IRON = "iron";
        public const string AIT_WOOD = "wood";
        public const string AIT_SILVER = "silver";
        public const string AIT_ESSENCE = "essence";
        /**
         * Тип награды - Присвоение титула/статуса
         */
        public const string AIT_TITLE = "title";
        /**
		 * Тип награды - начисление внутренней валюты для покупки предметов в магазине
		 */
        public const string AIT_COIN = "coin";
        /**
         * Тип награды - начисление опыта для юзера
         */
        public const string AIT_EXP = "exp";
        /**
         * Тип награды - начисление материалов для каждого героя в отдельности
         */
        public const string AIT_MATERIALS = "materials";
        /**
         * Тип награды - предметы, которыми может пользоваться герой
         */
        public const string AIT_HERO_ITEMS = "hero_items";
        /**
         * Тип награды - начисление респектов для каждого героя в отдельности
         */
        public const string AIT_RESPECT = "respect";
        /**
         * особые награды: пакет для героя
         */
        public const string AIT_HERO_PREMIUM_PACK = "hero_premium_pack";
        /**
         * тип награды - колл на атаку клана
         */
        public const string AIT_CLAN_ATACK_SLOT = "clan_attack_slot";
        /**
         * особые награды: сброс talants и replat
         */
        public const string AIT_DROP_HERO_TALENTS = "drop_hero_talents";
        /**
         * особые награды: добавить слот для крафта предметов
         */
        public const string AIT_ADD_ITEM_SLOT = "add_item_slot";
        /**
         * тип награды - начисление рун для использования их в героях
         */
        public const string AIT_RUNE = "runes";
        /**
         * особые награды: пакет с рунами
         */
        public const string AIT_RUNES_PREMIUM_PACK = "runes_premium_pack";
        /**
         * особые награды: пополнение энергии для героя
         */
        public const string AIT_HERO_ENERGY = "hero_energy";


        public const string AIT_HERO_ITEM_PREMIUM_PACK = "hero_item_premium_pack";

        public const string AIT_VIP_ACTIVATE = "vip_activation";
        public const string AIT_VIP_POINTS = "vip_points";

        #endregion

        public static HeroItemsStatic getHeroItem(this PremiumAwards self, int _id)
        {
            // A missing entry becomes a default struct whose Id is looked up like any other. An Id
            // absent from the dictionary yields Defaults.HeroItemsStatic.
            var id = self.HeroItems(_id).GetValueOrDefault().Id;
            return GameStateStatic.heroItemsStaticsDict.ContainsKey(id) ? GameStateStatic.heroItemsStaticsDict[id] : Defaults.HeroItemsStatic;
        }

        public static HeroMaterialsStatic getMaterial(this PremiumAwards self, int _id)
        {
            // Materials, and likewise runes, are looked up by Key rather than by Id.
            var id = self.Materials(_id).GetValueOrDefault().Key;
            return GameStateStatic.heroMaterialsStaticsDict.ContainsKey(id) ? GameStateStatic.heroMaterialsStaticsDict[id] : Defaults.HeroMaterialsStatic;
        }

        public static PremiumItems getPremiumItem(this PremiumAwards self, int _id)
        {
            var id = self.PremiumItems(_id).GetValueOrDefault().Id;
            return GameStateStatic.premiumItemsDict.ContainsKey(id) ? GameStateStatic.premiumItemsDict[id] : Defaults.PremiumItems;
        }

        public static Runes getRunes(this PremiumAwards self, int _id)
        {
            var id = self.Runes(_id).GetValueOrDefault().Key;
            return GameStateStatic.runesDict.ContainsKey(id) ? GameStateStatic.runesDict[id] : Defaults.Runes;
        }

        public static Timers getTimer(this PremiumAwards self)
        {
            // Only the first timer entry of the award is read.
            var id = self.Timer(0).GetValueOrDefault().Id;
            return GameStateStatic.timersDict.ContainsKey(id) ? GameStateStatic.timersDict[id] : Defaults.Timers;
        }

        public static int getHeroPremiumPackType(this PremiumAwards self)
        {
            // Returns 0 when the award carries no hero premium pack.
            return self.HeroPremiumPackLength > 0 ? self.HeroPremiumPack(0).GetValueOrDefault().Id : 0;
        }


        public static ResourcesAward getResources(this PremiumAwards self)
        {
            return self.Resources.HasValue ? self.Resources.GetValueOrDefault() : Defaults.ResourcesAward;
        }

        public static List<Mercenaries> getMercenaries(this PremiumAwards self)
        {
            var result = new List<Mercenaries>();
            if (self.MercenariesLength > 0)
            {
                for (var i = 0; i < self.MercenariesLength; i++)
                {
                    // Every mercenary id must exist in mercenariesDict. A missing key throws
                    // KeyNotFoundException rather than falling back to a default.
                    result.Add(GameStateStatic.mercenariesDict[self.Mercenaries(i).GetValueOrDefault().Id]);
                }
            }
            return result;
        }
	}

    public class PremiumItemHelper
    {
        public static PremiumItems getPremiumItemByType(int type)
        {
            // Returns the first item with this FType in dictionary enumeration order, or
            // Defaults.PremiumItems.
            foreach (PremiumItems item in GameStateStatic.premiumItemsDict.Values)
            {
                if (item.FType == type)
                    return item;
            }
            return Defaults.PremiumItems;
        }

        public static PremiumItems getPremiumItemById(int id)
        {
            return GameStateStatic.premiumItemsDict.ContainsKey(id) ? GameStateStatic.premiumItemsDict[id] : Defaults.PremiumItems;
        }

        /**
		 * Получение ближайшего таймера ускорения по переданному времени
		 */
        public static Timers getNearestAccelerationTimer(long time)
        {
            // The first candidate is the entry whose key equals the number of timers. It is
            // returned unchanged when no timer qualifies.
            Timers result = GameStateStatic.timersDict[GameStateStatic.timersDict.Count];
            long diff = Math.Abs(time - result.Amount);
            foreach (Timers timer in GameStateStatic.timersDict.Values)
            {
                long amount = timer.Amount;
                long currDiff = Math.Abs(time - amount);
                // A timer qualifies only if its Amount is greater than time and is not 60, and the
                // closest one wins. For time 250, timers 60, 300 and 900, and a first candidate of
                // 900, the result is 300.
                if (currDiff <= diff && time - amount < 0 && timer.Amount != 60)
                {
                    diff = currDiff;
                    result = timer;
                }
            }
            return result;
        }

        public static int getNearestAccelerationTimerCost(long time)
        {
            int costs = 0;
            Timers timer = GameStateStatic.timersDict[GameStateStatic.timersDict.Count];
            // Each pass picks the nearest timer, subtracts its Amount and adds its Cost. The pick
            // carries over as the next pass's first candidate. For time 250 and a 300 timer
            // costing 5, one pass leaves -50 and returns 5.
            while (time > 0)
            {
                long diff = Math.Abs(time - timer.Amount);
                foreach (Timers _timer in GameStateStatic.timersDict.Values)
                {
                    long amount = _timer.Amount;
                    long currDiff = Math.Abs(time - amount);
                    if (currDiff <= diff && time - amount < 0 && _timer.Amount != 60)
                    {
                        diff = currDiff;
                        timer = _timer;
                    }

                }
                time -= timer.Amount;
                costs += timer.Cost;
            }
            return costs;
        }

        public static void checkAwardsForAllPremiumItems()
        {
            foreach (QuestCondition condition in GameStateStatic.questConditionsDict.Values)
            {
                // пропускаем условия без наград
                if (condition.FType == 46)
                    continue;

                PremiumItems premiumItem = QuestConditionExt.getAwardPremiumItem(condition);
                PremiumAwards premiumAwards = premiumItem.Awards.GetValueOrDefault();
                // The Exp value is discarded; only whether the read throws matters. On failure the
                // premium item id, condition id and message are logged, and the loop goes on.
                try
                {
                    int exp = premiumAwards.Exp(0).GetValueOrDefault().Id;
                }
                catch (Exception e)
                {
                    synelix.Log.e(String.Format("premium item Id:{0}, condition: {1},Message: {2}", new object[] { premiumItem.Id, condition.Id, e.Message }));
                }
            }
        }
    }
}
