/*
 * Queues a request to empty a slot of the player's own hero. It sends GameState.selfHeroId and the
 * slot id as decimal text. If registration fails, or the request key is below 1, code -2 is
 * reported and create returns false. Both callbacks only log.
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
	public class Action_WRAPPER_HERO_REMOVE_ITEM_FROM_SLOT : AbstractAction
	{
		internal int slotId;

		internal Action_WRAPPER_HERO_REMOVE_ITEM_FROM_SLOT(int slotId) : base(703)
		{
			this.slotId = slotId;
		}

		public static bool create(int slotId)
		{
			AbstractAction action = new Action_WRAPPER_HERO_REMOVE_ITEM_FROM_SLOT(slotId);
			if (!action.registered)
			{
				action.processEventFailed(-2);
				return false;
			}
			// The hero id comes from GameState at call time; only the slot id is a parameter.
			action.RequestKey = action.queRequestAsync(action.WrapperId, GameState.selfHeroId.ToString(), slotId.ToString(), null, null, null);
			if (action.RequestKey < 1)
			{
				action.processEventFailed(-2);
				return false;
			}
			return true;
		}

		public override void eventFinish()
		{
			Log.w("Action_WRAPPER_HERO_REMOVE_ITEM_FROM_SLOT finished");
		}

		public override void eventFailed()
		{
			Log.w("Action_WRAPPER_HERO_REMOVE_ITEM_FROM_SLOT failed");
		}
	}
}
