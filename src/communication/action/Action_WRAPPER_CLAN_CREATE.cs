/*
 * Sends a request to create a clan and drives the alliance-creation UI from the server's answer.
 * create encodes the name and description with the web-safe Base64 helper before queueing them,
 * along with the avatar number. On success, eventFinish closes the creation control, reloads daily
 * quests and shows a notification naming the clan. On failure, eventFailed turns error codes 92
 * and 93 into warnings on the name field; any other code is only logged.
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
	public class Action_WRAPPER_CLAN_CREATE : AbstractAction
	{
		internal string clanName;

		internal string description;

		internal int avatar;

		/// <summary>
		/// create is the path shown that builds this action, checks registration and queues the
		/// request.
		/// </summary>
		internal Action_WRAPPER_CLAN_CREATE(string clanName, string description, int avatar) : base(140)
		{
			this.clanName = clanName;
			this.description = description;
			this.avatar = avatar;
		}

		public static bool create(string clanName, string description, int avatar)
		{
			AbstractAction action = new Action_WRAPPER_CLAN_CREATE(clanName, description, avatar);
			if (!action.registered)
			{
				action.processEventFailed(-2);
				return false;
			}
			// clanName and description go out encoded. The avatar goes out as plain decimal text,
			// so 3 is sent as "3".
			action.RequestKey = action.queRequestAsync(action.WrapperId, CryptoFunctionsHelper.Base64WebSave(clanName), CryptoFunctionsHelper.Base64WebSave(description), avatar.ToString(), null, null);
			if (action.RequestKey < 1)
			{
				action.processEventFailed(-2);
				return false;
			}
			return true;
		}

		public override void eventFinish()
		{
			Log.d("Create clan: " + clanName);
			AllianceCreateControl allianceCreateControl = Controls.get<AllianceCreateControl>((global::UnityEngine.GameObject)null);
			allianceCreateControl.HideControl();
			// Daily quests are reloaded only after the server confirms the clan was created.
			UserDailyQuestHelper.getUserDailyQuests(2, false);
			// The message is the localized prefix, a space, then the clan name, for example prefix
			// + " " + "Wolves".
			Controls.get<NotificationControl>((global::UnityEngine.GameObject)null).SetMessage(string.Format("{0} {1}", global::Localization.Get("YOU_HAVE_JUST_CREATE_ALLIANCE"), clanName), string.Empty).ShowControl();
		}

		public override void eventFailed()
		{
			Log.d("Create clan error: " + getErrorCode());
			// getErrorCode is read again for the switch. Codes other than 92 and 93 end after the
			// log line above, with no UI change.
			switch (getErrorCode())
			{
			case 92:
			{
				AllianceCreateControl allianceCreateControl2 = Controls.get<AllianceCreateControl>((global::UnityEngine.GameObject)null);
				// Code 92 puts the localized INCORRECT_USERNAME text on the name field of the
				// creation control.
				allianceCreateControl2.warningWrongName(global::Localization.Get("INCORRECT_USERNAME"));
				break;
			}
			case 93:
			{
				AllianceCreateControl allianceCreateControl = Controls.get<AllianceCreateControl>((global::UnityEngine.GameObject)null);
				// Code 93 puts the localized USERNAME_EXISTS text on the same field.
				allianceCreateControl.warningWrongName(global::Localization.Get("USERNAME_EXISTS"));
				break;
			}
			}
		}
	}
}
