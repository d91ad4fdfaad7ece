/*
 * Claims the online bonus by sending the current city id under wrapper id 32. Failure to register
 * or queue runs processEventFailed and returns false. On finish it issues wrapper request 2037
 * with the own user id; failure only logs.
 */
using synelix;
using dalbelix.data;

namespace dalbelix.communication.action
{
    internal class Action_WRAPPER_USER_GET_ONLINE_BONUS : AbstractAction
    {
        internal Action_WRAPPER_USER_GET_ONLINE_BONUS()
          : base(32)
        {
        }

        public static bool create()
        {
            AbstractAction action = new Action_WRAPPER_USER_GET_ONLINE_BONUS();
            if (!action.registered)
            {
                action.processEventFailed();
                return false;
            }
            // The city comes from GameState.selfCityId when the request is queued, not from a
            // caller argument.
            action.RequestKey = action.queRequestAsync(action.WrapperId, GameState.selfCityId.ToString());
            if (action.RequestKey < 1)
            {
                action.processEventFailed();
                return false;
            }
            return true;
        }

        public override void eventFinish()
        {
            Log.d(nameof(Action_WRAPPER_USER_GET_ONLINE_BONUS) + " finished. Starting getting online bonus on server");
            WrapperHelper.wrapperRequest(2037, GameState.selfUserId.ToString());
        }

        public override void eventFailed() => Log.d(nameof(Action_WRAPPER_USER_GET_ONLINE_BONUS) + " failed");
    }
}
