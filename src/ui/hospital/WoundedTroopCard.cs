/*
 * One row of the hospital list. It holds a HospitalTroop, lets the player choose with a slider how
 * many of its units to heal, and shows the chosen and remaining counts. SetParentControl and
 * SetHospitalTroop prepare the row. Each slider change recomputes the selection and asks the
 * parent window to rebuild its totals.
 */
using UnityEngine;
using dalbelix.data.model;
using dalbelix.data;
using dalbelix.communication.steps;
using dalbelix.communication.action;
using dalbelix.ui.building_info;
using dalbelix.ui.hospital;
using dalbelix.components;

namespace dalbelix.ui.hospital
{
    public class WoundedTroopCard : Control
    {
        [SerializeField] ManagedLabel lblTroopNameLabel;
        [SerializeField] ManagedLabel lblTroopsAllCountLabel;
        [SerializeField] ManagedLabel lblTroopsCountLabel;
        [SerializeField] UISprite spriteTroopImage;
        [SerializeField] GameObject goSlider;

        HospitalTroop _hospitalTroop;

        int _maxUnitCount;
        int _currentUnitCount;

        Control parentControl;

        public override ControlType getType()
        {
            return ControlType.SliderCard;
        }

        /// <summary>
        /// Resets the selection and the slider to zero and takes the wounded count as the maximum.
        /// It also loads the name and icon from the troop definition for TroopId.
        /// </summary>
        public WoundedTroopCard SetHospitalTroop(HospitalTroop hospitalTroop)
        {
            _hospitalTroop = hospitalTroop;
            _currentUnitCount = 0;
            _maxUnitCount = _hospitalTroop.TroopCount;
            goSlider.GetComponent<UISlider>().value = 0;
            lblTroopNameLabel.setServerString(GameStateStatic.troopsDict[_hospitalTroop.TroopId].Name);
            spriteTroopImage.setControlImage(GameStateStatic.troopsDict[_hospitalTroop.TroopId].GetImageIcon());

            return this;
        }

        public WoundedTroopCard SetParentControl(Control control)
        {
            parentControl = control;

            return this;
        }

        public void OnSliderValueChange()
        {
            // The value is truncated toward zero. For example, 7 wounded with the slider at 0.5
            // gives 3, and only the slider at 1 selects all 7.
            _currentUnitCount = (int)(_maxUnitCount * goSlider.GetComponent<UISlider>().value);
            // The parent must be the HospitalWoundedWindow set through SetParentControl, because
            // its totals are rebuilt from every card.
            parentControl.GetComponent<HospitalWoundedWindow>().UpdateCurrentTroopCount();
            SetControlChanged();
        }

        public HospitalTroop GetCurrentTroop()
        {
            return _hospitalTroop;
        }

        public int GetCurrentTroopCount()
        {
            return _currentUnitCount;
        }

        bool buttonArrowClick(GameObject gameObject)
        {
            // Toggles between none and all: at the maximum the slider moves to 0, otherwise to 1.
            // This does not set _currentUnitCount itself.
            if (_currentUnitCount == _maxUnitCount)
            {
                goSlider.GetComponent<UISlider>().value = 0; 
            }
            else
            {
                goSlider.GetComponent<UISlider>().value = 1;
            }
            return true;
        }

        private string getTroopsAllCountLabelText(ManagedLabel mLabel)
        {
            // Units not yet selected. For example, 7 wounded with 3 selected shows 4.
            return (_maxUnitCount - _currentUnitCount).ToString();
        }

        private string getTroopsCountLabelText(ManagedLabel mLabel)
        {
            return _currentUnitCount.ToString();
        }
    }
}
