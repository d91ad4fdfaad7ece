/*
 * Supports quest conditions. It produces description text through
 * QuestExt.GetServerLocalizedString and finds the award premium item through PremiumItemHelper by
 * the Awards id. It also sorts condition FType codes into three groups: attack-related, matching a
 * given army mission type, or shown on the map.
 */
using System.Collections.Generic;
using dalbelix;
using dalbelix.data.model;

namespace dalbelix.data.model
{
    public static class QuestConditionExt
    {

        [System.ObsoleteAttribute("Использовать ManagedLabel!!! Подстановку параметров использовать нельзя. Заменено на временный хак.")]
        public static string GetDescription(this QuestCondition self)
        {
            if (!self.Name.HasValue)
            {
                // A condition without Name returns a fixed placeholder string instead of null.
                return "Bolt заполни QuestCondition.Name";
            }

            return QuestExt.GetServerLocalizedString(self.Name.GetValueOrDefault(), false);
        }

        public static PremiumItems getAwardPremiumItem(this QuestCondition self)
        {
            // Awards holds a premium item id, and an unknown id yields Defaults.PremiumItems.
            return PremiumItemHelper.getPremiumItemById(self.Awards);
        }

        public static bool isAttackConditionType(this QuestCondition self)
        {
            switch (self.FType)
            {
                case 11:
                case 14:
                case 53:
				case 54:
				case 5:
				case 21:
                    return true;
                default:
                    return false;
            }

        }


        public static bool isConditionMatchArmyMissionType(this QuestCondition self, int missionType)
        {
            // Missions 1 and 11 accept condition types 5, 53 and 54. Mission 6 accepts 14 and 21,
            // and mission 5 accepts 11. Any other mission type matches nothing.
            switch (missionType)
            {
                case 1:
                case 11:
                    switch (self.FType)
                    {
                        case 5:
						case 53:
						case 54:
                            return true;
                        default:
                            return false;
                    }

                case 6:
                    switch (self.FType)
                    {
                        case 21:
                        case 14:
                            return true;
                        default:
                            return false;
                    }

                case 5:
                    switch (self.FType)
                    {
                        case 11:
                            return true;
                        default:
                            return false;
                    }


                default:
                    return false;
            }
        }

        public static bool needShowOnMap(this QuestCondition self)
        {
            // Uses the same codes as isAttackConditionType, plus 56.
            switch (self.FType)
            {
                case 53:
				case 54:
				case 56:
                case 11:
                case 14:
                case 5:
                case 21:
                    return true;
                default:
                    return false;
            }
        }
    }
}
