using dalbelix.components;
using dalbelix.data.model;

namespace dalbelix.ui.mail
{
    /// <summary>
    /// A mail from the administration (sender -1), in a conversation: its text and time.
    /// </summary>
    public class SystemMessageCard : Control
    {
        private Mail _mail;

        public override ControlType getType()
        {
            return ControlType.SliderCard;
        }

        public SystemMessageCard SetMail(Mail mail)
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
