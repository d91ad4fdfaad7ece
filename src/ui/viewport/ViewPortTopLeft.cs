/*
 * Drives the top-left viewport panel. In city mode it shows the player's avatar, VIP state, city
 * name, crystals, imprisoned-hero and bonus counters, and the hero's captive or dead countdown; in
 * map mode it swaps to the map panel. ShowControl subscribes to user, city, VIP, hero-user and
 * bonus data, then UpdateControl rebuilds the view. setVipStatus caches the last seen VIP level
 * and info and schedules UpdateVipStatus coroutines, keyed by expiry time in cour. Those
 * coroutines refresh this panel and the bottom viewport once the VIP period ends.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using dalbelix.data;
using dalbelix.controllers;
using dalbelix.ui.player_profile;
using dalbelix.ui.jail;
using dalbelix.ui.bank;
using dalbelix.ui.bonuses;
using dalbelix.ui.vip;
using dalbelix.components;
using dalbelix.ui.menu;
using dalbelix;
using Newtonsoft.Json.Linq;
using dalbelix.data.model;
using System.Collections.Generic;
using dalbelix.extensions;

namespace dalbelix.ui.viewport {

	public class ViewPortTopLeft : Control {


		[SerializeField]
		private UISprite spriteAvatarIcon;
		[SerializeField]
		private GameObject goCityPanel;
		[SerializeField]
		private GameObject goPrisonIcon;
		[SerializeField]
		private GameObject goVipTimeIcon;
		[SerializeField]
		private GameObject goVipTimeLabel;
		[SerializeField]
		private GameObject goHeroTripFrame;
		[SerializeField]
		private GameObject goTripCountDown;
		[SerializeField]
		private GameObject goHoverFrame;
		[SerializeField]
		private GameObject goBonuses;
		[SerializeField]
		private GameObject goMapPanel;
		[SerializeField]
		private VipImageCard _vipImageCard;

		/// <summary>
		/// These cached copies start from Defaults and are compared with the user's live VIP data
		/// in setVipStatus to decide whether the view must be rebuilt.
		/// </summary>
		private Vip _currentVip = Defaults.Vip;
		private UserVipInfo _vipInfo = Defaults.UserVipInfo;
		/// <summary>
		/// Holds the running VIP-expiry coroutines, keyed by the expiry time each one waits for, so
		/// at most one is started per expiry value. An entry stays in the dictionary after its
		/// coroutine finishes.
		/// </summary>
		private Dictionary<int, IEnumerator> cour = new Dictionary<int, IEnumerator>();

		public override ControlType getType() {
			return ControlType.Viewport;
		}

		public override void ShowControl() {
			_userId = GameState.selfUserId;
			_heroId = GameState.selfHeroId;
			_cityId = GameState.selfCityId;
			// Subscriptions are added before the mode check, so they are registered even when the
			// panel then hides itself.
			this.AddSubsciption(DALBELIXDataSources.User, 0);
			this.AddSubsciption(DALBELIXDataSources.City, 0);
			this.AddSubsciption(DALBELIXDataSources.UserVipInfo, 0);
			this.AddSubsciption(DALBELIXDataSources.HeroUser, 0);
			this.AddSubsciption(DALBELIXDataSources.UserBonus, 0);
			// Outside the Normal city mode the panel is hidden, and the VIP level update and base
			// show steps are skipped.
			if(GameController.CurrentCityMode != CityMode.Normal) {
				HideControl();
				return;
			}
			VipExt.currentUserVipLevel = UserExt.getCurrentVip(GameState.selfUser).Id;
			base.ShowControl();
			UpdateControl();
		}

		public override void UpdateControl() {

			switch(GameController.CurrentMode) {
				case (GameMode.City) : {
						goCityPanel.SetActive(true);
						goMapPanel.SetActive(false);
						spriteAvatarIcon.setControlImage(UserExt.getUserAvatarName(GameState.selfUser));
						setVipStatus();

						// The hover frame is shown only while the hero is neither captive nor
						// dead.
						goHoverFrame.SetActive(!getHero().isCaptiveOrDead());
						
						// For each hero imprisoned in this city, subscribes to that prisoner's
						// hero_user record by user id so changes to their data reach this panel.
						foreach(var heroUserItem in GameState.heroUsersList.Where<HeroUser>( x => x.PrisonCityId == CityId).ToList<HeroUser>()) {
							subscribeToForeignData("hero_user", "user_id", heroUserItem.UserId.ToString());
						}
						
						goPrisonIcon.SetActive(GameState.heroUsersList.FindAll(x => x.PrisonCityId == CityId).Count > 0);

						goBonuses.SetActive(GameState.userBonusList.FindAll(x => x.UserId == UserId).Count > 0);

						if(getHero().isCaptiveOrDead()) {
							setHeroCaptiveOrDead();
						} else {
							goHeroTripFrame.SetActive(false);
						}
						break;
					}
				case (GameMode.Map) : {
						goCityPanel.SetActive(false);
						goMapPanel.SetActive(true);
						break;
					}
			}
			UpdatePosition();
			base.UpdateControl();
		}

		private void setVipStatus() {

			// A refresh happens when the cache holds no VIP (Id below 1), the cached period has
			// expired, the cached expiry differs from the user's current one, or the VIP level has
			// changed.
			if( _vipInfo.Id < 1 
				|| _vipInfo.ExpireDate <= GameState.currentServerTime 
				|| _vipInfo.ExpireDate != GameState.selfUser.getVipInfo().ExpireDate 
				|| _currentVip.Id != GameState.selfUser.getCurrentVip().Id) {
				// The old coroutine is stopped only if one exists for the old expiry and none
				// exists yet for the new one.
				if(cour.ContainsKey(_vipInfo.ExpireDate)) {
					if(!cour.ContainsKey(GameState.selfUser.getVipInfo().ExpireDate)) {
						StopCoroutine(cour[_vipInfo.ExpireDate]);
						cour.Remove(_vipInfo.ExpireDate);
					}
				}
				

				_currentVip = GameState.selfUser.getCurrentVip();
				_vipInfo = GameState.selfUser.getVipInfo();
				
				_vipImageCard.SetVipCard(_currentVip);

				if(_currentVip.Id > 0 && _vipInfo.Id > 0 && _currentVip.isVipActive(_vipInfo.ExpireDate)) {
					if(_currentVip.getNextLevelVIP().Id > 0) {
						goVipTimeIcon.SetActive(false);
						goVipTimeLabel.SetActive(true);
						// The countdown gets the seconds left, so an expiry of 1000 at server time
						// 940 gives 60.
						goVipTimeLabel.GetComponent<KHAWUICountDown>().time = (int)(_vipInfo.ExpireDate - GameState.currentServerTime);
						goVipTimeLabel.GetComponent<KHAWUICountDown>().start();

						// The dictionary guard starts the expiry coroutine only once per expiry
						// value across repeated refreshes.
						if(!cour.ContainsKey(_vipInfo.ExpireDate)) {
							var item = UpdateVipStatus(_vipInfo.ExpireDate);
							StartCoroutine(item);
							cour.Add(_vipInfo.ExpireDate, item);
						}

					} else {
						// With no next VIP level, the static icon replaces the countdown.
						goVipTimeIcon.SetActive(true);
						goVipTimeLabel.SetActive(false);
					}
				} else {
					goVipTimeIcon.SetActive(false);
					goVipTimeLabel.SetActive(false);
				}

			} else {
				// When the cache is still current, this branch only makes sure the expiry
				// coroutine is running.
				if(_currentVip.Id > 0 && _vipInfo.Id > 0 && _currentVip.isVipActive(_vipInfo.ExpireDate)) {
					if(_currentVip.getNextLevelVIP().Id > 0) {
						if(!cour.ContainsKey(_vipInfo.ExpireDate)) {
							var item = UpdateVipStatus(_vipInfo.ExpireDate);
							StartCoroutine(item);
							cour.Add(_vipInfo.ExpireDate, item);
						}
					}
				}
			}
		}

		#region Screen methods

		/// <summary>
		/// A captive hero counts down to PrisonBreakTime and a hero awaiting resurrection counts
		/// down to ResurrectionFinish, each with its own overlay image and text color. If neither
		/// check matches, the countdown starts at 0.
		/// </summary>
		private void setHeroCaptiveOrDead() {
			goHeroTripFrame.SetActive(true);
			var redisigingTime = 0;
			if(getHero().isCaptive()) {
				goHeroTripFrame
					.GetComponent<UISprite>()
					.setControlImage("viewport_hero_overlay_prisoned");
				goTripCountDown
					.GetComponent<UILabel>()
					.color = KHAWUIHelper.SetColor(120, 200, 213, 255);
				redisigingTime = getHero().PrisonBreakTime - (int)GameState.currentServerTime;
			} else if(getHero().isKilledAndResurrection()) {
				goHeroTripFrame
					.GetComponent<UISprite>()
					.setControlImage("viewport_hero_overlay_executed");
				goTripCountDown
					.GetComponent<UILabel>()
					.color = KHAWUIHelper.SetColor(196, 195, 193, 255);
				redisigingTime = getHero().ResurrectionFinish - (int)GameState.currentServerTime;
			}
			goTripCountDown
				.GetComponent<KHAWUICountDown>()
				.time = redisigingTime;
			goTripCountDown
				.GetComponent<KHAWUICountDown>()
				.start();
		}
		
		#endregion

		#region Helper methods

		/// <summary>
		/// Waits the seconds from now until the given expiry time, with the server time read once
		/// at the start. It then refreshes this panel and ViewPortBottom.
		/// </summary>
		protected IEnumerator UpdateVipStatus(int wait) {
			yield return new WaitForSeconds((float)(wait - GameState.currentServerTime));
			this.UpdateControl();
			Controls.get<ViewPortBottom>(null).UpdateControl();
			yield return true;
		}
		#endregion
		#region Bindings
		private string getCrystalsCountText(ManagedLabel mLabel) {
			DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.User, UserId);
			return getUser().Money.getFormattedNumber();
		}

		/// <summary>
		/// Besides returning the number of heroes held in this city, it toggles the prison icon, so
		/// the icon follows hero-user updates.
		/// </summary>
		private string getPrisonNotifyCountText(ManagedLabel mLabel) {
			DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.HeroUser, 0);
			var count = GameState.heroUsersList.FindAll(x => x.PrisonCityId == CityId).Count;
			goPrisonIcon.SetActive(count > 0);
			return count.ToString();
		}
		#endregion
		#region Listeners

		/// <summary>
		/// Flips the map indicators setting, and the grid handler below does the same for the grid.
		/// Both return false, unlike the other handlers.
		/// </summary>
		private bool buttonIndicatorsClick(GameObject go) {
			GameState.settings.MapIndicators = !GameState.settings.MapIndicators;
			return false;
		}


		private bool buttonGridClick(GameObject go) {
			GameState.settings.MapGrid = !GameState.settings.MapGrid;
			return false;
		}
		#endregion

		private bool avatarIconClick(GameObject go) {
			Controls.get<UserProfileControl>(null)
				.SetParentControl(null)
				.SetTab(1)
				.ShowControl();
			return true;
		}

		private bool prisonIconClick(GameObject go) {
			Controls.get<JailControl>(null).ShowControl();
			return true;
		}

		protected override string getCityNameText(ManagedLabel mLabel) {
			DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.City, 0);
			return getCity().Name;
		}

		private string getBonusesCountText(ManagedLabel mLabel) {
			DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.UserBonus, 0);
			return DALBELIXHelper.getFormattedNumber(GameState.userBonusList.Where(x => x.UserId == UserId).Count());
		}

		private bool openBankButtonClick(GameObject go) {

			Controls.get<BankControl>(null).SetParentControl(null).ShowControl();

			return true;
		}

		private bool vipClick(GameObject go) {
			Controls.get<VipControl>(null).ShowControl();
			return true;
		}

		private bool bonusesClick(GameObject go) {
			Controls.get<BonusesControl>(null).ShowControl();
			return true;
		}
		#region Helper methods
		/// <summary>
		/// Anchors the panel to the top-left corner with zero offsets.
		/// </summary>
		public override void UpdatePosition() {
			MoveToTop(0f);
			MoveToLeft(0f);
			base.UpdatePosition();
		}
		#endregion
	}
}
