/*
 * Renames a clan under wrapper id 144, sending the clan id and the name encoded with
 * Base64WebSave. Success hides the rename dialog. On failure the stored error code picks the
 * warning: 92 shows the INCORRECT_USERNAME text, 93 shows the USERNAME_EXISTS text, and any other
 * code shows nothing.
 */
using dalbelix.components;
using dalbelix.ui.popups;
using synelix;

namespace dalbelix.communication.action
{
    /// <summary>
    /// 144 WRAPPER_CLAN_CHANGE_CLAN_NAME
    /// </summary>
    internal class Action_WRAPPER_CLAN_CHANGE_CLAN_NAME : AbstractAction
    {
        internal int clanId;
        internal string clanName;

        internal Action_WRAPPER_CLAN_CHANGE_CLAN_NAME(int clanId, string clanName)
            : base(144)
        {
            this.clanId = clanId;
            this.clanName = clanName;
        }
				
			/// <summary>
			/// A failed registration or a key below 1 runs processEventFailed and returns false, so
			/// eventFailed sees the code -2 set by default.
			/// </summary>
			public static bool create(int clanId, string clanName)
			{
				AbstractAction action = new Action_WRAPPER_CLAN_CHANGE_CLAN_NAME(clanId, clanName);
				if (!action.registered)
				{
					action.processEventFailed();
					return false;
				}
				action.RequestKey = action.queRequestAsync(action.WrapperId, 
					clanId+"",
					CryptoFunctionsHelper.Base64WebSave(clanName));
				if (action.RequestKey < 1)
				{
					action.processEventFailed();
					return false;
				}
				return true;
			}
		
        public override void eventFinish() {
			Log.d("Action_WRAPPER_CLAN_CHANGE_CLAN_NAME finished");

            Controls.get<ChangeAllianceNameControl>().HideControl();
        }

        public override void eventFailed() {
			Log.d("Action_WRAPPER_CLAN_CHANGE_CLAN_NAME failded");

            int errorCode = this.getErrorCode();

            switch (errorCode)
            {
                case 92: Controls.get<ChangeAllianceNameControl>().warningWrongName(Localization.Get("INCORRECT_USERNAME")); break;
                case 93: Controls.get<ChangeAllianceNameControl>().warningWrongName(Localization.Get("USERNAME_EXISTS")); break;
            }
        }
    }
}
