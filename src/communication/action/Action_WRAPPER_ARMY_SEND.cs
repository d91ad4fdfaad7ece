/*
 * Dispatches an army under wrapper id 120, sending the origin, target, mission and army JSON as
 * strings. On success the sound depends on the mission, and global quest event 5 is raised with
 * the mission and origin. Failure only logs. create returns false after processEventFailed if
 * registration fails or the request key is below 1.
 */
using dalbelix.quest;
using com.synelix.json;
using UnityEngine;

namespace dalbelix.communication.action
{
    /// <summary>
    /// 120 WRAPPER_ARMY_SEND
    /// </summary>
    public class Action_WRAPPER_ARMY_SEND : AbstractAction
    {
        internal int from;
        internal int where;
        internal int mission;
        internal JSONObject army;

        internal Action_WRAPPER_ARMY_SEND(int from, int where, int mission, JSONObject army)
            : base(120)
        {
            this.from = from;
            this.where = where;
            this.mission = mission;
            this.army = army;
        }

        public static bool create(int from, int where, int mission, JSONObject army)
        {
            AbstractAction action = new Action_WRAPPER_ARMY_SEND(from, where, mission, army);
            if (!action.registered)
            {
                action.processEventFailed();
                return false;
            }
            action.RequestKey = action.queRequestAsync(action.WrapperId,
                from+"",
                where+"",
                mission+"",
                army.ToString());
            if (action.RequestKey < 1)
            {
                action.processEventFailed();
                return false;
            }
            return true;
        }

        public override void eventFinish() {
            // Mission 5 picks the attack march-out sound; any other mission, for example 3, plays
            // Any_marchOut.
            SoundPlayerFunctions.PlaySound(mission==5 ? hexSounds.Any_attackArmyMarchOut : hexSounds.Any_marchOut);
            QuestHelper.generateQuestEvent(QuestType.Global, 5, mission + "", from + "");
            UnityEngine.Debug.LogError("Army send finished");
        }

        public override void eventFailed() {
            UnityEngine.Debug.LogError("Army send failed");
        }
    }
}
