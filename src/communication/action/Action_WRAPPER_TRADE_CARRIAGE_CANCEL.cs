/*
 * Cancels a trade carriage by sending its string id unchanged as the only parameter. The
 * constructor is private, so create is the only way to build the action. Failure to register or
 * queue runs processEventFailed and returns false. Both handlers log at error level.
 */
using synelix;
using dalbelix.components;

namespace dalbelix.communication.action
{
    class Action_WRAPPER_TRADE_CARRIAGE_CANCEL : AbstractAction
    {
        internal string carriageId;

        private Action_WRAPPER_TRADE_CARRIAGE_CANCEL(string carriageId)
          : base(135)
        {
            this.carriageId = carriageId;
        }

        public static bool create(string carriageId)
        {
            AbstractAction action = new Action_WRAPPER_TRADE_CARRIAGE_CANCEL(carriageId);
            if (!action.registered)
            {
                action.processEventFailed();
                return false;
            }
            action.RequestKey = action.queRequestAsync(135, carriageId);
            if (action.RequestKey < 1)
            {
                action.processEventFailed();
                return false;
            }
            return true;
        }

        public override void eventFinish() => Log.e("Action_WRAPPER_TRADE_CARRIAGE_CANCEL FINISHED");

        public override void eventFailed() => Log.e("Action_WRAPPER_TRADE_CARRIAGE_CANCEL FAILED");
    }
}
