/*
 * Uses a premium item, optionally several at once, with extra string data. create wraps the data
 * string and count in a JSON object and queues it with item id and city id. On finish, the item is
 * looked up, related dialogs are closed, and after the tutorial a success notification may be
 * shown. A random teleport used on the map also returns the view to the own city. On failure, a
 * random teleport shows an assistant warning.
 */
using synelix;
using com.synelix.json;
using CielaSpike;
using dalbelix.components;
using dalbelix.controllers;
using dalbelix.data;
using dalbelix.data.model;
using dalbelix.quest;
using dalbelix.ui.alliance;
using dalbelix.ui.army;
using dalbelix.ui.multi_use_premium_item;
using dalbelix.ui.player_profile;
using dalbelix.ui.popups;
using dalbelix.ui.treasury;

namespace dalbelix.communication.action
{
    internal class Action_WRAPPER_USER_USE_PREMIUM_ITEM : AbstractAction
    {
        internal int premId;
        internal int cityId;
        internal int count;
        internal JSONObject data;

        internal Action_WRAPPER_USER_USE_PREMIUM_ITEM(
          int premId,
          int cityId,
          JSONObject data,
          int count)
          : base(34)
        {
            this.premId = premId;
            this.cityId = cityId;
            this.data = data;
            this.count = count;
        }

        public static bool create(
          int premId,
          int cityId,
          string data = "",
          int count = 1)
        {
            // With the defaults, this is data "" and count 1, and both keys are always sent.
            JSONObject data1 = new JSONObject();
            data1.putString("data", data);
            data1.putInt("count", count);
            AbstractAction action = new Action_WRAPPER_USER_USE_PREMIUM_ITEM(premId, cityId, data1, count);
            if (!action.registered)
            {
                action.processEventFailed();
                return false;
            }
            action.RequestKey = action.queRequestAsync(action.WrapperId, premId.ToString(), cityId.ToString(), data1.ToString());
            if (action.RequestKey < 1)
            {
                action.processEventFailed();
                return false;
            }
            return true;
        }

        public override void eventFinish()
        {
            // Looked up first, so an unknown premId throws KeyNotFoundException before any dialog
            // is hidden.
            PremiumItems premiumItem = GameStateStatic.premiumItemsDict[premId];
            // These three dialogs are hidden on every finish, even during the tutorial.
            Controls.get<MultiUsePremiumItem>(null).HideControl();
            Controls.get<UserProfileChangeNameControl>(null).HideControl();
            Controls.get<BuyOrUsePremiumItemControl>(null).HideControl();
            // While the tutorial is unfinished, no teleport handling and no notification happen.
            if (!QuestHelper.isTutorialFinished())
                return;
            // An item whose id equals Defaults.PremiumItems.Id gets no further handling after the
            // dialogs close.
            if (premiumItem.Id != Defaults.PremiumItems.Id)
            {
                TreasureControl control1 = Controls.get<TreasureControl>(null);
                UserProfileControl control2 = Controls.get<UserProfileControl>(null);
                ArmySendControl control3 = Controls.get<ArmySendControl>(null);
                AllianceAttackDetailsControl detailsControl = Controls.get<AllianceAttackDetailsControl>(null);
                // This branch runs only on the map when the item is the random teleport. It hides
                // the treasure dialog and shows the own city in Normal mode. The inner mode check
                // repeats the outer one.
                if (GameController.CurrentMode == GameMode.Map && premiumItem.Id == CommonConstants.PremiumItem.TELEPORT_TYPE_RANDOM)
                {
                    control1.HideControl();
                    if (GameController.CurrentMode == GameMode.Map)
                        GameController.ShowCity(GameState.selfCityId, CityMode.Normal);
                }
                // Hero premium packs produce no notification.
                if (premiumItem.IsHeroPremiumPack()) return;
                string str = Localization.Get("PREMIUM_ITEM_SUCCESS_USE") + " " + premiumItem.GetName();
                // Example: with count 3, the text ends in " (x 3)". A count of 1 adds nothing.
                if (count > 1)
                    str = str + " (x " + count + ")";
                // Both branches show the same notification, so it appears whether or not one of
                // these four controls is active.
                if (control1.isActiveAndEnabled || control2.isActiveAndEnabled || control3.isActiveAndEnabled || detailsControl.isActiveAndEnabled)
                {
                    Controls.get<NotificationControl>(null).SetMessage(str, string.Empty).ShowControl();
                    return;
                }
                Controls.get<NotificationControl>(null).SetMessage(str, string.Empty).ShowControl();
            }
        }

        public override void eventFailed()
        {
            // Only the random teleport gets a dialog, built from the CANT_TELEPORT_INCOMING_ATTACK
            // text and an OK label. Every failure is also logged.
            if (premId == CommonConstants.PremiumItem.TELEPORT_TYPE_RANDOM)
                Controls.get<AssistantSmallControl>().Set(1, Localization.Get("CANT_TELEPORT_INCOMING_ATTACK"), Localization.Get("OK")).ShowControl();
            Log.d("Action_WRAPPER_USER_BUY_PREMIUM_ITEM FAIL");
        }
    }
}
