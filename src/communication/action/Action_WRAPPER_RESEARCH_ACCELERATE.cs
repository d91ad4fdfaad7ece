/*
 * Queues a request to speed up a research timer in a city. create wraps the timer id and time in a
 * JSON object and stores it with city id, research id and forGold. It then sends them in that
 * order. If registration fails, or the request key is below 1, code -2 is reported and create
 * returns false. Both callbacks only log.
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
	public class Action_WRAPPER_RESEARCH_ACCELERATE : AbstractAction
	{
		internal int cityId;

		internal int researchId;

		/// <summary>
		/// Holds the JSON payload with timer_id and time, not a bare timer id.
		/// </summary>
		internal global::com.synelix.json.JSONObject timerId;

		internal int forGold;

		internal Action_WRAPPER_RESEARCH_ACCELERATE(int cityId, int researchId, global::com.synelix.json.JSONObject timerId, int forGold) : base(71)
		{
			this.cityId = cityId;
			this.researchId = researchId;
			this.timerId = timerId;
			this.forGold = forGold;
		}

		/// <summary>
		/// time defaults to 0, and that value still goes into the payload.
		/// </summary>
		public static bool create(int cityId, int researchId, int timerId, int forGold, int time = 0)
		{
			global::com.synelix.json.JSONObject jsonObject = new global::com.synelix.json.JSONObject();
			jsonObject.putInt("timer_id", timerId);
			jsonObject.putInt("time", time);
			AbstractAction action = new Action_WRAPPER_RESEARCH_ACCELERATE(cityId, researchId, jsonObject, forGold);
			if (!action.registered)
			{
				action.processEventFailed(-2);
				return false;
			}
			// For example, create(4, 17, 9, 1) sends "4", "17", the JSON text holding timer_id 9
			// and time 0, and "1".
			action.RequestKey = action.queRequestAsync(action.WrapperId, cityId.ToString(), researchId.ToString(), jsonObject.ToString(), forGold.ToString(), null);
			if (action.RequestKey < 1)
			{
				action.processEventFailed(-2);
				return false;
			}
			return true;
		}

		public override void eventFinish()
		{
			Log.d("Action_WRAPPER_RESEARCH_ACCELERATE finished");
		}

		public override void eventFailed()
		{
			Log.d("Action_WRAPPER_RESEARCH_ACCELERATE failed");
		}
	}
}
