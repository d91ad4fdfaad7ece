/*
 * Hands clan leadership to another user under wrapper id 143, sending that user's id. On success
 * it closes the alliance squad dialog and requests fresh ClanMember data for the player's own
 * clan. Failure only logs.
 */
using dalbelix.components;
using dalbelix.controllers;
using dalbelix.data;
using dalbelix.ui.alliance;
using UnityEngine;
using synelix;

namespace dalbelix.communication.action
{
    /// <summary>
    /// 143 WRAPPER_CLAN_CHANGE_LEADER
    /// </summary>
    internal class Action_WRAPPER_CLAN_CHANGE_LEADER : AbstractAction
    {
        internal int userId;

        internal Action_WRAPPER_CLAN_CHANGE_LEADER(int userId) : base(143)
        {
            this.userId = userId;
        }

        /// <summary>
        /// Returns false after processEventFailed when registration fails or the key is below 1,
        /// and true otherwise.
        /// </summary>
        public static bool create(int userId)
        {
            AbstractAction action = new Action_WRAPPER_CLAN_CHANGE_LEADER(userId);
            if (!action.registered)
            {
                action.processEventFailed();
                return false;
            }
            action.RequestKey = action.queRequestAsync(action.WrapperId,
                userId + "");
            if (action.RequestKey < 1)
            {
                action.processEventFailed();
                return false;
            }
            return true;
        }

        public override void eventFinish()
        {
            Log.d("Action_WRAPPER_CLAN_CHANGE_LEADER finished");

            Controls.get<AllianceSquadControl>().HideDialogWindow();
            MyConn.GetData(DALBELIXDataSources.ClanMember, GameState.selfClanId);
        }

        public override void eventFailed()
        {
            Log.d("Action_WRAPPER_CLAN_CHANGE_LEADER failded");
        }
    }
}
