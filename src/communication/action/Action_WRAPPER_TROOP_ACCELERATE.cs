/*
 * Asks the server to speed up a troop queue, mirroring the science variant but passing 101 to the
 * base constructor. create packs timer_id and time into JSON and queues it with city id, queue id
 * and forGold as strings. Failure to register or queue runs processEventFailed and returns false.
 */
using synelix;
using com.synelix.json;
using dalbelix.data;

namespace dalbelix.communication.action
{
    public class Action_WRAPPER_TROOP_ACCELERATE : AbstractAction
    {
        internal int cityId;
        internal long queueId;
        /// <summary>
        /// Holds the full JSON object with timer_id and time, not just the timer id.
        /// </summary>
        internal JSONObject timerId;
        internal int forGold;

        internal Action_WRAPPER_TROOP_ACCELERATE(
          int cityId,
          long queueId,
          JSONObject timerId,
          int forGold)
          : base(101)
        {
            this.cityId = cityId;
            this.queueId = queueId;
            this.timerId = timerId;
            this.forGold = forGold;
        }

        public static bool create(
          int cityId,
          long queueId,
          int timerId,
          int forGold,
          int time = 0)
        {
            JSONObject data = new JSONObject();
            data.putInt("timer_id", timerId);
            // time defaults to 0 and is sent even then.
            data.putInt("time", time);
            AbstractAction action = new Action_WRAPPER_TROOP_ACCELERATE(cityId, queueId, data, forGold);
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

        public override void eventFinish() => Log.d("Action_WRAPPER_TROOP_ACCELERATE finished");

        public override void eventFailed() => Log.d("Action_WRAPPER_TROOP_ACCELERATE failed");
    }
}
