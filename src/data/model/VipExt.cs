using System;
using System.Collections.Generic;
using System.Linq;
using ModelDict = System.Collections.Generic.Dictionary<int, dalbelix.data.model.Vip>;
using dalbelix.data.model;
using Modeler = dalbelix.data.model.Vip;
using dalbelix.data.dictionary;

namespace dalbelix.data.model {
    public static class VipExt {

        public const int VIP_TYPE_SIMPLE = 1;
        public const int VIP_TYPE_PRESTIGE = 2;

        /// <summary> Stores VIP level for current user </summary>
        public static int currentUserVipLevel = 0;

        /// <summary>
        /// Returns next VIP from table
        /// </summary>
        public static Vip getNextLevelVIP(this Vip self) {
            // Linear scan: the next level is the record whose Id is exactly one higher, so the
            // table Ids must be consecutive.
            foreach (Vip vip_t in GameStateStatic.vipsDict.Values) {
                if (vip_t.Id == self.Id + 1) {
                    return vip_t;
                }
            }
            // When no such record exists, Defaults.Vip is returned; callers detect the end of the
            // table by its Id.
            return Defaults.Vip;
        }

        /// <summary>
        /// Returns previous VIP from table
        /// </summary>
        public static Vip getPrevLevelVIP(this Vip self) {
            foreach (Vip vip_t in GameStateStatic.vipsDict.Values) {
                if (vip_t.Id == self.Id - 1) {
                    return vip_t;
                }
            }
            return Defaults.Vip;
        }


        /// <summary>
        /// Возвращает количество очков VIP на следующий день
        /// </summary>
        /// <param name="self">Self.</param>
        /// <param name="currentDay">Current day.</param>
        public static int getNextDayPoints(this Vip self, int currentDay) {
            // Days beyond the daily table get the largest Points value in it; an empty table gives
            // 0.
            if (GameStateStatic.vipDailyPointsDict.ContainsKey(currentDay + 1)) {
                return GameStateStatic.vipDailyPointsDict[currentDay + 1].Points;
            } else {
                int max_point = 0;
                foreach (VipDailyPoints dailyPoint in GameStateStatic.vipDailyPointsDict.Values) {
                    max_point = Math.Max(max_point, dailyPoint.Points);
                }
                return max_point;
            }
        }


        /// <summary>
        /// Проверяет, нужно ли покупать следующий престиж-уровень
        /// </summary>
        /// <returns><c>true</c>, if buy prestige was needed, <c>false</c> otherwise.</returns>
        /// <param name="curPoints">Cur points.</param>
        public static bool checkNeedBuyPrestige(this Vip self, int curPoints) {
            // Prestige is offered only from simple VIP level 10, once the points reach the next
            // record's threshold.
            return ((self.FType == VIP_TYPE_SIMPLE) && (self.Level == 10)) 
                          && (curPoints >= self.getNextLevelVIP().Points);
        }


        /// <summary> Проверяет, что VIP-уровень активен</summary>
        /// <returns><c>true</c>, if vip level is active<c>false</c> otherwise.</returns>
        /// <param name="expireDate">VIP status expiration time </param>
        public static bool isVipActive(this Vip self, long expireDate) {
            // Active while the expiry is still ahead of server time, or when there is no next
            // level (Id below 1), so the top level never expires here.
            if (expireDate > GameState.currentServerTime || self.getNextLevelVIP().Id < 1) {
                return true;
            } else {
                return false;
            }
        }

        /// <summary>Проверка, этот VIP-уровня последний в списке table_vip </summary>
        /// <returns><c>true</c>, if vip level is last<c>false</c> otherwise.</returns>
        ///  <param name="self">VIP уровень</param>
        public static bool isLastPestigeLevel(this Vip self) {
            // A next-level Id of 0 marks the end of the table.
            if (self.getNextLevelVIP().Id == 0){
                return true;
            } else {
                return false;
            }
        }

        /// <summary>
        /// Возвращает список бонусов отдельного VIP
        /// </summary>
        /// <returns>The vip bonuses.</returns>
        /// <param name="self">Self.</param>
        public static List<Bonus> getVipBonuses(this Vip self) {
            // Collects the bonus records whose VipId matches this VIP; no match gives an empty
            // list.
            List<VipBonus> vipBonuses = GameStateStatic.vipBonusDict.Values
                .Where(x => x.VipId == self.Id).ToList();
            return vipBonuses.Select(value => new Bonus(value.BonusType, value.Amount, value.FStatic)).ToList();
        }

        /// <summary>
        /// Возвращает количество бонусов определенного типа, для данного экземляра VIP
        /// </summary>
        /// <returns>The vip bonus amount by bonus type.</returns>
        /// <param name="self">Self.</param>
        /// <param name="bonusType">Bonus type.</param>
        public static double getVipBonusAmountByBonusType(this Vip self, int bonusType) {
            List<Bonus> bonuses = self.getVipBonuses();
            // Sums the amounts of the given type in float, then widens to double. Example: bonuses
            // of that type worth 5 and 2.5 give 7.5; no match gives 0.
            return bonuses.Aggregate((float)0, (acc, x) => acc + (bonusType == x.type ? x.amount : 0));
        }
    }
}
