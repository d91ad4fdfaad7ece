/*
 * Shows one army as two sides. The attacker is the army's owner and home city, and the defender is
 * the city it is stationed in and that city's owner; each side has an avatar, a VIP badge and
 * name, city and coordinate labels. UpdateControl loads these in a fixed order, and at the first
 * city or user missing from local data it requests it from the server and returns. The User, City
 * and Army subscriptions made in ShowControl run UpdateControl again when data arrives, so the
 * card fills in over several passes. Clicks open the army details control or a player profile, and
 * the withdraw button sends a return action for the army.
 */
using System.Collections.Generic;
using dalbelix.communication;
using dalbelix.communication.action;
using dalbelix.components;
using dalbelix.data;
using dalbelix.data.model;
using dalbelix.ui.player_profile;

namespace dalbelix.ui.army_moving
{
    public class ArmyMovingReinforcementTroopsCard : Control
    {
        [UnityEngine.SerializeField] private UISprite spriteAttackerUserImage;
        [UnityEngine.SerializeField] private UISprite spriteAttackerUserVipImage;
        [UnityEngine.SerializeField] private UISprite spriteDefenderUserImage;
        [UnityEngine.SerializeField] private UISprite spriteDefenderUserVipImage;
        [UnityEngine.SerializeField] private UnityEngine.GameObject goAttackerUserBorderVipImage;
        [UnityEngine.SerializeField] private UnityEngine.GameObject goDefenderUserBorderVipImage;

        /// <summary>
        /// Level numbers ordered by VIP level: index 0 is level 1, so a level 3 VIP activates
        /// element 2.
        /// </summary>
        public List<UnityEngine.GameObject> AttackerVipNums = new List<UnityEngine.GameObject>();
        public List<UnityEngine.GameObject> DefenderVipNums = new List<UnityEngine.GameObject>();

        private Army _army;
        /// <summary>
        /// True when the card is shown inside the details control; it changes what the background
        /// and avatar clicks do.
        /// </summary>
        private bool _details;

        /// <summary>
        /// Start as defaults so the label getters can run before any data is loaded.
        /// </summary>
        private User attackerUser = Defaults.User;
        private User defenderUser = Defaults.User;

        private City attackerCity = Defaults.City;
        private City defenderCity = Defaults.City;

        public ArmyMovingReinforcementTroopsCard() { }

        public override ControlType getType()
        {
            return ControlType.SliderCard;
        }

        /// <summary>
        /// Stores army and mode; call before ShowControl, which reads the army. Returns this for
        /// chaining.
        /// </summary>
        public ArmyMovingReinforcementTroopsCard SetArmy(Army army, bool details = false)
        {
            _army = army;
            _details = details;

            return this;
        }

        public override void ShowControl()
        {
            DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.User, 0, "UpdateControl");
            DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.City, 0, "UpdateControl");
            DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.Army, 0, "UpdateControl");

            base.ShowControl();

            UpdateControl();
        }

        public override void UpdateControl()
        {
            base.UpdateControl();
            // Order is attacker city, attacker user, defender city, defender user. Each early
            // return below leaves the card partly drawn; SetAttackerVip and SetControlChanged run
            // only once all needed data is present.
            int attackerCityId = _army.HomeCityId;
            int defenderCityId = _army.StationedCityId;

            attackerCity = getCityById(attackerCityId);

            if (attackerCity.Id < 1)
            {
                MyConn.GetData(DALBELIXDataSources.City, new int[] { attackerCityId });
                return;
            }

            attackerUser = getUserById(_army.UserId);

            if (attackerUser.Id < 1)
            {
                MyConn.GetData(DALBELIXDataSources.User, new int[] { _army.UserId });
                // User requests also fetch VIP info, which the VIP badge methods read.
                MyConn.GetUserVipInfoByUserId(_army.UserId);
                return;
            }

            KHAWUIHelper.setControlImage(spriteAttackerUserImage, attackerUser.getUserAvatarName());

            // A stationed city id of 0 means there is no defender: both defender fields go back to
            // defaults and no defender avatar is set.
            if (defenderCityId > 0)
            {
                defenderCity = getCityById(defenderCityId);

                if (defenderCity.Id < 1)
                {
                    MyConn.GetData(DALBELIXDataSources.City, new int[] { defenderCityId });
                    return;
                }

                // A stationed city with no owner (UserId 0) gets the default user, and the
                // defender avatar and badge are left as they were.
                if (defenderCity.UserId > 0)
                {
                    defenderUser = getUserById(defenderCity.UserId);

                    if (defenderUser.Id < 1)
                    {
                        MyConn.GetData(DALBELIXDataSources.User, new int[] { defenderCity.UserId });
                        MyConn.GetUserVipInfoByUserId(defenderCity.UserId);
                        return;
                    }

                    KHAWUIHelper.setControlImage(spriteDefenderUserImage, defenderUser.getUserAvatarName());

                    SetDefenderVip();
                }
                else
                {
                    defenderUser = Defaults.User;
                }
            }
            else
            {
                defenderCity = Defaults.City;
                defenderUser = Defaults.User;
            }

            SetAttackerVip();

            SetControlChanged();
        }

        private void SetAttackerVip()
        {
            Vip vip = attackerUser.getCurrentVip();

            // The badge shows only for an active VIP with a positive id and level; otherwise its
            // border is hidden.
            if (vip.isVipActive(attackerUser.getVipInfo().ExpireDate) && vip.Id > 0 && vip.Level > 0)
            {
                goAttackerUserBorderVipImage.SetActive(true);

                // Money and prestige types pick the icon; any other type keeps the current sprite.
                if (vip.FType == (int)VIP_F_TYPE.MONEY)
                    KHAWUIHelper.setControlImage(spriteAttackerUserVipImage, "gui_icon_vip_mob");
                else if (vip.FType == (int)VIP_F_TYPE.PRESTIGE)
                    KHAWUIHelper.setControlImage(spriteAttackerUserVipImage, "gui_icon_prestige_mob");

                // All level numbers are hidden first, then at most one is shown. Level > 0 from
                // the check above keeps the index at 0 or more, and a level above the list's count
                // shows none.
                foreach(var vipNum in AttackerVipNums)
                {
                    vipNum.SetActive(false);
                }

                if (AttackerVipNums.Count >= vip.Level)
                    AttackerVipNums[vip.Level - 1].SetActive(true);
            }
            else
            {
                goAttackerUserBorderVipImage.SetActive(false);
            }
        }

        /// <summary>
        /// Mirror of SetAttackerVip for the defender user, its sprite and border, and
        /// DefenderVipNums.
        /// </summary>
        private void SetDefenderVip()
        {
            Vip vip = defenderUser.getCurrentVip();

            if (vip.isVipActive(defenderUser.getVipInfo().ExpireDate) && vip.Id > 0 && vip.Level > 0)
            {
                goDefenderUserBorderVipImage.SetActive(true);

                if (vip.FType == (int)VIP_F_TYPE.MONEY)
                    KHAWUIHelper.setControlImage(spriteDefenderUserVipImage, "gui_icon_vip_mob");
                else if (vip.FType == (int)VIP_F_TYPE.PRESTIGE)
                    KHAWUIHelper.setControlImage(spriteDefenderUserVipImage, "gui_icon_prestige_mob");

                foreach(var vipNum in DefenderVipNums)
                {
                    vipNum.SetActive(false);
                }

                if(DefenderVipNums.Count >= vip.Level)
                    DefenderVipNums[vip.Level - 1].SetActive(true);
            }
            else
            {
                goDefenderUserBorderVipImage.SetActive(false);
            }
        }

        /// <summary>
        /// Each label getter subscribes its label to the matching data source and returns null
        /// while the user or city id is below 1.
        /// </summary>
        private string getAttackerPlayerLabelText(ManagedLabel mLabel)
        {
            DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.User);

            if (attackerUser.Id < 1) return null;

            return attackerUser.Login;
        }

        private string getAttackerCityLabelText(ManagedLabel mLabel)
        {
            DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.City);

            if (attackerCity.Id < 1) return null;

            return DALBELIXHelper.translitString(attackerCity.Name);
        }

        private string getAttackerCityCoordLabelText(ManagedLabel mLabel)
        {
            DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.City);

            if (attackerCity.Id < 1) return null;

            return string.Format("({0})", attackerCity.GetCoordString());
        }

        private string getDefenderPlayerLabelText(ManagedLabel mLabel)
        {
            DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.User);

            if (defenderUser.Id < 1) return null;

            return defenderUser.Login;
        }

        private string getDefenderCityLabelText(ManagedLabel mLabel)
        {
            DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.City);

            if (defenderCity.Id < 1) return null;

            return DALBELIXHelper.translitString(defenderCity.Name);
        }

        private string getDefenderCityCoordLabelText(ManagedLabel mLabel)
        {
            DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.City);

            if (defenderCity.Id < 1) return null;

            return string.Format("({0})", defenderCity.GetCoordString());
        }

        /// <summary>
        /// Returns the result of creating a return action for this army.
        /// </summary>
        private bool withdrawButtonClick(UnityEngine.GameObject go)
        {
            return Action_WRAPPER_ARMY_RETURN.create(_army.Id);
        }

        /// <summary>
        /// Inside the details view the background is not clickable and returns false; otherwise it
        /// opens the details control for this army with this card as parent.
        /// </summary>
        private bool bGClick(UnityEngine.GameObject go)
        {
            if (_details) return false;

            Controls.get<ArmyMovingDetailsControl>(null).SetParentControl(this).SetArmy(_army, true).ShowControl();

            return true;
        }

        /// <summary>
        /// Outside the details view the avatar opens the details control, like the background.
        /// Inside it, the avatar opens the current user's own profile, or the enemy profile for any
        /// other user with a positive id, or nothing when the id is below 1; it returns true in
        /// every case.
        /// </summary>
        private bool attackerUserImageClick(UnityEngine.GameObject go)
        {
            if (!_details)
            {
                Controls.get<ArmyMovingDetailsControl>(null).SetParentControl(this).SetArmy(_army, true).ShowControl();
                return true;
            }

            if (GameState.selfUserId == attackerUser.Id)
            {
                Controls.get<UserProfileControl>(null).SetParentControl(this).ShowControl();
                return true;
            }

            if (attackerUser.Id > 0)
                Controls.get<UserProfileEnemyControl>(null).SetParentControl(this).SetUser(attackerUser.Id).ShowControl();

            return true;
        }

        /// <summary>
        /// Same rules as attackerUserImageClick, applied to the defender user.
        /// </summary>
        private bool defenderUserImageClick(UnityEngine.GameObject go)
        {
            if (!_details)
            {
                Controls.get<ArmyMovingDetailsControl>(null).SetParentControl(this).SetArmy(_army, true).ShowControl();
                return true;
            }

            if (GameState.selfUserId == defenderUser.Id)
            {
                Controls.get<UserProfileControl>(null).SetParentControl(this).ShowControl();
                return true;
            }

            if (defenderUser.Id > 0)
                Controls.get<UserProfileEnemyControl>(null).SetParentControl(this).SetUser(defenderUser.Id).ShowControl();

            return true;
        }
    }
}
