/*
 * Asks the server to speed up a science queue. create packs the timer id and a time into a JSON
 * object and builds the action, which passes 83 to the base constructor. If the action is not
 * registered, or queueing returns a key below 1, it runs processEventFailed and returns false. The
 * request sends city id, queue id, the JSON text and forGold, each as a string. Both outcome
 * handlers only log.
 */
using synelix;
using com.synelix.json;
using dalbelix.components;
using dalbelix.data;
using dalbelix.data.model;
using dalbelix.ui.popups;
using UnityEngine;

namespace dalbelix.communication.action
{
    public class Action_WRAPPER_SCIENCE_ACCELERATE : AbstractAction
    {
        internal int cityId;
        internal long queueId;
        /// <summary>
        /// Despite its name, this field holds the whole JSON object with timer_id and time, not the
        /// bare timer id.
        /// </summary>
        internal JSONObject timerId;
        internal int forGold;

        internal Action_WRAPPER_SCIENCE_ACCELERATE(
          int cityId,
          long queueId,
          JSONObject timerId,
          int forGold)
          : base(83)
        {
            this.cityId = cityId;
            this.queueId = queueId;
            this.timerId = timerId;
            this.forGold = forGold;
        }

        public static bool create(int cityId, long queueId, int timerId, int forGold, int time = 0)
        {
            JSONObject data = new JSONObject();
            data.putInt("timer_id", timerId);
            // With the default time of 0, the key is still sent with value 0.
            data.putInt("time", time);
            AbstractAction action = new Action_WRAPPER_SCIENCE_ACCELERATE(cityId, queueId, data, forGold);
            if (!action.registered)
            {
                action.processEventFailed();
                return false;
            }
            action.RequestKey = action.queRequestAsync(action.WrapperId, cityId.ToString(), queueId.ToString(), data.ToString(), forGold.ToString());
            if (action.RequestKey < 1)
            {
                action.processEventFailed();
                return false;
            }
            return true;
        }

        public override void eventFinish() => Log.d("Action_WRAPPER_SCIENCE_ACCELERATE finished");

        public override void eventFailed() => Log.d("Action_WRAPPER_SCIENCE_ACCELERATE failed");
    }
}
