/*
 * Requests acceleration of an army's drop-camp timer under wrapper id 128. create builds a JSON
 * object of timer_id and time, registers the action, and sends the army id, that JSON and the gold
 * value as strings. A failed registration or a request key below 1 runs processEventFailed and
 * returns false. Both outcomes are written to Unity's error log.
 */
using UnityEngine;

namespace dalbelix.communication.action
{
    /// <summary>
    /// 128 WRAPPER_ARMY_ACCELERATE_DROP_CAMP
    /// </summary>
    public class Action_WRAPPER_ARMY_ACCELERATE_DROP_CAMP : AbstractAction
    {
        internal long armyId;
        internal com.synelix.json.JSONObject timerId;
        internal int forGold;

        internal Action_WRAPPER_ARMY_ACCELERATE_DROP_CAMP(long armyId, com.synelix.json.JSONObject timerId, int forGold)
            : base(128)
        {
            this.armyId = armyId;
            this.timerId = timerId;
            this.forGold = forGold;
        }

        /// <summary>
        /// Example: armyId 7, timerId 3 and forGold 1 send "7", the JSON text of timer_id 3 with
        /// time 0, "1" and two null parameters.
        /// </summary>
        public static bool create(long armyId, int timerId, int forGold, int time = 0)
        {
            com.synelix.json.JSONObject s = new com.synelix.json.JSONObject();
            s.putInt("timer_id", timerId);
            s.putInt("time", time);
            AbstractAction action = new Action_WRAPPER_ARMY_ACCELERATE_DROP_CAMP(armyId, s, forGold);
            if (!action.registered)
            {
                action.processEventFailed();
                return false;
            }
            action.RequestKey = action.queRequestAsync(128,
                armyId.ToString(),
                s.ToString(),
                forGold.ToString(),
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
            // Logged at error level on success as well, so this message appears as an error in the
            // Unity console.
            Debug.LogError("Drop camp accelerate Finish");
        }

        public override void eventFailed()
        {
            Debug.LogError("Drop camp accelerate fail");
        }
    }
}
