/*
 * Queues a request to release a hero from the player's prison, sending only the hero id. After
 * either outcome it reloads the prison's hero list for GameState.selfCityId. On success it also
 * shows an assistant message with the stored hero name.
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
	public class Action_WRAPPER_HERO_RELEASE : AbstractAction
	{
		internal int heroId;

		/// <summary>
		/// heroName is never sent; it only fills the YOU_RELEASED_THE_HERO_FROM_PRISON message.
		/// </summary>
		internal string heroName;

		private Action_WRAPPER_HERO_RELEASE(int heroId, string heroName) : base(708)
		{
			this.heroId = heroId;
			this.heroName = heroName;
		}

		public static bool create(int heroId, string heroName)
		{
			AbstractAction action = new Action_WRAPPER_HERO_RELEASE(heroId, heroName);
			if (!action.registered)
			{
				// Registration failure returns false without calling processEventFailed.
				return false;
			}
			action.RequestKey = action.queRequestAsync(action.WrapperId, heroId.ToString(), null, null, null, null);
			// Only a negative key triggers the failure report. The return is true only for keys
			// above 0, so a key of 0 gives false silently.
			if (action.RequestKey < 0)
			{
				action.processEventFailed(-2);
			}
			return action.RequestKey > 0;
		}

		public override void eventFinish()
		{
			Log.d("Action_WRAPPER_HERO_RELEASE", "Finished OK.");
			MyConn.GetHeroUserListByPrisonCityId(GameState.selfCityId);
			Controls.get<AssistantSmallControl>((global::UnityEngine.GameObject)null).Set(1, string.Format(global::Localization.Get("YOU_RELEASED_THE_HERO_FROM_PRISON"), heroName), global::Localization.Get("OK"), null).ShowControl();
		}

		public override void eventFailed()
		{
			// The prison list is refreshed on failure too, before the warning is logged.
			MyConn.GetHeroUserListByPrisonCityId(GameState.selfCityId);
			Log.w("Action_WRAPPER_HERO_RELEASE", "Error.");
		}
	}
}
