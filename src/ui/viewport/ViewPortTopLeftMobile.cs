/*
 * Runs the mobile top-left viewport HUD: avatar, VIP status, bonus and prison indicators, the
 * power or coordinates panel, and buttons that open other controls. ShowControl records the
 * player's ids and subscribes to user, city, VIP and hero data so that any change re-runs
 * UpdateControl. UpdateControl picks which panels are visible for city mode, normal map mode or
 * fullscreen map mode, then refreshes the indicators and the hero overlay. VIP expiry is followed
 * by coroutines stored in cour, keyed by expiry time, so each expiry date is waited on at most
 * once. When a wait ends, this control and the bottom viewport both refresh.
 */
namespace dalbelix.ui.viewport
{
	using dalbelix.components;
	using dalbelix.controllers;
	using dalbelix.data;
	using dalbelix.data.model;
	using dalbelix.ui.bank;
	using dalbelix.ui.bonuses;
	using dalbelix.ui.jail;
	using dalbelix.ui.marks;
	using dalbelix.ui.player_profile;
	using dalbelix.ui.popups;
	using dalbelix.ui.rating;
	using dalbelix.ui.treasury;
	using dalbelix.ui.vip;
	using System.Collections;
	using System.Collections.Generic;
	using System.Linq;
	using UnityEngine;

	public class ViewPortTopLeftMobile : Control
	{
		[SerializeField]
		private ManagedLabel lblCoordinatesLabel;
		[SerializeField]
		private ManagedLabel lblCoordinatesFullScreenLabel;
		[SerializeField]
		private UISprite spriteAvatarIcon;
		[SerializeField]
		private UISprite spriteBonusesIcon;
		[SerializeField]
		private UISprite spriteJailIcon;
		[SerializeField]
		private UISprite spriteMarksIcon;
		[SerializeField]
		private UISprite spriteShopIcon;
		[SerializeField]
		private GameObject goMainPanel;
		[SerializeField]
		private GameObject goVipTimeLabel;
		[SerializeField]
		private GameObject goVipTimeIcon;
		[SerializeField]
		private GameObject goVipInactiveLabel;
		[SerializeField]
		private GameObject goHeroTripFrame;
		[SerializeField]
		private GameObject goTripCountDown;
		[SerializeField]
		private GameObject goBonusesCountIcon;
		[SerializeField]
		private GameObject goJail;
		[SerializeField]
		private GameObject goPrisonNotifyIcon;
		[SerializeField]
		private GameObject goMarks;
		[SerializeField]
		private GameObject goShop;
		[SerializeField]
		private GameObject goCoordinatesPanel;
		[SerializeField]
		private GameObject goPowerPanel;
		[SerializeField]
		private GameObject goFullScreenPanel;
		[SerializeField]
		private VipImageCard _vipImageCard;
		/// <summary>
		/// Caches of the VIP level and info last shown. They start from the defaults, and
		/// setVipStatus compares them with the user's live values to decide whether to redraw.
		/// </summary>
		private dalbelix.data.model.Vip _currentVip = dalbelix.data.model.Defaults.Vip;
		private dalbelix.data.model.UserVipInfo _vipInfo = dalbelix.data.model.Defaults.UserVipInfo;
		/// <summary>
		/// Maps a VIP expiry time to the coroutine waiting for it, so a second coroutine is never
		/// started for the same expiry.
		/// </summary>
		private Dictionary<int, IEnumerator> cour = new Dictionary<int, IEnumerator>();

		public override ControlType getType() => ControlType.Viewport;

		public override void ShowControl()
		{
			_userId = GameState.selfUserId;
			_heroId = GameState.selfHeroId;
			_cityId = GameState.selfCityId;
			// The subscriptions are registered before the city-mode check, so they are added even
			// when the control then hides itself.
			DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.User, 0, "UpdateControl");
			DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.City, 0, "UpdateControl");
			DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.UserVipInfo, 0, "UpdateControl");
			DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.HeroUser, 0, "UpdateControl");
			if (GameController.CurrentCityMode != CityMode.Normal)
			{
				HideControl();
			}
			else
			{
				dalbelix.data.model.VipExt.currentUserVipLevel = GameState.selfUser.getCurrentVip().Id;
				base.ShowControl();
				this.UpdateControl();
			}
		}

		public override void UpdateControl()
		{
			// Modes other than City and Map leave the panel layout unchanged. Map mode hides the
			// main panel only in fullscreen, where the fullscreen panel replaces it.
			switch (GameController.CurrentMode)
			{
				case GameMode.City:
					goMainPanel.SetActive(true);
					goJail.SetActive(true);
					goMarks.SetActive(false);
					goPowerPanel.SetActive(true);
					goCoordinatesPanel.SetActive(false);
					goFullScreenPanel.SetActive(false);
					break;

				case GameMode.Map:

					if (ControlManager.isViewportFullscreen())
					{
						goJail.SetActive(false);
						goMarks.SetActive(true);
						goPowerPanel.SetActive(false);
						goCoordinatesPanel.SetActive(false);
						goFullScreenPanel.SetActive(true);
						goMainPanel.SetActive(false);
					}
					else
					{
						goMainPanel.SetActive(true);
						goJail.SetActive(false);
						goMarks.SetActive(true);
						goPowerPanel.SetActive(false);
						goFullScreenPanel.SetActive(false);
						goCoordinatesPanel.SetActive(true);
					}
					break;
			}
			KHAWUIHelper.setControlImage(this.spriteAvatarIcon, GameState.selfUser.getUserAvatarName());
			//vip status
			setVipStatus();
			
			// The indicator appears when at least one bonus belongs to this user.
			goBonusesCountIcon.SetActive(GameState.userBonusList.FindAll(x => x.UserId == this._userId).Count > 0);
			goPrisonNotifyIcon.SetActive(GameState.heroUsersList.FindAll(x => x.PrisonCityId == this._cityId).Count > 0);
			// Subscribes to the hero_user rows of each user whose hero is held in this city, so
			// their changes reach this control.
			foreach (HeroUser hu in GameState.heroUsersList.Where(x => x.PrisonCityId == this.CityId).ToList())
			{
				subscribeToForeignData("hero_user", "user_id", hu.UserId.ToString());
			}
			// When the hero is neither captive nor dead, the overlay is hidden; otherwise
			// setHeroCaptiveOrDead shows it and starts its countdown.
			if (getHero().isCaptiveOrDead())
			{
				setHeroCaptiveOrDead();
			}
			else
			{
				goHeroTripFrame.SetActive(false);
			}
			UpdatePosition();
			base.UpdateControl();
		}

		private void setVipStatus()
		{
			// A redraw happens when no VIP info is cached, the cached info has expired, or the
			// user's expiry date or VIP level differs from the cached values.
			if (this._vipInfo.Id < 1 || _vipInfo.ExpireDate <= GameState.currentServerTime || (this._vipInfo.ExpireDate != GameState.selfUser.getVipInfo().ExpireDate || this._currentVip.Id != GameState.selfUser.getCurrentVip().Id))
			{
				if (this.cour.ContainsKey(_vipInfo.ExpireDate))
				{
					// The old expiry's coroutine is stopped only if the new expiry is not already
					// tracked. This avoids removing a wait that is still valid when the two dates
					// are the same.
					if (!this.cour.ContainsKey(GameState.selfUser.getVipInfo().ExpireDate))
					{
						StopCoroutine(this.cour[_vipInfo.ExpireDate]);
						this.cour.Remove(_vipInfo.ExpireDate);
					}
				}

				dalbelix.data.model.Vip vipLevel = GameState.selfUser.getCurrentVip();
				dalbelix.data.model.UserVipInfo vipInfo = GameState.selfUser.getVipInfo();

				this._currentVip = vipLevel;
				this._vipInfo = vipInfo;
				this._vipImageCard.SetVipCard(vipLevel);

				if (_currentVip.Id > 0 && _vipInfo.Id > 0 && _currentVip.isVipActive(_vipInfo.ExpireDate))
				{
					if (_currentVip.getNextLevelVIP().Id > 0)
					{
						goVipTimeIcon.SetActive(false);
						goVipInactiveLabel.SetActive(false);
						goVipTimeLabel.SetActive(true);
						// The countdown runs in whole seconds left. For example, ExpireDate 5000
						// and server time 4400 give 600.
						goVipTimeLabel.GetComponent<KHAWUICountDown>().time = (int)(_vipInfo.ExpireDate - GameState.currentServerTime);
						goVipTimeLabel.GetComponent<KHAWUICountDown>().start();
						if (!this.cour.ContainsKey(_vipInfo.ExpireDate))
						{
							IEnumerator ienum = UpdateVipStatus(_vipInfo.ExpireDate);
							StartCoroutine(ienum);
							this.cour.Add(_vipInfo.ExpireDate, ienum);
						}
					}
					else
					{
						// The top VIP level has no next level, so it shows only the icon without a
						// countdown.
						goVipTimeIcon.SetActive(true);
						goVipTimeLabel.SetActive(false);
						goVipInactiveLabel.SetActive(false);
					}
				}
				else
				{
					goVipTimeIcon.SetActive(false);
					goVipTimeLabel.SetActive(false);
					goVipInactiveLabel.SetActive(true);
				}
			}
			else if (_currentVip.Id > 0 && _vipInfo.Id > 0 && _currentVip.isVipActive(_vipInfo.ExpireDate))
			{
				if (_currentVip.getNextLevelVIP().Id > 0 && !this.cour.ContainsKey(_vipInfo.ExpireDate))
				{
					IEnumerator ienum = UpdateVipStatus(_vipInfo.ExpireDate);
					StartCoroutine(ienum);
					this.cour.Add(_vipInfo.ExpireDate, ienum);
				}
			}
		}

		private void setHeroCaptiveOrDead()
		{
			goHeroTripFrame.SetActive(true);
			var wait = 0;
			if (getHero().isCaptive())
			{
				KHAWUIHelper.setControlImage(goHeroTripFrame.GetComponent<UISprite>(), "viewport_hero_overlay_prisoned");
				goTripCountDown.GetComponent<UILabel>().color = KHAWUIHelper.SetColor(120, 200, 213);
				// The countdown is the prison-break or resurrection time minus the server time. If
				// neither case applies, it stays 0.
				wait = getHero().PrisonBreakTime - (int)GameState.currentServerTime;
			}
			else if (getHero().isKilledAndResurrection())
			{
				KHAWUIHelper.setControlImage(goHeroTripFrame.GetComponent<UISprite>(), "viewport_hero_overlay_executed");
				goTripCountDown.GetComponent<UILabel>().color = KHAWUIHelper.SetColor(196, 195, 193);
				wait = getHero().ResurrectionFinish - (int)GameState.currentServerTime;
			}
			goTripCountDown.GetComponent<KHAWUICountDown>().time = wait;
			goTripCountDown.GetComponent<KHAWUICountDown>().start();
		}

		protected IEnumerator UpdateVipStatus(int wait)
		{
			// The delay is measured from the server time when the coroutine starts running. After
			// it, both this control and the bottom viewport refresh to show the expired state.
			yield return new WaitForSeconds((float)(wait - GameState.currentServerTime));
			UpdateControl();
			Controls.get<ViewPortBottom>(null).UpdateControl();
			yield return (true);
		}

		/// <summary>
		/// Counts heroes held in this city; the same condition drives the prison notify icon in
		/// UpdateControl.
		/// </summary>
		private string getPrisonNotifyCountText(ManagedLabel mLabel) => GameState.heroUsersList.FindAll(x => x.PrisonCityId == this.CityId).Count.ToString();

		private bool avatarIconClick(GameObject go)
		{
			Controls.get<UserProfileControl>(null).SetParentControl(null).SetTab(1).ShowControl();
			return true;
		}

		private bool jailButtonClick(GameObject go)
		{
			Controls.get<JailControl>(null).ShowControl();
			return true;
		}

		private bool coordinatesButtonClick(GameObject go)
		{
			Controls.get<EnterCoordinatesControl>(null).ShowControl();
			return true;
		}

		public void UpdateCoordinates()
		{
			// Both labels are marked changed so they re-read the current map tile through their
			// text getters.
			this.lblCoordinatesLabel.SetLabelChanged();
			this.lblCoordinatesFullScreenLabel.SetLabelChanged();
		}

		private string getCoordinatesLabelText(ManagedLabel mLabel)
		{
			Vector2 currentTile = GlobalMapController.getInstance().currentTile;
			return $"{currentTile.x} : {currentTile.y}";
		}

		private string getPowerLabelText(ManagedLabel mLabel)
		{
			// Each time the text is built, the label is subscribed to this user's data so that a
			// change in power refreshes it.
			DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.User, this.UserId);
			return this.getUser().Power.ToString();
		}

		private string getCoordinatesFullScreenLabelText(ManagedLabel mLabel)
		{
			Vector2 currentTile = GlobalMapController.getInstance().currentTile;
			return $"{currentTile.x} : {currentTile.y}";
		}

		private string getBonusesCountText(ManagedLabel mLabel)
		{
			DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.UserBonus, 0);
			// Formats the size of the whole bonus list, without the per-user filter that
			// UpdateControl and bonusesButtonClick apply.
			return DALBELIXHelper.getFormattedNumber(GameState.userBonusList.Count);
		}

		private bool returnButtonClick(GameObject go)
		{
			// CellCoordinates packs x as the value mod 10000 and y as the value divided by 10000.
			// For example, 1230456 gives x = 456 and y = 123.
			Vector2 coords = new Vector2(GameState.selfCity.CellCoordinates % 10000, GameState.selfCity.CellCoordinates / 10000);
			GlobalMapController.getInstance().MoveGlobalMapToTile(coords, 0.001f, null);
			return false;
		}

		private bool fullScreenOnButtonClick(GameObject go)
		{
			// After switching the mode, UpdateControl re-runs so the panel layout switches between
			// the fullscreen and normal map layouts.
			ControlManager.SetViewportFullScreenMode(true);
			this.UpdateControl();
			return true;
		}

		private bool fullScreenOffButtonClick(GameObject go)
		{
			ControlManager.SetViewportFullScreenMode(false);
			this.UpdateControl();
			return true;
		}

		private bool markButtonClick(GameObject go)
		{
			Controls.get<MarksControl>(null).SetParentControl(null).ShowControl();
			return true;
		}

		private bool openBankButtonClick(GameObject go)
		{
			Controls.get<BankControl>(null).SetParentControl(null).ShowControl();
			return true;
		}

		private bool shopButtonClick(GameObject go)
		{
			Controls.get<TreasureControl>(null).ShowControl();
			return true;
		}

		private bool powerButtonClick(GameObject go)
		{
			Controls.get<RatingControl>(null).ShowControl();
			return true;
		}

		private bool vipClick(GameObject go)
		{
			Controls.get<VipControl>(null).ShowControl();
			return true;
		}

		private bool bonusesButtonClick(GameObject go)
		{
			// Opens the bonuses window only when this user owns bonuses; otherwise it opens the
			// treasure control.
			List<UserBonus> userBonuses = GameState.userBonusList.Where(x => x.UserId == this.UserId).ToList();
			if (userBonuses.Count > 0)
			{
				Controls.get<BonusesControl>(null).ShowControl();
			}
			else
			{
				Controls.get<TreasureControl>(null).ShowControl();
			}
			return true;
		}

		public override void UpdatePosition()
		{
			// Anchors the control to the top edge with zero offset before the base positioning
			// runs.
			MoveToTop(0);
			base.UpdatePosition();
		}
	}
}
