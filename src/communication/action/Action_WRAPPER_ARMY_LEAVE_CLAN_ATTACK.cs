/*
 * Withdraws an army from a clan attack under wrapper id 1300, sending the army id and the player's
 * own city id. premId is not sent; it is kept so that eventFinish can name the premium item in the
 * success message. On success, a positive ResultDelayReduce bonus leads to the city view when the
 * map is active. Otherwise a notification names the item used.
 */
using dalbelix.components;
using dalbelix.controllers;
using dalbelix.data;
using dalbelix.data.model;
using dalbelix.ui.popups;
using UnityEngine;

namespace dalbelix.communication.action
{
    /// <summary>
    /// 1300 WRAPPER_ARMY_LEAVE_CLAN_ATTACK
    /// </summary>
    public class Action_WRAPPER_ARMY_LEAVE_CLAN_ATTACK : AbstractAction
    {
        internal int premId;
        internal string armyId;

        internal Action_WRAPPER_ARMY_LEAVE_CLAN_ATTACK(int premId, string armyId)
            : base(1300)
        {
            this.premId = premId;
            this.armyId = armyId;
        }

        public static bool create(int premId, string armyId)
        {
            AbstractAction action = new Action_WRAPPER_ARMY_LEAVE_CLAN_ATTACK(premId, armyId);
            if (!action.registered)
            {
                action.processEventFailed();
                return false;
            }
            action.RequestKey = action.queRequestAsync(action.WrapperId,
                armyId,
                GameState.selfCityId + "");
            if (action.RequestKey < 1)
            {
                action.processEventFailed();
                return false;
            }
            return true;
        }

        public override void eventFinish()
        {
            // Any positive bonus amount takes this branch, and inside it nothing happens unless
            // the game is in map mode.
            if (Bonus.getBonusAmountByType(BonusOperation.ResultDelayReduce, true) > 0f)
            {
                if (GameController.CurrentMode == GameMode.Map)
                {
                    GameController.ShowCity(GameState.selfCityId, CityMode.Normal);
                }
            }
            else
            {
                NotificationControl nc = Controls.get<NotificationControl>();
                // Indexes premiumItemsDict with premId, so premId must be present there when this
                // branch runs.
                nc.SetMessage(Localization.Get("PREMIUM_ITEM_SUCCESS_USE") + " " + GameStateStatic.premiumItemsDict[premId].GetName(), string.Empty).ShowControl();
            }
            Debug.Log("Leave clan attack finish");

        }

        public override void eventFailed()
        {
            Debug.Log("Leave clan attack fail");
        }
    }
}
