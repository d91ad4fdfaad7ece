/*
 * Queues a request to put an item into a slot of the player's own hero. It sends
 * GameState.selfHeroId and the item's server id as decimal text. If registration fails, or the
 * request key is below 1, code -2 is reported and create returns false. Both callbacks only log.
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
	public class Action_WRAPPER_HERO_PLACE_ITEM_TO_SLOT : AbstractAction
	{
		internal int itemServerId;
		public object LogDataToWiki {get; private set;}

		internal Action_WRAPPER_HERO_PLACE_ITEM_TO_SLOT(int itemServerId) : base(702)
		{
			this.itemServerId = itemServerId;
		}

		public static bool create(int itemServerId)
		{
			AbstractAction action = new Action_WRAPPER_HERO_PLACE_ITEM_TO_SLOT(itemServerId);
			if (!action.registered)
			{
				action.processEventFailed(-2);
				return false;
			}
			// The hero id is read from GameState when create runs, not passed in by the caller.
			action.RequestKey = action.queRequestAsync(action.WrapperId, GameState.selfHeroId.ToString(), itemServerId.ToString(), null, null, null);
			if (action.RequestKey < 1)
			{
				action.processEventFailed(-2);
				return false;
			}
			return true;
		}

		public override void eventFinish()
		{
			Log.w("Action_WRAPPER_HERO_PLACE_ITEM_TO_SLOT finished");
		}

		public override void eventFailed()
		{
			Log.w("Action_WRAPPER_HERO_PLACE_ITEM_TO_SLOT failed");
		}
	}
}
