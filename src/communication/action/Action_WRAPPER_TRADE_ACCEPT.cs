/*
 * Accepts a trade lot for a city by sending the city id and lot id. Failure to register or queue
 * runs processEventFailed and returns false. Both outcome handlers only log.
 */
using synelix;
using dalbelix.components;
using dalbelix.data;
using dalbelix.data.model;
using dalbelix.ui.trade;
using dalbelix.ui.popups;

namespace dalbelix.communication.action
{
    class Action_WRAPPER_TRADE_ACCEPT : AbstractAction
    {
        internal int cityId;
        internal int lotId;

        internal Action_WRAPPER_TRADE_ACCEPT(int cityId, int lotId)
          : base(131)
        {
            this.cityId = cityId;
            this.lotId = lotId;
        }

        public static bool create(int cityId, int lotId)
        {
            AbstractAction action = new Action_WRAPPER_TRADE_ACCEPT(cityId, lotId);
            if (!action.registered)
            {
                action.processEventFailed();
                return false;
            }
            // The wrapper id 131 is written literally here and in the base call, so both must
            // change together.
            action.RequestKey = action.queRequestAsync(131, cityId.ToString(), lotId.ToString());
            if (action.RequestKey < 1)
            {
                action.processEventFailed();
                return false;
            }
            return true;
        }

        public override void eventFinish() => Log.d("Action_WRAPPER_TRADE_ACCEPT finished");

        public override void eventFailed() => Log.w(nameof(Action_WRAPPER_TRADE_ACCEPT) + " failed");
    }
}
