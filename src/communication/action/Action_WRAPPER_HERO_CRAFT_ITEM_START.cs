/*
 * Queues a request to start crafting an item for a hero, sending hero id and item id as decimal
 * text. If registration fails, or the request key is below 1, code -2 is reported and create
 * returns false. Both callbacks only log.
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
	public class Action_WRAPPER_HERO_CRAFT_ITEM_START : AbstractAction
	{
		internal int heroId;

		internal int itemId;

		internal Action_WRAPPER_HERO_CRAFT_ITEM_START(int heroId, int itemId) : base(700)
		{
			this.heroId = heroId;
			this.itemId = itemId;
		}

		public static bool create(int heroId, int itemId)
		{
			AbstractAction action = new Action_WRAPPER_HERO_CRAFT_ITEM_START(heroId, itemId);
			if (!action.registered)
			{
				action.processEventFailed(-2);
				return false;
			}
			// Passes the literal 700, the same value given to the base constructor, in place of
			// WrapperId.
			action.RequestKey = action.queRequestAsync(700, heroId.ToString(), itemId.ToString(), null, null, null);
			if (action.RequestKey < 1)
			{
				action.processEventFailed(-2);
				return false;
			}
			return true;
		}

		public override void eventFinish()
		{
			Log.d("Action_WRAPPER_HERO_CRAFT_ITEM_START finished");
		}

		/// <summary>
		/// The failure path logs at debug level, the same level as success.
		/// </summary>
		public override void eventFailed()
		{
			Log.d("Action_WRAPPER_HERO_CRAFT_ITEM_START failed");
		}
	}
}
