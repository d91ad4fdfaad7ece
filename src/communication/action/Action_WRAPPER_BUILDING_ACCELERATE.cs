/*
 * Three actions that speed up building timers: construction under wrapper id 55, demolition under
 * 57 and restoration under 58. Each create builds a JSON object of timer_id and time and registers
 * the action. It then sends the city id, a queue or building id, that JSON and the gold value as
 * four strings. A failed registration or a request key below 1 runs processEventFailed and returns
 * false. Only the construction action logs its outcome.
 */
namespace dalbelix.communication.action
{
    /// <summary>
    /// 55 WRAPPER_BUILDING_ACCELERATE
    /// </summary>
    public class Action_WRAPPER_BUILDING_ACCELERATE : AbstractAction
    {
        internal int cityId;
        internal long queueId;
        /// <summary>
        /// Holds the JSON object of timer_id and time built in create, not a plain timer id.
        /// </summary>
        internal com.synelix.json.JSONObject timerId;
        internal int forGold;

        internal Action_WRAPPER_BUILDING_ACCELERATE(int cityId, long queueId, com.synelix.json.JSONObject timerId, int forGold)
            : base(55)
        {
            this.cityId = cityId;
            this.queueId = queueId;
            this.timerId = timerId;
            this.forGold = forGold;
        }

        /// <summary>
        /// Example: cityId 4, queueId 90, timerId 2 and forGold 1 send "4", "90", the JSON of
        /// timer_id 2 with time 0, and "1"; time defaults to 0 when omitted.
        /// </summary>
        public static bool create(int cityId, long queueId, int timerId, int forGold, int time = 0) {
            com.synelix.json.JSONObject s = new com.synelix.json.JSONObject();
            s.putInt("timer_id", timerId);           
            s.putInt("time", time);
            AbstractAction action = new Action_WRAPPER_BUILDING_ACCELERATE(cityId, queueId, s, forGold);
            if (!action.registered)
            {
                action.processEventFailed();
                return false;
            }
            // A key of 0 or below means the request was not queued, which includes the case where
            // no session wrapper id exists yet.
            action.RequestKey = action.queRequestAsync(action.WrapperId, 
                cityId+"",
                queueId+"",
                s.ToString(),
                forGold+"");
            if (action.RequestKey < 1)
            {
                action.processEventFailed();
                return false;
            }
            return true;
        }

        public override void eventFinish() {
            synelix.Log.d("Action_WRAPPER_BUILDING_ACCELERATE finished");
        }

        public override void eventFailed() {
            synelix.Log.d("Action_WRAPPER_BUILDING_ACCELERATE failed");
        }
    }

	/// <summary>
	/// 57 WRAPPER_BUILDING_DESTROY_ACCELERATE
	/// </summary>
	public class Action_WRAPPER_BUILDING_DESTROY_ACCELERATE : AbstractAction
	{
		internal int cityId;
		internal long queueId;
		internal com.synelix.json.JSONObject timerId;
		internal int forGold;

		internal Action_WRAPPER_BUILDING_DESTROY_ACCELERATE(int cityId, long queueId, com.synelix.json.JSONObject timerId, int forGold)
			: base(57)
		{
			this.cityId = cityId;
			this.queueId = queueId;
			this.timerId = timerId;
			this.forGold = forGold;
		}

		/// <summary>
		/// Same parameter layout as the construction acceleration, only under wrapper id 57; both
		/// callbacks are empty.
		/// </summary>
		public static bool create(int cityId, long queueId, int timerId, int forGold, int time = 0) {
			com.synelix.json.JSONObject s = new com.synelix.json.JSONObject();
			s.putInt("timer_id", timerId);
			s.putInt("time", time);
			AbstractAction action = new Action_WRAPPER_BUILDING_DESTROY_ACCELERATE(cityId, queueId, s, forGold);
			if (!action.registered)
			{
				action.processEventFailed();
				return false;
			}
			action.RequestKey = action.queRequestAsync(action.WrapperId, 
				cityId+"",
				queueId+"",
				s.ToString(),
				forGold+"");
			if (action.RequestKey < 1)
			{
				action.processEventFailed();
				return false;
			}
			return true;
		}

		public override void eventFinish() {
		}

		public override void eventFailed() {
		}
	}

	/// <summary>
	/// 58 WRAPPER_BUILDING_RESTORE_ACCELERATE
	/// </summary>
	public class Action_WRAPPER_BUILDING_RESTORE_ACCELERATE : AbstractAction
	{
		internal int cityId;
		/// <summary>
		/// Identifies a building rather than a queue entry and is sent in the second slot, where
		/// the other two classes send a queue id.
		/// </summary>
		internal long buildingId;
		internal com.synelix.json.JSONObject timerId;
		internal int forGold;

		Action_WRAPPER_BUILDING_RESTORE_ACCELERATE(int cityId, long buildingId, com.synelix.json.JSONObject timerId, int forGold)
			: base(58)
		{
			this.cityId = cityId;
			this.buildingId = buildingId;
			this.timerId = timerId;
			this.forGold = forGold;
		}

		/// <summary>
		/// Same flow as the other two; the constructor has no modifier and so is private, making
		/// this the only way to create the action.
		/// </summary>
		public static bool create(int cityId, long buildingId, int timerId, int forGold, int time = 0) {
			com.synelix.json.JSONObject s = new com.synelix.json.JSONObject();
			s.putInt("timer_id", timerId);
			s.putInt("time", time);
			AbstractAction action = new Action_WRAPPER_BUILDING_RESTORE_ACCELERATE(cityId, buildingId, s, forGold);
			if (!action.registered)
			{
				action.processEventFailed();
				return false;
			}
			action.RequestKey = action.queRequestAsync(action.WrapperId, 
				cityId+"",
				buildingId+"",
				s.ToString(),
				forGold+"");
			if (action.RequestKey < 1)
			{
				action.processEventFailed();
				return false;
			}
			return true;
		}

		public override void eventFinish() {
		}

		public override void eventFailed() {
		}
	}
}
