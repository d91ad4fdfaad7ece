/*
 * Accepts a clan invitation under wrapper id 150, sending the clan id. On success it reloads the
 * player's alliance daily quests through UserDailyQuestHelper. Failure does nothing beyond the
 * base class's unregistering.
 */
using dalbelix.data;
using UnityEngine;
using dalbelix.controllers;
using dalbelix.components;

namespace dalbelix.communication.action
{
    /// <summary>
    /// 150 WRAPPER_CLAN_ACCEPT_INVITE
    /// </summary>
    public class Action_WRAPPER_CLAN_ACCEPT_INVITE : AbstractAction
    {
        private int clanId;

        internal Action_WRAPPER_CLAN_ACCEPT_INVITE(int clanId) : base(150)
        {
            this.clanId = clanId;
        }

        public static bool create(int clanId)
        {
            AbstractAction action = new Action_WRAPPER_CLAN_ACCEPT_INVITE(clanId);
            if (!action.registered)
            {
                action.processEventFailed();
                return false;
            }
            // Uses the literal 150, equal to the value passed to the base constructor; a key below
            // 1 runs the failure path.
            action.RequestKey = action.queRequestAsync(150,
                clanId + "");
            if (action.RequestKey < 1)
            {
                action.processEventFailed();
                return false;
            }
            return true;
        }

        public override void eventFinish()
        {
            UserDailyQuestHelper.getUserDailyQuests(DailyQuestFilterValue.Alliance, false);
        }

        public override void eventFailed()
        {   
        }
    }
}
