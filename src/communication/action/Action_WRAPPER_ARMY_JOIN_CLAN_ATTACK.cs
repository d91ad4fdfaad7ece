/*
 * Joins an existing clan attack under wrapper id 1299, sending the city id, attack id and army
 * JSON as strings. A failed registration or a request key below 1 runs processEventFailed and
 * returns false. On success the march-out sound plays, and both outcomes write a Unity debug log.
 */
using UnityEngine;
using com.synelix.json;

namespace dalbelix.communication.action
{
    /// <summary>
    /// 1299 WRAPPER_ARMY_JOIN_CLAN_ATTACK
    /// </summary>
    public class Action_WRAPPER_ARMY_JOIN_CLAN_ATTACK : AbstractAction
    {
        internal int cityId;
        internal int attackId;
        internal JSONObject army;

        internal Action_WRAPPER_ARMY_JOIN_CLAN_ATTACK(int cityId, int attackId, JSONObject army)
            : base(1299)
        {
            this.cityId = cityId;
            this.attackId = attackId;
            this.army = army;
        }

        /// <summary>
        /// army must be non-null, because its ToString result is the third parameter.
        /// </summary>
        public static bool create(int cityId, int attackId, JSONObject army)
        {
            AbstractAction action = new Action_WRAPPER_ARMY_JOIN_CLAN_ATTACK(cityId, attackId, army);
            if (!action.registered)
            {
                action.processEventFailed();
                return false;
            }

            action.RequestKey = action.queRequestAsync(action.WrapperId,
                cityId + "",
                attackId + "",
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
            Debug.Log("Join to clan attack finish");

        }

        public override void eventFailed()
        {
            Debug.Log("Join to clan attack fail");
        }
    }
}
