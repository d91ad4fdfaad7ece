/*
 * Shows a scrollable table of report rows built from one of three data sets: bonuses, scouted
 * buildings or scouted sciences. A caller chooses the set and the title with one of the Set
 * methods and then calls ShowControl. ShowControl creates one ReportTableBonusesCard per row under
 * goGrid, flips the first flag between rows and repositions the grid. HideControl removes the
 * created cards and resets the data, so the same instance can be shown again with different
 * content.
 */
using System.Collections.Generic;
using com.synelix.proto;
using dalbelix.components;
using dalbelix.data.model;
using UnityEngine;
using System.Linq;

namespace dalbelix.ui.reports
{
    public class ReportTableControl : Control
    {
        [SerializeField]
        private GameObject goGrid;
        private string _titleText = string.Empty;
        private int _houseOfShadowsLevel;
        /// <summary>
        /// Cards created in ShowControl are kept here so that HideControl can remove them.
        /// </summary>
        private List<Control> cards = new List<Control>();
        private Dictionary<int, float> _bonuses = new Dictionary<int, float>();
        private List<BattleRecordMemberScoutBuilding> _buildings = new List<BattleRecordMemberScoutBuilding>();
        private List<BattleRecordMemberScoutScience> _sciences = new List<BattleRecordMemberScoutScience>();

        public override ControlType getType()
        {
            return ControlType.Interface;
        }

        public override void ShowControl()
        {
            base.ShowControl();
            // The scroll view panel is given this control's depth and registered with the control
            // manager before any rows are added.
            MainScrollView.GetComponent<UIPanel>().depth = GetComponent<UIPanel>().depth;
            ControlManager.AddPanel(MainScrollView.GetComponent < UIPanel>(), false);

            bool first = true;
            // Only the first non-empty set is rendered, checked in the order bonuses, buildings,
            // sciences. If a caller fills more than one, the later ones are not shown.
            if (_bonuses.Count > 0)
            {
                foreach (KeyValuePair<int, float> bonus in _bonuses)
                {
                    ReportTableBonusesCard card = Controls.get<ReportTableBonusesCard>(goGrid).SetBonus(bonus, first);
                    card.ShowControl();
                    cards.Add(card);
                    // Flipping after each card gives true, false, true and so on for the row
                    // backgrounds.
                    first = !first;
                }
            }
            else if (_buildings.Count > 0)
            {
                // Below house of shadows 12, individual buildings stay hidden and only counts per
                // SortType 1, 2 and 4 appear. Buildings sorted 1, 1, 2 give a type-1 row with
                // count 2 and a type-2 row with count 1. A type with no buildings gets no row, and
                // buildings of any other SortType are not counted.
                if (_houseOfShadowsLevel < 12)
                {
                    int count = _buildings.Where(x => BuildingHelper.getBuildingByLevelAndType(x.BuildingLevel, x.BuildingType).SortType == 1).Count();
                    if (count > 0)
                    {
                        ReportTableBonusesCard card = Controls.get<ReportTableBonusesCard>(goGrid).SetBuildingType(1, count, first);
                        card.ShowControl();
                        cards.Add(card);
                        first = !first;
                    }
                    count = _buildings.Where(x => BuildingHelper.getBuildingByLevelAndType(x.BuildingLevel, x.BuildingType).SortType == 2).Count();
                    if (count > 0)
                    {
                        ReportTableBonusesCard card = Controls.get<ReportTableBonusesCard>(goGrid).SetBuildingType(2, count, first);
                        card.ShowControl();
                        cards.Add(card);
                        first = !first;
                    }
                    count = _buildings.Where(x => BuildingHelper.getBuildingByLevelAndType(x.BuildingLevel, x.BuildingType).SortType == 4).Count();
                    if (count > 0)
                    {
                        ReportTableBonusesCard card = Controls.get<ReportTableBonusesCard>(goGrid).SetBuildingType(4, count, first);
                        card.ShowControl();
                        cards.Add(card);
                        first = !first;
                    }
                }
                else
                {
                    // From level 12 upward, each building gets its own row with its name and
                    // level.
                    foreach (BattleRecordMemberScoutBuilding building in _buildings)
                    {
                        ReportTableBonusesCard card = Controls.get<ReportTableBonusesCard>(goGrid).SetBuilding(building, first);
                        card.ShowControl();
                        cards.Add(card);
                        first = !first;
                    }
                }
            }
            else if (_sciences.Count > 0)
            {
                foreach (BattleRecordMemberScoutScience science in _sciences)
                {
                    ReportTableBonusesCard card = Controls.get<ReportTableBonusesCard>(goGrid).SetScience(science, _houseOfShadowsLevel, first);
                    card.ShowControl();
                    cards.Add(card);
                    first = !first;
                }
            }
            // The grid is repositioned and the scroll view reset only after every row exists.
            goGrid.GetComponent<UIGrid>().Reposition();
            MainScrollView.ResetPosition();
        }

        public ReportTableControl SetUserBonuses(Dictionary<int, float> bonuses)
        {
            _bonuses = bonuses;
            _titleText = Localization.Get("BONUSES");
            return this;
        }

        public ReportTableControl SetReportBonuses(int reportType, BattleRecordMember member, bool defenderBonuses = false, bool defenderCityBonuses = false)
        {
            // The bonus dictionary is built by ReportBattleEffectsCard from the report type, the
            // member and the two defender flags.
            _bonuses = ReportBattleEffectsCard.getAttackerAndDefenderBonuses(reportType, member, defenderBonuses, defenderCityBonuses);
            _titleText = Localization.Get("BONUSES");
            return this;
        }

        public ReportTableControl SetBuildings(List<BattleRecordMemberScoutBuilding> buildings, int houseOfShadowsLevel)
        {
            _buildings = buildings;
            _houseOfShadowsLevel = houseOfShadowsLevel;
            _titleText = Localization.Get("HOUSES");
            return this;
        }

        public ReportTableControl SetSciences(List<BattleRecordMemberScoutScience> sciences, int houseOfShadowsLevel)
        {
            _sciences = sciences;
            _houseOfShadowsLevel = houseOfShadowsLevel;
            _titleText = Localization.Get("SCIENCES");
            return this;
        }

        public override void HideControl()
        {
            // Cards are removed and the list is cleared before the grid is cleared. The data sets
            // are then replaced with empty ones, so a later ShowControl with no setter call
            // renders no rows.
            foreach (Control card in cards)
            {
                card.RemoveControl();
            }
            cards.Clear();
            goGrid.GetComponent<UIGrid>().clear();
            _bonuses = new Dictionary<int, float>();
            _buildings = new List<BattleRecordMemberScoutBuilding>();
            _sciences = new List<BattleRecordMemberScoutScience>();
            _houseOfShadowsLevel = 0;
            base.HideControl();
        }

        private string getTitleText(ManagedLabel mLabel)
        {
            return _titleText;
        }
    }
}
