/*
 * Asks the server to accelerate clanmates' queues in one batch. create turns each help record into
 * a JSON object with user_id and queue_id, collects them in an array and queues it as the only
 * non-null parameter. Registration and queueing failures run processEventFailed and return false.
 */
using System.Collections.Generic;
using synelix;
using com.synelix.json;
using dalbelix.data;
using dalbelix.data.model;

namespace dalbelix.communication.action
{
    class Action_WRAPPER_SCIENCE_ACCELERATE_CLANMATE : AbstractAction
    {
        internal Action_WRAPPER_SCIENCE_ACCELERATE_CLANMATE() : base(84) { }

        public static bool create(List<ClanMateHelpRecord> helpQueues)
        {
            JSONArray data = new JSONArray();
            {
                // An empty list still produces an empty array, and that is sent.
                foreach (var record in helpQueues)
                {
                    JSONObject obj = new JSONObject();
                    obj.putInt("user_id", record.userId);
                    obj.putInt("queue_id", record.queueId);
                    data.pushObject(obj);
                }
            }
            AbstractAction action = new Action_WRAPPER_SCIENCE_ACCELERATE_CLANMATE();
            if (!action.registered)
            {
                action.processEventFailed();
                return false;
            }
            action.RequestKey = action.queRequestAsync(action.WrapperId, data.ToString(), null, null, null);
            if (action.RequestKey < 1)
            {
                action.processEventFailed();
                return false;
            }
            return true;
        }

        public override void eventFinish()
        {
            Log.e("Action_WRAPPER_SCIENCE_ACCELERATE_CLANMATE FINISHED");
            // Both finish and failure issue the same follow-up wrapper request 2195 with the own
            // clan id, so that request goes out whatever the outcome.
            WrapperHelper.wrapperRequest(2195, GameState.selfClanId.ToString());
        }

        public override void eventFailed()
        {
            Log.e("Action_WRAPPER_SCIENCE_ACCELERATE_CLANMATE FAILED");
            WrapperHelper.wrapperRequest(2195, GameState.selfClanId.ToString());
        }
    }
}
