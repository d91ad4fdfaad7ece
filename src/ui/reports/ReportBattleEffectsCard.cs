/*
 * Builds the battle-effects panel of a battle report. For each attacker battle record and each
 * defender army, it computes per-type bonus totals and hands them to a grid card in the attacker
 * or defender table. SetReport must run first, because ShowControl reads the stored report and
 * side flag. HideControl tears down every child of both tables so the card can be shown again. The
 * static getAttackerAndDefenderBonuses pools an army's bonus records, keeps only the types
 * relevant to the report type and side, and sums the amounts per type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using com.synelix.proto;
using dalbelix.components;
using dalbelix.data.model;
using dalbelix.data;

namespace dalbelix.ui.reports {
	public class ReportBattleEffectsCard : Control {

		[SerializeField]
		private UISprite spriteHeaderBG;

		[SerializeField]
		private GameObject goAttackerGrid;

		[SerializeField]
		private GameObject goDefenderGrid;

		/// <summary>
		/// Set by SetReport; ShowControl dereferences it, so it must be assigned before the card is
		/// shown.
		/// </summary>
		[NonSerialized]
		private UserReportRecord _report;

		/// <summary>
		/// True when the viewing user is the attacker; combined with the report's Winner to pick
		/// the header orientation and each unit card's win flag.
		/// </summary>
		private bool _isUserAttacker;

	    /// <summary>
	    /// Flip is Nothing when the user is the attacker and Winner is 1, or the defender and
	    /// Winner is anything but 1; every other case gets Both. Returns this so ShowControl can be
	    /// chained.
	    /// </summary>
	    public ReportBattleEffectsCard SetReport(UserReportRecord report, bool isUserAttacker) {
			_report = report;
			_isUserAttacker = isUserAttacker;
			if ((_isUserAttacker && _report.Winner == 1) || (!_isUserAttacker && _report.Winner != 1)) {	
				spriteHeaderBG.flip = UIBasicSprite.Flip.Nothing;
			} else {
				spriteHeaderBG.flip = UIBasicSprite.Flip.Both;
			}
			return this;
		}


		public override void ShowControl() {
			
			BattleRecord battleRecord;
			BattleRecordMember battleRecordMember;

			// Attacker
			foreach (BattleRecord battle in _report.getBattleRecords()) {

				battleRecord = battle;
				battleRecordMember = battleRecord.Attacker;

				// A per-record unit header is added only when the report holds more than one
				// battle record; a single record shows its bonuses alone.
				if (_report.getBattleRecords().Count > 1) {
					goAttackerGrid.get<ReportBattleDetailUnitCard>()
						.SetAttackerUser(battleRecordMember.Info, (_isUserAttacker && _report.Winner == 1) || (!_isUserAttacker && _report.Winner == 0))
						.ShowControl();
				}


				// For the attacker the city flag only matters in report types 2, 9 and 10, where a
				// defender CityState of 1 adds the extra city ids to the allow-list.
				Dictionary<int, float> attackerBonuses = getAttackerAndDefenderBonuses(_report.getType(), battleRecordMember, false, _report.getDefenderInfo().CityState == 1 ? true : false);
				ReportBattleEffectsGridCard c = goAttackerGrid.get<ReportBattleEffectsGridCard>();
				c.SetBonuses(attackerBonuses)
					.ShowControl();
			}

			// Defender
			for (int i = 0; i < _report.getDefenderInfo().Armies.Count; i++) {
				var defenderArmyMember = battleRecordMember = _report.getDefenderInfo().Armies[i];
				
				// Same rule on the defender side: a unit header appears only when there are
				// several defender armies.
				if (_report.getDefenderInfo().Armies.Count > 1) {
					goDefenderGrid.get<ReportBattleDetailUnitCard>()
						.SetDefenderUser(defenderArmyMember.Info, (!_isUserAttacker && _report.Winner == 1) || (_isUserAttacker && _report.Winner == 0))
						.ShowControl();
				}
				// Only the first defender army gets city bonuses, and only when CityState is 1;
				// with three armies and CityState 1 the flags are true, false, false.
				Dictionary<int, float> defenderBonuses = getAttackerAndDefenderBonuses(_report.getType(), defenderArmyMember, true, i == 0 ? _report.getDefenderInfo().CityState == 1 ? true : false : false);
				ReportBattleEffectsGridCard c = goDefenderGrid.get<ReportBattleEffectsGridCard>();
				c.SetBonuses(defenderBonuses, true)
					.ShowControl();
			}

			base.ShowControl();
			goAttackerGrid.GetComponent<UITable>().Reposition();
			goDefenderGrid.GetComponent<UITable>().Reposition();
		}

		public override void HideControl() {
			// Each child is hidden and removed before the table is cleared, so a later ShowControl
			// starts from empty tables instead of appending to old cards.
			foreach (Transform t in goAttackerGrid.GetComponent<UITable>().GetChildList()) {
				t.GetComponent<Control>().HideControl();
				t.GetComponent<Control>().RemoveControl(); 
			}
			goAttackerGrid.GetComponent<UITable>().Clear();

			foreach (Transform t in goDefenderGrid.GetComponent<UITable>().GetChildList()) {
				t.GetComponent<Control>().HideControl();
				t.GetComponent<Control>().RemoveControl(); 
			}
			goDefenderGrid.GetComponent<UITable>().Clear();
			base.HideControl();
		}
		public override ControlType getType() {
			return ControlType.SliderCard;
		}

		//Dictionary<BonusTypeId, value>
		public static Dictionary<int, float> getAttackerAndDefenderBonuses(int reportType, BattleRecordMember army, bool defenderBonuses = false, bool defenderCityBonuses = false) {

			// Pools the six sources that are read for every army; the filters below only pick from
			// this list.
			List<ReportBonusRecord> tmpBonuses = new List<ReportBonusRecord>();
			tmpBonuses.AddRange(army.BonusesBuilding);
			tmpBonuses.AddRange(army.BonusesCitadel);
			tmpBonuses.AddRange(army.BonusesPremium);
			tmpBonuses.AddRange(army.BonusesRoom);
			tmpBonuses.AddRange(army.BonusesScience);
			tmpBonuses.AddRange(army.BonusesVip);
			// Item and talent bonuses count only when the army has hero details with Level above
			// 0.
			if (army.hasHeroDetails() && army.HeroDetails.Level > 0) {
				tmpBonuses.AddRange(army.BonusesItem);
				tmpBonuses.AddRange(army.BonusesTalent);
			}

			// Keyed by bonus type id with summed amounts, for either side; it stays empty when
			// nothing passes the filters.
			Dictionary<int, float> attackerBonuses = new Dictionary<int, float>();


			// Each branch builds an allow-list of type ids, then sums every pooled record whose
			// type is allowed and also present in GameStateStatic.bonusTypesDict; two allowed
			// records of type 2 with 0.1 and 0.05 give one entry 2 -> 0.15.
			switch (reportType) {
				// Report type 18 reads neither side flag, so attacker and defender get the same
				// filter.
				case 18: {
					
					List<int> pillageBonuses = new List<int>();
					pillageBonuses.Add(14);
					pillageBonuses.Add(130);
					pillageBonuses.Add(253);

					// Capacity lookups return -1 when there is no match; -1 and ids already listed
					// are skipped, keeping the list free of duplicates.
					int tmpBonusValue = -1;
					foreach (BattleRecordMemberTroop troop in army.Troops) {
						tmpBonusValue = Bonus.getCapacityBonusByTroopId(troop.TroopId);
						if (tmpBonusValue != -1 && !pillageBonuses.Contains(tmpBonusValue)) {
							pillageBonuses.Add(tmpBonusValue);
						}
						tmpBonusValue = Bonus.getCapacityBonusByTroopType(troop.Type);
						if (tmpBonusValue != -1 && !pillageBonuses.Contains(tmpBonusValue)) {
							pillageBonuses.Add(tmpBonusValue);
						}
					}

					foreach (ReportBonusRecord bonus in tmpBonuses) {
						if (pillageBonuses.Contains(bonus.Type) && GameStateStatic.bonusTypesDict.ContainsKey(bonus.Type)) {
							if (!attackerBonuses.ContainsKey(bonus.Type)) {
								attackerBonuses.Add(bonus.Type, bonus.Amount);
							} else {
								attackerBonuses[bonus.Type] += bonus.Amount;
							}

						}
					}

					break;
				}
				// Report types 9, 10 and 2 share one branch with separate attacker and defender
				// allow-lists.
				case 9:
				case 10:
				case 2: {

						List<int> attackerBonusesIds = new List<int>();

						// Attacker side: fixed ids, plus 24 and 25 for a hero above level 0 and
						// 284 to 287 when the city flag is set, then ids derived from each troop.
						if (!defenderBonuses) {

							attackerBonusesIds.Add(2);
							attackerBonusesIds.Add(4);
							attackerBonusesIds.Add(114);
							attackerBonusesIds.Add(165);
							attackerBonusesIds.Add(39);
							attackerBonusesIds.Add(280);
							attackerBonusesIds.Add(281);
							attackerBonusesIds.Add(282);
							attackerBonusesIds.Add(283);
							attackerBonusesIds.Add(357);
							
							if (army.hasHeroDetails() && army.HeroDetails.Level > 0) {
								attackerBonusesIds.Add(24);
								attackerBonusesIds.Add(25);
							}

							if (defenderCityBonuses) {
								attackerBonusesIds.Add(284);
								attackerBonusesIds.Add(285);
								attackerBonusesIds.Add(286);
								attackerBonusesIds.Add(287);
							}

							int tmpBonusValue = -1;
							foreach (BattleRecordMemberTroop troop in army.Troops) {
								if (troop.Id == 18 || troop.Id == 19) {
									if (!attackerBonusesIds.Contains(154)) {
										attackerBonusesIds.Add(154);
									}
								}
								// Attack and speed maps are keyed by TroopId; a troop missing from
								// a map adds nothing from it.
								if (Bonus.TROOPS_ATTACK_BONUS.ContainsKey(troop.TroopId)) {
									tmpBonusValue = Bonus.TROOPS_ATTACK_BONUS[troop.TroopId];
									if (tmpBonusValue != -1 && !attackerBonusesIds.Contains(tmpBonusValue)) {
										attackerBonusesIds.Add(tmpBonusValue);
									}
								}
								if (Bonus.TROOPS_SPEED_BONUS.ContainsKey(troop.TroopId)) {
									tmpBonusValue = Bonus.TROOPS_SPEED_BONUS[troop.TroopId];
									if (tmpBonusValue != -1 && !attackerBonusesIds.Contains(tmpBonusValue)) {
										attackerBonusesIds.Add(tmpBonusValue);
									}
								}
								tmpBonusValue = Bonus.getAttackBonusByTroopType(troop.Type);
								if (tmpBonusValue != -1 && !attackerBonusesIds.Contains(tmpBonusValue)) {
									attackerBonusesIds.Add(tmpBonusValue);
								}

								// Tier-based ids come from the troop's tier; tiers without an
								// entry in a map are skipped.
								int troopTier = TroopHelper.getTroopTierById(troop.TroopId);
								if (Bonus.SPEED_TROOPS_BONUS_TYPES.ContainsKey(troopTier) && !attackerBonusesIds.Contains(Bonus.SPEED_TROOPS_BONUS_TYPES[troopTier])) {
									attackerBonusesIds.Add(Bonus.SPEED_TROOPS_BONUS_TYPES[troopTier]);
								}
								if (Bonus.ATTACK_TROOPS_BONUS_TYPES.ContainsKey(troopTier) && !attackerBonusesIds.Contains(Bonus.ATTACK_TROOPS_BONUS_TYPES[troopTier])) {
									attackerBonusesIds.Add(Bonus.ATTACK_TROOPS_BONUS_TYPES[troopTier]);
								}
							}
							foreach (ReportBonusRecord bonus in tmpBonuses) {
								if (attackerBonusesIds.Contains(bonus.Type) && GameStateStatic.bonusTypesDict.ContainsKey(bonus.Type)) {
									if (!attackerBonuses.ContainsKey(bonus.Type)) {
										attackerBonuses.Add(bonus.Type, bonus.Amount);
									} else {
										attackerBonuses[bonus.Type] += bonus.Amount;
									}
								}
							}
						} else {
							// Defender side: fixed ids, plus 23 for a hero above level 0, then
							// per-troop defence ids.
							attackerBonusesIds.Add(3);
							attackerBonusesIds.Add(34);
							attackerBonusesIds.Add(35);
							attackerBonusesIds.Add(179);
							attackerBonusesIds.Add(180);
							attackerBonusesIds.Add(181);
							attackerBonusesIds.Add(367);
							attackerBonusesIds.Add(276);
							attackerBonusesIds.Add(277);
							attackerBonusesIds.Add(278);
							attackerBonusesIds.Add(279);
							attackerBonusesIds.Add(356);
							
							if (army.hasHeroDetails() && army.HeroDetails.Level > 0) {
								attackerBonusesIds.Add(23);
							}

							List<int> tmpBonusesList = new List<int>();

							foreach (BattleRecordMemberTroop troop in army.Troops) {

								// A troop's whole defence list is appended only when its first id
								// is not yet present, so a list shared by several troops is added
								// once.
								if (Bonus.TROOPS_DEFENCE_BONUS.ContainsKey(troop.TroopId)) {
									tmpBonusesList = Bonus.TROOPS_DEFENCE_BONUS[troop.TroopId];
								} else {
									tmpBonusesList = null;
								}
								
								if (tmpBonusesList != null && !attackerBonusesIds.Contains(tmpBonusesList[0])) {
									attackerBonusesIds.AddRange(tmpBonusesList);
								}
								
								int tmpBonusValue = Bonus.getDefenceBonusByTroopType(troop.Type);
								if (tmpBonusValue != -1 && !attackerBonusesIds.Contains(tmpBonusValue)) {
									attackerBonusesIds.Add(tmpBonusValue);
								}
								int troopTier = TroopHelper.getTroopTierById(troop.TroopId);
								if (Bonus.DEFENCE_TROOPS_BONUS_TYPES.ContainsKey(troopTier) && !attackerBonusesIds.Contains(Bonus.DEFENCE_TROOPS_BONUS_TYPES[troopTier])) {
									attackerBonusesIds.Add(Bonus.DEFENCE_TROOPS_BONUS_TYPES[troopTier]);
								}
							}
							foreach (ReportBonusRecord bonus in tmpBonuses) {
								if (attackerBonusesIds.Contains(bonus.Type) && GameStateStatic.bonusTypesDict.ContainsKey(bonus.Type)) {
									if (!attackerBonuses.ContainsKey(bonus.Type)) {
										attackerBonuses.Add(bonus.Type, bonus.Amount);
									} else {
										attackerBonuses[bonus.Type] += bonus.Amount;
									}
								} else if (defenderCityBonuses && Bonus.defenceCityBonuses.Contains(bonus.Type) && GameStateStatic.bonusTypesDict.ContainsKey(bonus.Type)) {
									if (!attackerBonuses.ContainsKey(bonus.Type)) {
										attackerBonuses.Add(bonus.Type, bonus.Amount);
									} else {
										attackerBonuses[bonus.Type] += bonus.Amount;
									}
								}
							}
						}
						break;
					}
				// Other report types filter by the broad Bonus.attackBonuses or
				// Bonus.defenceBonuses sets instead of per-troop lists; the city set is added on
				// the defender side only.
				default: {
						if (!defenderBonuses) {
							foreach(ReportBonusRecord bonus in tmpBonuses) {
								if (Bonus.attackBonuses.Contains(bonus.Type) && GameStateStatic.bonusTypesDict.ContainsKey(bonus.Type)) {
									if (!attackerBonuses.ContainsKey(bonus.Type)) {
										attackerBonuses.Add(bonus.Type, bonus.Amount);
									} else {
										attackerBonuses[bonus.Type] += bonus.Amount;
									}
								}
							}
						} else {
							foreach (ReportBonusRecord bonus in tmpBonuses) {
								if (Bonus.defenceBonuses.Contains(bonus.Type) && GameStateStatic.bonusTypesDict.ContainsKey(bonus.Type)) {
									if (!attackerBonuses.ContainsKey(bonus.Type)) {
										attackerBonuses.Add(bonus.Type, bonus.Amount);
									} else {
										attackerBonuses[bonus.Type] += bonus.Amount;
									}
								} else if (defenderCityBonuses && Bonus.defenceCityBonuses.Contains(bonus.Type) && GameStateStatic.bonusTypesDict.ContainsKey(bonus.Type)) {
									if (!attackerBonuses.ContainsKey(bonus.Type)) {
										attackerBonuses.Add(bonus.Type, bonus.Amount);
									} else {
										attackerBonuses[bonus.Type] += bonus.Amount;
									}
								}
							}
						}
						break;
					}
				} //switch(reportType)


			return attackerBonuses;
		}
	}//ReportBattleEffectsCard
}
