/*
 * Starts training troops in a city building. create queues building id, troop id, count and city
 * id, adding a fifth "for_gold" parameter only when paying with gold. After a successful queue it
 * raises a quest event. The constructor is private, so create is the only entry point. Finish
 * plays a sound chosen by the troop's FType.
 */
using synelix;
using dalbelix.data.model;
using dalbelix.quest;

namespace dalbelix.communication.action
{
    public class Action_WRAPPER_TROOP_START : AbstractAction
    {
        internal long cityBuildingId;
        internal int troopId;
        internal int count;
        internal int cityId;
        internal bool forGold;

        private Action_WRAPPER_TROOP_START(
          long cityBuildingId,
          int troopId,
          int count,
          int cityId,
          bool forGold)
          : base(100)
        {
            this.cityBuildingId = cityBuildingId;
            this.troopId = troopId;
            this.count = count;
            this.cityId = cityId;
            this.forGold = forGold;
        }

        public static bool create(
          long cityBuildingId,
          int troopId,
          int count,
          int cityId,
          bool forGold)
        {
            AbstractAction action = new Action_WRAPPER_TROOP_START(cityBuildingId, troopId, count, cityId, forGold);
            if (!action.registered)
            {
                action.processEventFailed();
                return false;
            }
            // The two branches differ only in the trailing "for_gold" marker. Without gold, the
            // request has four parameters.
            if (forGold)
            {
                action.RequestKey = action.queRequestAsync(action.WrapperId, cityBuildingId.ToString(), troopId.ToString(), count.ToString(), cityId.ToString(), "for_gold");
                if (action.RequestKey < 1)
                {
                    action.processEventFailed();
                    return false;
                }
            }
            else
            {
                action.RequestKey = action.queRequestAsync(action.WrapperId, cityBuildingId.ToString(), troopId.ToString(), count.ToString(), cityId.ToString());
                if (action.RequestKey < 1)
                {
                    action.processEventFailed();
                    return false;
                }
            }
            // The quest event is raised as soon as the request is queued, before any server
            // result, so it fires even if the action later fails.
            QuestHelper.generateQuestEvent(5, 5, troopId.ToString(), param5: cityId.ToString());
            return true;
        }

        public override void eventFinish()
        {
            // FType 10 selects sound 46; any other value selects sound 4.
            int fType = TroopHelper.getTroopById(troopId).FType;
            SoundPlayerFunctions.PlaySound(fType == 10 ? 46 : 4);
            Log.d("Action_WRAPPER_TROOP_START finished");
        }

        public override void eventFailed() => Log.w("Action_WRAPPER_TROOP_START failed");
    }
}
