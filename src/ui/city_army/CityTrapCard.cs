/*
 * Card for one trap in the city's trap grid: SetTrap stores the city troop row, looks up its
 * static troop and sets the icon, and the label getters and the disband button read those stored
 * values.
 */
using UnityEngine;

using dalbelix.components;
using dalbelix.components.sound;

using dalbelix.data;
using dalbelix.data.model;
using com.synelix.json;
using dalbelix.ui.popups;

namespace dalbelix.ui.city_army {
    public class CityTrapCard : Control {
        [SerializeField]
        UISprite spriteUnitImage;

        /// <summary>
        /// These hold Defaults values until SetTrap replaces them.
        /// </summary>
        Troop _troop = Defaults.Troop;
        CityTroop _cityTroop = Defaults.CityTroop;

        public override ControlType getType() {
            return ControlType.SliderCard;
        }

        public CityTrapCard SetTrap(CityTroop cityTroop) {
            _cityTroop = cityTroop;
            _troop = TroopHelper.getTroopById(cityTroop.TroopId);
            KHAWUIHelper.setControlImage(spriteUnitImage, _troop.GetImageIcon());
            return this;
        }

        string getNameLabelText(ManagedLabel mLabel) {
            // The labels get null instead of a name or count for a row whose Id is below 1.
            if(_cityTroop.Id < 1)
                return null;
            return _troop.GetName();
        }
        
        string getCountLabelText(ManagedLabel mLabel) {
            if(_cityTroop.Id < 1)
                return null;
            return DALBELIXHelper.getFormattedNumber(_cityTroop.TroopCount);
        }

        bool disbandButtonClick(UnityEngine.GameObject go) {
            // Requests disbanding this single trap row with its whole count, using the same dialog
            // action as the disband-all traps button of CityArmyControl.
            JSONArray troopsTrapsArray = new JSONArray();
            JSONObject unit = new JSONObject();
            unit.putInt("troop_id", _cityTroop.TroopId);
            unit.putInt("count", _cityTroop.TroopCount);
            troopsTrapsArray.pushObject(unit);
            Controls.get<AssistantSmallControl>().Set(2, Localization.Get("WARNING_DISBAND_TRAP"), Localization.Get("DEMOUNT"), null).SetAction(8, CityId, troopsTrapsArray).ShowControl();
            return true;
        }
    }
}
