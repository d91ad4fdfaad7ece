/*
 * Fills a trade-delivery report header for one side of the exchange, either the receiver (defender
 * info, delivered resources) or the sender (attacker info, returned resources). SetReceiver or
 * SetSender must run first: it stores the report and resource record, sets the avatar and VIP
 * badge, and caches the name, city and coordinate strings. The label getters then read those
 * cached fields and the stored records. The click handlers use the stored report to open either
 * the player's own profile or another player's profile.
 */
using dalbelix.components;
using dalbelix.data;
using dalbelix.data.model;
using dalbelix.ui.player_profile;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace dalbelix.ui.reports
{
    public class ReportUserDeliveryHeaderCard : Control
    {
        [SerializeField] private UISprite spriteSenderUserImage;
        [SerializeField] private UISprite spriteSenderUserVipImage;
        [SerializeField] private UISprite spriteReceiverUserImage;
        [SerializeField] private UISprite spriteReceiverUserVipImage;

        [SerializeField] private GameObject goSender;
        [SerializeField] private GameObject goSenderUserBorderVipImage;
        [SerializeField] private GameObject goSenderAllianceImage;
        [SerializeField] private GameObject goSenderAllianceLabel;


        [SerializeField] private GameObject goReceiver;
        [SerializeField] private GameObject goReceiverUserBorderVipImage;
        [SerializeField] private GameObject goReceiverAllianceImage;
        [SerializeField] private GameObject goReceiverAllianceLabel;


        /// <summary>
        /// Set by SetReceiver or SetSender; every label getter and click handler reads it, so none
        /// should run before one of those calls.
        /// </summary>
        [NonSerialized] private com.synelix.proto.UserReportRecord _report;
        /// <summary>
        /// Holds the delivered resources for the receiver view and the returned resources for the
        /// sender view.
        /// </summary>
        [NonSerialized] private com.synelix.proto.ResourceRecord _resources;
        /// <summary>
        /// Badge objects for VIP levels, indexed from zero, so level n is shown by element n - 1.
        /// </summary>
        public List<GameObject> SenderVipNums = new List<GameObject>();
        public List<GameObject> ReceiverVipNums = new List<GameObject>();
        /// <summary>
        /// These three strings change only when a side with a positive user id is shown; otherwise
        /// they keep their earlier values, which start empty.
        /// </summary>
        private string _userName = string.Empty;
        private string _cityName = string.Empty;
        private string _cityCoord = string.Empty;

        public override ControlType getType()
        {
            return ControlType.SliderCard;
        }

        /// <summary>
        /// Shows the receiver panel, hides the sender panel and fills it from DefenderInfo,
        /// returning this so calls can be chained.
        /// </summary>
        public ReportUserDeliveryHeaderCard SetReceiver(com.synelix.proto.UserReportRecord report)
        {
            _report = report;
            _resources = _report.TradeRecord.Resources;
            goReceiver.SetActive(true);
            goSender.SetActive(false);

            // A user id of zero or less gets the fixed "rebel_1" avatar and no name, city or
            // coordinate update.
            if (_report.DefenderInfo.UserId > 0)
            {
                KHAWUIHelper.setControlImage(spriteReceiverUserImage, KHAWUIHelper.getUserAvatar(_report.DefenderInfo.UserAvatar));

                _userName = _report.DefenderInfo.getUserName();
                _cityName = DALBELIXHelper.translitString(_report.DefenderInfo.getCityName(), 0);

                // MapCoords packs two parts in base 10000, and the string puts the remainder
                // first; for example, 1230456 gives x = 123, y = 456 and the text "(456:123)".
                var x = _report.DefenderInfo.MapCoords / 10000;
                var y = _report.DefenderInfo.MapCoords % 10000;

                _cityCoord = string.Format("({0}:{1})", y, x);
            }
            else
            {                
                KHAWUIHelper.setControlImage(spriteReceiverUserImage, "rebel_1");                
            }

            // The VIP border shows for any positive VIP value, but the icon and level badge change
            // only when vipsDict has that key; an FType other than 1 or 2 leaves the icon as it
            // was.
            if (_report.DefenderInfo.UserVip > 0)
            {
                goReceiverUserBorderVipImage.SetActive(true);
                if (GameStateStatic.vipsDict.ContainsKey(_report.DefenderInfo.UserVip))
                {
                    var vipLevel = GameStateStatic.vipsDict[_report.DefenderInfo.UserVip];

                    if (vipLevel.FType == 1)
                    {
                        KHAWUIHelper.setControlImage(spriteReceiverUserVipImage, "gui_icon_vip_mob");
                    }
                    else if (vipLevel.FType == 2)
                    {
                        KHAWUIHelper.setControlImage(spriteReceiverUserVipImage, "gui_icon_prestige_mob");
                    }

                    // All badges are hidden first so that a badge from an earlier report is not
                    // left showing.
                    foreach (var vipNum in ReceiverVipNums)
                    {
                        vipNum.SetActive(false);
                    }

                    // The count check skips levels above the number of badges; for example, level
                    // 3 with five badges shows element 2, and level 6 shows none.
                    if (ReceiverVipNums.Count >= vipLevel.Level)
                    {
                        ReceiverVipNums[vipLevel.Level - 1].SetActive(true);
                    }
                }
            }
            else
            {
                goReceiverUserBorderVipImage.SetActive(false);
            }
            return this;
        }


        /// <summary>
        /// Mirrors SetReceiver for the sender side, reading AttackerInfo and the trade's
        /// ReturnedResources, and uses the sender's widgets and SenderVipNums.
        /// </summary>
        public ReportUserDeliveryHeaderCard SetSender(com.synelix.proto.UserReportRecord report)
        {
            _report = report;
            _resources = _report.TradeRecord.ReturnedResources;
            goReceiver.SetActive(false);
            goSender.SetActive(true);

            if (_report.AttackerInfo.UserId > 0)
            {
                KHAWUIHelper.setControlImage(spriteSenderUserImage, KHAWUIHelper.getUserAvatar(_report.AttackerInfo.UserAvatar));

                _userName = _report.AttackerInfo.getUserName();
                _cityName = DALBELIXHelper.translitString(_report.AttackerInfo.getCityName(), 0);

                var x = _report.AttackerInfo.MapCoords / 10000;
                var y = _report.AttackerInfo.MapCoords % 10000;

                _cityCoord = string.Format("({0}:{1})", y, x);
            }
            else
            {
                KHAWUIHelper.setControlImage(spriteSenderUserImage, "rebel_1");
            }

            if (_report.AttackerInfo.UserVip > 0)
            {
                goSenderUserBorderVipImage.SetActive(true);
                if (GameStateStatic.vipsDict.ContainsKey(_report.AttackerInfo.UserVip))
                {
                    var vipLevel = GameStateStatic.vipsDict[_report.AttackerInfo.UserVip];

                    if (vipLevel.FType == 1)
                    {
                        KHAWUIHelper.setControlImage(spriteSenderUserVipImage, "gui_icon_vip_mob");
                    }
                    else if (vipLevel.FType == 2)
                    {
                        KHAWUIHelper.setControlImage(spriteSenderUserVipImage, "gui_icon_prestige_mob");
                    }

                    foreach (var vipNum in SenderVipNums)
                    {
                        vipNum.SetActive(false);
                    }

                    if (SenderVipNums.Count >= vipLevel.Level)
                    {
                        SenderVipNums[vipLevel.Level - 1].SetActive(true);
                    }
                }
            }
            else
            {
                goSenderUserBorderVipImage.SetActive(false);
            }
            return this;
        }


        /// <summary>
        /// The label getters ignore their ManagedLabel argument and return values cached or stored
        /// by SetReceiver or SetSender.
        /// </summary>
        private string getPlayerLabelText(ManagedLabel mLabel)
        {
            return _userName;
        }

        private string getCityLabelText(ManagedLabel mLabel)
        {
            return _cityName;
        }


        private string getCityCoordLabelText(ManagedLabel mLabel)
        {
            return _cityCoord;
        }



        /// <summary>
        /// Returns null when the attacker has no clan id, and otherwise returns the clan name.
        /// </summary>
        private string getSenderAllianceLabelText(ManagedLabel mLabel)
        {
            if (!_report.AttackerInfo.hasClanId())
            {
                return null;
            }

            return _report.AttackerInfo.getClanName();
        }

        private string getReceiverAllianceLabelText(ManagedLabel mLabel)
        {
            if (!_report.DefenderInfo.hasClanId())
            {
                return null;
            }

            return _report.DefenderInfo.getClanName();
        }

        /// <summary>
        /// Each resource getter converts one field of the stored resource record to text: this one
        /// reads stone, and the next four read food, wood, iron and silver.
        /// </summary>
        private string getFuelCountLabelText(ManagedLabel mLabel)
        {
            return _resources.getStone().ToString();
        }

        private string getEnergyCountLabelText(ManagedLabel mLabel)
        {
            return _resources.getFood().ToString();
        }

        private string getPlasticCountLabelText(ManagedLabel mLabel)
        {
            return _resources.getWood().ToString();
        }

        private string getMetalCountLabelText(ManagedLabel mLabel)
        {
            return _resources.getIron().ToString();
        }

        private string getMoneyCountLabelText(ManagedLabel mLabel)
        {
            return _resources.getSilver().ToString();
        }

        /// <summary>
        /// When the attacker is the local user, the own-profile control opens; any other positive
        /// id opens the other-player profile for that id, and a zero or negative id opens nothing.
        /// The method returns true in every case.
        /// </summary>
        private Boolean senderUserImageClick(GameObject go)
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
        /// Mirrors senderUserImageClick, using the defender's user id.
        /// </summary>
        private Boolean receiverUserImageClick(GameObject go)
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
    }
}
