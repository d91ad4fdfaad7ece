/*
 * Asks the server to kill troops in a city. The request sends the city id and the troops JSON
 * array as text under wrapper id 104. Failure to register or queue runs processEventFailed and
 * returns false. Both handlers only log.
 */
using synelix;
using com.synelix.json;

namespace dalbelix.communication.action
{
    public class Action_WRAPPER_TROOPS_KILL : AbstractAction
    {
        internal int cityId;
        internal JSONArray troops;

        internal Action_WRAPPER_TROOPS_KILL(int cityId, JSONArray troops)
          : base(104)
        {
            this.cityId = cityId;
            this.troops = troops;
        }

        public static bool create(int cityId, JSONArray troops)
        {
            AbstractAction action = new Action_WRAPPER_TROOPS_KILL(cityId, troops);
            if (!action.registered)
            {
                action.processEventFailed();
                return false;
            }
            // The array is serialized only when the request is queued. Changes made to it
            // afterwards do not reach this request.
            action.RequestKey = action.queRequestAsync(action.WrapperId, cityId.ToString(), troops.ToString());
            if (action.RequestKey < 1)
            {
                action.processEventFailed();
                return false;
            }
            return true;
        }

        public override void eventFinish() => Log.d("Action_WRAPPER_TROOPS_KILL finished");

        public override void eventFailed() => Log.w("Action_WRAPPER_TROOPS_KILL failed");
    }
}
