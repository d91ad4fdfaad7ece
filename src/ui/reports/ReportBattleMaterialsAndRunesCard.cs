/*
 * Fills a grid with reward cards from one of four sources: received materials, received runes,
 * premium-item prizes or bonus records, each given through its own chainable setter. ShowControl
 * renders only the first non-null source in that order, then sizes a background collider to the
 * row count. HideControl nulls every source and removes the cards, so each showing needs its
 * setter called again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using com.synelix.proto;
using dalbelix.components;
using dalbelix.data.model;
using dalbelix.ui.additional_materials;
using dalbelix.data;

namespace dalbelix.ui.reports {
	public class ReportBattleMaterialsAndRunesCard : Control {

		[SerializeField]
		private GameObject goMaterialsGrid;

		[SerializeField]
		private GameObject goColliderBG;

		/// <summary>
		/// Height of one four-card row; ShowControl adds it per row to a fixed 25.
		/// </summary>
		private const int ColliderHeight = 200; 

		[NonSerialized]
		private List<BattleReceivedMaterials> _materials;
		[NonSerialized]
		private List<BattleReceivedRunes> _runes;
		[NonSerialized]
		private List<PremiumItemPrizes> _prizes;
		[NonSerialized]
		private List<ReportBonusRecord> _bonuses;
		private int _houseOfShadowsLevel;
		/// <summary>
		/// When true, prize premium items use MaterialAndRuneCard instead of
		/// ReportScoutingPremiumItemCard.
		/// </summary>
		private bool _ruins;

		public ReportBattleMaterialsAndRunesCard SetMaterials(List<BattleReceivedMaterials> materials) {
			_materials = materials;
			return this;
		}

		public ReportBattleMaterialsAndRunesCard SetRunes(List<BattleReceivedRunes> runes) {
			_runes = runes;
			return this;
		}

		public ReportBattleMaterialsAndRunesCard SetMonsterPrizes(List<PremiumItemPrizes> prizes, bool ruins = false) {
			_prizes = prizes;
			_ruins = ruins;
			return this;
		}

		public ReportBattleMaterialsAndRunesCard SetBonuses(List<ReportBonusRecord> bonuses, int houseOfShadowsLevel) {
			_bonuses = bonuses;
			_houseOfShadowsLevel = houseOfShadowsLevel;

			return this;
		}

		public override void ShowControl() {

			// Sources are exclusive: once materials are set, runes, prizes and bonuses are ignored
			// even when they are non-null.
			if (_materials != null) {
				foreach (BattleReceivedMaterials material in _materials) {
					// Looked up by id without a check, so each material id must exist in
					// heroMaterialsStaticsDict; runes below likewise need runesDict entries.
					goMaterialsGrid.get<MaterialAndRuneCard>()
							.SetMaterial(GameStateStatic.heroMaterialsStaticsDict[material.Id], material.MaterialCount, false)
							.ShowControl();
				}
			} else if (_runes != null) {
				foreach (BattleReceivedRunes rune in _runes) {
					goMaterialsGrid.get<MaterialAndRuneCard>()
							.SetRune(GameStateStatic.runesDict[rune.Id], rune.RuneCount, false)
							.ShowControl();
				}
			} else if (_prizes != null) {
				foreach (PremiumItemPrizes prize in _prizes) {
					// Prize ids missing from premiumItemsDict are logged and skipped, and the rest
					// of the list is still shown.
					if(!GameStateStatic.premiumItemsDict.ContainsKey(prize.Id)){
						UnityEngine.Debug.LogError("No PremiumItem in the database Id = "+ prize.Id);
						continue;
					}

					// Each prize expands into its award contents: gold above 0, then premium
					// items, timers, materials and runes, skipping entries whose Id is not
					// positive.
					PremiumAwards prizes = GameStateStatic.premiumItemsDict[prize.Id].Awards.GetValueOrDefault();
					if (prizes.Resources != null) {
						ResourcesAward resources = prizes.getResources();
						if (resources.Gold > 0) {
							goMaterialsGrid.get<MaterialAndRuneCard>()
								.SetResource(6, resources.Gold)
								.ShowControl();
						}
					}
					for (int k = 0; k < prizes.PremiumItemsLength; k++) {
						PremiumItems premItem = prizes.getPremiumItem(k);
							if (premItem.Id > 0) {
								if(!_ruins){
									goMaterialsGrid.get<ReportScoutingPremiumItemCard>()
										.SetPremiumItem(premItem.Id, premItem.FType, prizes.PremiumItems(k).GetValueOrDefault().Count, 999, false)
										.ShowControl();
								}else{
									goMaterialsGrid.get<MaterialAndRuneCard>()
											.SetPremiumItem(premItem, prizes.PremiumItems(k).GetValueOrDefault().Count, false)
											.ShowControl();
								}
								
							}
					}
					for (int k = 0; k < prizes.TimerLength; k++) {
						// Each timer entry adds a card for the prize's own premium item, using
						// that entry's Count.
						if (prizes.getTimer().Id > 0) {
							goMaterialsGrid.get<ReportScoutingPremiumItemCard>()
									.SetPremiumItem(prize.Id, GameStateStatic.premiumItemsDict[prize.Id].FType, prizes.Timer(k).GetValueOrDefault().Count, 999, false)
									.ShowControl();
						}
					}
					for (int k = 0; k < prizes.MaterialsLength; k++) {
						HeroMaterialsStatic premMaterial = prizes.getMaterial(k);
						if ( premMaterial.Id > 0) {
							goMaterialsGrid.get<ReportScoutingPremiumItemCard>()
									.SetMaterial(premMaterial, prizes.Materials(k).GetValueOrDefault().Value, true)
									.ShowControl();
						}
					}
					for (int k = 0; k < prizes.RunesLength; k++) {
						Runes premRune = prizes.getRunes(k);
						if (premRune.Id > 0) {
							goMaterialsGrid.get<ReportScoutingPremiumItemCard>()
									.SetRune(premRune, prizes.Runes(k).GetValueOrDefault().Value, true)
									.ShowControl();
						}
					}
				}
			} else if (_bonuses != null) {
				// Every bonus record becomes a card that carries the stored house-of-shadows
				// level.
				foreach (ReportBonusRecord bonus in _bonuses) {
					goMaterialsGrid.get<ReportScoutingPremiumItemCard>()
							.SetPremiumItem(bonus.PremiumItemId, bonus.Type, bonus.Amount, _houseOfShadowsLevel, true)
							.ShowControl();
				}
			}

			base.ShowControl();
			goMaterialsGrid.GetComponent<UIGrid>().Reposition();
			// Rows of four, rounded up, from the grid's children after repositioning. With no
			// children the height is the bare 25; 5 children give 2 rows, a height of 425 and a
			// collider centered at -212.5.
			int itemCount = goMaterialsGrid.GetComponent<UIGrid>().GetChildList().Count / 4;
			if (goMaterialsGrid.GetComponent<UIGrid>().GetChildList().Count % 4 > 0) {
				itemCount++;
			}
			goColliderBG.GetComponent<UIWidget>().height = 25 + ColliderHeight * itemCount;
			goColliderBG.GetComponent<BoxCollider>().center = new Vector3(0f, -goColliderBG.GetComponent<UIWidget>().height/2f);
			goColliderBG.GetComponent<BoxCollider>().size = new Vector3(goColliderBG.GetComponent<UIWidget>().width, goColliderBG.GetComponent<UIWidget>().height);


		}

		public override void HideControl() {

			// Clearing the sources makes the next ShowControl render only what is set again.
			_runes = null;
			_materials = null;
			_prizes = null;
			_bonuses = null;

			foreach (Transform t in goMaterialsGrid.GetComponent<UIGrid>().GetChildList()) {
				t.GetComponent<Control>().HideControl();
				t.GetComponent<Control>().RemoveControl();
			}
			goMaterialsGrid.GetComponent<UIGrid>().clear();
			base.HideControl();
		}
		public override ControlType getType() {
			return ControlType.SliderCard;
		}

		private string getMaterialLabelText(ManagedLabel mLabel) {
			// Materials or prizes give the additional-award text and runes give the RUNES text;
			// bonuses alone, or no source, return null.
			if (_materials != null || _prizes != null) {
				return Localization.Get("ADDITIONAL_AWARD_COLON");
			} else if (_runes != null) {
				return Localization.Get("RUNES");
			}

			return null;
		}

	}//ReportBattleMaterialsAndRunesCard
}
