/*
 * Switches a reinforcement report title header between its attacker and defender views by
 * activating one of two objects and deactivating the other; each setter returns this for chaining.
 */
using dalbelix.components;
using dalbelix.data.model;
using UnityEngine;

namespace dalbelix.ui.reports
{
    public class ReportReinforcementTitleHeaderCard : Control
    {
        [SerializeField]
        GameObject goAttacker;
        [SerializeField]
        GameObject goDefender;
        [SerializeField]
        GameObject goDefenderShadow;
  
    
        /// <summary>
        /// Returns SliderCard, the same type ReportReinforcementHeaderCard returns.
        /// </summary>
        public override ControlType getType()
        {
            return ControlType.SliderCard;
        }
        public ReportReinforcementTitleHeaderCard SetAttacker()
        {
            goDefender.SetActive(false);
            goAttacker.SetActive(true);

            return this;
        }

        public ReportReinforcementTitleHeaderCard SetDefender(bool showShadow = true)
        {
            goAttacker.SetActive(false);
            goDefender.SetActive(true);

            return this;
        }
    }


}
