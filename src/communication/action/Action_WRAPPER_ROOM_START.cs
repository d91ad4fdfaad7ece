/*
 * Queues a request to start a room in a city, sending city id, room id, type and forGold as
 * decimal text. Plays a sound on success; failure does nothing. The key checks follow the same
 * pattern as the prisoner hero actions, as noted in create.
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
	public class Action_WRAPPER_ROOM_START : AbstractAction
	{
		internal int cityId;

		internal int roomId;

		internal int type;

		internal int forGold;

		internal Action_WRAPPER_ROOM_START(int cityId, int roomId, int type, int forGold) : base(60)
		{
			this.cityId = cityId;
			this.roomId = roomId;
			this.type = type;
			this.forGold = forGold;
		}

		public static bool create(int cityId, int roomId, int type, int forGold)
		{
			AbstractAction action = new Action_WRAPPER_ROOM_START(cityId, roomId, type, forGold);
			if (!action.registered)
			{
				// Registration failure returns false without calling processEventFailed.
				return false;
			}
			action.RequestKey = action.queRequestAsync(action.WrapperId, cityId.ToString(), roomId.ToString(), type.ToString(), forGold.ToString(), null);
			// Only a negative key reports failure. The return is true only for keys above 0, so a
			// key of 0 gives false silently.
			if (action.RequestKey < 0)
			{
				action.processEventFailed(-2);
			}
			return action.RequestKey > 0;
		}

		public override void eventFinish()
		{
			// Plays sound 38 when the server confirms the start.
			SoundPlayerFunctions.PlaySound(38);
		}

		public override void eventFailed()
		{
		}
	}
}
