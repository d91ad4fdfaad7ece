/*
 * Starts healing troops in a hospital. create checks registration first and then builds a JSON
 * object from the troops dictionary. It queues city id, hospital id, forGold as "1" or "0", and
 * that JSON. The base constructor receives 103. Failure runs processEventFailed and returns false.
 */
using System.Collections.Generic;
using synelix;
using com.synelix.json;

namespace dalbelix.communication.action
{
    public class Action_WRAPPER_TROOP_START_HEAL : AbstractAction
    {
        private Action_WRAPPER_TROOP_START_HEAL()
          : base(103)
        {
        }

        public static bool create(
          int cityId,
          int hospitalId,
          bool forGold,
          Dictionary<int, int> troops)
        {
            AbstractAction action = new Action_WRAPPER_TROOP_START_HEAL();
            if (!action.registered)
            {
                action.processEventFailed();
                return false;
            }
            JSONObject jsonObject = new JSONObject();
            // Each key becomes a property name in decimal, holding its value as an integer. For
            // example, an entry 7 to 20 becomes property "7" with value 20. An empty dictionary
            // sends an empty object.
            foreach (KeyValuePair<int, int> troop in troops)
                jsonObject.putInt(troop.Key.ToString(), troop.Value);
            action.RequestKey = action.queRequestAsync(action.WrapperId, cityId.ToString(), hospitalId.ToString(), forGold ? "1" : "0", jsonObject.ToString());
            if (action.RequestKey < 1)
            {
                action.processEventFailed();
                return false;
            }
            return true;
        }

        public override void eventFinish() => Log.d("Action_WRAPPER_TROOP_START_HEAL");

        public override void eventFailed() => Log.w("Action_WRAPPER_TROOP_START_HEAL");
    }
}
