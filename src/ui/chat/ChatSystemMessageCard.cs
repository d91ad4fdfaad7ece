/*
 * Chat card for a system message. Its time and text labels read from the message stored by
 * SetMessage, and both return null while the message Id is below 1.
 */
using dalbelix.communication;
using dalbelix.components;
using dalbelix.data.model;
using dalbelix.ui.city_profile;
using dalbelix.ui.general;
using dalbelix.ui.mail;
using dalbelix.ui.player_profile;
using UnityEngine;

namespace dalbelix.ui.chat
{
    public class ChatSystemMessageCard : Control
    {
        public RedisChatMessage _message;
        Control parentControl;

        public override ControlType getType()
        {
            return ControlType.SliderCard;
        }

        public ChatSystemMessageCard SetMessage(RedisChatMessage message)
        {
            _message = message;
            return this;
        }

        public ChatSystemMessageCard SetParentControl(Control control)
        {
            parentControl = control;
            return this;
        }

        public override void ShowControl()
        {
            base.ShowControl();
        }

        public override void UpdateControl()
        {
            base.UpdateControl();
        }

        public override void HideControl()
        {
            base.HideControl();
        }

        /// <summary>
        /// The time is shown through the Time value's own ToString.
        /// </summary>
        string getTimeLabelText(ManagedLabel mLabel)
        {
            if (_message.Id < 1) { return null; }

            return _message.Time.ToString();
        }

        /// <summary>
        /// The text appears unchanged, without the colour tags that ChatOtherUserMessageCard adds.
        /// </summary>
        string getMessageText(ManagedLabel mLabel)
        {
            if (_message.Id < 1) { return null; }

            return _message.Message;
        }


    }
}
