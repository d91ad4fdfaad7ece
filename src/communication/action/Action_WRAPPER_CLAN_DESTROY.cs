/*
 * Queues a request to disband the clan with the given id. When the server confirms, it closes the
 * alliance info and alliance windows and shows a localized success notice. If registration fails,
 * or the request key is below 1, failure code -2 is reported and create returns false. eventFailed
 * only logs.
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
	internal class Action_WRAPPER_CLAN_DESTROY : AbstractAction
	{
		internal int clanId;

		internal Action_WRAPPER_CLAN_DESTROY(int clanId) : base(141)
		{
			this.clanId = clanId;
		}

		public static bool create(int clanId)
		{
			AbstractAction action = new Action_WRAPPER_CLAN_DESTROY(clanId);
			if (!action.registered)
			{
				action.processEventFailed(-2);
				return false;
			}
			// Only the clan id is sent; the other four argument slots are null.
			action.RequestKey = action.queRequestAsync(action.WrapperId, clanId.ToString(), null, null, null, null);
			if (action.RequestKey < 1)
			{
				action.processEventFailed(-2);
				return false;
			}
			return true;
		}

		public override void eventFinish()
		{
			Log.e("Action_WRAPPER_CLAN_DESTROY FINISHED");
			AllianceInfoControl allianceInfoControl = Controls.get<AllianceInfoControl>((global::UnityEngine.GameObject)null);
			// Both alliance windows are hidden, info first, so neither stays open on the disbanded
			// clan.
			allianceInfoControl.HideControl();
			AllianceControl allianceControl = Controls.get<AllianceControl>((global::UnityEngine.GameObject)null);
			allianceControl.HideControl();
			Controls.get<NotificationControl>((global::UnityEngine.GameObject)null).SetMessage(global::Localization.Get("CLAN_DISBAND_SUCCESS"), string.Empty).ShowControl();
		}

		public override void eventFailed()
		{
			Log.e("Action_WRAPPER_CLAN_DESTROY FAILED");
		}
	}
}
