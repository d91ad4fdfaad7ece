/*
 * Orders an army back under wrapper id 121, sending only the army id as a string. A failed
 * registration or a request key below 1 runs the failure path and returns false. Both callbacks
 * log at Unity error level.
 */
using dalbelix.data;

namespace dalbelix.communication.action
{
    /// <summary>
    /// 121 WRAPPER_ARMY_RETURN
    /// </summary>
    public class Action_WRAPPER_ARMY_RETURN : AbstractAction
    {
       internal int armyId;

       /// <summary>
       /// Private, so create is the only way to build and send this action.
       /// </summary>
       private Action_WRAPPER_ARMY_RETURN(int armyId)
            : base(121)
        {
            this.armyId = armyId;
        }

       public static bool create(int armyId)
        {
            AbstractAction action = new Action_WRAPPER_ARMY_RETURN(armyId);
            if (!action.registered)
            {
                action.processEventFailed();
                return false;
            }
            action.RequestKey = action.queRequestAsync(action.WrapperId,
                armyId+"");
            if (action.RequestKey < 1)
            {
                action.processEventFailed();
                return false;
            }
            return true;
        }

        public override void eventFinish() {
            UnityEngine.Debug.LogError("Army event finish");
        }

        public override void eventFailed() {
            UnityEngine.Debug.LogError("Army event fail");
        }
    }
}
