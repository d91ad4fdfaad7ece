/*
 * Queues a request that removes a user from a clan and can chain a second request afterwards.
 * create sends only the user id. clanId is stored so that eventFinish can queue
 * Action_WRAPPER_CLAN_ACCEPT_INVITE for that clan when the id is above 0. In create, neither false
 * branch calls processEventFailed; the caller sees only the false result.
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
	internal class Action_WRAPPER_CLAN_USER_EXCLUDE : AbstractAction
	{
		internal int userId;

		internal int clanId;

		public Action_WRAPPER_CLAN_USER_EXCLUDE(int userId, int clanId) : base(142)
		{
			this.userId = userId;
			this.clanId = clanId;
		}

		/// <summary>
		/// clanId defaults to 0, which makes eventFinish skip the follow-up request.
		/// </summary>
		public static bool create(int userId, int clanId = 0)
		{
			AbstractAction action = new Action_WRAPPER_CLAN_USER_EXCLUDE(userId, clanId);
			if (!action.registered)
			{
				return false;
			}
			action.RequestKey = action.queRequestAsync(action.WrapperId, userId.ToString(), null, null, null, null);
			if (action.RequestKey < 1)
			{
				return false;
			}
			return true;
		}

		public override void eventFinish()
		{
			Log.w("Action_WRAPPER_CLAN_USER_EXCLUDE FINISHED");
			// The info window is hidden only when the removed user is the player. The alliance
			// window below is hidden in every case.
			if (userId == GameState.selfUserId)
			{
				AllianceInfoControl allianceInfoControl = Controls.get<AllianceInfoControl>((global::UnityEngine.GameObject)null);
				allianceInfoControl.HideControl();
			}
			AllianceControl allianceControl = Controls.get<AllianceControl>((global::UnityEngine.GameObject)null);
			allianceControl.HideControl();
			// For example, create(userId, 12) removes the user and then queues an accept-invite
			// for clan 12, while create(userId) stops after hiding the windows.
			if (clanId > 0)
			{
				Action_WRAPPER_CLAN_ACCEPT_INVITE.create(clanId);
			}
		}

		public override void eventFailed()
		{
			Log.w("Action_WRAPPER_CLAN_USER_EXCLUDE", "Error for exclude userId: " + userId);
		}
	}
}
