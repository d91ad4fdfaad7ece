/*
 * Shows one troop stack of a city as a slider card. SetTroop resolves the troop type from the
 * stack's TroopId, sets its icon and research level, and caches them so the label getters can read
 * that state later. The disband button packs the stack into a JSON array and passes it, with the
 * DISBAND_TROOPS action and CityId, to a small assistant popup.
 */
using com.synelix.json;

using dalbelix.data;
using dalbelix.components;
using dalbelix.data.model;
using dalbelix.ui.popups;
using UnityEngine;


namespace dalbelix.ui.city_army
{
    public class CityTroopCard : Control
    {
        [SerializeField]
        private UISprite spriteUnitImage;
        [SerializeField]
        private GameObject goLvlPanel;

        /// <summary>
        /// These start from the Defaults objects so the label getters have something to read before
        /// SetTroop is called; SetTroop later derives _troop and _level from the city troop.
        /// </summary>
        private CityTroop _cityTroop = Defaults.CityTroop;
        private Troop _troop = Defaults.Troop;
        private int _level = 0;

        public override ControlType getType()
        {
            return ControlType.SliderCard;
        }

        public CityTroopCard SetTroop(CityTroop cityTroop)
        {
            _cityTroop = cityTroop; _troop = TroopHelper.getTroopById(_cityTroop.TroopId);
            KHAWUIHelper.setControlImage(spriteUnitImage, _troop.GetImageIcon());

            // The level comes from research on the troop type, not from the stack itself. At level
            // 0 the level panel is hidden, so the troop shows no level badge.
            _level = ResearchHelper.GetUnitLevel(_cityTroop.TroopId);
            if (_level > 0)
            {
                goLvlPanel.SetActive(true);
            }
            else
            {
                goLvlPanel.SetActive(false);
            }

            return this;
        }

        private string getNameLabelText(ManagedLabel mLabel)
        {
            // Every label getter returns null for a city troop whose Id is below 1.
            if (_cityTroop.Id < 1) return null;
            return _troop.GetName();
        }

        private string getLvlLabelText(ManagedLabel mLabel)
        {
            if (_cityTroop.Id < 1) return null;
            // For example, level 2 gives "2 " followed by the localized LVL text.
            return _level + " " + Localization.Get("LVL");
        }

        private string getCountLabelText(ManagedLabel mLabel)
        {
            if (_cityTroop.Id < 1) return null;
            return _cityTroop.TroopCount.getFormattedNumber();
        }

        private bool disbandButtonClick(GameObject go)
        {
            // The popup receives an array with a single entry holding the stack's full TroopCount.
            // Disbanding therefore covers the whole stack, never part of it.
            JSONArray jArray = new JSONArray();
            JSONObject unitObj = new JSONObject();
            unitObj.putInt("troop_id", _cityTroop.TroopId);
            unitObj.putInt("count", _cityTroop.TroopCount);
            jArray.pushObject(unitObj);
            Controls.get<AssistantSmallControl>().Set(2, Localization.Get("WARNING_DISBAND_TROOP"), Localization.Get("DISSOLVE")).SetAction((int)AssistantSmallControlActionTypes.DISBAND_TROOPS, CityId, jArray).ShowControl();
            return true;
        }
    }
}
