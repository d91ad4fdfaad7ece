/*
 * Queues a request carrying only a city id, for the room bonus activation. If registration fails,
 * or the request key is below 1, code -2 is reported and create returns false. Both callbacks only
 * log.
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
	public class Action_WRAPPER_ROOM_BONUS_ACTIVATE : AbstractAction
	{
		internal int cityId;

		internal Action_WRAPPER_ROOM_BONUS_ACTIVATE(int cityId) : base(64)
		{
			this.cityId = cityId;
		}

		public static bool create(int cityId)
		{
			AbstractAction action = new Action_WRAPPER_ROOM_BONUS_ACTIVATE(cityId);
			if (!action.registered)
			{
				action.processEventFailed(-2);
				return false;
			}
			// The city id is the only argument, sent as decimal text.
			action.RequestKey = action.queRequestAsync(action.WrapperId, cityId.ToString(), null, null, null, null);
			if (action.RequestKey < 1)
			{
				action.processEventFailed(-2);
				return false;
			}
			return true;
		}

		public override void eventFinish()
		{
			Log.d("Action_WRAPPER_ROOM_BONUS_ACTIVATE finished");
		}

		public override void eventFailed()
		{
			Log.d("Action_WRAPPER_ROOM_BONUS_ACTIVATE failed");
		}
	}
}
