/*
 * Cancels a trade lot. Unlike the accept action, this sends the lot id before the city id. The
 * base constructor receives 133, and failure to register or queue runs processEventFailed and
 * returns false.
 */
using synelix;
using dalbelix.components;
using dalbelix.data;
using dalbelix.data.model;
using dalbelix.ui.trade;
using dalbelix.ui.popups;

namespace dalbelix.communication.action
{
    public class Action_WRAPPER_TRADE_CANCEL_LOT : AbstractAction
    {
        internal int lotId;
        internal int cityId;

        internal Action_WRAPPER_TRADE_CANCEL_LOT(int lotId, int cityId)
          : base(133)
        {
            this.lotId = lotId;
            this.cityId = cityId;
        }

        public static bool create(int lotId, int cityId)
        {
            AbstractAction action = new Action_WRAPPER_TRADE_CANCEL_LOT(lotId, cityId);
            if (!action.registered)
            {
                action.processEventFailed();
                return false;
            }
            // The id 133 is repeated literally from the base call, so both must stay equal.
            action.RequestKey = action.queRequestAsync(133, lotId.ToString(), cityId.ToString());
            if (action.RequestKey < 1)
            {
                action.processEventFailed();
                return false;
            }
            return true;
        }

        public override void eventFinish() => Log.d("Action_WRAPPER_TRADE_CANCEL_LOT finished");

        public override void eventFailed() => Log.w("Action_WRAPPER_TRADE_CANCEL_LOT failed");
    }
}
