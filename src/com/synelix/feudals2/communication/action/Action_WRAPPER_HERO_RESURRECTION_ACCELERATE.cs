/*
 * Queues a server request to speed up the timer of a hero's resurrection and logs the outcome.
 * create packs the timer id and time into a JSON object and stores it on the action. It then sends
 * the hero id, the JSON text and the forGold value as string arguments. If the action is not
 * registered, or the request key is below 1, it reports code -2 through processEventFailed and
 * returns false.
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

namespace com.synelix.feudals2.communication.action
{
	public class Action_WRAPPER_HERO_RESURRECTION_ACCELERATE : global::dalbelix.communication.action.AbstractAction
	{
		internal int heroId;

		/// <summary>
		/// Holds the JSON payload with timer_id and time, not a bare timer id.
		/// </summary>
		internal global::com.synelix.json.JSONObject timerId;

		internal int forGold;

		private Action_WRAPPER_HERO_RESURRECTION_ACCELERATE(int heroId, global::com.synelix.json.JSONObject timerId, int forGold) : base(709)
		{
			this.heroId = heroId;
			this.timerId = timerId;
			this.forGold = forGold;
		}

		/// <summary>
		/// time defaults to 0, so callers that leave it out still send a time entry of 0 in the
		/// payload.
		/// </summary>
		public static bool create(int heroId, int timerId, int forGold, int time = 0)
		{
			global::com.synelix.json.JSONObject payload = new global::com.synelix.json.JSONObject();
			payload.putInt("timer_id", timerId);
			payload.putInt("time", time);
			global::dalbelix.communication.action.AbstractAction action = new Action_WRAPPER_HERO_RESURRECTION_ACCELERATE(heroId, payload, forGold);
			if (!action.registered)
			{
				action.processEventFailed(-2);
				return false;
			}
			// Arguments are positional strings: hero id, payload text, forGold. The last two slots
			// are passed as null.
			action.RequestKey = action.queRequestAsync(action.WrapperId, heroId.ToString(), payload.ToString(), forGold.ToString(), null, null);
			if (action.RequestKey < 1)
			{
				action.processEventFailed(-2);
				return false;
			}
			return true;
		}

		public override void eventFinish()
		{
			global::synelix.Log.d("Action_WRAPPER_HERO_RESURRECTION_ACCELERATE", "Finished OK.");
		}

		public override void eventFailed()
		{
			global::synelix.Log.w("Action_WRAPPER_HERO_RESURRECTION_ACCELERATE", "Error.");
		}
	}
}
