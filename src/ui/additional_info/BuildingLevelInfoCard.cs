/*
 * Draws one building level as a card: SetBuilding stores the level and whether its stats are
 * hidden, and switches the glow, gray icon and level labels between the selected and normal look.
 * Each get…Text method takes a ManagedLabel and returns the string for one stat. A building with
 * Id below 1 gives a null description and level "0". Hidden or missing data gives "???", and the
 * time field instead gives "??:??:??".
 */
using dalbelix.data;
using dalbelix.data.model;
using dalbelix.ui.additional_info;
using dalbelix.components;
using apex;
using UnityEngine;

namespace dalbelix.ui.additional_info {
	
	public class BuildingLevelInfoCard: Control {
		[SerializeField]
		private		GameObject		goGlow;
		[SerializeField]
		private		GameObject		goLevelGlowIcon;
		[SerializeField]
		private		GameObject		goLevelLabel;
		[SerializeField]
		private		GameObject		goLevelActiveLabel;
		[SerializeField]
		private		GameObject		goLabelGlow;
		[SerializeField]
		private		GameObject		goDivider;

		/// <summary>
		/// Null until SetBuilding runs; every get…Text method dereferences it, so SetBuilding must
		/// come first.
		/// </summary>
		private		Building		_building;
		private		bool			_hideCost;
		public BuildingLevelInfoCard() { }

		public override ControlType getType() {
			return ControlType.SliderCard;
		}

		public BuildingLevelInfoCard SetBuilding(Building building, bool selected, bool hideCost) {
			_building = building;
			_hideCost = hideCost;
			// The glow, glowing label and active level label show only on the selected card, and
			// the plain level label only on the others.
			goGlow.SetActive(selected);
			// Grays the level icon on every card except the selected one.
			KHAWUIHelper.SetSpriteGrayForScroll(!selected, goLevelGlowIcon);
			goLevelLabel.SetActive(!selected);
			goLabelGlow.SetActive(selected);
			goLevelActiveLabel.SetActive(selected);
			return this;
		}

		private string getCardDescriptionLabelText(ManagedLabel mLabel) {
			if (_building.Id < 1) return null;
			return _building.GetDescription1();
		}

		private string getLevelCountText(ManagedLabel mLabel) {
			// Level and description ignore _hideCost, so a hidden card still shows which level it
			// is.
			if (_building.Id < 1) return "0";
			return _building.Level.ToString();
		}

		private string getDurabilityCountText(ManagedLabel mLabel) {
			// Durability, power and XP are hidden along with the costs.
			if (_building.Id < 1 || _hideCost) return "???";
			return _building.GetDurability().getFormattedNumber();
		}

		private string getPowerCountText(ManagedLabel mLabel) {
			if (_building.Id < 1 || _hideCost) return "???";
			return _building.Rating.getFormattedNumber();
		}

		private string getXPCountText(ManagedLabel mLabel) {
			if (_building.Id < 1 || _hideCost) return "???";
			return _building.HeroExp.getFormattedNumber();
		}

		private string getTimeCountText(ManagedLabel mLabel) {
			// The placeholder keeps the hours:minutes:seconds shape of a real duration.
			if (_building.Id < 1 || _hideCost) return "??:??:??";
			return _building.GetBuildingTime().ToString();
		}

		private string getMoneyCountText(ManagedLabel mLabel) {
			if (_building.Id < 1 || _hideCost) return "???";
			return _building.GetCostMoney().ToString();
		}

		private string getFuelCountText(ManagedLabel mLabel) {
			if (_building.Id < 1 || _hideCost) return "???";
			return _building.GetCostFuel().ToString();
		}

		private string getMetalCountText(ManagedLabel mLabel) {
			if (_building.Id < 1 || _hideCost) return "???";
			return _building.GetCostMetal().ToString();
		}

		private string getPlasticCountText(ManagedLabel mLabel) {
			if (_building.Id < 1 || _hideCost) return "???";
			return _building.GetCostPlastic().ToString();
		}

		private string getEnergyCountText(ManagedLabel mLabel) {
			if (_building.Id < 1 || _hideCost) return "???";
			return _building.GetCostEnergy().ToString();
		}
	}
}
