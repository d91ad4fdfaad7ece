using System;
using System.Collections.Generic;
using System.Linq;
using com.synelix.proto;
using dalbelix.data;
using dalbelix.data.model;

namespace dalbelix
{
    /// <summary>
    /// One bonus of a type and amount, and the bonus maths: amounts are fractions added to 1 (0.15
    /// is +15%). The player's bonuses come from the maps GameState rebuilds on every push; the
    /// hero's dynamic bonuses (talents and items in use, dynamic runes) count only where the hero
    /// goes along.
    /// </summary>
    public class Bonus
    {
        public int type;
        public float amount;
        public int fStatic;

        public Bonus(int type, double amount, int fStatic)
        {
            this.type = type;
            this.amount = (float)amount;
            this.fStatic = fStatic;
        }

        /// <summary>
        /// Bonus type ids named in the reports. The three capacity types are the army-wide ones
        /// every pillage counts (14, 130, 253, as the battle effects list them). The scouting
        /// level type is named nowhere else in the code; 400 is free among the bonus ids it uses.
        /// </summary>
        public enum BType
        {
            MAIN_CASTLE_CAPACITY = 14,
            WAREHOUSE_CAPACITY = 130,
            DEPOT_CAPACITY = 253,
            HOUSE_OF_SHADOW_SCOUTING_FIXED_LEVEL = 400
        }

        /// <summary>
        /// Tier (TroopHelper.getTroopTierById) to bonus type. The code names no tier bonus id, so
        /// the tables are empty and a tier adds nothing, as the callers allow for.
        /// </summary>
        public static readonly Dictionary<int, int> ATTACK_TROOPS_BONUS_TYPES = new Dictionary<int, int>();
        public static readonly Dictionary<int, int> DEFENCE_TROOPS_BONUS_TYPES = new Dictionary<int, int>();
        public static readonly Dictionary<int, int> SPEED_TROOPS_BONUS_TYPES = new Dictionary<int, int>();
        public static readonly Dictionary<int, int> REDUCTION_INFANTRY_UPKEEP_TIER_BONUS_TYPES = new Dictionary<int, int>();
        public static readonly Dictionary<int, int> REDUCTION_CAVALRY_UPKEEP_TIER_BONUS_TYPES = new Dictionary<int, int>();
        public static readonly Dictionary<int, int> REDUCTION_RANGE_UPKEEP_TIER_BONUS_TYPES = new Dictionary<int, int>();
        public static readonly Dictionary<int, int> REDUCTION_MAGIC_UPKEEP_TIER_BONUS_TYPES = new Dictionary<int, int>();

        /// <summary>
        /// Bonus types by what they raise, as TroopExt adds them per troop FType.
        /// </summary>
        public static readonly List<int> attackBonuses = new List<int> {
            2, 27, 28, 29, 365, 94, 154, 90, 92,
            165, 140, 156, 141, 465, 93, 91,
            14, 151, 164, 160, 368, 130, 253 };
        public static readonly List<int> defenceBonuses = new List<int> {
            3, 30, 31, 32, 366, 103, 95,
            34, 35, 179, 180, 181, 367, 276, 277, 278, 279, 356 };
        /// <summary>
        /// The defence of a city itself: its traps (103), their count (146) and the troops it
        /// holds on defence (300), as CityExt reads them.
        /// </summary>
        public static readonly List<int> defenceCityBonuses = new List<int> { 103, 146, 300 };
        public static readonly int[] bonusTypesUnkeep = { 131, 132, 133, 459, 349, 350, 351, 352 };
        /// <summary>
        /// Storage and cache capacity: the code names no such bonus id, so no bonus row is shown.
        /// </summary>
        public static readonly int[] storageBonusTypes = new int[0];
        public static readonly int[] cacheBonusTypes = new int[0];

        /// <summary>
        /// Troop id to its bonus type by the troop's FType, from the static troops.
        /// </summary>
        public static Dictionary<int, int> TROOPS_ATTACK_BONUS
        {
            get { return byTroop(getAttackBonusByTroopType); }
        }

        public static Dictionary<int, int> TROOPS_SPEED_BONUS
        {
            get { return byTroop(getSpeedBonusByTroopType); }
        }

        public static Dictionary<int, List<int>> TROOPS_DEFENCE_BONUS
        {
            get
            {
                return byTroop(getDefenceBonusByTroopType).ToDictionary(x => x.Key, x => new List<int> { x.Value });
            }
        }

        static Dictionary<int, int> byTroop(Func<int, int> bonusOfType)
        {
            var result = new Dictionary<int, int>();
            foreach (Troop troop in GameStateStatic.troopsDict.Values)
            {
                int bonusType = bonusOfType(troop.FType);
                if (bonusType != -1)
                    result[troop.Id] = bonusType;
            }
            return result;
        }

        /// <summary>
        /// -1 when the troop type has no such bonus.
        /// </summary>
        public static int getAttackBonusByTroopType(int troopType)
        {
            switch (troopType)
            {
                case 1: return 27;
                case 2: return 28;
                case 3: return 29;
                case 11: return 365;
                case 6: return 94;
                case 4:
                case 5: return 154;
            }
            return -1;
        }

        public static int getDefenceBonusByTroopType(int troopType)
        {
            switch (troopType)
            {
                case 1: return 30;
                case 2: return 31;
                case 3: return 32;
                case 11: return 366;
                case 10: return 103;
                case 6: return 95;
            }
            return -1;
        }

        static int getSpeedBonusByTroopType(int troopType)
        {
            switch (troopType)
            {
                case 1: return 140;
                case 2: return 156;
                case 3: return 141;
                case 11: return 465;
                case 5: return 93;
                case 4: return 91;
            }
            return -1;
        }

        public static int getCapacityBonusByTroopType(int troopType)
        {
            switch (troopType)
            {
                case 1: return 151;
                case 2: return 164;
                case 3: return 160;
                case 11: return 368;
            }
            return -1;
        }

        public static int getCapacityBonusByTroopId(int troopId)
        {
            return GameStateStatic.troopsDict.ContainsKey(troopId) ? getCapacityBonusByTroopType(GameStateStatic.troopsDict[troopId].FType) : -1;
        }

        static float amountOf(Dictionary<int, double> bonuses, int bonusType)
        {
            double value;
            return bonuses.TryGetValue(bonusType, out value) ? (float)value : 0f;
        }

        /// <summary>
        /// The player's total of a bonus type: user, room, science, VIP, static rune and the hero's
        /// static bonuses, plus the dynamic ones when withDynamic.
        /// </summary>
        public static float getBonusAmountByType(int bonusType, bool withDynamic)
        {
            float result = amountOf(GameState.activeUserBonuses, bonusType)
                + amountOf(GameState.roomBonuses, bonusType)
                + amountOf(GameState.scienceBonuses, bonusType)
                + amountOf(GameState.vipBonuses, bonusType)
                + amountOf(GameState.runesStaticBonuses, bonusType)
                + amountOf(GameState.heroStaticBonuses, bonusType)
                + amountOf(GameState.heroItemStaticBonuses, bonusType);
            if (withDynamic)
                result += getDynamicBonusesByType(bonusType);
            return result;
        }

        public static float getDynamicBonusesByType(int bonusType)
        {
            return amountOf(GameState.heroDynamicBonuses, bonusType)
                + amountOf(GameState.heroItemDynamicBonuses, bonusType)
                + amountOf(GameState.runesDynamicBonuses, bonusType);
        }

        /// <summary>
        /// The hero's bonuses of a type; the dynamic ones only while the hero is in the city.
        /// </summary>
        public static double getAllHeroBonusesAmountByTypes(City city, int bonusType)
        {
            double result = amountOf(GameState.heroStaticBonuses, bonusType) + amountOf(GameState.heroItemStaticBonuses, bonusType);
            if (city.HeroInCity > 0)
                result += amountOf(GameState.heroDynamicBonuses, bonusType) + amountOf(GameState.heroItemDynamicBonuses, bonusType);
            return result;
        }

        /// <summary>
        /// Sum of a bonus type over every bonus list a battle report gives one side.
        /// </summary>
        public static float getBonusAmountByTypeFromBattleArmy(BattleRecordMember member, int bonusType)
        {
            var lists = new List<List<ReportBonusRecord>> {
                member.Bonuses, member.BonusesBuilding, member.BonusesItem, member.BonusesPremium,
                member.BonusesScience, member.BonusesTalent, member.BonusesVip, member.BonusesRoom, member.BonusesCitadel };
            float result = 0f;
            foreach (var list in lists)
                foreach (ReportBonusRecord record in list)
                    if (record.Type == bonusType)
                        result += record.Amount;
            return result;
        }

        /// <summary>
        /// A building's Specific is a percentage: 15 adds 0.15. 0 without such a building.
        /// </summary>
        public static float getBonusFromBuilding(int buildingType)
        {
            return getBonusFromBuildingForCity(buildingType, GameState.selfCity);
        }

        public static float getBonusFromBuildingForCity(int buildingType, City city)
        {
            Building building = city.getBuildingInCityByType(buildingType);
            return building.Id > 0 ? building.Specific / 100f : 0f;
        }

        /// <summary>
        /// The bonuses of the hero's learned talents; none when the hero does not go along.
        /// </summary>
        public static List<Bonus> getTalentHeroBonus(int heroId, bool withHero)
        {
            if (!withHero)
                return new List<Bonus>();
            var talentIds = GameState.heroUserTalentsList.Where(x => x.HeroId == heroId).Select(x => x.HeroTalentId).ToList();
            return GameStateStatic.heroTalentBonusDict.Values
                .Where(x => talentIds.Contains(x.TalentId))
                .Select(x => new Bonus(x.BonusType, x.Amount, 0))
                .ToList();
        }

        /// <summary>
        /// The bonuses of the items a user's hero wears; none when the hero does not go along.
        /// </summary>
        public static List<Bonus> getItemsHeroBonus(int userId, bool withHero)
        {
            HeroUser hero = GameState.heroUsersList.Find(x => x.UserId == userId);
            if (!withHero || hero.Id < 1)
                return new List<Bonus>();
            return getAllWearItemBonus(hero.Id);
        }

        public static List<Bonus> getAllWearItemBonus(int heroId)
        {
            var itemIds = GameState.heroUserItemsList.Where(x => x.HeroId == heroId && x.IsDressed == 1).Select(x => x.ItemId).ToList();
            return GameStateStatic.heroItemsBonusDict.Values
                .Where(x => itemIds.Contains(x.ItemId))
                .Select(x => new Bonus(x.BonusType, x.Amount, x.FStatic))
                .ToList();
        }

        /// <summary>
        /// The bonuses of the sciences a city has researched (each row is a science level).
        /// </summary>
        public static List<Bonus> getScienseBonuses(int cityId)
        {
            var scienceIds = GameState.citySciencesList.Where(x => x.CityId == cityId).Select(x => x.ScienceId).ToList();
            return GameStateStatic.scienceBonusDict.Values
                .Where(x => scienceIds.Contains(x.ScienceId))
                .Select(x => new Bonus(x.BonusType, x.Amount, 1))
                .ToList();
        }

        /// <summary>
        /// The science level or talent whose bonus has this type and amount, to name where a report
        /// bonus came from; the default row when none has.
        /// </summary>
        public static ScienceBonus getScienceBonusByBonusTypeAndAmount(int bonusType, float bonusAmount)
        {
            foreach (ScienceBonus bonus in GameStateStatic.scienceBonusDict.Values)
                if (bonus.BonusType == bonusType && Math.Abs(bonus.Amount - bonusAmount) < 0.0001f)
                    return bonus;
            return Defaults.ScienceBonus;
        }

        public static HeroTalentBonus getTalentBonusByBonusTypeAndAmount(int bonusType, float bonusAmount)
        {
            foreach (HeroTalentBonus bonus in GameStateStatic.heroTalentBonusDict.Values)
                if (bonus.BonusType == bonusType && Math.Abs(bonus.Amount - bonusAmount) < 0.0001f)
                    return bonus;
            return Defaults.HeroTalentBonus;
        }

        public static int getClanMemberCurrentClanBonus(ClanMember member)
        {
            return member.getCurrentClanBonus();
        }

        /// <summary>
        /// The bonus type's text with the amount put in for {0}; with a "%" in it the amount is a
        /// fraction, so 0.125 shows as 12.5.
        /// </summary>
        public string getBonusDescriptionWithAmount()
        {
            string description = GameStateStatic.bonusTypesDict[type].GetDescription();
            if (description.Contains("{0}"))
                description = string.Format(description, string.Format("{0:0.###}", description.Contains("%") ? amount * 100 : amount));
            return description;
        }

        /// <summary>
        /// One line per bonus.
        /// </summary>
        public static string getBonusesDescription(List<Bonus> bonuses)
        {
            return string.Join("\n", bonuses.Select(x => x.getBonusDescriptionWithAmount()));
        }
    }
}
