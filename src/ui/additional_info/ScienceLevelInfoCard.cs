/*
 * Draws one science level as a card: SetScience records the level and whether its stats are
 * hidden, and toggles glow, grayed icon and level labels for the selected or normal state. The
 * get…Text methods each return one stat for a ManagedLabel. A default science (Id below 1) or
 * hidden stats yield "???", or "??:??:??" for the research time, while level and description stay
 * visible unless the science is a default.
 */
using dalbelix.data;
using dalbelix.data.model;
using dalbelix.ui.additional_info;
using dalbelix.components;
using apex;
using UnityEngine;

namespace dalbelix.ui.additional_info {
	
	public class ScienceLevelInfoCard: Control {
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

		/// <summary>
		/// Null until SetScience; no get…Text method guards against null.
		/// </summary>
		private		Science			_science;
		private		bool			_hideCost;
		public ScienceLevelInfoCard() { }

		public override ControlType getType() {
			return ControlType.SliderCard;
		}

		public ScienceLevelInfoCard SetScience(Science science, bool selected, bool hideCost) {
			_science = science;
			_hideCost = hideCost;
			// Unlike the building and room cards, this card has no divider object to toggle.
			goGlow.SetActive(selected);
			KHAWUIHelper.SetSpriteGrayForScroll(!selected, goLevelGlowIcon);
			goLevelLabel.SetActive(!selected);
			goLabelGlow.SetActive(selected);
			goLevelActiveLabel.SetActive(selected);
			return this;
		}

		private string getCardDescriptionLabelText(ManagedLabel mLabel) {
			if (_science.Id < 1) return null;
			// A default science yields a null description rather than a placeholder.
			return _science.GetDescription();
		}

		private string getLevelCountText(ManagedLabel mLabel) {
			if (_science.Id < 1) return "0";
			return _science.Level.ToString();
		}

		private string getPowerCountText(ManagedLabel mLabel) {
			if (_science.Id < 1 || _hideCost) return "???";
			return _science.Rating.getFormattedNumber();
		}

		private string getXPCountText(ManagedLabel mLabel) {
			if (_science.Id < 1 || _hideCost) return "???";
			return _science.HeroExp.getFormattedNumber();
		}

		private string getTimeCountText(ManagedLabel mLabel) {
			if (_science.Id < 1 || _hideCost) return "??:??:??";
			// Research duration comes from GetResearchingTime, while building and room cards use
			// GetBuildingTime.
			return _science.GetResearchingTime().ToString();
		}

		private string getMoneyCountText(ManagedLabel mLabel) {
			if (_science.Id < 1 || _hideCost) return "???";
			return _science.GetCostMoney().ToString();
		}

		private string getFuelCountText(ManagedLabel mLabel) {
			if (_science.Id < 1 || _hideCost) return "???";
			return _science.GetCostFuel().ToString();
		}

		private string getMetalCountText(ManagedLabel mLabel) {
			if (_science.Id < 1 || _hideCost) return "???";
			return _science.GetCostMetal().ToString();
		}

		private string getPlasticCountText(ManagedLabel mLabel) {
			if (_science.Id < 1 || _hideCost) return "???";
			return _science.GetCostPlastic().ToString();
		}

		private string getEnergyCountText(ManagedLabel mLabel) {
			if (_science.Id < 1 || _hideCost) return "???";
			return _science.GetCostEnergy().ToString();
		}
	}
}
