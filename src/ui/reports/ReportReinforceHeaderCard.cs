/*
 * Fills the header card of a reinforcement report with two sides: the sender from AttackerInfo and
 * the recipient from DefenderInfo. Each side shows an avatar, VIP badge, name, city, coordinates
 * and alliance. SetCard stores the report, sets the images and a green or gray background chosen
 * by the report type, and caches the troop total and summed defence for the count labels. The
 * label text methods and click handlers read the stored report, so SetCard must run first.
 * Clicking either avatar opens the player's own profile or the other player's profile.
 */
using System;
using System.Collections.Generic;
using dalbelix.components;
using dalbelix.controllers;
using dalbelix.data;
using dalbelix.data.model;
using com.synelix.proto;
using dalbelix.ui.player_profile;
using UnityEngine;

namespace dalbelix.ui.reports
{
    public class ReportReinforceHeaderCard : Control
    {
        /// <summary>
        /// Report type for a failed reinforcement while marching; it switches the card to the gray
        /// background and takes the troop count from FailReport.
        /// </summary>
        private const int TYPE_REINFORCE_WHILE_MARCHING_FAIL = 14;

        [SerializeField]
        private UISprite spriteSenderUserImage;
        [SerializeField]
        private UISprite spriteSenderUserVipImage;
        [SerializeField]
        private UISprite spriteRecipientUserImage;
        [SerializeField]
        private UISprite spriteRecipientUserVipImage;
        [SerializeField]
        private GameObject goColliderBG;
        [SerializeField]
        private GameObject goSenderUserBorderVipImage;
        [SerializeField]
        private GameObject goSenderAllianceImage;
        [SerializeField]
        private GameObject goSenderAllianceLabel;
        [SerializeField]
        private GameObject goRecipientUserBorderVipImage;
        [SerializeField]
        private GameObject goRecipientAllianceImage;
        [SerializeField]
        private GameObject goRecipientAllianceLabel;
        [SerializeField]
        private GameObject goGreenBG;
        [SerializeField]
        private GameObject goGrayBG;

        [NonSerialized]
        private UserReportRecord _report;
        /// <summary>
        /// VIP digit objects for each side, indexed by level minus one; SetCard hides all of a
        /// side's digits and shows at most one.
        /// </summary>
        public List<GameObject> SenderVipNums = new List<GameObject>();
        public List<GameObject> RecipientVipNums = new List<GameObject>();

        /// <summary>
        /// Troop total and summed defence computed by SetCard and read by the two count labels;
        /// both are reset to 0 on each SetCard call.
        /// </summary>
        private int unitsSumm;
        private int unitsDefence;

        public override ControlType getType()
        {
            return ControlType.SliderCard;
        }

        #region Set
        public ReportReinforceHeaderCard SetCard(UserReportRecord report)
        {
            _report = report;
            // Reportee
            if (_report.AttackerInfo.UserId > 0)
            {
                KHAWUIHelper.setControlImage(spriteSenderUserImage, KHAWUIHelper.getUserAvatar(_report.AttackerInfo.UserAvatar));
            }
            else
            {
                KHAWUIHelper.setControlImage(spriteSenderUserImage, "rebel_1");
            }
            // As for the sender, a recipient without a positive user id gets the rebel image.
            if (_report.DefenderInfo.UserId > 0)
            {
                KHAWUIHelper.setControlImage(spriteRecipientUserImage, KHAWUIHelper.getUserAvatar(_report.DefenderInfo.UserAvatar));
            }
            else
            {
                KHAWUIHelper.setControlImage(spriteRecipientUserImage, "rebel_1");
            }

            // The failed-marching type gets the gray background; every other type gets the green
            // one.
            if (_report.Type == TYPE_REINFORCE_WHILE_MARCHING_FAIL)
            {
                goGreenBG.SetActive(false);
                goGrayBG.SetActive(true);
            }
            else
            {
                goGreenBG.SetActive(true);
                goGrayBG.SetActive(false);
            }
            // VIP
            if (_report.AttackerInfo.UserVip > 0)
            {
                goSenderUserBorderVipImage.SetActive(true);
                // Border visibility depends only on a positive VIP value; icon and digit change
                // only for a level found in vipsDict, and an FType other than 1 or 2 keeps the
                // previous icon. Level 4 with a list of at least 4 digits shows element 3.
                if (GameStateStatic.vipsDict.ContainsKey(_report.AttackerInfo.UserVip))
                {
                    Vip vip = GameStateStatic.vipsDict[_report.AttackerInfo.UserVip];
                    if (vip.FType == 1)
                    {
                        KHAWUIHelper.setControlImage(spriteSenderUserVipImage, "gui_icon_vip_mob");
                    }
                    else if (vip.FType == 2)
                    {
                        KHAWUIHelper.setControlImage(spriteSenderUserVipImage, "gui_icon_prestige_mob");
                    }
                    foreach (GameObject go in SenderVipNums)
                    {
                        go.SetActive(false);
                    }
                    if (SenderVipNums.Count >= vip.Level)
                    {
                        SenderVipNums[vip.Level - 1].SetActive(true);
                    }
                }
            }
            else
            {
                goSenderUserBorderVipImage.SetActive(false);
            }
            if (_report.DefenderInfo.UserVip > 0)
            {
                goRecipientUserBorderVipImage.SetActive(true);
                // Same VIP handling for the recipient, using its own sprite, border and digit
                // list.
                if (GameStateStatic.vipsDict.ContainsKey(_report.DefenderInfo.UserVip))
                {
                    Vip vip = GameStateStatic.vipsDict[_report.DefenderInfo.UserVip];
                    if (vip.FType == 1)
                    {
                        KHAWUIHelper.setControlImage(spriteRecipientUserVipImage, "gui_icon_vip_mob");
                    }
                    else if (vip.FType == 2)
                    {
                        KHAWUIHelper.setControlImage(spriteRecipientUserVipImage, "gui_icon_prestige_mob");
                    }
                    foreach (GameObject go in RecipientVipNums)
                    {
                        go.SetActive(false);
                    }
                    if (RecipientVipNums.Count >= vip.Level)
                    {
                        RecipientVipNums[vip.Level - 1].SetActive(true);
                    }
                }
            }
            else
            {
                goRecipientUserBorderVipImage.SetActive(false);
            }
            // Troops
            unitsSumm = 0;
            unitsDefence = 0;
            // A failed reinforcement reports only a troop count, so defence stays 0. Otherwise
            // each troop adds its count and count times its static defence: 10 units of defence 5
            // plus 4 units of defence 20 give 14 units and 130 defence.
            if (_report.Type == TYPE_REINFORCE_WHILE_MARCHING_FAIL)
            {
                unitsSumm = _report.FailReport.TroopCount;
            }
            else if (_report.ReinforceReport.Troops.Count > 0)
            {
                foreach (ResourcePointTroops t in _report.ReinforceReport.Troops)
                {
                    unitsSumm += t.TroopCount;
                    // Relies on every TroopId in the report being a key of troopsDict.
                    unitsDefence += GameStateStatic.troopsDict[t.TroopId].getTroopDefence() * t.TroopCount;
                }
            }
            return this;
        }
        #endregion

        #region Texts
        /// <summary>
        /// Sender and recipient name, city and coordinate labels return null unless that side has a
        /// positive user id.
        /// </summary>
        private string getSenderPlayerLabelText(ManagedLabel mLabel)
        {
            if (_report.AttackerInfo.UserId < 1)
            {
                return null;
            }
            return _report.AttackerInfo.getUserName();
        }

        private string getSenderCityLabelText(ManagedLabel mLabel)
        {
            if (_report.AttackerInfo.UserId < 1)
            {
                return null;
            }
            return DALBELIXHelper.translitString(_report.AttackerInfo.getCityName());
        }

        private string getSenderCityCoordLabelText(ManagedLabel mLabel)
        {
            if (_report.AttackerInfo.UserId < 1)
            {
                return null;
            }
            // MapCoords 1230456 splits into y 123 and x 456, shown as "(456:123)".
            int y = _report.AttackerInfo.MapCoords / 10000;
            int x = _report.AttackerInfo.MapCoords % 10000;
            return String.Format("({0}:{1})", x, y);
        }

        /// <summary>
        /// The alliance labels test only whether a clan id is present, not whether it is positive
        /// as the other labels do for user ids.
        /// </summary>
        private string getSenderAllianceLabelText(ManagedLabel mLabel)
        {
            if (!_report.AttackerInfo.hasClanId())
            {
                return null;
            }
            return _report.AttackerInfo.getClanName();
        }

        private string getRecipientPlayerLabelText(ManagedLabel mLabel)
        {
            if (_report.DefenderInfo.UserId < 1)
            {
                return null;
            }
            return _report.DefenderInfo.getUserName();
        }

        private string getRecipientCityLabelText(ManagedLabel mLabel)
        {
            if (_report.DefenderInfo.UserId < 1)
            {
                return null;
            }
            return DALBELIXHelper.translitString(_report.DefenderInfo.getCityName());
        }

        private string getRecipientCityCoordLabelText(ManagedLabel mLabel)
        {
            if (_report.DefenderInfo.UserId < 1)
            {
                return null;
            }
            int y = _report.DefenderInfo.MapCoords / 10000;
            int x = _report.DefenderInfo.MapCoords % 10000;
            return String.Format("({0}:{1})", x, y);
        }

        private string getRecipientAllianceLabelText(ManagedLabel mLabel)
        {
            if (!_report.DefenderInfo.hasClanId())
            {
                return null;
            }
            return _report.DefenderInfo.getClanName();
        }

        private string getTroopsCountLabelText(ManagedLabel mLabel)
        {
            return unitsSumm.ToString();
        }

        /// <summary>
        /// Shows the defence sum from SetCard, which is 0 for a failed marching reinforcement.
        /// </summary>
        private string getDefenceCountLabelText(ManagedLabel mLabel)
        {
            return unitsDefence.ToString();
        }
        #endregion

        #region Actions
        /// <summary>
        /// The player's own id opens the own-profile control and any other positive id opens the
        /// enemy profile for that id. A zero or negative id that is not the player's own opens
        /// nothing, yet the handler still returns true.
        /// </summary>
        private bool senderUserImageClick(GameObject go)
        {
            if (GameState.selfUserId == _report.AttackerInfo.UserId)
            {
                Controls.get<UserProfileControl>().SetParentControl(this).ShowControl();
            }
            else if (_report.AttackerInfo.UserId > 0)
            {
                Controls.get<UserProfileEnemyControl>().SetParentControl(this).SetUser(_report.AttackerInfo.UserId).ShowControl();
            }
            return true;
        }

        /// <summary>
        /// Same choice as senderUserImageClick, made for the recipient's user id.
        /// </summary>
        private bool recipientUserImageClick(GameObject go)
        {
            if (GameState.selfUserId == _report.DefenderInfo.UserId)
            {
                Controls.get<UserProfileControl>().SetParentControl(this).ShowControl();
            }
            else if (_report.DefenderInfo.UserId > 0)
            {
                Controls.get<UserProfileEnemyControl>().SetParentControl(this).SetUser(_report.DefenderInfo.UserId).ShowControl();
            }
            return true;
        }
        #endregion
    }
}
