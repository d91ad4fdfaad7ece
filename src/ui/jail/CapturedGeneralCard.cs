/*
 * Shows a card for one hero held prisoner, with a countdown and progress bar for its prison-break
 * window, the owner's avatar, a VIP badge and name, city and clan labels. ShowControl exits early
 * without the base show in three cases: when the break time has already passed, where it instead
 * requests the prison list for the own city, when the owner's user record isn't loaded, or when
 * the owner's main city isn't loaded. The label getters subscribe to user, city and clan data and
 * look up the records again on each call. The two button handlers either create a kill or release
 * action, or open an info or requirement popup.
 */
using UnityEngine;
using dalbelix;
using dalbelix.data;
using dalbelix.data.model;
using dalbelix.components;
using dalbelix.communication;
using dalbelix.communication.action;
using dalbelix.ui.popups;
using dalbelix.ui.player_profile;
using dalbelix.ui.science;

namespace dalbelix.ui.jail
{
    public class CapturedGeneralCard : Control
    {
        [SerializeField] private ManagedLabel lblUserInfoPlayerNameLabel;
        [SerializeField] private ManagedLabel lblCityInfoCityNameLabel;
        [SerializeField] private ManagedLabel lblClanInfoClanNameLabel;
        [SerializeField] private UISprite spritePlayerIcon;
        [SerializeField] private GameObject goBreakTimeValue;
        [SerializeField] private GameObject goProgressBar;
        [SerializeField] private GameObject goVipImage;
        /// <summary>
        /// Assigned from goProgressBar in ShowControl.
        /// </summary>
        private KHAWUIProgress _progressBreakTimeDuraion;

        private HeroUser _prisonerHero = Defaults.HeroUser;
        private User _prisoner = Defaults.User;
        private City _city = Defaults.City;
        private Clan _clan = Defaults.Clan;

        public CapturedGeneralCard()
        {
        }

        public override ControlType getType()
        {
            return ControlType.SliderCard;
        }

        public override string getName()
        {
            return "CapturedGeneralCard";
        }

        /// <summary>
        /// Must be called before ShowControl, which reads the stored hero. Returns this for
        /// chaining.
        /// </summary>
        public CapturedGeneralCard SetCapturedGeneral(HeroUser prisonerHero)
        {
            _prisonerHero = prisonerHero;
            return this;
        }

        public override void ShowControl()
        {
            _userId = GameState.selfUserId;
            // An expired break window triggers a list refresh, and the return skips
            // base.ShowControl.
            if (_prisonerHero.PrisonBreakTime <= GameState.currentServerTime) {
                MyConn.GetHeroUserListByPrisonCityId (GameState.selfCityId);
                return;
            }
			if (GameState.usersList.FindIndex (x => x.Id == _prisonerHero.UserId) < 0) {
				return;
			}
            _prisoner = getUserById(_prisonerHero.UserId);
			// A MainCity of 0 is allowed, but any positive id must already be in citysList.
			if (_prisoner.MainCity > 0 && GameState.citysList.FindIndex (x => x.Id == _prisoner.MainCity) < 0) {
				return;
			}
			
            _progressBreakTimeDuraion = goProgressBar.GetComponent<KHAWUIProgress>();
            // With start 1000, break 4600 and now 2000, full is 3600 and passed is 1000, so the
            // countdown starts at 2600.
            _progressBreakTimeDuraion.full = _prisonerHero.PrisonBreakTime - _prisonerHero.PrisonBreakStartTime;
            _progressBreakTimeDuraion.passed = (int)(GameState.currentServerTime - _prisonerHero.PrisonBreakStartTime);
	
			goBreakTimeValue.GetComponent<KHAWUICountDown>().time  = _progressBreakTimeDuraion.full - _progressBreakTimeDuraion.passed;
			goBreakTimeValue.GetComponent<KHAWUICountDown>().start();
			_progressBreakTimeDuraion.start();

            KHAWUIHelper.setControlImage(spritePlayerIcon, _prisoner.getUserAvatarName());
            Vip userVip = _prisoner.getCurrentVip();
            UserVipInfo userVipInfo = _prisoner.getVipInfo();
            // The badge is shown only when both the VIP and its info have positive ids and the VIP
            // is active for the expiry date.
            if (userVip.Id > 0 && userVipInfo.Id > 0 && userVip.isVipActive(userVipInfo.ExpireDate))
            {
                goVipImage.SetActive(true);
                goVipImage.GetComponent<VipImageCard>().SetVipCard(userVip);
            }
            else
            {
                goVipImage.SetActive(false);
            }
            base.ShowControl();
        }

        public override void UpdateControl()
        {
            base.UpdateControl();
        }

        string getPlayerNameLabelText(ManagedLabel mLabel)
        {
            DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.User, 0);
            string nameValue = "?";
            // The record is re-read on each call. "?" stays when no record with that id is
            // returned.
            _prisoner = getUserById(_prisonerHero.UserId);
            if (_prisoner.Id == _prisonerHero.UserId)
            {
                nameValue = _prisoner.Login;
            }
            return nameValue;
        }

        string getCityNameLabelText(ManagedLabel mLabel)
        {
            DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.City, 0);
            string nameValue = "?";
            // Depends on _prisoner having been set by ShowControl or the name getter.
            _city = getCityById(_prisoner.MainCity);
            if (_prisoner.MainCity == _city.Id)
            {
                nameValue = string.Format("{0} ({1})",_city.GetName(), _city.GetCoordString());
            }
            return nameValue;
        }

        string getClanNameLabelText(ManagedLabel mLabel)
        {
            DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.Clan, 0);
            string nameValue = "-";
            // A ClanId of 0 or less shows "-".
            if (_prisoner.ClanId > 0)
            {
                _clan = getClanById(_prisoner.ClanId);
                if (_prisoner.ClanId == _clan.Id)
                {
                    nameValue = _clan.Name;
                }
            }
            return nameValue;
        }

        bool gibbetBtnClick(GameObject go)
        {
            Science scienceForGibbetingHero = ScienceHelper.getScienceByBonusTypeAndAmount(255, 1f);
            bool isKnownScience = GameState.citySciencesList.Exists(x => x.ScienceId == scienceForGibbetingHero.Id);
            // Gibbeting requires the city to know the science found by that bonus lookup.
            if (isKnownScience)
            {
                if (_prisonerHero.Level < 15)
                {
                    Controls.get<AssistantSmallControl>().Set(1, string.Format(Localization.Get("HERO_GIBBETING_LEVEL_RESTR"), 15), Localization.Get("OK")).ShowControl();
                }
                else
                {
					// Despite its name, timeLeft is the whole break window. With start 1000 and
					// break 4600 the midpoint is 2800. Before 2800 the info popup opens, and from
					// 2800 on the kill action is created directly.
					long timeLeft = _prisonerHero.PrisonBreakTime - _prisonerHero.PrisonBreakStartTime;
					long currentHalfTime = timeLeft/2 + _prisonerHero.PrisonBreakStartTime;
					if(currentHalfTime > GameState.currentServerTime)
					{
                        Controls.get<GibbetInfoControl>().SetHero(_prisonerHero, _prisoner.getUserAvatarName()).ShowControl();
					}
					else
					{
						return Action_WRAPPER_HERO_KILL.create(_prisonerHero.Id, _prisoner.Login);
					}
                }
            }
            else
            {
                // Offers to open ScienceControl on the missing science.
                Controls.get<AssistantSmallControl>().Set(2, Localization.Get("SCIENCE_NEEDED") + " " + scienceForGibbetingHero.GetName(), Localization.Get("LEARN"), Controls.get<ScienceControl>().SetParentControl(null).SetScience(scienceForGibbetingHero.Id)).ShowControl();
            }
            // Every path except the kill action returns true.
            return true;
        }

        bool releaseBtnClick(GameObject go)
        {
            return Action_WRAPPER_HERO_RELEASE.create(_prisonerHero.Id, _prisoner.Login);
        }
    }
}
