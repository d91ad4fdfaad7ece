/*
 * Shows one army's bonus totals as item cards in either the attacker or the defender grid, or a
 * "none" label when the totals are empty. It then sizes a background collider to the number of
 * rows. HideControl removes every item card from both grids so the card can be filled again.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using dalbelix.components;
using dalbelix.data.model;
using dalbelix.data;
using com.synelix.proto;

namespace dalbelix.ui.reports {
	public class ReportBattleEffectsGridCard : Control {

		[SerializeField]
		private GameObject goColliderBG;

		[SerializeField]
		private GameObject goAttackerGrid;

		[SerializeField]
		private GameObject goDefenderGrid;

		[SerializeField]
		private GameObject goAttackerBonusesNoneLabel;

		[SerializeField]
		private GameObject goDefenderBonusesNoneLabel;

		[NonSerialized]
		private Dictionary<int, float> _bonuses;


		public ReportBattleEffectsGridCard SetBonuses(Dictionary<int, float> bonuses, bool defenderBonuses = false) {

			// Both labels are hidden first so a reused card does not keep the label from an
			// earlier call.
			goAttackerBonusesNoneLabel.SetActive(false);
			goDefenderBonusesNoneLabel.SetActive(false);

			_bonuses = bonuses;
			int itemCount = 1; //At least one is for collider; 

			if (_bonuses.Count > 0) {
				if (!defenderBonuses) {
					foreach (KeyValuePair<int, float> bonus in _bonuses) {

						ReportBattleEffectsItemCard c = goAttackerGrid.get<ReportBattleEffectsItemCard>();
						c.SetBonus(bonus, defenderBonuses)
							.ShowControl();
					}
					goAttackerGrid.GetComponent<UIGrid>().Reposition();

				} else {
					foreach (KeyValuePair<int, float> bonus in _bonuses) {

						ReportBattleEffectsItemCard c = goDefenderGrid.get<ReportBattleEffectsItemCard>();
						c.SetBonus(bonus, defenderBonuses)
							.ShowControl();
					}
					goDefenderGrid.GetComponent<UIGrid>().Reposition();
				}
				
				// Rows of four, rounded up: 6 bonuses give 6 / 4 = 1 plus 1 for the remainder, so
				// 2 rows and a height of 160.
				itemCount = _bonuses.Count / 4;
				if (_bonuses.Count % 4 > 0) {
					itemCount++;
				}
			} else if (!defenderBonuses) {
				goAttackerBonusesNoneLabel.SetActive(true);
			} else {
				goDefenderBonusesNoneLabel.SetActive(true);
			}

			goColliderBG.GetComponent<UISprite>().height = 80 * itemCount;
			// Centering at minus half the height makes the collider cover local y from -height up
			// to 0, e.g. -160 to 0 for 2 rows.
			goColliderBG.GetComponent<BoxCollider>().center = new Vector3(0f, -goColliderBG.GetComponent<UISprite>().height/2);
			goColliderBG.GetComponent<BoxCollider>().size = new Vector3(goColliderBG.GetComponent<UISprite>().width, goColliderBG.GetComponent<UISprite>().height);
			
			return this;
		}

		public override void ShowControl() {
			
			base.ShowControl();
		}

		public override void HideControl() {

			// Each item card is hidden and removed before clearing, so the next SetBonuses starts
			// from an empty grid.
			foreach (Transform t in goAttackerGrid.GetComponent<UIGrid>().GetChildList()) {
				t.GetComponent<Control>().HideControl();
				t.GetComponent<Control>().RemoveControl();
			}
			goAttackerGrid.GetComponent<UIGrid>().clear();

			foreach (Transform t in goDefenderGrid.GetComponent<UIGrid>().GetChildList()) {
				t.GetComponent<Control>().HideControl();
				t.GetComponent<Control>().RemoveControl();
			}
			goDefenderGrid.GetComponent<UIGrid>().clear();
			base.HideControl();
		}
		public override ControlType getType() {
			return ControlType.SliderCard;
		}
		
	}//ReportBattleEffectsGridCard
}
