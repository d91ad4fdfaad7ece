using dalbelix.components;
using dalbelix.data.model;

namespace dalbelix.ui.mail
{
    /// <summary>
    /// A mail the player sent, in a conversation: its text and time.
    /// </summary>
    public class MyMessageCard : Control
    {
        private Mail _mail;

        public override ControlType getType()
        {
            return ControlType.SliderCard;
        }

        public MyMessageCard SetMail(Mail mail)
        {
            _mail = mail;
            return this;
        }

        private string getMessageText(ManagedLabel mLabel)
        {
            return _mail.Message;
        }

        private string getTimeLabelText(ManagedLabel mLabel)
        {
            return _mail.Time.ToString();
        }
    }
}
