/*
 * Requests acceleration of a daily quest timer under wrapper id 712. create packs the timer id and
 * time into a JSON object. It then sends the quest id, that JSON and the gold value as strings. If
 * the action did not register or the request key is below 1, it runs the failure path and returns
 * false.
 */
namespace dalbelix.communication.action
{
    /// <summary>
    /// 712 WRAPPER_ACCELERATE_DAILY_QUEST
    /// </summary>
    public class Action_WRAPPER_ACCELERATE_DAILY_QUEST : AbstractAction
    {
        internal int questId;
        /// <summary>
        /// Holds the JSON object with timer_id and time built in create, not a plain timer id.
        /// </summary>
        internal com.synelix.json.JSONObject timerId;

        Action_WRAPPER_ACCELERATE_DAILY_QUEST(int questId, com.synelix.json.JSONObject timerId)
            : base(712)
        {
            this.questId = questId;
            this.timerId = timerId;
        }

        /// <summary>
        /// Returns true only when the action registered and got a request key of 1 or more; forGold
        /// is sent but not stored.
        /// </summary>
        public static bool create(int questId, int timerId, int forGold, int time = 0) {
            com.synelix.json.JSONObject s = new com.synelix.json.JSONObject();
            s.putInt("timer_id", timerId);
            s.putInt("time", time);
            AbstractAction action = new Action_WRAPPER_ACCELERATE_DAILY_QUEST(questId, s);
            if (!action.registered)
            {
                action.processEventFailed();
                return false;
            }
            action.RequestKey = action.queRequestAsync(action.WrapperId,
                questId+"",
                s.ToString(),
                forGold+"",
                null, null);
            if (action.RequestKey < 1)
            {
                action.processEventFailed();
                return false;
            }
            return true;
        }

        public override void eventFinish()
        {
            synelix.Log.d("Action_WRAPPER_ACCELERATE_DAILY_QUEST");
        }

        public override void eventFailed()
        {
            synelix.Log.w("Action_WRAPPER_ACCELERATE_DAILY_QUEST");
        }
    }
}
