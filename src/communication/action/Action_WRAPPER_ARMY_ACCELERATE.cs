/*
 * Requests acceleration of an army timer under wrapper id 122. It sends the army id, a JSON object
 * of timer_id and time, the gold value and the player's own city id. A failed registration or a
 * request key below 1 runs processEventFailed and returns false. Both outcome callbacks are empty.
 */
using dalbelix.data;

namespace dalbelix.communication.action
{
    /// <summary>
    /// 122 WRAPPER_ARMY_ACCELERATE
    /// </summary>
    public class Action_WRAPPER_ARMY_ACCELERATE : AbstractAction
    {
        internal long armyId;
        internal com.synelix.json.JSONObject timerId;
        internal int forGold;

        /// <summary>
        /// Takes an int army id and widens it into the long field.
        /// </summary>
        internal Action_WRAPPER_ARMY_ACCELERATE(int armyId, com.synelix.json.JSONObject timerId, int forGold)
            : base(122)
        {
            this.armyId = armyId;
            this.timerId = timerId;
            this.forGold = forGold;
        }

        public static bool create(int armyId, int timerId, int forGold, int time = 0)
        {
            com.synelix.json.JSONObject s = new com.synelix.json.JSONObject();
            s.putInt("timer_id", timerId);
            s.putInt("time", time);
            AbstractAction action = new Action_WRAPPER_ARMY_ACCELERATE(armyId, s, forGold);
            if (!action.registered)
            {
                action.processEventFailed();
                return false;
            }
            // Passes 122 directly, the same value the constructor gives the base class, instead of
            // WrapperId.
            action.RequestKey = action.queRequestAsync(122,
                armyId + "",
                s.ToString(),
                forGold + "",
                GameState.selfCityId + "");
            if (action.RequestKey < 1)
            {
                action.processEventFailed();
                return false;
            }
            return true;
        }

        public override void eventFinish()
        {
        }

        public override void eventFailed()
        {
        }
    }
}
