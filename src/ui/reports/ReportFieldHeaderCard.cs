/*
 * Fills the header card of a resource-field report from one UserReportRecord. It shows the
 * attacker's avatar, name, city, coordinates, alliance and VIP badges, then the troop total, the
 * carrying capacity and one resource with its icon. SetUser computes these values once and caches
 * them in fields. The label text methods only read those fields or the stored report back. SetUser
 * must therefore run before any label is read, since the alliance text dereferences the stored
 * report.
 */
using System;
using System.Collections.Generic;
using dalbelix.components;
using dalbelix.controllers;
using dalbelix.data;
using dalbelix.data.model;
using com.synelix.proto;
using UnityEngine;

namespace dalbelix.ui.reports
{
    public class ReportFieldHeaderCard : Control
    {
        [SerializeField]
        private UISprite spriteSenderUserImage;
        [SerializeField]
        private UISprite spriteSenderUserVipImage;
        [SerializeField]
        private UISprite spriteResourceImage;
        [SerializeField]
        private GameObject goSenderUserBorderVipImage;
        [SerializeField]
        private GameObject goSenderAllianceImage;

        [NonSerialized]
        private UserReportRecord _report;
        /// <summary>
        /// Digit objects for VIP levels, indexed by level minus one; SetUser hides all of them and
        /// shows at most one.
        /// </summary>
        public List<GameObject> UserVipNums = new List<GameObject>();

        private string _userName = String.Empty;
        private string _cityName = String.Empty;
        private string _cityCoord = String.Empty;
        private int _troopsCount;
        private int _capacity;
        private int _resourceCount;

        public override ControlType getType()
        {
            return ControlType.SliderCard;
        }

        public ReportFieldHeaderCard SetUser(UserReportRecord report)
        {
            _report = report;
            // A positive attacker id gets a real avatar and text; otherwise the rebel image is
            // used and the name, city and coordinate strings are left as they were.
            if (_report.AttackerInfo.UserId > 0)
            {
                KHAWUIHelper.setControlImage(spriteSenderUserImage, KHAWUIHelper.getUserAvatar(_report.AttackerInfo.UserAvatar));
                _userName = _report.AttackerInfo.getUserName();
                _cityName = DALBELIXHelper.translitString(_report.AttackerInfo.getCityName());
                // MapCoords packs both axes: for example 1230456 gives y = 123 and x = 456, shown
                // as "(456:123)".
                int y = _report.AttackerInfo.MapCoords / 10000;
                int x = _report.AttackerInfo.MapCoords % 10000;
                _cityCoord = String.Format("({0}:{1})", x, y);
            }
            else
            {
                KHAWUIHelper.setControlImage(spriteSenderUserImage, "rebel_1");
            }
            // Alliance
            if (_report.AttackerInfo.ClanId > 0)
            {
                goSenderAllianceImage.SetActive(true);
            }
            else
            {
                goSenderAllianceImage.SetActive(false);
            }
            // VIP
            if (_report.AttackerInfo.UserVip > 0)
            {
                goSenderUserBorderVipImage.SetActive(true);
                // The border is shown for any positive VIP value, but the icon and digit are set
                // only when the level is in vipsDict; an FType other than 1 or 2 leaves the icon
                // sprite unchanged.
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
                    foreach (GameObject go in UserVipNums)
                    {
                        go.SetActive(false);
                    }
                    // Shows the digit for the VIP level, e.g. level 3 enables element 2; a level
                    // above the list size leaves every digit hidden.
                    if (UserVipNums.Count >= vip.Level)
                    {
                        UserVipNums[vip.Level - 1].SetActive(true);
                    }
                }
            }
            else
            {
                goSenderUserBorderVipImage.SetActive(false);
            }
            // Troops
            _troopsCount = 0;
            // Sums TroopCount over all troop entries; with none the total stays 0.
            if (_report.ResourceRecord.Troops.Count > 0)
            {
                foreach (ResourcePointTroops t in _report.ResourceRecord.Troops)
                {
                    _troopsCount += t.TroopCount;
                }
            }
            // Capacity
            if (_report.ResourceRecord.hasCapacity())
            {
                _capacity = _report.ResourceRecord.Capacity;
            }
            else
            {
                // Without an explicit capacity, the gained resources added together stand in for
                // it.
                _capacity = getTotalCapacity(_report.ResourceRecord.GainRes);
            }
            // Resource
            ResourceRecord gainRes = _report.ResourceRecord.GainRes;
            ResourceRecord remainRes = _report.ResourceRecord.RemainRes;
            // Picks the first resource that has a positive gained or remaining amount, in the
            // order food, wood, stone, iron, silver, and falls back to gold. The count is always
            // the gained amount, so gainRes.Food 0 with remainRes.Food 500 shows the energy icon
            // with 0.
            if (gainRes.Food > 0 || remainRes.Food > 0)
            {
                KHAWUIHelper.setControlImage(spriteResourceImage, "energy_big");
                _resourceCount = gainRes.Food;
            }
            else if (gainRes.Wood > 0 || remainRes.Wood > 0)
            {
                KHAWUIHelper.setControlImage(spriteResourceImage, "plastic_big");
                _resourceCount = gainRes.Wood;
            }
            else if (gainRes.Stone > 0 || remainRes.Stone > 0)
            {
                KHAWUIHelper.setControlImage(spriteResourceImage, "fuel_big");
                _resourceCount = gainRes.Stone;
            }
            else if (gainRes.Iron > 0 || remainRes.Iron > 0)
            {
                KHAWUIHelper.setControlImage(spriteResourceImage, "metal_big");
                _resourceCount = gainRes.Iron;
            }
            else if (gainRes.Silver > 0 || remainRes.Silver > 0)
            {
                KHAWUIHelper.setControlImage(spriteResourceImage, "money_big");
                _resourceCount = gainRes.Silver;
            }
            else
            {
                KHAWUIHelper.setControlImage(spriteResourceImage, "diamond");
                _resourceCount = gainRes.Gold;
            }
            return this;
        }

        /// <summary>
        /// Adds only the resource fields that are present on the record, so absent fields
        /// contribute nothing; for example food 300 and iron 200 give 500.
        /// </summary>
        private int getTotalCapacity(ResourceRecord res)
        {
            int capacity = 0;
            if (res.hasFood())
            {
                capacity += res.Food;
            }
            if (res.hasStone())
            {
                capacity += res.Stone;
            }
            if (res.hasIron())
            {
                capacity += res.Iron;
            }
            if (res.hasWood())
            {
                capacity += res.Wood;
            }
            if (res.hasSilver())
            {
                capacity += res.Silver;
            }
            if (res.hasGold())
            {
                capacity += res.Gold;
            }
            return capacity;
        }

        #region Texts
        /// <summary>
        /// The label text methods ignore their mLabel argument; most return a value SetUser cached.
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
        /// Returns null when the attacker has no positive clan id, otherwise the clan name from the
        /// stored report.
        /// </summary>
        private string getSenderAllianceLabelText(ManagedLabel mLabel)
        {
            if (_report.AttackerInfo.ClanId < 1)
            {
                return null;
            }
            return _report.AttackerInfo.getClanName();
        }

        private string getTroopsCountLabelText(ManagedLabel mLabel)
        {
            return _troopsCount.ToString();
        }

        private string getCapacityCountLabelText(ManagedLabel mLabel)
        {
            return _capacity.ToString();
        }

        private string getResourceCountLabelText(ManagedLabel mLabel)
        {
            return _resourceCount.ToString();
        }
        #endregion

    }
}
