/*
 * Sends resources from one city to another. The request carries the source city id, target city
 * id, the auto-send flag as an integer string and the serialized lots JSON. The base constructor
 * receives 132, and failure to register or queue runs processEventFailed and returns false.
 */
using synelix;
using com.synelix.json;
using CielaSpike;
using dalbelix.components;
using dalbelix.data.model;
using dalbelix.ui.popups;

namespace dalbelix.communication.action
{
    class Action_WRAPPER_TRADE_SEND : AbstractAction
    {
        internal int cityId;
        internal int targetCityId;
        internal int isAutoSend;
        internal JSONObject lots;

        internal Action_WRAPPER_TRADE_SEND(int cityId, int targetCityId, int isAutoSend, JSONObject lots)
          : base(132)
        {
            this.cityId = cityId;
            this.targetCityId = targetCityId;
            this.isAutoSend = isAutoSend;
            this.lots = lots;
        }

        public static bool create(int cityId, int targetCityId, int isAutoSend, JSONObject lots)
        {
            AbstractAction action = new Action_WRAPPER_TRADE_SEND(cityId, targetCityId, isAutoSend, lots);
            if (!action.registered)
            {
                action.processEventFailed();
                return false;
            }
            action.RequestKey = action.queRequestAsync(132, cityId.ToString(), targetCityId.ToString(), isAutoSend.ToString(), lots.ToString());
            if (action.RequestKey < 1)
            {
                action.processEventFailed();
                return false;
            }
            return true;
        }

        public override void eventFinish()
        {
            Log.e("Action_WRAPPER_TRADE_SEND FINISHED");
            // On success, a notification shows the localized SENDING_RESOURCES text followed by
            // "..." with an empty second message.
            Controls.get<NotificationControl>(null).SetMessage(Localization.Get("SENDING_RESOURCES") + "...", string.Empty).ShowControl();
        }

        /// <summary>
        /// Failure only logs, so the player gets no notification in this case.
        /// </summary>
        public override void eventFailed() => Log.e("Action_WRAPPER_TRADE_SEND FAILED");
    }
}
