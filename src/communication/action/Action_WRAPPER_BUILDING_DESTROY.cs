/*
 * Four building actions: immediate destroy under wrapper id 54, start of demolition under 56,
 * finishing a queue entry under 500 and starting construction under 50. Each create registers the
 * action and sends its ids as strings, but they differ on failure. The destroy and
 * start-construction variants return false on a failed registration without calling
 * processEventFailed; the other two run it. Finishing and starting construction play sounds on
 * success.
 */
using dalbelix.data;

namespace dalbelix.communication.action {
    /// <summary>
    /// 54 WRAPPER_BUILDING_DESTROY
    /// </summary>
    public class Action_WRAPPER_BUILDING_DESTROY : AbstractAction {
        internal int cityId;
		internal int buildingId;

		/// <summary>
		/// Public, unlike most actions here, so other code can construct one, which registers it
		/// without sending anything.
		/// </summary>
		public Action_WRAPPER_BUILDING_DESTROY(int cityId, int buildingId)
			: base(54)
		{
			this.cityId = cityId;
			this.buildingId = buildingId;
		}

        /// <summary>
        /// Neither failure branch calls processEventFailed, so eventFailed runs only if
        /// processEventFailed is called elsewhere, such as by the send callback on a negative id.
        /// </summary>
        public static bool create(int cityId, int buildingId)
        {
            AbstractAction action = new Action_WRAPPER_BUILDING_DESTROY(cityId, buildingId);
            if (!action.registered)
            {
                return false;
            }

            action.RequestKey = action.queRequestAsync(action.WrapperId,
				cityId.ToString(),
				buildingId.ToString());
            if (action.RequestKey < 1)
            {
                return false;
            }
            return true;
        }
				
        public override void eventFinish() {
			synelix.Log.d("Action_WRAPPER_BUILDING_DESTROY finished");
        }

        public override void eventFailed() {
			// Logs the city and building ids so the failed destroy can be identified.
			synelix.Log.w("Action_WRAPPER_BUILDING_DESTROY", "Error build in city: "+cityId+" building id: "+buildingId);
        }
    }

    /// <summary>
    /// 56 WRAPPER_BUILDING_DESTROY_START
    /// </summary>
    public class Action_WRAPPER_BUILDING_DESTROY_START : AbstractAction {
        internal int city;
		internal int buildingId;
		
		Action_WRAPPER_BUILDING_DESTROY_START(int city, int buildingId)
            : base(56)
        {
            this.city = city;
			this.buildingId = buildingId;
        }
				
			/// <summary>
			/// Sends the city and building ids; a failed registration or a key below 1 runs
			/// processEventFailed before returning false.
			/// </summary>
			public static bool create(int city, int buildingId) {
			AbstractAction action = new Action_WRAPPER_BUILDING_DESTROY_START(city, buildingId);
			if (!action.registered)
			{
				action.processEventFailed();
				return false;
			}
							
			action.RequestKey = action.queRequestAsync(action.WrapperId, 
				city+"",
				buildingId+"");
			if (action.RequestKey < 1)
			{
				action.processEventFailed();
				return false;
			}
			return true;
		}
		
        public override void eventFinish() {
			synelix.Log.w("Action_WRAPPER_BUILDING_DESTROY_FINISH", "Error destroy in city: "+city+" building id: "+buildingId);
        }

        public override void eventFailed() {
			synelix.Log.w("Action_WRAPPER_BUILDING_DESTROY_START", "Error destroy in city: "+city+" building id: "+buildingId);
        }
    }

    /// <summary>
    /// 500 WRAPPER_BUILDING_FINISH
    /// </summary>
    public class Action_WRAPPER_BUILDING_FINISH : AbstractAction {		
		/// <summary>
		/// Sent together with the player's own city id, not a city passed in by the caller.
		/// </summary>
		internal long queueId;

		internal Action_WRAPPER_BUILDING_FINISH(long queueId)
            : base(500)
        {
            this.queueId = queueId;
        }

        /// <summary>
        /// A failed registration or a key below 1 runs processEventFailed and returns false.
        /// </summary>
        public static bool create(long queueId) {
			AbstractAction action = new Action_WRAPPER_BUILDING_FINISH(queueId);
			if (!action.registered)
			{
				action.processEventFailed();
				return false;
			}

			action.RequestKey = action.queRequestAsync(action.WrapperId, 
				queueId+"",
				GameState.selfCityId+"");
			if (action.RequestKey < 1)
			{
				action.processEventFailed();
				return false;
			}
			return true;
		}

        public override void eventFinish() {
			// The completion sound plays only after the server confirms, not when create returns
			// true.
			SoundPlayerFunctions.PlaySound(hexSounds.Any_constructionComplete);
			synelix.Log.d("Action_WRAPPER_BUILDING_FINISH finished");
        }

        public override void eventFailed() {
			synelix.Log.d("Action_WRAPPER_BUILDING_FINISH failed");
        }
    }

    /// <summary>
    /// 50 WRAPPER_BUILDING_START
    /// </summary>
    public class Action_WRAPPER_BUILDING_START : AbstractAction {
        internal int city;
		internal int buildingId;
		internal int position;
		internal bool forGold;
		internal bool paidQueue;
		
		private Action_WRAPPER_BUILDING_START(int city, int buildingId, int position, bool forGold, bool paidQueue)
            : base(50)
        {
            this.city = city;
			this.buildingId = buildingId;
			this.position = position;
			this.forGold = forGold;
			this.paidQueue = paidQueue;
        }
				
		public static bool create(int city, int buildingId, int position, bool forGold, bool paidQueue = false)
        {
            AbstractAction action = new Action_WRAPPER_BUILDING_START(city, buildingId, position, forGold, paidQueue);
            if (!action.registered)
            {
                // Returns false on a failed registration without running the failure path.
                return false;
            }
			// The two flags travel as one JSON object in the fourth parameter, as the booleans
			// for_money and queue.
			com.synelix.json.JSONObject extra = new com.synelix.json.JSONObject();
			extra.putBool("for_money", forGold);
			extra.putBool("queue", paidQueue);
			action.RequestKey = action.queRequestAsync(action.WrapperId, 
				city+"",
				buildingId+"",
				position+"", 
				extra.ToString());
			// Only negative keys run the failure path. For example, key 5 returns true, key 0
			// returns false with no callback, and key -1 runs eventFailed and then returns false.
			if (action.RequestKey < 0)
			{
				action.processEventFailed();
			}
			return action.RequestKey > 0;
		}
		
        public override void eventFinish() {
			SoundPlayerFunctions.PlaySound(hexSounds.Any_constructionStart);
			synelix.Log.d("Action_WRAPPER_BUILDING_START finished");
        }

        public override void eventFailed() {
			// Includes every request field so the failed attempt can be identified from the log.
			synelix.Log.w("Action_WRAPPER_BUILDING_START", "Error build in city: "+city+" at position: "+position+" building id: "+buildingId+" for gold: "+forGold);
        }
    }
}
