/*
 * Sends mail to a user. The message is encoded with Base64WebSave and queued with the receiver id,
 * a null fourth parameter and the device system language. The base constructor receives 90.
 */
using synelix;
using UnityEngine;

namespace dalbelix.communication.action
{
    public class Action_WRAPPER_SEND_MAIL : AbstractAction
    {
        internal int receiverUserId;
        internal string message;

        internal Action_WRAPPER_SEND_MAIL(int receiverUserId, string message)
          : base(90)
        {
            this.receiverUserId = receiverUserId;
            this.message = message;
        }
        public static bool create(int receiverUserId, string message)
        {
            AbstractAction action = new Action_WRAPPER_SEND_MAIL(receiverUserId, message);
            if (!action.registered)
            {
                action.processEventFailed();
                return false;
            }
            // With receiverUserId equal to -1, nothing is queued, yet create still returns true
            // and the action remains registered.
            if (receiverUserId != -1)
            {
                // Application.systemLanguage.ToString() yields the enum member name of the device
                // language.
                action.RequestKey = action.queRequestAsync(action.WrapperId, receiverUserId.ToString(), CryptoFunctionsHelper.Base64WebSave(message), null, Application.systemLanguage.ToString());
                if (action.RequestKey < 1)
                {
                    action.processEventFailed();
                    return false;
                }
            }
            return true;
        }

        public override void eventFinish() => Log.d("Action_WRAPPER_SEND_MAIL finished");

        public override void eventFailed() => Log.w(nameof(Action_WRAPPER_SEND_MAIL) + " failed");
    }
}
