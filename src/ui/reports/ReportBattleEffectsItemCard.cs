/*
 * Displays one bonus type and its total as an icon, with a pop-up placed on the left or right side
 * depending on whether it is an attacker or defender bonus. SetBonus looks up the matching science
 * and talent records and picks which of two sprites shows which image. It also stores the state
 * that getDescriptionLabelText later reads to build the description text.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using dalbelix.data;
using dalbelix.data.model;
using dalbelix.components;

namespace dalbelix.ui.reports {
	public class ReportBattleEffectsItemCard : Control {

		[SerializeField]
		private UISprite spriteColliderPremiumItemImage;

		[SerializeField]
		private UISprite spriteColliderScienceImage;

		[SerializeField]
		private GameObject goPopUp;

		[SerializeField]
		private GameObject goArrowLeft;

		[SerializeField]
		private GameObject goArrowRight;

		private const int popUpPositionX = 147;

		[NonSerialized]
		private KeyValuePair<int, float> _bonus;

		/// <summary>
		/// Replaced on each SetBonus; getDescriptionLabelText checks its Id to choose the science
		/// description over the bonus-type one.
		/// </summary>
		private ScienceBonus _scienceBonus = Defaults.ScienceBonus;
		
		private HeroTalentBonus _talentBonus = Defaults.HeroTalentBonus;


		public ReportBattleEffectsItemCard SetBonus(KeyValuePair<int, float> bonus, bool defenderBonus) {

			_bonus = bonus;
			_scienceBonus = Bonus.getScienceBonusByBonusTypeAndAmount(_bonus.Key, _bonus.Value);
			_talentBonus = Bonus.getTalentBonusByBonusTypeAndAmount(_bonus.Key, _bonus.Value);


			// Image priority is science image, then bonus-type image, then talent image, then the
			// prem_item_plug fallback; every branch leaves exactly one of the two sprites active.
			if (_scienceBonus.Id > 0 && GameStateStatic.sciencesDict.ContainsKey(_scienceBonus.ScienceId)
				&& GameStateStatic.sciencesDict[_scienceBonus.ScienceId].Image != null) {
				spriteColliderPremiumItemImage.gameObject.SetActive(false);
				spriteColliderScienceImage.gameObject.SetActive(true);
				spriteColliderScienceImage.setControlImage(GameStateStatic.sciencesDict[_scienceBonus.ScienceId].Image);
			} else if (GameStateStatic.bonusTypesDict.ContainsKey(_bonus.Key)
				&& GameStateStatic.bonusTypesDict[_bonus.Key].Image != null) {
				spriteColliderPremiumItemImage.setControlImage(GameStateStatic.bonusTypesDict[_bonus.Key].Image);
				//Resource case test
				if (spriteColliderPremiumItemImage.GetAtlasSprite().width == 156) {
					// An atlas sprite 156 wide is moved to the science sprite, which then shows
					// the same image.
					spriteColliderPremiumItemImage.gameObject.SetActive(false);
					spriteColliderScienceImage.gameObject.SetActive(true);
					spriteColliderScienceImage.setControlImage(GameStateStatic.bonusTypesDict[_bonus.Key].Image);
				} else {
					spriteColliderPremiumItemImage.gameObject.SetActive(true);
					spriteColliderScienceImage.gameObject.SetActive(false);
				}
			} else if (_talentBonus.Id > 0 && GameStateStatic.heroTalentStaticsDict.ContainsKey(_talentBonus.TalentId)
				&& GameStateStatic.heroTalentStaticsDict[_talentBonus.TalentId].Image != null) {
				spriteColliderPremiumItemImage.gameObject.SetActive(false);
				spriteColliderScienceImage.gameObject.SetActive(true);
				spriteColliderScienceImage.setControlImage(GameStateStatic.heroTalentStaticsDict[_talentBonus.TalentId].Image);
			} else {
				spriteColliderPremiumItemImage.gameObject.SetActive(true);
				spriteColliderScienceImage.gameObject.SetActive(false);
				spriteColliderPremiumItemImage.setControlImage("prem_item_plug");
			}

			//----Position pop up label-------------
			if (!defenderBonus) {
				goArrowLeft.SetActive(true);
				goArrowRight.SetActive(false);
				goPopUp.transform.localPosition = new Vector3(popUpPositionX, 0f, 0f);

			} else {
				goArrowLeft.SetActive(false);
				goArrowRight.SetActive(true);
				goPopUp.transform.localPosition = new Vector3(-popUpPositionX, 0f, 0f);
			}
			return this;
		}

		public override ControlType getType() {
			return ControlType.SliderCard;
		}

		public override void ShowControl() {
			base.ShowControl();
		}

		private string getDescriptionLabelText(ManagedLabel mLabel) {

			// A science match wins; otherwise the type is read directly from bonusTypesDict, which
			// holds every type that getAttackerAndDefenderBonuses lets through.
			if (_scienceBonus.Id > 0) {
				return GameStateStatic.sciencesDict[_scienceBonus.ScienceId].GetDescription();
			}

			string description = GameStateStatic.bonusTypesDict[_bonus.Key].GetDescription();

			// Only templates with a {0} slot get the value. A % in the text scales it by 100, so
			// 0.125 becomes 12.5, and 0.### keeps at most three decimals with no trailing zeros.
			if (description.Contains("{0}")) {

				float tmpBonus;
				if (description.Contains("%")) {
					tmpBonus = _bonus.Value * 100;
				} else {
					tmpBonus = _bonus.Value;
				}

				description = string.Format(description, string.Format("{0:0.###}", tmpBonus));
			}


			return description;

		}

	}//ReportBattleEffectsItemCard
}
