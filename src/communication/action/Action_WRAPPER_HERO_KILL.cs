/*
 * Queues a request carrying a prisoner hero's id; the success text is YOU_GIBBETED_THE_HERO. After
 * either outcome it reloads the list of heroes held in the player's city prison. On success it
 * also shows an assistant message with the stored hero name. The key checks differ from most
 * actions here, as noted in create.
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
	public class Action_WRAPPER_HERO_KILL : AbstractAction
	{
		internal int heroId;

		/// <summary>
		/// heroName is never sent; it only fills the success message.
		/// </summary>
		internal string heroName;

		private Action_WRAPPER_HERO_KILL(int heroId, string heroName) : base(707)
		{
			this.heroId = heroId;
			this.heroName = heroName;
		}

		public static bool create(int heroId, string heroName)
		{
			AbstractAction action = new Action_WRAPPER_HERO_KILL(heroId, heroName);
			// Registration failure returns false without reporting through processEventFailed.
			if (!action.registered)
			{
				return false;
			}
			action.RequestKey = action.queRequestAsync(action.WrapperId, heroId.ToString(), null, null, null, null);
			// Only a negative key reports failure. The result is true only for keys above 0, so a
			// key of 0 returns false with no failure report.
			if (action.RequestKey < 0)
			{
				action.processEventFailed(-2);
			}
			return action.RequestKey > 0;
		}

		public override void eventFinish()
		{
			Log.d("Action_WRAPPER_HERO_KILL", "Finished OK.");
			MyConn.GetHeroUserListByPrisonCityId(GameState.selfCityId);
			Controls.get<AssistantSmallControl>((global::UnityEngine.GameObject)null).Set(1, string.Format(global::Localization.Get("YOU_GIBBETED_THE_HERO"), heroName), global::Localization.Get("OK"), null).ShowControl();
		}

		public override void eventFailed()
		{
			// The prison list is reloaded on failure too, so the shown list is refreshed after
			// either outcome.
			MyConn.GetHeroUserListByPrisonCityId(GameState.selfCityId);
			Log.w("Action_WRAPPER_HERO_KILL", "Error.");
		}
	}
}
