/*
 * Requests the reward for a user quest, sending the quest id and the player's current city id. If
 * registration fails, or the request key is below 1, code -2 is reported and create returns false.
 * On success it plays a sound; failure is only logged.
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
	internal class Action_WRAPPER_QUEST_GET_REWARD : AbstractAction
	{
		internal int userQuestId;

		internal Action_WRAPPER_QUEST_GET_REWARD(int userQuestId) : base(230)
		{
			this.userQuestId = userQuestId;
		}

		public static bool create(int userQuestId)
		{
			AbstractAction action = new Action_WRAPPER_QUEST_GET_REWARD(userQuestId);
			if (!action.registered)
			{
				action.processEventFailed(-2);
				return false;
			}
			// GameState.selfCityId is read at call time and sent as the second argument.
			action.RequestKey = action.queRequestAsync(action.WrapperId, userQuestId.ToString(), GameState.selfCityId.ToString(), null, null, null);
			if (action.RequestKey < 1)
			{
				action.processEventFailed(-2);
				return false;
			}
			return true;
		}

		public override void eventFinish()
		{
			// Plays sound 43, the same sound the daily quest award action plays.
			SoundPlayerFunctions.PlaySound(43);
			Log.d("Action_WRAPPER_QUEST_GET_REWARD FINISHED");
		}

		public override void eventFailed()
		{
			Log.d("Action_WRAPPER_QUEST_GET_REWARD FAIL");
		}
	}
}
