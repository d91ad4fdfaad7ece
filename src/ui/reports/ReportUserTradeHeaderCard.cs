/*
 * Fills a trade-report header card for either the receiving or the sending user and caches the
 * strings and counts its labels read. SetReceiver or SetSender stores the report, keeps one user
 * and sets the other to null, shows the matching panel, and sets the avatar, alliance and VIP
 * widgets. It also picks the traded resource and the silver amount from _report.TradeRecord. The
 * label getters only return these cached fields, and the click handlers use whichever user field
 * is non-null, so a setter must run before the card is shown or clicked.
 */
using System;
using System.Collections.Generic;
using com.synelix.proto;
using UnityEngine;
using UnityEngine.EventSystems;
using dalbelix.components;
using dalbelix.data;
using dalbelix.data.model;

namespace dalbelix.ui.reports
{
    public class ReportUserTradeHeaderCard : Control
    {
        #region Public

        public ReportUserTradeHeaderCard()
            : base()
        {
        }

        public override ControlType getType()
        {
            return ControlType.SliderCard;
        }

        #region Methods

        /// <summary>
        /// Sets up the receiving side. The sender field is set to null, so on this card the sender
        /// alliance getter returns null and the sender click handler returns false.
        /// </summary>
        public ReportUserTradeHeaderCard SetReceiver(UserReportRecord report, UserReportDetail userReceiver)
        {
            _report = report;
            _userReceiver = userReceiver;
            _userSender = null;
            _resources = _report.TradeRecord.Resources;

            goReceiver.SetActive(true);
            goSender.SetActive(false);

            // Name, city and coordinates are cached only for a positive UserId. For zero or less,
            // the avatar becomes rebel_1 and the three strings keep their earlier values, which
            // are empty on a fresh card.
            if (_userReceiver.UserId > 0)
            {
                KHAWUIHelper.setControlImage(spriteReceiverUserImage, KHAWUIHelper.getUserAvatar(_userReceiver.UserAvatar));
                _userName = _userReceiver.getUserName();
                _cityName = DALBELIXHelper.translitString(_userReceiver.getCityName());
                // Example: MapCoords 1230456 gives 123 and 456, cached as (456:123).
                int _xCoord = _userReceiver.MapCoords / 10000;
                int _yCoord = _userReceiver.MapCoords % 10000;
                _cityCoord = String.Format("({0}:{1})", _yCoord, _xCoord);
            }
            else
            {
                KHAWUIHelper.setControlImage(spriteReceiverUserImage, "rebel_1");
            }

            // Alliance visibility here follows hasClanId() rather than a positive ClanId, and the
            // alliance getters use the same test.
            if (_userReceiver.hasClanId())
            {
                goReceiverAllianceImage.SetActive(true);
                goReceiverAllianceLabel.SetActive(true);
            }
            else
            {
                goReceiverAllianceImage.SetActive(false);
                goReceiverAllianceLabel.SetActive(false);
            }

            if (_userReceiver.UserVip > 0)
            {
                goReceiverUserBorderVipImage.SetActive(true);
                
                // The VIP icon and level digit are set only when vipsDict has the entry, and an
                // FType other than 1 or 2 leaves the icon as it was. Every level object is hidden,
                // then index Level - 1 is shown if the list is long enough.
                if (GameStateStatic.vipsDict.ContainsKey(_userReceiver.UserVip))
                {
                    var _vip = GameStateStatic.vipsDict[_userReceiver.UserVip];
                    if (_vip.FType == 1) {
                        KHAWUIHelper.setControlImage(spriteReceiverUserVipImage, "gui_icon_vip_mob");
                    } else if (_vip.FType == 2) {
                        KHAWUIHelper.setControlImage(spriteReceiverUserVipImage, "gui_icon_prestige_mob");
                    }
                    
                    foreach (GameObject _go in ReceiverVipNums)
                    {
                        _go.SetActive(false);
                    }
                    
                    if (ReceiverVipNums.Count >= _vip.Level)
                    {
                        ReceiverVipNums[_vip.Level-1].SetActive(true);
                    }
                }
            }
            else
            {
                goReceiverUserBorderVipImage.SetActive(false);
            }

            // Only the first positive resource in the order Food, Wood, Stone, Iron is shown.
            // Example: Food 0, Wood 0, Stone 300, Iron 50 shows the fuel_big sprite and 300. If
            // none is positive, the sprite and _tradeResourceCount keep their prior values.
            if (_resources.Food > 0)
            {
                KHAWUIHelper.setControlImage(spriteReceiverTradeResourceImage, "energy_big");
                _tradeResourceCount = _resources.Food;
            }
            else if (_resources.Wood > 0)
            {
                KHAWUIHelper.setControlImage(spriteReceiverTradeResourceImage, "plastic_big");
                _tradeResourceCount = _resources.Wood;
            }
            else if (_resources.Stone > 0)
            {
                KHAWUIHelper.setControlImage(spriteReceiverTradeResourceImage, "fuel_big");
                _tradeResourceCount = _resources.Stone;
            }
            else if (_resources.Iron > 0)
            {
                KHAWUIHelper.setControlImage(spriteReceiverTradeResourceImage, "metal_big");
                _tradeResourceCount = _resources.Iron;
            }
            // The receiving card shows the full Silver amount, with no tax taken off.
            _moneyCount = _resources.Silver;

            return this;
        }

        /// <summary>
        /// Sets up the sending side. It matches SetReceiver except for the silver amount, and it
        /// sets _userReceiver to null.
        /// </summary>
        public ReportUserTradeHeaderCard SetSender(UserReportRecord report, UserReportDetail userSender)
        {
            _report = report;
            _userSender = userSender;
            _userReceiver = null;
            _resources = _report.TradeRecord.Resources;

            goReceiver.SetActive(false);
            goSender.SetActive(true);

            if (_userSender.UserId > 0)
            {
                KHAWUIHelper.setControlImage(spriteSenderUserImage, KHAWUIHelper.getUserAvatar(_userSender.UserAvatar));
                _userName = _userSender.getUserName();
                _cityName = DALBELIXHelper.translitString(_userSender.getCityName());
                int _xCoord = _userSender.MapCoords / 10000;
                int _yCoord = _userSender.MapCoords % 10000;
                _cityCoord = String.Format("({0}:{1})", _yCoord, _xCoord);
            }
            else
            {
                KHAWUIHelper.setControlImage(spriteSenderUserImage, "rebel_1");
            }

            if (_userSender.hasClanId())
            {
                goSenderAllianceImage.SetActive(true);
                goSenderAllianceLabel.SetActive(true);
            }
            else
            {
                goSenderAllianceImage.SetActive(false);
                goSenderAllianceLabel.SetActive(false);
            }

            if (_userSender.UserVip > 0)
            {
                goSenderUserBorderVipImage.SetActive(true);
                
                if (GameStateStatic.vipsDict.ContainsKey(_userSender.UserVip))
                {
                    var _vip = GameStateStatic.vipsDict[_userSender.UserVip];
                    if (_vip.FType == 1) {
                        KHAWUIHelper.setControlImage(spriteSenderUserVipImage, "gui_icon_vip_mob");
                    } else if (_vip.FType == 2) {
                        KHAWUIHelper.setControlImage(spriteSenderUserVipImage, "gui_icon_prestige_mob");
                    }
                    foreach (GameObject _go in SenderVipNums)
                    {
                        _go.SetActive(false);
                    }
                    
                    if (SenderVipNums.Count >= _vip.Level)
                    {
                        SenderVipNums[_vip.Level - 1].SetActive(true);
                    }
                }
            }
            else
            {
                goSenderUserBorderVipImage.SetActive(false);
            }

            // Uses the same resource choice as SetReceiver, applied to the sending panel's sprite.
            if (_resources.Food > 0)
            {
                KHAWUIHelper.setControlImage(spriteSenderTradeResourceImage, "energy_big");
                _tradeResourceCount = _resources.Food;
            }
            else if (_resources.Wood > 0)
            {
                KHAWUIHelper.setControlImage(spriteSenderTradeResourceImage, "plastic_big");
                _tradeResourceCount = _resources.Wood;
            }
            else if (_resources.Stone > 0)
            {
                KHAWUIHelper.setControlImage(spriteSenderTradeResourceImage, "fuel_big");
                _tradeResourceCount = _resources.Stone;
            }
            else if (_resources.Iron > 0)
            {
                KHAWUIHelper.setControlImage(spriteSenderTradeResourceImage, "metal_big");
                _tradeResourceCount = _resources.Iron;
            }
            // The sending card subtracts the tax share, rounded to a whole number with
            // Mathf.RoundToInt. Example: Silver 1000 and Tax 0.1 give 1000 - 100 = 900.
            _moneyCount = _resources.Silver - Mathf.RoundToInt(_resources.Silver * _report.TradeRecord.Tax);
            return this;
        }

        #endregion
        #endregion

        #region Private

        #region Methods

        /// <summary>
        /// These three getters return the strings cached by the last setter; they do not read the
        /// user again.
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
        /// Returns null on a receiving card, where _userSender is null, or when the sender has no
        /// clan.
        /// </summary>
        private string getSenderAllianceLabelText(ManagedLabel mLabel)
        {
            if (_userSender == null || !_userSender.hasClanId())
            {
                return null;
            }
            return _userSender.getClanName();
        }

        private string getReceiverAllianceLabelText(ManagedLabel mLabel)
        {
            if (_userReceiver == null || !_userReceiver.hasClanId())
            {
                return null;
            }

            return _userReceiver.getClanName();
        }

        /// <summary>
        /// Shows the silver amount computed by the setter, which is taxed only on a sending card.
        /// </summary>
        private string getMoneyCountLabelText(ManagedLabel mLabel)
        {
            return _moneyCount.ToString();
        }

        private string getTradeResourceCountLabelText(ManagedLabel mLabel)
        {
            return _tradeResourceCount.ToString();
        }

        #region handle click

        /// <summary>
        /// Returns false without opening anything when the card was set up for the receiving side.
        /// Otherwise it opens the viewer's own profile, or another player's profile for a positive
        /// id, or nothing, and returns true.
        /// </summary>
        private bool senderUserImageClick(GameObject go)
        {
            if (_userSender == null)
            {
                return false;
            }

            if (GameState.selfUserId == _userSender.UserId)
            {
                Controls.get<dalbelix.ui.player_profile.UserProfileControl>().SetParentControl(this).ShowControl();
            }
            else if (_userSender.UserId > 0)
            {
                Controls.get<dalbelix.ui.player_profile.UserProfileEnemyControl>().SetParentControl(this).SetUser(_userSender.UserId).ShowControl();
            }
            return true;
        }

        /// <summary>
        /// Receiving-side counterpart of senderUserImageClick; it returns false on a sending card.
        /// </summary>
        private bool receiverUserImageClick(GameObject go)
        {
            if (_userReceiver == null)
            {
                return false;
            }

            if (GameState.selfUserId == _userReceiver.UserId)
            {
                Controls.get<dalbelix.ui.player_profile.UserProfileControl>().SetParentControl(this).ShowControl();
            }
            else if (_userReceiver.UserId > 0)
            {
                Controls.get<dalbelix.ui.player_profile.UserProfileEnemyControl>().SetParentControl(this).SetUser(_userReceiver.UserId).ShowControl();
            }
            return true;
        }

        #endregion

        #endregion

        #endregion

        #region Additional Classes

        [SerializeField]
        private UISprite spriteSenderUserImage;
        [SerializeField]
        private UISprite spriteSenderUserVipImage;
        [SerializeField]
        private UISprite spriteSenderTradeResourceImage;

        [SerializeField]
        private UISprite spriteReceiverUserImage;
        [SerializeField]
        private UISprite spriteReceiverUserVipImage;
        [SerializeField]
        private UISprite spriteReceiverTradeResourceImage;

        [SerializeField]
        private GameObject goSender;
        [SerializeField]
        private GameObject goSenderUserBorderVipImage;
        [SerializeField]
        private GameObject goSenderAllianceImage;
        [SerializeField]
        private GameObject goSenderAllianceLabel;

        [SerializeField]
        private GameObject goReceiver;
        [SerializeField]
        private GameObject goReceiverUserBorderVipImage;
        [SerializeField]
        private GameObject goReceiverAllianceImage;
        [SerializeField]
        private GameObject goReceiverAllianceLabel;


        /// <summary>
        /// Both are set by each setter; _resources is the TradeRecord's resource record, read for
        /// the resource choice and the silver amount.
        /// </summary>
        [NonSerialized]
        private UserReportRecord _report;
        [NonSerialized]
        private ResourceRecord _resources;

        /// <summary>
        /// Exactly one of these is non-null after a setter runs. The alliance getters and click
        /// handlers use that to tell which side the card shows.
        /// </summary>
        [NonSerialized]
        private UserReportDetail _userReceiver;
        [NonSerialized]
        private UserReportDetail _userSender;

        /// <summary>
        /// Cached display values; the strings start empty and are overwritten only for users with a
        /// positive UserId.
        /// </summary>
        int _tradeResourceCount;
        int _moneyCount;
        string _userName = string.Empty;
        string _cityName = string.Empty;
        string _cityCoord = string.Empty;

        /// <summary>
        /// Level indicator objects for each side, in level order and assigned from outside.
        /// </summary>
        public List<GameObject> SenderVipNums = new List<GameObject>();
        public List<GameObject> ReceiverVipNums = new List<GameObject>();

        #endregion
    }
}
