/*
 * Puts up trade lots for a city. create queues the city id, an optional time and the serialized
 * lots under wrapper id 130. Failure to register or queue runs processEventFailed and returns
 * false.
 */
using synelix;
using com.synelix.json;
using dalbelix.components;
using dalbelix.data;
using dalbelix.data.model;
using dalbelix.ui.trade;

namespace dalbelix.communication.action
{
    public class Action_WRAPPER_TRADE_MAKE_LOT : AbstractAction
    {
        internal int cityId;
        internal int time;
        internal JSONObject lots;

        internal Action_WRAPPER_TRADE_MAKE_LOT(int cityId, int time, JSONObject lots)
          : base(130)
        {
            this.cityId = cityId;
            this.time = time;
            this.lots = lots;
        }

        public static bool create(int cityId, int time, JSONObject lots)
        {
            AbstractAction action = new Action_WRAPPER_TRADE_MAKE_LOT(cityId, time, lots);
            if (!action.registered)
            {
                action.processEventFailed();
                return false;
            }
            // A time of 0 means no time is sent: the second parameter stays null. Otherwise it is
            // the decimal string, so 3600 becomes "3600".
            string str = null;
            if (time != 0)
                str = time.ToString();
            // lots must be non-null, since its ToString is called here.
            action.RequestKey = action.queRequestAsync(130, cityId.ToString(), str, lots.ToString());
            if (action.RequestKey < 1)
            {
                action.processEventFailed();
                return false;
            }
            return true;
        }

        public override void eventFinish() => Log.d("Action_WRAPPER_TRADE_MAKE_LOT finished");

        public override void eventFailed() => Log.w("Action_WRAPPER_TRADE_MAKE_LOT failed");
    }
}
