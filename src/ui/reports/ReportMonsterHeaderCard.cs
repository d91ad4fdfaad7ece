/*
 * Fills the header card of a monster-attack report with the attacking player's avatar, alliance
 * and VIP badges. It then shows a win or lose state chosen by the report type, plus a health bar
 * and a remain or killed panel for a hit monster. SetMonsterHeader stores the report and its
 * AttackerInfo, and the label text methods read those back, so it must run first. Clicking the
 * attacker opens the profile control. Clicking the monster moves the global map to its tile, zooms
 * in and opens the lens, hiding the visible stack controls.
 */
using System;
using System.Collections.Generic;
using dalbelix.components;
using dalbelix.controllers;
using dalbelix.data;
using dalbelix.data.model;
using com.synelix.proto;
using dalbelix.ui.map;
using dalbelix.ui.player_profile;
using UnityEngine;

namespace dalbelix.ui.reports
{
    public class ReportMonsterHeaderCard : Control
    {
        /// <summary>
        /// Report type codes compared against the report's getType() in SetMonsterHeader and
        /// getMonsterStateText.
        /// </summary>
        private const int TYPE_KILLED_MONSTER = 19;
        private const int TYPE_MONSTER_DISAPPEARED = 23;
        private const int TYPE_MONSTER_REINFORCED = 24;
        private const int TYPE_KILLED_BY_ANOTHER = 25;

        [SerializeField]
        private UISprite spriteAttackerHeroImage;
        [SerializeField]
        private UISprite spriteAttackerHeroVipImage;
        [SerializeField]
        private GameObject goAttackerHeroBorderVipImage;
        [SerializeField]
        private GameObject goAttakerAllianceImage;
        [SerializeField]
        private GameObject goAttakerAllianceLabel;
        [SerializeField]
        private GameObject goAttackWin;
        [SerializeField]
        private GameObject goAwardsGrid;
        [SerializeField]
        private GameObject goRemainPanel;
        [SerializeField]
        private GameObject goKilledPanel;
        [SerializeField]
        private GameObject goProgressBarHealth;
        [SerializeField]
        private GameObject goAttackLose;

        [NonSerialized]
        private UserReportRecord _report;
        [NonSerialized]
        private UserReportDetail _user;

        public List<GameObject> AttackerVipNums = new List<GameObject>();

        /// <summary>
        /// Controls that HideControl removes one by one and then clears.
        /// </summary>
        private List<Control> _awards = new List<Control>();

        public override ControlType getType()
        {
            return ControlType.SliderCard;
        }

        #region Set
        public ReportMonsterHeaderCard SetMonsterHeader(UserReportRecord report)
        {
            _report = report;
            _user = _report.AttackerInfo;
            // Reportee
            KHAWUIHelper.setControlImage(spriteAttackerHeroImage, KHAWUIHelper.getUserAvatar(_user.UserAvatar));
            // Alliance
            if (_user.ClanId > 0)
            {
                goAttakerAllianceImage.SetActive(true);
                goAttakerAllianceLabel.SetActive(true);
            }
            else
            {
                goAttakerAllianceImage.SetActive(false);
                goAttakerAllianceLabel.SetActive(false);
            }
            // VIP
            if (_user.UserVip > 0)
            {
                goAttackerHeroBorderVipImage.SetActive(true);
                // Icon and digit are set only for a level present in vipsDict; AttackerVipNums is
                // indexed by level minus one, so level 2 shows element 1, and a level above the
                // list size shows none.
                if (GameStateStatic.vipsDict.ContainsKey(_user.UserVip))
                {
                    Vip vip = GameStateStatic.vipsDict[_user.UserVip];
                    if (vip.FType == 1)
                    {
                        KHAWUIHelper.setControlImage(spriteAttackerHeroVipImage, "gui_icon_vip_mob");
                    }
                    else if (vip.FType == 2)
                    {
                        KHAWUIHelper.setControlImage(spriteAttackerHeroVipImage, "gui_icon_prestige_mob");
                    }
                    foreach (GameObject go in AttackerVipNums)
                    {
                        go.SetActive(false);
                    }
                    if (AttackerVipNums.Count >= vip.Level)
                    {
                        AttackerVipNums[vip.Level - 1].SetActive(true);
                    }
                }
            }
            else
            {
                goAttackerHeroBorderVipImage.SetActive(false);
            }
            // Only a killed-monster report shows the win state and touches the health bar; the
            // three other listed types show the lose state, and any other type leaves both win and
            // lose objects as they were.
            switch (_report.getType())
            {
                case TYPE_KILLED_MONSTER:
                    goAttackWin.SetActive(true);
                    goAttackLose.SetActive(false);
                    // The bar's full value is the monster's static Health; with Health 5000 and
                    // MonsterHealth 1200 the passed value is 3800 and the remain panel shows,
                    // while MonsterHealth 0 gives passed 0 and the killed panel.
                    goProgressBarHealth.GetComponent<KHAWUIProgress>().full = GameStateStatic.monstersDict[_report.MonsterAttack.MonsterId].Health;
                    if (_report.MonsterAttack.MonsterHealth > 0)
                    {
                        goProgressBarHealth.GetComponent<KHAWUIProgress>().passed = GameStateStatic.monstersDict[_report.MonsterAttack.MonsterId].Health - _report.MonsterAttack.MonsterHealth;
                        goRemainPanel.SetActive(true);
                        goKilledPanel.SetActive(false);
                    }
                    else
                    {
                        goProgressBarHealth.GetComponent<KHAWUIProgress>().passed = 0;
                        goRemainPanel.SetActive(false);
                        goKilledPanel.SetActive(true);
                    }
                    break;
                case TYPE_MONSTER_REINFORCED:
                    goAttackWin.SetActive(false);
                    goAttackLose.SetActive(true);
                    break;
                case TYPE_KILLED_BY_ANOTHER:
                    goAttackWin.SetActive(false);
                    goAttackLose.SetActive(true);
                    break;
                case TYPE_MONSTER_DISAPPEARED:
                    goAttackWin.SetActive(false);
                    goAttackLose.SetActive(true);
                    break;
            }
            return this;
        }
        #endregion

        /// <summary>
        /// Removes each award control and empties the list before the base hide, so the next fill
        /// starts with no awards.
        /// </summary>
        public override void HideControl()
        {
            foreach (Control control in _awards)
            {
                control.RemoveControl();
            }
            _awards.Clear();
            base.HideControl();
        }

        #region Texts
        private string getPlayerLabelText(ManagedLabel mLabel)
        {
            // Player and city names need a stored attacker with a positive user id; otherwise null
            // is returned.
            if (_user == null || _user.UserId < 1)
            {
                return null;
            }
            return DALBELIXHelper.translitString(_user.getUserName());
        }

        private string getCityLabelText(ManagedLabel mLabel)
        {
            if (_user == null || _user.UserId < 1)
            {
                return null;
            }
            return DALBELIXHelper.translitString(_user.getCityName());
        }

        /// <summary>
        /// Unlike the name labels, coordinates only need a stored attacker; MapCoords 1230456
        /// splits into y 123 and x 456, giving "(456:123)".
        /// </summary>
        private string getCityCoordLabelText(ManagedLabel mLabel)
        {
            if (_user == null)
            {
                return null;
            }
            int y = _user.MapCoords / 10000;
            int x = _user.MapCoords % 10000;
            return String.Format("({0}:{1})", x, y);
        }

        private string getAttakerAllianceLabelText(ManagedLabel mLabel)
        {
            if (_user == null || _user.ClanId < 1)
            {
                return null;
            }
            return _user.getClanName();
        }

        /// <summary>
        /// The monster's name is taken from the defender's CityName, passed through translitString.
        /// </summary>
        private string getMonsterLabelText(ManagedLabel mLabel)
        {
            return DALBELIXHelper.translitString(_report.DefenderInfo.CityName);
        }

        private string getMonsterCoordLabelText(ManagedLabel mLabel)
        {
            int y = _report.DefenderInfo.MapCoords / 10000;
            int x = _report.DefenderInfo.MapCoords % 10000;
            return String.Format("({0}:{1})", x, y);
        }

        private string getDamageLabelText(ManagedLabel mLabel)
        {
            return DALBELIXHelper.getFormattedNumber(_report.MonsterAttack.Damage);
        }

        private string getStrikesLabelText(ManagedLabel mLabel)
        {
            // Caps the strike count at the number of entries in heroAttackStaticsDict and looks
            // that key up; e.g. with 5 entries and NumAttack 7 the key is 5. The bonus is (Power -
            // 1) * 100 rounded, so Power 1.25 shows "+25%" followed by the localized label and the
            // uncapped NumAttack.
            int strikeNum = GameStateStatic.heroAttackStaticsDict.Count > _report.MonsterAttack.NumAttack ?
                _report.MonsterAttack.NumAttack :
                GameStateStatic.heroAttackStaticsDict.Count;
            int strikeBonus = Mathf.RoundToInt((GameStateStatic.heroAttackStaticsDict[strikeNum].Power - 1) * 100);
            return String.Format("+{0}% {1} {2}", strikeBonus, Localization.Get("SERIES_STRIKES"), _report.MonsterAttack.NumAttack);
        }

        private string getEnergyLabelText(ManagedLabel mLabel)
        {
            return DALBELIXHelper.getFormattedNumber(_report.MonsterAttack.SpentEnergy);
        }

        /// <summary>
        /// Shows the same damage value as getDamageLabelText, prefixed with a minus sign.
        /// </summary>
        private string getHealthLabelText(ManagedLabel mLabel)
        {
            return "-" + DALBELIXHelper.getFormattedNumber(_report.MonsterAttack.Damage);
        }

        private string getRemainHealthLabelText(ManagedLabel mLabel)
        {
            // Subtracts the reported MonsterHealth from the static Health and divides by Health /
            // 100 computed in integer arithmetic; Health 5000 and MonsterHealth 1000 give 4000 and
            // 4000 / 50 = 80, shown as "4000 (80%)".
            int remainHealth = GameStateStatic.monstersDict[_report.MonsterAttack.MonsterId].Health - _report.MonsterAttack.MonsterHealth;
            return String.Format("{0} ({1}%)", remainHealth, Mathf.RoundToInt((float)remainHealth / (GameStateStatic.monstersDict[_report.MonsterAttack.MonsterId].Health / 100)));
        }

        private string getMonsterStateText(ManagedLabel mLabel)
        {
            // Returns a localized message for the three lose types and null for a killed monster
            // or any other type.
            switch (_report.getType())
            {
                case TYPE_MONSTER_REINFORCED:
                    return Localization.Get("NOT_IN_CLAN");
                case TYPE_KILLED_BY_ANOTHER:
                    return Localization.Get("MONSTER_WAS_KILLED_ANOTHER");
                case TYPE_MONSTER_DISAPPEARED:
                    return Localization.Get("MONSTER_DISAPPEARED");
            }
            return null;
        }
        #endregion

        #region Actions
        private bool attackerHeroImageClick(GameObject go)
        {
            // Opens the profile control with this card as parent, without passing a user id.
            Controls.get<UserProfileControl>().SetParentControl(this).ShowControl();
            return true;
        }

        private bool defenderHeroImageClick(GameObject go)
        {
            // Builds the tile as (x, y) = (MapCoords % 10000, MapCoords / 10000). The lens is
            // opened inside the zoom callback, which is nested in the map callback, so it comes
            // after both steps; HideAllVisibleStackControls is called right after
            // ShowGlobalMapOnTile is issued.
            Vector2 cellCoord = new Vector2(_report.DefenderInfo.MapCoords % 10000, _report.DefenderInfo.MapCoords / 10000);
            GameController.ShowGlobalMapOnTile(cellCoord, delegate
            {
                GlobalMapController.getInstance().ZoomMapIn(delegate
                {
                    Controls.get<LensControl>().SetMapObject(GlobalMapController.decode(cellCoord)).ShowControl();
                });
            });

            ControlManager.HideAllVisibleStackControls();
            return true;
        }
        #endregion
    }
}
