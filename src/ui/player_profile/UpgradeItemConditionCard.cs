/*
 * Shows one row in the item-upgrade condition list. SetCard stores a ConditionProgress and writes
 * its description into lblCondition and its progress into lblValue; UpgradeItemConditionsCard
 * creates one of these per condition.
 */
using dalbelix.components;
using dalbelix.data;
using dalbelix.data.model;
using dalbelix.ui.upgrade;
using UnityEngine;

namespace dalbelix.ui.player_profile
{
    public class UpgradeItemConditionCard : Control
    {
        [SerializeField] private ManagedLabel lblCondition;
        [SerializeField] private ManagedLabel lblValue;
        private ConditionProgress _conditionProgress;

        public override ControlType getType()
        {
            return ControlType.SliderCard;
        }

        public override string getName()
        {
            return "UpgradeItemConditionCard";
        }

        /// <summary>
        /// The labels are written here rather than in ShowControl, so calling SetCard again simply
        /// overwrites them.
        /// </summary>
        public UpgradeItemConditionCard SetCard(ConditionProgress conditionProgress)
        {
            _conditionProgress = conditionProgress;
            _conditionProgress.ShowValues(lblCondition, lblValue);

            return this;
        }

        public override void ShowControl()
        {
            base.ShowControl();
        }
    }
}
