/*
 * Queues a request that changes a clan member's rang, sending clan id, user id and rang as decimal
 * text. Once the server confirms, it closes the squad control's dialog window. If registration
 * fails, or the request key is below 1, code -2 is reported and create returns false.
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
	internal class Action_WRAPPER_CLAN_SET_ROLE : AbstractAction
	{
		private int clanId;

		private int userId;

		private int rang;

		internal Action_WRAPPER_CLAN_SET_ROLE(int clanId, int userId, int rang) : base(149)
		{
			this.clanId = clanId;
			this.userId = userId;
			this.rang = rang;
		}

		public static bool create(int clanId, int userId, int rang)
		{
			AbstractAction action = new Action_WRAPPER_CLAN_SET_ROLE(clanId, userId, rang);
			if (!action.registered)
			{
				action.processEventFailed(-2);
				return false;
			}
			// Passes the literal 149, the same value given to the base constructor, in place of
			// WrapperId.
			action.RequestKey = action.queRequestAsync(149, clanId.ToString(), userId.ToString(), rang.ToString(), null, null);
			if (action.RequestKey < 1)
			{
				action.processEventFailed(-2);
				return false;
			}
			return true;
		}

		public override void eventFinish()
		{
			AllianceSquadControl allianceSquadControl = Controls.get<AllianceSquadControl>((global::UnityEngine.GameObject)null);
			// Only the dialog is closed; the squad control itself stays visible.
			allianceSquadControl.HideDialogWindow();
		}

		/// <summary>
		/// On failure the dialog stays open, and nothing is logged or shown.
		/// </summary>
		public override void eventFailed()
		{
		}
	}
}
