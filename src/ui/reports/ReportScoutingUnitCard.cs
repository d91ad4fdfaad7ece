/*
 * Fills one card in a scouting report with one of several kinds of content: a user avatar with a
 * VIP badge, the hero, a single troop, a troop category, a single building or a building category.
 * Each Set method shows or hides the sprites and the level background it needs, stores values in
 * private fields and returns the card so calls can be chained, and ShowControl is called
 * afterwards. At show time, a troop or building with a nonzero Id replaces the stored name with
 * its own name. The house-of-shadows level passed to the setters decides how much detail is
 * revealed, and HideControl resets the name, user, troop and building so a reused card starts
 * blank.
 */
using System;
using System.Collections.Generic;
using com.synelix.proto;
using dalbelix.components;
using dalbelix.data;
using dalbelix.data.model;
using dalbelix.ui.player_profile;
using UnityEngine;

namespace dalbelix.ui.reports
{
    public class ReportScoutingUnitCard : Control
    {
        [SerializeField]
        private ManagedLabel lblItemName;
        [SerializeField]
        private UISprite spriteUserImage;
        [SerializeField]
        private UISprite spriteUserVipImage;
        [SerializeField]
        private UISprite spriteIcon;
        [SerializeField]
        private UISprite spriteTypeIcon;
        [SerializeField]
        private UISprite spritePopUp;
        [SerializeField]
        private GameObject goUnitButton;
        [SerializeField]
        private GameObject goUserBorderVipImage;
        [SerializeField]
        private GameObject goLevelBG;
        /// <summary>
        /// One object per VIP level, with level 1 at index 0. SetUser hides all of them and then
        /// shows only the one that matches the user's VIP level.
        /// </summary>
        public List<GameObject> UserVipNums = new List<GameObject>();

        [NonSerialized]
        private UserReportDetail _user;
        /// <summary>
        /// These start as the defaults, and HideControl restores them. ShowControl checks their Id
        /// against zero to decide whether they supply the name, so a card set up with SetHero,
        /// SetTroopType or SetBuildingType keeps the _name its setter chose only while both still
        /// have Id 0.
        /// </summary>
        private Troop _troop = Defaults.Troop;
        private Building _building = Defaults.Building;
        private int _count;
        private int _level;
        private int _houseOfShadowsLevel;
        private string _name;
        /// <summary>
        /// Text for the count label. Depending on which setter ran last, it holds the user name, a
        /// troop count, "???", a building-category count, an empty string or null.
        /// </summary>
        private string _countString = string.Empty;

        public override ControlType getType()
        {
            return ControlType.SliderCard;
        }

        public ReportScoutingUnitCard SetEmpty()
        {
            // A blank placeholder: every image and the level background are hidden, and the count
            // text is null, as in SetHero, not empty.
            _countString = null;
            goLevelBG.SetActive(false);
            spriteIcon.gameObject.SetActive(false);
            spriteTypeIcon.gameObject.SetActive(false);
            spriteUserImage.gameObject.SetActive(false);
            return this;
        }

        public ReportScoutingUnitCard SetUser(UserReportDetail user)
        {
            _user = user;
            // A user card puts the user name into the count text, not into _name.
            _countString = _user.UserName;
            goLevelBG.SetActive(false);
            spriteIcon.gameObject.SetActive(false);
            spriteTypeIcon.gameObject.SetActive(false);
            spriteUserImage.gameObject.SetActive(true);
            KHAWUIHelper.setControlImage(spriteUserImage, KHAWUIHelper.getUserAvatar(_user.UserAvatar));
            // A VIP level of 0 or less hides the border. A positive level with no entry in
            // vipsDict shows the border and leaves the badge sprite and the digits untouched.
            if (_user.UserVip > 0)
            {
                goUserBorderVipImage.SetActive(true);
                if (GameStateStatic.vipsDict.ContainsKey(_user.UserVip))
                {
                    Vip vip = GameStateStatic.vipsDict[_user.UserVip];
                    // FType 1 selects the VIP badge and 2 the prestige badge. Any other type keeps
                    // whatever sprite was set before.
                    if (vip.FType == 1)
                    {
                        KHAWUIHelper.setControlImage(spriteUserVipImage, "gui_icon_vip_mob");
                    }
                    else if (vip.FType == 2)
                    {
                        KHAWUIHelper.setControlImage(spriteUserVipImage, "gui_icon_prestige_mob");
                    }

                    // Every digit is hidden first so that a recycled card never shows two levels
                    // at once.
                    foreach (GameObject vipImage in UserVipNums)
                    {
                        vipImage.SetActive(false);
                    }
                    // The digit is shown only when the list has enough entries. For example, level
                    // 3 with five entries activates UserVipNums[2].
                    if(UserVipNums.Count >= vip.Level) {
                        UserVipNums[vip.Level - 1].SetActive(true);
                    }
                }
            }
            else
            {
                goUserBorderVipImage.SetActive(false);
            }
            return this;
        }

        public ReportScoutingUnitCard SetHero(int level, int gender = 0)
        {
            _level = level;
            // Gender 0 selects the female avatar, and any other value selects the male one.
            KHAWUIHelper.setControlImage(spriteIcon, gender == 0 ? CommonConstants.AvatarHero.AVATAR_FEMALE : CommonConstants.AvatarHero.AVATAR_MALE);
            _name = Localization.Get("HERO");
            // The hero always gets its level background, whatever the house-of-shadows level, and
            // it has no count text.
            _countString = null;
            goLevelBG.SetActive(true);
            spriteUserImage.gameObject.SetActive(false);
            spriteIcon.gameObject.SetActive(true);
            spriteTypeIcon.gameObject.SetActive(false);
            return this;
        }

        public ReportScoutingUnitCard SetTroop(int troopId, int level, int count, int houseOfShadowsLevel)
        {
            // An unknown troop id falls back to a random troop, so the card still has an icon and,
            // at show time, a name.
            if (GameStateStatic.troopsDict.ContainsKey(troopId))
            {
                _troop = GameStateStatic.troopsDict[troopId];
            }
            else
            {
                _troop = TroopHelper.GetRandomTroop();
            }

            _level = level;
            _count = count;
            _houseOfShadowsLevel = houseOfShadowsLevel;
            spriteUserImage.gameObject.SetActive(false);
            spriteIcon.gameObject.SetActive(true);
            spriteTypeIcon.gameObject.SetActive(false);
            KHAWUIHelper.setControlImage(spriteIcon, _troop.GetImageIcon());
            // The level is revealed only when the house-of-shadows level is at least 10 and the
            // troop level is positive. House 10 with level 0 hides the background, and house 9
            // hides it at any level.
            if(_houseOfShadowsLevel >= 10 && _level > 0) {
                goLevelBG.SetActive(true);
            } else {
                goLevelBG.SetActive(false);
            }

            // Below 10 the count is masked: house 9 with 500 troops shows "???", while house 10
            // shows "500".
            if (_houseOfShadowsLevel >= 10)
            {
                _countString = _count.ToString();
            }
            else
            {
                _countString = "???";
            }
            return this;
        }

        /// <summary>
        /// A category card with no count text. The name comes from the switch below, and _troop is
        /// not changed here.
        /// </summary>
        public ReportScoutingUnitCard SetTroopType(int troopType, int houseOfShadowsLevel)
        {
            _houseOfShadowsLevel = houseOfShadowsLevel;
            _countString = string.Empty;
            spriteUserImage.gameObject.SetActive(false);
            spriteIcon.gameObject.SetActive(false);
            spriteTypeIcon.gameObject.SetActive(true);
            // Only types 1, 2, 3 and 11 set an icon and a localized name. Any other value leaves
            // both as they were from earlier use of the card.
            switch (troopType)
            {
                case 1:
                    KHAWUIHelper.setControlImage(spriteTypeIcon, "icon_type_attack_units_infantry");
                    _name = Localization.Get("INFANTRY_TEXT");
                    break;
                case 2:
                    KHAWUIHelper.setControlImage(spriteTypeIcon, "icon_type_attack_units_light_vech");
                    _name = Localization.Get("LIGHT_TECHNICS");
                    break;
                case 3:
                    KHAWUIHelper.setControlImage(spriteTypeIcon, "icon_type_attack_units_heavy_vech");
                    _name = Localization.Get("HEAVY_TECHNICS");
                    break;
                case 11:
                    KHAWUIHelper.setControlImage(spriteTypeIcon, "icon_type_attack_units_aviation");
                    _name = Localization.Get("AVIATION");
                    break;
            }
            return this;
        }

        public ReportScoutingUnitCard SetBuilding(int buildingType, int level, int houseOfShadowsLevel)
        {
            // A type and level pair with no match comes back with an Id below 1 and is replaced by
            // a random building. _level still keeps the level that was passed in.
            _building = BuildingHelper.getBuildingByLevelAndType(level, buildingType);
            if (_building.Id < 1)
            {
                _building = BuildingHelper.GetRandomBuilding();
            }

            _level = level;
            _houseOfShadowsLevel = houseOfShadowsLevel;
            _countString = string.Empty;
            spriteUserImage.gameObject.SetActive(false);
            spriteIcon.gameObject.SetActive(true);
            spriteTypeIcon.gameObject.SetActive(false);
            KHAWUIHelper.setControlImage(spriteIcon, _building.GetImageIcon());
            // A building's level is shown from house of shadows 12 upward, two steps later than
            // troop levels, which need 10.
            if (_houseOfShadowsLevel >= 12)
            {
                goLevelBG.SetActive(true);
            }
            else
            {
                goLevelBG.SetActive(false);
            }
            return this;
        }

        public ReportScoutingUnitCard SetBuildingType(int buildingsType, int count, int houseOfShadowsLevel)
        {
            _houseOfShadowsLevel = houseOfShadowsLevel;
            // Unlike the troop category, the building category always shows its count. The
            // house-of-shadows level is only stored here.
            _countString = count.ToString();
            spriteUserImage.gameObject.SetActive(false);
            spriteIcon.gameObject.SetActive(false);
            spriteTypeIcon.gameObject.SetActive(true);
            // Only categories 1, 2 and 4 are handled. Other values keep the previous icon and
            // name.
            switch (buildingsType)
            {
                case 1:
                    KHAWUIHelper.setControlImage(spriteTypeIcon, "icon_type_attack_buildings_resources");
                    _name = Localization.Get("RESOURCE_MULTIPLE");
                    break;
                case 2:
                    KHAWUIHelper.setControlImage(spriteTypeIcon, "icon_type_attack_buildings_military");
                    _name = Localization.Get("WAR_MULTIPLE");
                    break;
                case 4:
                    KHAWUIHelper.setControlImage(spriteTypeIcon, "icon_type_attack_buildings_other");
                    _name = Localization.Get("OTHERS");
                    break;
            }
            return this;
        }

        /// <summary>
        /// SetControlChanged is called again after _name may have been replaced by the troop or
        /// building name.
        /// </summary>
        public override void ShowControl()
        {
            SetControlChanged();
            base.ShowControl();
         
            // The troop takes precedence over the building when both have a nonzero Id.
            if (_troop.Id != 0)
            {
                _name = _troop.GetName();
            }
            else if (_building.Id != 0)
            {
                _name = _building.GetName();
            }
            SetControlChanged();
        }

        public override void HideControl()
        {
            // Clears the user, the name, the troop and the building, and the label text, before
            // the base hide. _level, _count and _countString are left for the next setter to
            // overwrite.
            _name = null;
            _user = null;
            _troop = Defaults.Troop;
            _building = Defaults.Building;
            lblItemName.lbl.text = null;
            base.HideControl();
        }

        /// <summary>
        /// The label text providers ignore their label argument and return the state that the
        /// setters stored.
        /// </summary>
        private string getItemNameText(ManagedLabel mLabel)
        {
            return _name;
        }

        private string getLevelText(ManagedLabel mLabel)
        {
            // For example, level 7 gives "7 " followed by the localized LVL word.
            return string.Format("{0} {1}", _level, Localization.Get("LVL"));
        }

        private string getCountText(ManagedLabel mLabel)
        {
            return _countString;
        }

        private bool unitButtonClick(GameObject go)
        {
            // Toggles the popup: any alpha below 1 switches it to the color built with alpha 255,
            // and otherwise it switches to alpha 0.
            if (spritePopUp.color.a < 1f)
            {
                spritePopUp.color = KHAWUIHelper.SetColor(255f, 255f, 255f, 255f);
            }
            else
            {
                spritePopUp.color = KHAWUIHelper.SetColor(255f, 255f, 255f, 0f);
            }
            return true;
        }

        private bool userImageClick(GameObject go)
        {
            // The player's own id opens their own profile, and another positive id opens the enemy
            // profile for that user. An id of 0 or less does nothing.
            if (GameState.selfUserId == _user.UserId)
            {
                Controls.get<UserProfileControl>().SetParentControl(this).ShowControl();
            }
            else if (_user.UserId > 0)
            {
                Controls.get<UserProfileEnemyControl>().SetParentControl(this).SetUser(_user.UserId).ShowControl();
            }
            return true;
        }
    }
}
