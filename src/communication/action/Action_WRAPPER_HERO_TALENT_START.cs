/*
 * Queues a request to start a talent for the player's own hero. On success it shows a notification
 * with the talent's name and level, taken from static game data. If registration fails, or the
 * request key is below 1, code -2 is reported and create returns false. eventFailed only logs.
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
	public class Action_WRAPPER_HERO_TALENT_START : AbstractAction
	{
		internal int talentId;

		internal Action_WRAPPER_HERO_TALENT_START(int talentId) : base(701)
		{
			this.talentId = talentId;
		}

		public static bool create(int talentId)
		{
			AbstractAction action = new Action_WRAPPER_HERO_TALENT_START(talentId);
			if (!action.registered)
			{
				action.processEventFailed(-2);
				return false;
			}
			// Sends GameState.selfHeroId first, then the talent id.
			action.RequestKey = action.queRequestAsync(action.WrapperId, GameState.selfHeroId.ToString(), talentId.ToString(), null, null, null);
			if (action.RequestKey < 1)
			{
				action.processEventFailed(-2);
				return false;
			}
			return true;
		}

		public override void eventFinish()
		{
			// Looks up the static talent entry by the stored talentId to build the message.
			HeroTalentStatic heroTalentStatic = GameStateStatic.heroTalentStaticsDict[talentId];
			// The message is TALENT_FINISHED formatted with the talent name, a space, then the
			// level followed directly by the LVL text. For level 3, that gives formatted text + "
			// 3" + LVL.
			Controls.get<NotificationControl>((global::UnityEngine.GameObject)null).SetMessage(string.Format("{0} {1}{2}", string.Format(global::Localization.Get("TALENT_FINISHED"), heroTalentStatic.GetName()), heroTalentStatic.Level, global::Localization.Get("LVL")), string.Empty).ShowControl();
			Log.d("Action_WRAPPER_HERO_TALENT_START finished");
		}

		public override void eventFailed()
		{
			Log.w("Action_WRAPPER_HERO_TALENT_START failed");
		}
	}
}
