/*
 * A grid card that opens NewsAddControl when clicked. SetParentControl stores a parent, but
 * addNewsClick passes this card itself, not that stored parent, as the parent of NewsAddControl.
 */
using dalbelix.action;
using dalbelix.communication;
using dalbelix.communication.action;
using dalbelix.components;
using dalbelix.data;
using dalbelix.data.model;
using dalbelix.ui.popups;
using UnityAsync;
using UnityEngine;

namespace dalbelix.ui.alliance
{
    public class AllianceNewsAddCard : Control
    {

        private Control parentControl;

        public override ControlType getType()
        {
            return ControlType.SliderCard;
        }

        public override string getName()
        {
            return "AllianceNewsAddCard";
        }

        public override void ShowControl()
        {
            base.ShowControl();
        }

        public AllianceNewsAddCard SetParentControl(Control control)
        {
            this.parentControl = control;
            return this;
        }

        private bool addNewsClick(GameObject go)
        {
            Controls.get<NewsAddControl>().SetParentControl(this).ShowControl();
            return true;
        }
    }
}
