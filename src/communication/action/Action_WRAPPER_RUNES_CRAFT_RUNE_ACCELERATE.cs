/*
 * Queues a request to speed up a rune crafting queue timer. create builds a JSON object with
 * timer_id and time, and stores it with the queue id and forGold. It then sends queue id, JSON
 * text and forGold as string arguments. If registration fails, or the request key is below 1, code
 * -2 is reported through processEventFailed and create returns false. Both callbacks only log,
 * with a tag and a message.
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
	public class Action_WRAPPER_RUNES_CRAFT_RUNE_ACCELERATE : global::dalbelix.communication.action.AbstractAction
	{
		internal int queueId;

		/// <summary>
		/// Holds the JSON payload with timer_id and time, not a bare timer id.
		/// </summary>
		internal global::com.synelix.json.JSONObject timerId;

		internal int forGold;

		private Action_WRAPPER_RUNES_CRAFT_RUNE_ACCELERATE(int queueId, global::com.synelix.json.JSONObject timerId, int forGold) : base(812)
		{
			this.queueId = queueId;
			this.timerId = timerId;
			this.forGold = forGold;
		}

		/// <summary>
		/// time defaults to 0, so the payload always carries a time entry.
		/// </summary>
		public static bool create(int queueId, int timerId, int forGold, int time = 0)
		{
			global::com.synelix.json.JSONObject jSONObject = new global::com.synelix.json.JSONObject();
			jSONObject.putInt("timer_id", timerId);
			jSONObject.putInt("time", time);
			global::dalbelix.communication.action.AbstractAction abstractAction = new Action_WRAPPER_RUNES_CRAFT_RUNE_ACCELERATE(queueId, jSONObject, forGold);
			if (!abstractAction.registered)
			{
				abstractAction.processEventFailed(-2);
				return false;
			}
			// For example, create(7, 9, 1) sends "7", the JSON text holding timer_id 9 and time 0,
			// and "1"; the last two slots are null.
			abstractAction.RequestKey = abstractAction.queRequestAsync(abstractAction.WrapperId, queueId.ToString(), jSONObject.ToString(), forGold.ToString(), null, null);
			if (abstractAction.RequestKey < 1)
			{
				abstractAction.processEventFailed(-2);
				return false;
			}
			return true;
		}

		public override void eventFinish()
		{
			global::synelix.Log.d("Action_WRAPPER_RUNES_CRAFT_RUNE_ACCELERATE", "Finished OK.");
		}

		public override void eventFailed()
		{
			global::synelix.Log.w("Action_WRAPPER_RUNES_CRAFT_RUNE_ACCELERATE", "Error.");
		}
	}
}
