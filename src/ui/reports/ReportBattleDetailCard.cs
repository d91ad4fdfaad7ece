/*
 * Fills the attacker and defender columns of a battle report with unit cards built from a
 * UserReportRecord. SetReport stores the report and the viewer's side and picks the winner header.
 * ShowControl must follow it: for each battle record it adds the attacker's user, hero and troops,
 * then for each defending army the user, hero and troops, and finally the buildings whose level
 * changed. Both grids are repositioned once all cards are added. HideControl removes every card
 * and clears both grids.
 */
using synelix.subscription;
using System;
using System.Linq;
using UnityEngine;

using com.synelix.proto;

using dalbelix.data;
using dalbelix.data.model;

using synelix.collection;
using dalbelix.ui.about;
using dalbelix.ui.arm;
using dalbelix.ui.village_map;
using dalbelix.components;

namespace dalbelix.ui.reports
{
    public class ReportBattleDetailCard : Control
    {
        [SerializeField]
        UISprite spriteHeaderBG;

        [SerializeField]
        GameObject goAttackerGrid;

        [SerializeField]
        GameObject goDefencerGrid;

        [SerializeField]
        GameObject goAttackerWinHeader;

        [SerializeField]
        GameObject goDefenderWinHeader;

        [NonSerialized]
        private UserReportRecord _report;

        /// <summary>
        /// True when the viewing user was the attacker; together with Winner it decides the
        /// headers, the win flags and the repair flag.
        /// </summary>
        private bool _isUserAttacker;

        public override ControlType getType()
        {
            return ControlType.SliderCard;
        }

        public ReportBattleDetailCard SetReport(UserReportRecord report, bool isUserAttacker)
        {
            _report = report;
            _isUserAttacker = isUserAttacker;
            // The attacker header shows when the user attacked and Winner is 1, or defended and
            // Winner is anything but 1; e.g. a defender with Winner 0 sees the attacker header.
            if (_isUserAttacker && _report.Winner == 1 || !_isUserAttacker && _report.Winner != 1)
            {
                goAttackerWinHeader.SetActive(true);
                goDefenderWinHeader.SetActive(false);
            }
            else
            {
                goAttackerWinHeader.SetActive(false);
                goDefenderWinHeader.SetActive(true);
            }
            return this;
        }

        public override void ShowControl()
        {
            foreach (BattleRecord record in _report.getBattleRecords())
            {
                // Show attacker user
                if (_report.getBattleRecords().Count > 1)
                {
                    // The win flag is true for an attacking user with Winner 1 or a defending user
                    // with Winner 0; any other Winner value gives false.
                    ReportBattleDetailUnitCard unitCard = Controls.get<ReportBattleDetailUnitCard>(goAttackerGrid).SetAttackerUser(record.getAttacker().Info, (_isUserAttacker && _report.Winner == 1 || !_isUserAttacker && _report.Winner == 0));
                    unitCard.ShowControl();
                }

                // Show attacker hero
                if (record.getAttacker().hasHeroDetails() && record.getAttacker().getHeroDetails().Level > 0)
                {
                    ReportBattleDetailUnitCard unitCard = Controls.get<ReportBattleDetailUnitCard>(goAttackerGrid).SetAttackerHero(record.getAttacker().getHeroDetails(), record.getAttacker().Info.UserGender);
                    unitCard.ShowControl();
                }

                // Sort attacker armies
                record.getAttacker().Troops = record.getAttacker().Troops.OrderBy(r =>
                {
                    if (TroopHelper.getSortingOrder().Contains(r.TroopId))
                        return TroopHelper.getSortingOrder().IndexOf(r.TroopId);
                    else
                        return 1000;
                }).ToList();

                // Show attacker army
                foreach (BattleRecordMemberTroop troop in record.getAttacker().Troops)
                {
                    ReportBattleDetailUnitCard unitCard = Controls.get<ReportBattleDetailUnitCard>(goAttackerGrid).SetAttackerUnit(record.getAttacker(), troop, true);
                    unitCard.ShowControl();
                }
            }

            // Defender units lose the repair option only when the user attacked and Winner is not
            // 1; attacker units always pass true.
            bool isDefenderCanRepair = true;
            if (_isUserAttacker && _report.Winner != 1)
            {
                isDefenderCanRepair = false;
            }

            bool isFirstStep = false;
            // Reads the first battle record, so a report must hold at least one. When that
            // record's hero was captured, only the first defender hero card gets the flag, because
            // it is cleared right after use.
            if (_report.BattleRecords[0].HeroCaptured)
            {
                isFirstStep = true;
            }

            // Show defender
            foreach (var defender in _report.getDefenderInfo().Armies)
            {
                // Show defender user
                if (_report.getDefenderInfo().Armies.Count > 1)
                {
                    ReportBattleDetailUnitCard unitCard = Controls.get<ReportBattleDetailUnitCard>(goDefencerGrid).SetDefenderUser(defender.Info, (!_isUserAttacker && _report.Winner == 1 || _isUserAttacker && _report.Winner == 0));
                    unitCard.ShowControl();
                }

                // Show defender hero
                if (defender.hasHeroDetails() && defender.getHeroDetails().Level > 0)
                {
                    ReportBattleDetailUnitCard unitCard = Controls.get<ReportBattleDetailUnitCard>(goDefencerGrid).SetDefenderHero(defender.getHeroDetails(), defender.Info.UserGender, isFirstStep);
                    unitCard.ShowControl();
                    if (isFirstStep)
                    {
                        isFirstStep = false;
                    }
                }

                // Sort defender armies
                defender.Troops = defender.Troops.OrderBy(r =>
                {
                    if (TroopHelper.getSortingOrder().Contains(r.TroopId))
                        return TroopHelper.getSortingOrder().IndexOf(r.TroopId);
                    else
                        return 1000;
                }).ToList();

                foreach (BattleRecordMemberTroop troop in defender.Troops)
                {
                    ReportBattleDetailUnitCard unitCard = Controls.get<ReportBattleDetailUnitCard>(goDefencerGrid).SetDefenderUnit(defender, troop, isDefenderCanRepair);
                    unitCard.ShowControl();
                }
            }

            // Show destructions
            foreach (BattleRecordMemberDestruction destruction in _report.getDefenderInfo().Destruction)
            {
                // Buildings whose level did not change are left out.
                if (destruction.PreviousLevel != destruction.NewLevel)
                {
                    ReportBattleDetailUnitCard unitCard = Controls.get<ReportBattleDetailUnitCard>(goDefencerGrid).SetDefenderBuilding(destruction);
                    unitCard.ShowControl();
                }
            }

            base.ShowControl();
            // Repositioning runs after all cards are added, so the grids lay out the full set.
            goAttackerGrid.GetComponent<UIGrid>().Reposition();
            goDefencerGrid.GetComponent<UIGrid>().Reposition();
        }

        public override void HideControl()
        {
            base.HideControl();
            // Each child must carry a Control component; it is hidden and removed before the grid
            // is cleared, so a later ShowControl starts from empty grids.
            foreach (Transform tr in goAttackerGrid.GetComponent<UIGrid>().GetChildList())
            {
                tr.GetComponent<Control>().HideControl();
                tr.GetComponent<Control>().RemoveControl();
            }
            goAttackerGrid.GetComponent<UIGrid>().clear();

            foreach (Transform tr in goDefencerGrid.GetComponent<UIGrid>().GetChildList())
            {
                tr.GetComponent<Control>().HideControl();
                tr.GetComponent<Control>().RemoveControl();
            }
            goDefencerGrid.GetComponent<UIGrid>().clear();
        }
    }

}
