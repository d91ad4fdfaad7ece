/*
 * Helps clanmates' building queues under wrapper id 59 by sending one JSON array. Each element
 * holds a user_id and queue_id taken from a ClanMateHelpRecord. The array is built before
 * registering, so an empty list still sends an empty array. Whether the request succeeds or fails,
 * the action then issues wrapper request 2195 with the player's clan id.
 */
using dalbelix.components;
using dalbelix.controllers;
using dalbelix.data;
using dalbelix.data.model;
using UnityEngine;

namespace dalbelix.communication.action
{
    /// <summary>
    /// 59 WRAPPER_BUILDING_ACCELERATE_CLANMATE
    /// </summary>
    internal class Action_WRAPPER_BUILDING_ACCELERATE_CLANMATE : AbstractAction
    {
        internal Action_WRAPPER_BUILDING_ACCELERATE_CLANMATE()
            : base(59)
        {
        }

        /// <summary>
        /// helpQueues must be non-null, because the loop enumerates it before anything else runs.
        /// </summary>
        public static bool create(System.Collections.Generic.List<ClanMateHelpRecord> helpQueues)
        {
            com.synelix.json.JSONArray helpQueueArray = new com.synelix.json.JSONArray();
            foreach (var v in helpQueues)
            {
                com.synelix.json.JSONObject obj = new com.synelix.json.JSONObject();
                obj.putInt("user_id", v.userId);
                obj.putInt("queue_id", v.queueId);
                helpQueueArray.pushObject(obj);
            }
            
            AbstractAction action = new Action_WRAPPER_BUILDING_ACCELERATE_CLANMATE();
            if (!action.registered)
            {
                action.processEventFailed();
                return false;
            }
            
            // The whole array travels as a single string parameter.
            action.RequestKey = action.queRequestAsync(action.WrapperId, 
                helpQueueArray.ToString());
            if (action.RequestKey < 1)
            {
                action.processEventFailed();
                return false;
            }            
            return true;
        }

        public override void eventFinish()
        {
            synelix.Log.e("Action_WRAPPER_BUILDING_ACCELERATE_CLANMATE FINISHED");

            WrapperHelper.wrapperRequest(2195, GameState.selfClanId + "");
        }

        public override void eventFailed()
        {
            synelix.Log.e("Action_WRAPPER_BUILDING_ACCELERATE_CLANMATE FAILED");
            
            WrapperHelper.wrapperRequest(2195, GameState.selfClanId + "");
        }
    }
}
