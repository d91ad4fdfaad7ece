/*
 * Gibbet popup for a hero held prisoner in the player's city, with a countdown to the midpoint of
 * the prisoner's break period. SetHero must supply the hero and avatar before ShowControl. Both
 * ShowControl and UpdateControl check that the prisoner is still held here and the break time has
 * not passed.
 */
using dalbelix.communication;
using dalbelix.components;
using dalbelix.data;
using dalbelix.data.model;
using dalbelix.ui.player_profile;
using System.Linq;
using UnityEngine;

namespace dalbelix.ui.popups {
	public class GibbetInfoControl : Control {
		[SerializeField]
		private UISprite spritePlayerIcon;
		[SerializeField]
		private GameObject goGibbetAfterTimeValue;
		[SerializeField]
		private GameObject goVipImage;

		private User _prisoner = Defaults.User;
		private HeroUser _prisonerHero;
		private string _prisonerAvatar;
		public override ControlType getType() {
			return ControlType.SmallInterface;
		}

		public GibbetInfoControl SetHero(HeroUser prisonerHero, string prisonerAvatar) {
			_prisonerHero = prisonerHero;
			_prisonerAvatar = prisonerAvatar;
			return this;
		}
				
		public override void ShowControl() {
			DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.HeroUser);
			// If the prisoner is gone or the break time has passed, the list is requested from the
			// server and the method returns before base.ShowControl.
			if (_prisonerHero.PrisonBreakTime <= GameState.currentServerTime || !GameState.heroUsersList.Where(x => x.PrisonCityId == GameState.selfCityId).ToList().Contains(_prisonerHero)) {
				MyConn.GetHeroUserListByPrisonCityId(GameState.selfCityId);
				return;
			}

			_prisoner = getUserById(_prisonerHero.UserId);

			// Midpoint of the break interval. For example, start 1000 and end 1600 give 1300, so
			// at server time 1100 the countdown starts at 200.
			long timeMiddleOfGibbet = ((_prisonerHero.PrisonBreakTime - _prisonerHero.PrisonBreakStartTime) / 2) + _prisonerHero.PrisonBreakStartTime;
			// The countdown is stopped before the new time is set, so a timer from an earlier
			// showing does not keep running.
			goGibbetAfterTimeValue.GetComponent<KHAWUICountDown>().stop();
			goGibbetAfterTimeValue.GetComponent<KHAWUICountDown>().time = (int)(timeMiddleOfGibbet - GameState.currentServerTime);
			goGibbetAfterTimeValue.GetComponent<KHAWUICountDown>().start();
			
			KHAWUIHelper.setControlImage(spritePlayerIcon, _prisonerAvatar);

			Vip currentVip = _prisoner.getCurrentVip();
			UserVipInfo prisonerVipInfo = _prisoner.getVipInfo();

			// The VIP card appears only when both the VIP and the prisoner's VIP info have
			// positive ids and isVipActive accepts the expiry date.
			if (currentVip.Id > 0 && prisonerVipInfo.Id > 0 && currentVip.isVipActive(prisonerVipInfo.ExpireDate)) {
				goVipImage.SetActive(true);
				goVipImage.GetComponent<VipImageCard>().SetVipCard(currentVip);
			}
			else {
				goVipImage.SetActive(false);
			}

			base.ShowControl();
		}

		public override void UpdateControl() {
			// Uses the same test as ShowControl. base.UpdateControl still runs after HideControl.
			if (_prisonerHero.PrisonBreakTime <= GameState.currentServerTime || !GameState.heroUsersList.Where(x => x.PrisonCityId == GameState.selfCityId).ToList().Contains(_prisonerHero)) {
				HideControl();
			}
			
			base.UpdateControl();
		}

		// Button clicks
		private bool cancelButtonClick(GameObject go) {
			HideControl();
			return true;
		}
	}
}
