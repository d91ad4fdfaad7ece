/*
 * Card whose delete button calls DeleteAll on the MailDialogControl component of the parent
 * control. The parent has to be set through SetParentControl before any click.
 */
using UnityEngine;
using dalbelix.components;
using dalbelix.data;
using dalbelix.data.model;
using dalbelix.ui.player_profile;

namespace dalbelix.ui.mail
{
    public class MailDeleteAllCard:Control
    {
        Control parentControl;

        public override ControlType getType()
        {
            return ControlType.SliderCard;
        }

        public MailDeleteAllCard SetParentControl(Control control)
        {
            parentControl = control;
            return this;
        }

        private bool deleteButtonClick(GameObject go)
        {
            parentControl.GetComponent<MailDialogControl>().DeleteAll();
            return true;
        }
    }
}
