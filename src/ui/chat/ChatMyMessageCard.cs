/*
 * Chat card for the local user's own message. SetMessage writes the text into the label
 * immediately, and the time label is filled from the same message.
 */
using dalbelix.communication;
using dalbelix.components;
using dalbelix.data.model;
using UnityEngine;

namespace dalbelix.ui.chat
{
    public class ChatMyMessageCard : Control
    {
        [SerializeField]
        GameObject goColliderBG;
        [SerializeField]
        UILabel lblMessage;

        public RedisChatMessage _message;
        Control parentControl;

        const int NormalCardSize = 36;

        public override ControlType getType()
        {
            return ControlType.SliderCard;
        }
        public ChatMyMessageCard SetMessage(RedisChatMessage message)
        {
            // lblMessage must already be assigned, because the text is set here rather than on
            // show.
            _message = message;
            lblMessage.text = _message.Message;
            return this;
        }

        public ChatMyMessageCard SetParentControl(Control control)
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

        string getTimeLabelText(ManagedLabel mLabel)
        {
            // A message with Id below 1 gets no time text.
            if (_message.Id < 1) { return null; }

            return _message.Time.ToString();
        }
    }
}
