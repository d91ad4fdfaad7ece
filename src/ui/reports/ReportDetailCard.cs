/*
 * Shows one of three detail buttons on a report card and remembers the scouted buildings, sciences
 * or user bonuses behind it. Each Set method activates exactly one of the three button objects,
 * hides the other two, stores its data and returns the card so calls can be chained. The click
 * handlers hand the stored data to the shared ReportTableControl and show it, so a Set call must
 * come before the matching click.
 */
using System;
using System.Collections.Generic;
using com.synelix.proto;
using dalbelix.components;
using dalbelix.controllers;
using dalbelix.data;
using dalbelix.data.model;
using UnityEngine;

namespace dalbelix.ui.reports
{
    public class ReportDetailCard : Control
    {
        [SerializeField]
        private GameObject goBuildingDetailButton;
        [SerializeField]
        private GameObject goSciencesDetailButton;
        [SerializeField]
        private GameObject goUserBonusesDetailButton;

        [NonSerialized]
        private List<BattleRecordMemberScoutBuilding> _buildings;
        [NonSerialized]
        private List<BattleRecordMemberScoutScience> _sciences;
        /// <summary>
        /// Starts as an empty dictionary, so the bonus handler has a dictionary to pass even before
        /// SetUserBonuses runs; SetUserBonuses replaces it with the caller's dictionary.
        /// </summary>
        [NonSerialized]
        private Dictionary<int, float> _bonuses = new Dictionary<int, float>();
        /// <summary>
        /// Shared by the buildings and sciences views; SetUserBonuses leaves it unchanged.
        /// </summary>
        private int _houseOfShadowsLevel;

        public override ControlType getType()
        {
            return ControlType.SliderCard;
        }

        #region SET
        public ReportDetailCard SetBuildings(List<BattleRecordMemberScoutBuilding> buildings, int houseOfShadowsLevel)
        {
            goBuildingDetailButton.SetActive(true);
            goSciencesDetailButton.SetActive(false);
            goUserBonusesDetailButton.SetActive(false);
            _buildings = buildings;
            _houseOfShadowsLevel = houseOfShadowsLevel;
            return this;
        }

        public ReportDetailCard SetSciences(List<BattleRecordMemberScoutScience> sciences, int houseOfShadowsLevel)
        {
            goBuildingDetailButton.SetActive(false);
            goSciencesDetailButton.SetActive(true);
            goUserBonusesDetailButton.SetActive(false);
            _sciences = sciences;
            _houseOfShadowsLevel = houseOfShadowsLevel;
            return this;
        }

        public ReportDetailCard SetUserBonuses(Dictionary<int, float> bonuses)
        {
            goBuildingDetailButton.SetActive(false);
            goSciencesDetailButton.SetActive(false);
            goUserBonusesDetailButton.SetActive(true);
            _bonuses = bonuses;
            return this;
        }
        #endregion

        /// <summary>
        /// Drops the building and science lists before the base hide; the bonus dictionary and the
        /// level stay until the next Set call.
        /// </summary>
        public override void HideControl()
        {
            _buildings = null;
            _sciences = null;
            base.HideControl();
        }

        #region Actions
        private bool buildingDetailButtonClick(GameObject go)
        {
            Controls.get<ReportTableControl>().SetBuildings(_buildings, _houseOfShadowsLevel).ShowControl();
            return true;
        }

        private bool sciencesDetailButtonClick(GameObject go)
        {
            Controls.get<ReportTableControl>().SetSciences(_sciences, _houseOfShadowsLevel).ShowControl();
            return true;
        }

        private bool userBonusesDetailButtonClick(GameObject go)
        {
            Controls.get<ReportTableControl>().SetUserBonuses(_bonuses).ShowControl();
            return true;
        }
        #endregion
    }
}
