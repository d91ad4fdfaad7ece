/*
 * Opens a clan prize by sending its id as the only parameter under wrapper id 907. Failure to
 * register or queue runs processEventFailed and returns false. Both handlers only log at error
 * level.
 */
using synelix;
using dalbelix.data;

namespace dalbelix.communication.action
{
    internal class Action_WRAPPER_USER_OPEN_CLAN_PRIZE : AbstractAction
    {
        internal int prizeId;

        internal Action_WRAPPER_USER_OPEN_CLAN_PRIZE(int prizeId)
          : base(907)
          => this.prizeId = prizeId;

        public static bool create(int prizeId)
        {
            AbstractAction action = new Action_WRAPPER_USER_OPEN_CLAN_PRIZE(prizeId);
            if (!action.registered)
            {
                action.processEventFailed();
                return false;
            }
            action.RequestKey = action.queRequestAsync(action.WrapperId, prizeId.ToString());
            if (action.RequestKey < 1)
            {
                action.processEventFailed();
                return false;
            }
            return true;
        }

        public override void eventFinish() => Log.e(nameof(Action_WRAPPER_USER_OPEN_CLAN_PRIZE) + " FINISHED");

        public override void eventFailed() => Log.e(nameof(Action_WRAPPER_USER_OPEN_CLAN_PRIZE) + " FAILED");
    }
}
