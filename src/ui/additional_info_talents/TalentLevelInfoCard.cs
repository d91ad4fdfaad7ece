/*
 * Draws one talent level: SetTalent stores it and switches glow, grayed icon and level labels
 * between selected and normal. The get…Text methods return description, level and point cost for
 * ManagedLabels, giving null or "0" for a default talent.
 */
using dalbelix.data;
using dalbelix.data.model;
using dalbelix.ui.additional_info_talents;
using dalbelix.components;
using apex;
using UnityEngine;

namespace dalbelix.ui.additional_info_talents {
	
	public class TalentLevelInfoCard: Control {
		[SerializeField]
		private		GameObject		goLevelGlowIcon;
		[SerializeField]
		private		GameObject		goLevelLabel;
		[SerializeField]
		private		GameObject		goLevelActiveLabel;
		[SerializeField]
		private		GameObject		goGlow;

		/// <summary>
		/// Null until SetTalent; the get…Text methods assume it is set.
		/// </summary>
		private		HeroTalentStatic		_talent;
		public TalentLevelInfoCard() { }

		public override ControlType getType() {
			return ControlType.SliderCard;
		}

		/// <summary>
		/// Only the selected flag is taken; unlike the other level cards, costs are never hidden.
		/// </summary>
		public TalentLevelInfoCard SetTalent(HeroTalentStatic talent, bool selected) {
			_talent = talent;
            goGlow.SetActive(selected);
			KHAWUIHelper.SetSpriteGrayForScroll(!selected, goLevelGlowIcon);
			goLevelLabel.SetActive(!selected);
			goLevelActiveLabel.SetActive(selected);
			return this;
		}

		private string getCardDescriptionLabelText(ManagedLabel mLabel) {
			if (_talent.Id < 1) return null;
			return _talent.GetDescription();
		}

		private string getLevelCountText(ManagedLabel mLabel) {
			if (_talent.Id < 1) return "0";
			return _talent.Level.ToString();
		}
		private string getSkillCountText(ManagedLabel mLabel) {
			// A default talent yields null for the point cost instead of "???".
			if (_talent.Id < 1) return null;
			return _talent.CostPoints.getFormattedNumber();
		}
	}
}
