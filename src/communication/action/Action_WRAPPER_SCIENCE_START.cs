/*
 * Starts learning a science in a city building. The request carries the building id, science id
 * and forGold, plus the current city id read from GameState.selfCityId rather than passed by the
 * caller. The base constructor receives 80, and failure to register or queue runs
 * processEventFailed and returns false. Finish plays sound 37; failure logs the science and
 * building ids.
 */
using synelix;
using dalbelix.data;

namespace dalbelix.communication.action
{
    internal class Action_WRAPPER_SCIENCE_START : AbstractAction
    {
        internal int cityBuildingId;
        internal int scienceId;
        internal int forGold;

        internal Action_WRAPPER_SCIENCE_START(int cityBuildingId, int scienceId, int forGold)
          : base(80)
        {
            this.cityBuildingId = cityBuildingId;
            this.scienceId = scienceId;
            this.forGold = forGold;
        }

        public static bool create(int cityBuildingId, int scienceId, int forGold)
        {
            AbstractAction action = new Action_WRAPPER_SCIENCE_START(cityBuildingId, scienceId, forGold);
            if (!action.registered)
            {
                action.processEventFailed();
                return false;
            }
            // The city id comes from global state when the request is queued, so it reflects
            // whichever city is selected at that moment.
            action.RequestKey = action.queRequestAsync(action.WrapperId, cityBuildingId.ToString(), scienceId.ToString(), forGold.ToString(), GameState.selfCityId.ToString());
            if (action.RequestKey < 1)
            {
                action.processEventFailed();
                return false;
            }
            return true;
        }

        public override void eventFinish()
        {
            SoundPlayerFunctions.PlaySound(37);
            Log.d("Action_WRAPPER_SCIENCE_START finished");
        }

        public override void eventFailed() => Log.w(nameof(Action_WRAPPER_SCIENCE_START), "Error learning scince: " + scienceId + " cityBuilding id: " + cityBuildingId);
    }
}
