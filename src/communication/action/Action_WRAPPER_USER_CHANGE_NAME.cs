/*
 * Changes the player's name. create queues an id and the new name encoded with Base64WebSave. On
 * success, the change-name dialog is hidden. On failure, the server error code chooses a localized
 * warning shown in that dialog.
 */
using synelix;
using dalbelix.components;
using dalbelix.data;
using dalbelix.ui.player_profile;

namespace dalbelix.communication.action
{
    class Action_WRAPPER_USER_CHANGE_NAME : AbstractAction
    {
        internal int userId;
        internal string newUserName;

        internal Action_WRAPPER_USER_CHANGE_NAME(int userId, string newUserName)
          : base(27)
        {
            this.newUserName = newUserName;
            this.userId = userId;
        }

        public static bool create(int cityId, string newUserName)
        {
            // The cityId argument is stored in the userId field and sent as the first parameter.
            AbstractAction action = new Action_WRAPPER_USER_CHANGE_NAME(cityId, newUserName);
            if (!action.registered)
            {
                action.processEventFailed();
                return false;
            }
            action.RequestKey = action.queRequestAsync(action.WrapperId, cityId.ToString(), CryptoFunctionsHelper.Base64WebSave(newUserName));
            if (action.RequestKey < 1)
            {
                action.processEventFailed();
                return false;
            }
            return true;
        }

        public override void eventFinish()
        {
            Log.d("Change username for " + newUserName);
            Controls.get<UserProfileChangeNameControl>().HideControl();
        }

        public override void eventFailed()
        {
            Log.e("UserName don`t changed. ErrorCode = " + getErrorCode());
            // Code 10 shows USERNAME_EXISTS and code 11 shows INCORRECT_USERNAME. Any other code
            // is only logged and the dialog stays as it was.
            switch (getErrorCode())
            {
                case 10:
                    Controls.get<UserProfileChangeNameControl>().warningWrongName(Localization.Get("USERNAME_EXISTS"));
                    break;
                case 11:
                    Controls.get<UserProfileChangeNameControl>().warningWrongName(Localization.Get("INCORRECT_USERNAME"));
                    break;
            }
        }
    }
}
