/*
 * Buys a premium item for a city. With forRespect, a third parameter is added holding JSON with
 * for_respect set to true; otherwise only item id and city id are sent. The base constructor
 * receives 33, and failure to register or queue runs processEventFailed and returns false. On
 * finish, sound 12 plays and a notification names the bought item.
 */
using synelix;
using com.synelix.json;
using CielaSpike;
using dalbelix.components;
using dalbelix.data;
using dalbelix.data.model;
using dalbelix.ui.popups;

namespace dalbelix.communication.action
{
    public class Action_WRAPPER_USER_BUY_PREMIUM_ITEM : AbstractAction
    {
        internal int premId;
        internal int cityId;

        internal Action_WRAPPER_USER_BUY_PREMIUM_ITEM(int premId, int cityId)
          : base(33)
        {
            this.premId = premId;
            this.cityId = cityId;
        }

        public static bool create(int premId, int cityId, bool forRespect = false)
        {
            AbstractAction action = new Action_WRAPPER_USER_BUY_PREMIUM_ITEM(premId, cityId);
            if (!action.registered)
            {
                action.processEventFailed();
                return false;
            }
            // When forRespect is false, no JSON is built and the request has only two parameters.
            if (forRespect)
            {
                JSONObject jsonObject = new JSONObject();
                jsonObject.putBool("for_respect", forRespect);
                action.RequestKey = action.queRequestAsync(action.WrapperId, premId.ToString(), cityId.ToString(), jsonObject.ToString());
                if (action.RequestKey < 1)
                {
                    action.processEventFailed();
                    return false;
                }
            }
            else
            {
                action.RequestKey = action.queRequestAsync(action.WrapperId, premId.ToString(), cityId.ToString());
                if (action.RequestKey < 1)
                {
                    action.processEventFailed();
                    return false;
                }
            }
            // Logged only after a successful queue, since every failure path returns earlier.
            Log.d("register event buyPremium");
            return true;
        }

        public override void eventFinish()
        {
            Log.d("Action_WRAPPER_USER_BUY_PREMIUM_ITEM OK");
            SoundPlayerFunctions.PlaySound(12);
            // The item is found by indexing premiumItemsDict with premId, which throws
            // KeyNotFoundException if that id is missing.
            Controls.get<NotificationControl>(null).SetMessage(string.Format("{0} {1}", Localization.Get("PREMIUM_ITEM_SUCCESS_BUY"), GameStateStatic.premiumItemsDict[premId].GetName()), string.Empty).ShowControl();
        }

        public override void eventFailed() => Log.w("Action_WRAPPER_USER_BUY_PREMIUM_ITEM FAIL");
    }
}
