/*
 * Asks the server to finish a science queue by sending its queue id as the only parameter. The
 * base constructor receives 85. Failure to register or queue runs processEventFailed and returns
 * false. On finish sound 5 plays; on failure the queue id is logged.
 */
using synelix;

namespace dalbelix.communication.action
{
    internal class Action_WRAPPER_SCIENCE_FINISH : AbstractAction
    {
        internal long queueId;

        internal Action_WRAPPER_SCIENCE_FINISH(long queueId)
          : base(85)
          => this.queueId = queueId;

        public static bool create(long queueId)
        {
            AbstractAction action = new Action_WRAPPER_SCIENCE_FINISH(queueId);
            if (!action.registered)
            {
                action.processEventFailed();
                return false;
            }
            action.RequestKey = action.queRequestAsync(action.WrapperId, queueId.ToString());
            if (action.RequestKey < 1)
            {
                action.processEventFailed();
                return false;
            }
            return true;
        }

        public override void eventFinish()
        {
            SoundPlayerFunctions.PlaySound(5);
            Log.d("Action_WRAPPER_SCIENCE_FINISH finished");
        }

        public override void eventFailed() => Log.w(nameof(Action_WRAPPER_SCIENCE_FINISH), "Error finishing scince queueId: " + queueId);
    }
}
