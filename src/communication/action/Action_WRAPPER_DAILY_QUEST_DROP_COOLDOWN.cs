/*
 * Queues a one-argument request that carries a daily-quest type number. If registration fails, or
 * the request key is below 1, code -2 is reported and create returns false. Both callbacks only
 * log, so this class changes no client state itself.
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
	public class Action_WRAPPER_DAILY_QUEST_DROP_COOLDOWN : AbstractAction
	{
		internal int dailyType;

		/// <summary>
		/// The private constructor means every instance comes from create.
		/// </summary>
		private Action_WRAPPER_DAILY_QUEST_DROP_COOLDOWN(int dailyType) : base(710)
		{
			this.dailyType = dailyType;
		}

		public static bool create(int dailyType)
		{
			AbstractAction action = new Action_WRAPPER_DAILY_QUEST_DROP_COOLDOWN(dailyType);
			if (!action.registered)
			{
				action.processEventFailed(-2);
				return false;
			}
			// dailyType is the only argument and is sent as decimal text; the other slots are
			// null.
			action.RequestKey = action.queRequestAsync(action.WrapperId, dailyType.ToString(), null, null, null, null);
			if (action.RequestKey < 1)
			{
				action.processEventFailed(-2);
				return false;
			}
			return true;
		}

		public override void eventFinish()
		{
			Log.d("Action_WRAPPER_DAILY_QUEST_DROP_COOLDOWN finished");
		}

		public override void eventFailed()
		{
			Log.w("Action_WRAPPER_DAILY_QUEST_DROP_COOLDOWN failed");
		}
	}
}
