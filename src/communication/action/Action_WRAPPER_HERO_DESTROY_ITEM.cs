/*
 * Queues a request to destroy an item of the player's own hero. The hero id is taken from
 * GameState, so only the item id is a parameter. If registration fails, or the request key is
 * below 1, code -2 is reported and create returns false. Both callbacks only log.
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
	public class Action_WRAPPER_HERO_DESTROY_ITEM : AbstractAction
	{
		internal int itemId;

		internal Action_WRAPPER_HERO_DESTROY_ITEM(int itemId) : base(704)
		{
			this.itemId = itemId;
		}

		public static bool create(int itemId)
		{
			AbstractAction action = new Action_WRAPPER_HERO_DESTROY_ITEM(itemId);
			if (!action.registered)
			{
				action.processEventFailed(-2);
				return false;
			}
			// GameState.selfHeroId is read when create runs, so the request targets the player's
			// current hero.
			action.RequestKey = action.queRequestAsync(action.WrapperId, GameState.selfHeroId.ToString(), itemId.ToString(), null, null, null);
			if (action.RequestKey < 1)
			{
				action.processEventFailed(-2);
				return false;
			}
			return true;
		}

		public override void eventFinish()
		{
			Log.w("Action_WRAPPER_HERO_DESTROY_ITEM finished");
		}

		public override void eventFailed()
		{
			Log.w("Action_WRAPPER_HERO_DESTROY_ITEM failed");
		}
	}
}
