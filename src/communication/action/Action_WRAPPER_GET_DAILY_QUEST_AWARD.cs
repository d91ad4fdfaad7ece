/*
 * Requests the award for a daily quest by id and plays a sound once the server confirms. If
 * registration fails, or the request key is below 1, code -2 is reported and create returns false.
 * Failures are only logged.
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
	public class Action_WRAPPER_GET_DAILY_QUEST_AWARD : AbstractAction
	{
		/// <summary>
		/// The -1 start value is always replaced, because the private constructor, the only way to
		/// build this action, assigns questId.
		/// </summary>
		private int questId = -1;

		private Action_WRAPPER_GET_DAILY_QUEST_AWARD(int questId) : base(711)
		{
			this.questId = questId;
		}

		public static bool create(int questId)
		{
			Action_WRAPPER_GET_DAILY_QUEST_AWARD action = new Action_WRAPPER_GET_DAILY_QUEST_AWARD(questId);
			if (!action.registered)
			{
				action.processEventFailed(-2);
				return false;
			}
			// Only the quest id is sent, as decimal text.
			action.RequestKey = action.queRequestAsync(action.WrapperId, questId.ToString(), null, null, null, null);
			if (action.RequestKey < 1)
			{
				action.processEventFailed(-2);
				return false;
			}
			return true;
		}

		public override void eventFinish()
		{
			// Plays sound 43, the same sound the quest reward action plays on success.
			SoundPlayerFunctions.PlaySound(43);
			Log.d("Action_WRAPPER_GET_DAILY_QUEST_AWARD");
		}

		public override void eventFailed()
		{
			Log.w("Action_WRAPPER_GET_DAILY_QUEST_AWARD");
		}
	}
}
