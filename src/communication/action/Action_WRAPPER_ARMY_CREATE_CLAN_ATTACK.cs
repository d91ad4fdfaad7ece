/*
 * Starts a clan attack under wrapper id 129. It sends the origin, target, mission number and army
 * JSON as strings. On success, eventFinish plays the march-out sound and raises global quest event
 * 8 carrying the mission and origin. Quest progress therefore waits for the server's confirmation.
 * Failure does nothing beyond the base class's unregistering.
 */
using dalbelix.quest;
using com.synelix.json;
using UnityEngine;

namespace dalbelix.communication.action
{
    /// <summary>
    /// 129 WRAPPER_ARMY_CREATE_CLAN_ATTACK
    /// </summary>
    public class Action_WRAPPER_ARMY_CREATE_CLAN_ATTACK : AbstractAction
    {
        internal int from;
        internal int where;
        internal int mission;
        internal JSONObject army;

        internal Action_WRAPPER_ARMY_CREATE_CLAN_ATTACK(int from, int where, int mission, JSONObject army)
            : base(129)
        {
            this.from = from;
            this.where = where;
            this.mission = mission;
            this.army = army;
        }

        /// <summary>
        /// Returns false after running processEventFailed when registration fails or the key is
        /// below 1, and true otherwise; army must be non-null because its ToString result is sent.
        /// </summary>
        public static bool create(int from, int where, int mission, JSONObject army)
        {
            AbstractAction action = new Action_WRAPPER_ARMY_CREATE_CLAN_ATTACK(from, where, mission, army);
            if (!action.registered)
            {
                action.processEventFailed();
                return false;
            }
            action.RequestKey = action.queRequestAsync(action.WrapperId,
                from + "",
                where + "",
                mission + "",
                army.ToString());
            if (action.RequestKey < 1)
            {
                action.processEventFailed();
                return false;
            }
            return true;
        }

        public override void eventFinish()
        {
            SoundPlayerFunctions.PlaySound(hexSounds.Any_marchOut);
            QuestHelper.generateQuestEvent(QuestType.Global, 8, mission + "", from + "");
        }

        public override void eventFailed()
        {
        }
    }
}
