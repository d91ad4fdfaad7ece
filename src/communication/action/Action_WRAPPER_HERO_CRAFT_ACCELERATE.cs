/*
 * Queues a request to speed up the timer on a hero crafting queue. create builds a JSON object
 * holding the timer id and time, and stores it on the action with the queue id. It then sends
 * queue id, JSON text and forGold. If registration fails, or the request key is below 1, code -2
 * is reported and create returns false. Both callbacks only log.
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
	public class Action_WRAPPER_HERO_CRAFT_ACCELERATE : AbstractAction
	{
		internal int queueId;

		internal global::com.synelix.json.JSONObject timerId;

		/// <summary>
		/// The constructor takes no forGold, so that value exists only in the outgoing request.
		/// </summary>
		private Action_WRAPPER_HERO_CRAFT_ACCELERATE(int queueId, global::com.synelix.json.JSONObject timerId) : base(705)
		{
			this.queueId = queueId;
			this.timerId = timerId;
		}

		/// <summary>
		/// time defaults to 0 and always goes into the payload.
		/// </summary>
		public static bool create(int queueId, int timerId, int forGold, int time = 0)
		{
			global::com.synelix.json.JSONObject jsonObject = new global::com.synelix.json.JSONObject();
			jsonObject.putInt("timer_id", timerId);
			jsonObject.putInt("time", time);
			AbstractAction action = new Action_WRAPPER_HERO_CRAFT_ACCELERATE(queueId, jsonObject);
			if (!action.registered)
			{
				action.processEventFailed(-2);
				return false;
			}
			// For example, create(5, 9, 1) sends "5", the JSON text holding timer_id 9 and time 0,
			// and "1".
			action.RequestKey = action.queRequestAsync(action.WrapperId, queueId.ToString(), jsonObject.ToString(), forGold.ToString(), null, null);
			if (action.RequestKey < 1)
			{
				action.processEventFailed(-2);
				return false;
			}
			return true;
		}

		public override void eventFinish()
		{
			Log.d("Action_WRAPPER_HERO_CRAFT_ACCELERATE finished");
		}

		public override void eventFailed()
		{
			Log.w("Action_WRAPPER_HERO_CRAFT_ACCELERATE failed");
		}
	}
}
