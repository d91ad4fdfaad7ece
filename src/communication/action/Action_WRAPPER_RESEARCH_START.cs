/*
 * Queues a request to start a research in a building, sending building id, research id and the
 * player's current city id. If registration fails, or the request key is below 1, code -2 is
 * reported and create returns false. Both callbacks only log.
 */
using dalbelix.ui.popups;
using dalbelix.ui.alliance;
using dalbelix.data.mapper.map;
using dalbelix.data;
using dalbelix.data.model;
using dalbelix.ui;
using dalbelix.data.mapper;
using synelix;
using dalbelix.components;
using synelix.communication;

namespace dalbelix.communication.action
{
	public class Action_WRAPPER_RESEARCH_START : AbstractAction
	{
		internal int buildingId;

		/// <summary>
		/// Receives the researchId argument from create.
		/// </summary>
		internal int resId;

		private Action_WRAPPER_RESEARCH_START(int buildingId, int resId) : base(70)
		{
			this.buildingId = buildingId;
			this.resId = resId;
		}

		public static bool create(int buildingId, int researchId)
		{
			AbstractAction action = new Action_WRAPPER_RESEARCH_START(buildingId, researchId);
			if (!action.registered)
			{
				action.processEventFailed(-2);
				return false;
			}
			// The city id comes from GameState.selfCityId at call time, not from a parameter.
			action.RequestKey = action.queRequestAsync(action.WrapperId, buildingId.ToString(), researchId.ToString(), GameState.selfCityId.ToString(), null, null);
			if (action.RequestKey < 1)
			{
				action.processEventFailed(-2);
				return false;
			}
			return true;
		}

		public override void eventFinish()
		{
			Log.d("Action_WRAPPER_RESEARCH_START finished");
		}

		public override void eventFailed()
		{
			Log.d("Action_WRAPPER_RESEARCH_START failed");
		}
	}
}
