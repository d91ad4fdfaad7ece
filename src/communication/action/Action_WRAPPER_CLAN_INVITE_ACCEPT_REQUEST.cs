/*
 * Sends a clan id and a user id to the server. When the server confirms, it shows a localized
 * notice built from the stored user name. If registration fails, or the request key is below 1,
 * code -2 is reported and create returns false. eventFailed only logs.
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
	internal class Action_WRAPPER_CLAN_INVITE_ACCEPT_REQUEST : AbstractAction
	{
		private int clanId;

		private int userId;

		/// <summary>
		/// userName is never sent. It is kept only to fill the success message.
		/// </summary>
		private string userName;

		internal Action_WRAPPER_CLAN_INVITE_ACCEPT_REQUEST(int clanId, int userId, string userName) : base(158)
		{
			this.clanId = clanId;
			this.userId = userId;
			this.userName = userName;
		}

		public static bool create(int clanId, int userId, string userName)
		{
			AbstractAction action = new Action_WRAPPER_CLAN_INVITE_ACCEPT_REQUEST(clanId, userId, userName);
			if (!action.registered)
			{
				action.processEventFailed(-2);
				return false;
			}
			// Passes the literal 158, the same value given to the base constructor, in place of
			// WrapperId.
			action.RequestKey = action.queRequestAsync(158, clanId.ToString(), userId.ToString(), null, null, null);
			if (action.RequestKey < 1)
			{
				action.processEventFailed(-2);
				return false;
			}
			return true;
		}

		public override void eventFinish()
		{
			Log.e("Action_WRAPPER_CLAN_INVITE_ACCEPT_REQUEST FINISHED");
			// ACCEPT_IN_CLAN is used as a format string, and its {0} receives userName.
			Controls.get<NotificationControl>((global::UnityEngine.GameObject)null).SetMessage(string.Format(global::Localization.Get("ACCEPT_IN_CLAN"), userName), string.Empty).ShowControl();
		}

		public override void eventFailed()
		{
			Log.e("Action_WRAPPER_CLAN_INVITE_ACCEPT_REQUEST FAILED");
		}
	}
}
