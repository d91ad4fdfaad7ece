/*
 * Queues a request to speed up a room queue timer. create wraps the timer id and time in a JSON
 * object and stores it with city id, queue id and forGold. It then sends them as string arguments.
 * If registration fails, or the request key is below 1, code -2 is reported and create returns
 * false. Both callbacks only log.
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
	public class Action_WRAPPER_ROOM_ACCELERATE : AbstractAction
	{
		internal int cityId;

		/// <summary>
		/// queueId is a long, unlike the int ids in the other accelerate actions, and is sent via
		/// long.ToString.
		/// </summary>
		internal long queueId;

		internal global::com.synelix.json.JSONObject timerId;

		internal int forGold;

		internal Action_WRAPPER_ROOM_ACCELERATE(int cityId, long queueId, global::com.synelix.json.JSONObject timerId, int forGold) : base(63)
		{
			this.cityId = cityId;
			this.queueId = queueId;
			this.timerId = timerId;
			this.forGold = forGold;
		}

		/// <summary>
		/// time defaults to 0 and always goes into the payload.
		/// </summary>
		public static bool create(int cityId, long queueId, int timerId, int forGold, int time = 0)
		{
			global::com.synelix.json.JSONObject jsonObject = new global::com.synelix.json.JSONObject();
			jsonObject.putInt("timer_id", timerId);
			jsonObject.putInt("time", time);
			AbstractAction action = new Action_WRAPPER_ROOM_ACCELERATE(cityId, queueId, jsonObject, forGold);
			if (!action.registered)
			{
				action.processEventFailed(-2);
				return false;
			}
			// The order is city id, queue id, JSON text, forGold; the fifth slot is null.
			action.RequestKey = action.queRequestAsync(action.WrapperId, cityId.ToString(), queueId.ToString(), jsonObject.ToString(), forGold.ToString(), null);
			if (action.RequestKey < 1)
			{
				action.processEventFailed(-2);
				return false;
			}
			return true;
		}

		public override void eventFinish()
		{
			Log.d("Action_WRAPPER_ROOM_ACCELERATE finished");
		}

		public override void eventFailed()
		{
			Log.d("Action_WRAPPER_ROOM_ACCELERATE failed");
		}
	}
}
