/*
 * Cancels an army by id under wrapper id 123, sending the army id string and the player's own user
 * id. A failed registration or a request key below 1 runs the failure path and returns false. Both
 * callbacks only log at error level.
 */
using synelix;
using dalbelix.data;

namespace dalbelix.communication.action
{
    /// <summary>
    /// 123 WRAPPER_ARMY_CANCEL
    /// </summary>
    internal class Action_WRAPPER_ARMY_CANCEL : AbstractAction
    {
        internal string armyId;

        Action_WRAPPER_ARMY_CANCEL(string armyId)
            : base(123)
        {
            this.armyId = armyId;
        }

        public static bool create(string armyId)
        {
            AbstractAction action = new Action_WRAPPER_ARMY_CANCEL(armyId);
            if (!action.registered)
            {
                action.processEventFailed();
                return false;
            }
            // Only two parameters are passed; the other three keep their null defaults.
            action.RequestKey = action.queRequestAsync(action.WrapperId, armyId, GameState.selfUserId+"");
                
            if (action.RequestKey < 1)
            {
                action.processEventFailed();
                return false;
            }
            return true;
        }

        public override void eventFinish()
        {
            Log.e("Action_WRAPPER_ARMY_CANCEL FINISHED");
        }

        public override void eventFailed()
        {
            Log.e("Action_WRAPPER_ARMY_CANCEL FAILED");
        }
    }
}
