/*
 * Queues a hero-crafting request that carries a hero id and a material id as decimal text. If
 * registration fails, or the request key is below 1, code -2 is reported and create returns false.
 * Both callbacks only log.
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
	public class Action_WRAPPER_HERO_CRAFT_MATERIAL : AbstractAction
	{
		internal int heroId;

		internal int itemId;

		/// <summary>
		/// The second value is stored in a field named itemId even when it comes from create's
		/// newMaterialId.
		/// </summary>
		internal Action_WRAPPER_HERO_CRAFT_MATERIAL(int heroId, int itemId) : base(706)
		{
			this.heroId = heroId;
			this.itemId = itemId;
		}

		public static bool create(int heroId, int newMaterialId)
		{
			AbstractAction action = new Action_WRAPPER_HERO_CRAFT_MATERIAL(heroId, newMaterialId);
			if (!action.registered)
			{
				action.processEventFailed(-2);
				return false;
			}
			// Passes the literal 706, the same value given to the base constructor, in place of
			// WrapperId.
			action.RequestKey = action.queRequestAsync(706, heroId.ToString(), newMaterialId.ToString(), null, null, null);
			if (action.RequestKey < 1)
			{
				action.processEventFailed(-2);
				return false;
			}
			return true;
		}

		public override void eventFinish()
		{
			Log.d("Action_WRAPPER_HERO_CRAFT_MATERIAL finished");
		}

		public override void eventFailed()
		{
			Log.d("Action_WRAPPER_HERO_CRAFT_MATERIAL failed");
		}
	}
}
