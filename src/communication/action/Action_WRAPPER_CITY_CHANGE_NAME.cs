/*
 * Renames a city under wrapper id 42. create sends the city id and the new name passed through
 * CryptoFunctionsHelper.Base64WebSave. It runs the failure path when registration fails or the key
 * is below 1. On success the rename dialog closes and a localized notification shows the new name.
 * On failure the stored error code decides whether the dialog shows a warning.
 */
using UnityEngine;

using dalbelix.ui.city_profile;

using synelix;

using dalbelix.data;
using dalbelix.components;
using dalbelix.ui.popups;

namespace dalbelix.communication.action
{
    /// <summary>
    /// 42 WRAPPER_CITY_CHANGE_NAME
    /// </summary>
    internal class Action_WRAPPER_CITY_CHANGE_NAME : AbstractAction
    {
        internal int    cityId;
        internal string newCityName;
	
	    internal Action_WRAPPER_CITY_CHANGE_NAME(int cityId, string newCityName)
	        : base(42) {
            this.newCityName = newCityName;
            this.cityId      = cityId;
        }
	
        public static bool create(int cityId, string newCityName)
        {
            AbstractAction action = new Action_WRAPPER_CITY_CHANGE_NAME(cityId, newCityName);
            if (!action.registered)
            {
                action.processEventFailed();
                return false;
            }
            action.RequestKey = action.queRequestAsync(action.WrapperId, 
                                           cityId + "", 
                                            CryptoFunctionsHelper.Base64WebSave(newCityName));
            if (action.RequestKey < 1)
            {
                action.processEventFailed();
                return false;
            }
            return true;
        }


        public override void eventFinish() 
        {
            Controls.get<CityChangeNameControl>().HideControl();
            Controls.get<NotificationControl>().SetMessage(string.Format(Localization.Get("CITY_NAME_CHANGED"),newCityName), string.Empty).ShowControl();
        }

        public override void eventFailed() 
        {
            Log.e("Action_WRAPPER_CITY_CHANGE_NAME failed change name to : "+newCityName);
            int errorCode = this.getErrorCode();

            // Only code 10 shows a warning in the dialog, reusing the USERNAME_EXISTS text; other
            // codes, such as -2 from a missing event_id or a failed send, are only logged.
            switch (errorCode)
            {
                case 10: Controls.get<CityChangeNameControl>().warningWrongName(Localization.Get("USERNAME_EXISTS")); break;
            }
        }

    }
}
