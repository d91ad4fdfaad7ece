/*
 * Shows a popup lens for one selected map tile, with the tile's name, owner, alliance,
 * coordinates, walk time and a set of action buttons chosen by the tile's state and by how its
 * owner relates to the current player. SetMapObject must be called first to store the tile and its
 * object id, then ShowControl hides other stacked controls and the viewport, blocks the map,
 * subscribes to mark, clan member, city, user and clan data, and calls UpdateControl.
 * UpdateControl re-resolves the owner, requests any user or clan data not yet loaded, and rebuilds
 * the visible elements through ResetLensElements, SetUserMark and fillLens. Label getters read the
 * fields those steps fill. Button handlers check preconditions, open the next control or a
 * notification, and then close the lens.
 */
using System.Linq;
using synelix.subscription;
using dalbelix.components;
using dalbelix.controllers;
using dalbelix.data;
using dalbelix.data.model;
using dalbelix.ui.@field;
using UnityEngine;

namespace dalbelix.ui.map
{
	/// <summary>
	/// A map popup control. The serialized GameObjects are the toggled parts of the lens, and the
	/// private fields hold the selected tile, its resolved owner and the label texts.
	/// </summary>
	public class LensControl : dalbelix.components.Control
	{
		/// <summary>
		/// Set by fillLens for some tile states and returned by getAttackLabelText; it is also
		/// passed as the button text of the protection-warning popups in the attack handlers.
		/// </summary>
		private string _attackLabelText = string.Empty;
		/// <summary>
		/// Set by fillLens for states 1, 5, 8, 11 and 12 and returned by getCityProfileLabelText.
		/// </summary>
		private string _cityProfileText = string.Empty;
		[UnityEngine.SerializeField]
		private UISprite spriteOwnerTitleIcon;
		[UnityEngine.SerializeField]
		private GameObject goButtons;
		[UnityEngine.SerializeField]
		private GameObject goTeleport;
		[UnityEngine.SerializeField]
		private GameObject goTeleportButton;
		[UnityEngine.SerializeField]
		private GameObject goSendResources;
		[UnityEngine.SerializeField]
		private GameObject goAttack;
		[UnityEngine.SerializeField]
		private GameObject goAttackCityButton;
		[UnityEngine.SerializeField]
		private GameObject goMakeCampButton;
		[UnityEngine.SerializeField]
		private GameObject goScout;
		[UnityEngine.SerializeField]
		private GameObject goMark;
		[UnityEngine.SerializeField]
		private GameObject goReinforce;
		[UnityEngine.SerializeField]
		private GameObject goSendMessage;
		[UnityEngine.SerializeField]
		private GameObject goUserProfile;
		[UnityEngine.SerializeField]
		private GameObject goCityProfile;
		[UnityEngine.SerializeField]
		private GameObject goGoToCity;
		[UnityEngine.SerializeField]
		private GameObject goFoundCity;
		[UnityEngine.SerializeField]
		private GameObject goFoundCityButton;
		[UnityEngine.SerializeField]
		private GameObject goCoordsLabel;
		[UnityEngine.SerializeField]
		private GameObject goObjectInfo;
		[UnityEngine.SerializeField]
		private GameObject goObjectName;
		[UnityEngine.SerializeField]
		private GameObject goOwnerTitleBack;
		[UnityEngine.SerializeField]
		private GameObject goMonsterTime;
		/// <summary>
		/// The selected tile as passed to SetMapObject. Nearly every method reads it, so it must be
		/// set before ShowControl.
		/// </summary>
		private dalbelix.controllers.TileInfo _tileInfo;
		/// <summary>
		/// The player's mark on the selected cell, or Defaults.UserMark when none exists.
		/// SetUserMark replaces it on every UpdateControl.
		/// </summary>
		private dalbelix.data.model.UserMark _userMark = dalbelix.data.model.Defaults.UserMark;
 		/// <summary>
 		/// Owner record of the tile. It is replaced only when the owner id is positive, so it can
 		/// keep an earlier owner after a switch to an unowned tile.
 		/// </summary>
 		private dalbelix.data.model.User _user = dalbelix.data.model.Defaults.User;
		/// <summary>
		/// Alliance id of the owner. It is copied from _user only once that user has loaded (Id
		/// &gt; 0), and 0 means no alliance or not yet known.
		/// </summary>
		private int _ownerClanId;
		/// <summary>
		/// Reports this control as a Notification-type control to the control framework.
		/// </summary>
		public override dalbelix.components.ControlType getType()
		{
			return dalbelix.components.ControlType.Notification;
		}
		/// <summary>
		/// Stores the tile and takes its mapObjectId as the city id used by owner lookups, profile
		/// buttons and army targets. It returns this so that ShowControl can be chained.
		/// </summary>
		public dalbelix.ui.map.LensControl SetMapObject(dalbelix.controllers.TileInfo tileInfo)
		{
			this._tileInfo = tileInfo;
			this._cityId = this._tileInfo.mapObjectId;
			return this;
		}
		public override void ShowControl()
		{
			// Other stacked controls are hidden before this one opens, and the viewport is hidden
			// while the lens is up. HideControl and HideWithoutZoom show it again.
			dalbelix.components.ControlManager.HideAllVisibleStackControls();
			this.ResetLensElements();
			dalbelix.components.ControlManager.HideViewport();
			// Each of these subscriptions makes a change in that data source call UpdateControl,
			// so the lens redraws once the requested user or clan data arrives.
			dalbelix.data.DALBELIXHelper.AddSubsciption(this, dalbelix.data.DALBELIXDataSources.UserMark, 0, "UpdateControl");
			dalbelix.data.DALBELIXHelper.AddSubsciption(this, dalbelix.data.DALBELIXDataSources.ClanMember, 0, "UpdateControl");
			dalbelix.data.DALBELIXHelper.AddSubsciption(this, dalbelix.data.DALBELIXDataSources.City, 0, "UpdateControl");
			dalbelix.data.DALBELIXHelper.AddSubsciption(this, dalbelix.data.DALBELIXDataSources.User, 0, "UpdateControl");
			dalbelix.data.DALBELIXHelper.AddSubsciption(this, dalbelix.data.DALBELIXDataSources.Clan, 0, "UpdateControl");
			this._userId = dalbelix.data.model.CityHelper.getCityOwnerIdByCityId(this._cityId);
			// Cleared so that an alliance id from a previously shown tile is not used before
			// UpdateControl reads it from the new owner's record.
			this._ownerClanId = 0;
			if (this._userId > 0)
			{
				// Asks the server for the owner's record early. If it is not loaded yet,
				// UpdateControl will see Id <= 0 and ask again.
				dalbelix.communication.MyConn.GetData(dalbelix.data.DALBELIXDataSources.User, new int[]
				{
					this.UserId
				});
			}
			this.UpdateControl();
			base.ShowControl();
			// Stops the map from reacting while the lens is open. Both hide methods set this back
			// to false.
			dalbelix.controllers.GlobalMapController.getInstance().isMapBlocked = true;
		}
		/// <summary>
		/// Refreshes the owner data and redraws the lens. Called by ShowControl and by every
		/// subscribed data change.
		/// </summary>
		public override void UpdateControl()
		{
			// The owner is looked up again on each update because city data can change while the
			// lens is open.
			this._userId = dalbelix.data.model.CityHelper.getCityOwnerIdByCityId(this._cityId);
			if (this._userId > 0)
			{
				this._user = this.getUserById(this._userId);
				// An Id <= 0 means the owner is not in local data yet, so it is requested and the
				// alliance id stays as it was until a later update.
				if (this._user.Id <= 0)
				{
					dalbelix.communication.MyConn.GetData(dalbelix.data.DALBELIXDataSources.User, new int[]
					{
						this._userId
					});
				}
				else
				{
					this._ownerClanId = this._user.ClanId;
					// The clan is fetched only when the owner has one, its name is not in the
					// clan_names cache, and no clan object with a positive Id is loaded.
					if (this._ownerClanId > 0 && !dalbelix.data.GameState.clan_names.ContainsKey(this._ownerClanId))
					{
						if (this.getClanById(this._ownerClanId).Id <= 0)
						{
							dalbelix.communication.MyConn.GetData(dalbelix.data.DALBELIXDataSources.Clan, new int[]
							{
								this._ownerClanId
							});
						}
					}
				}
			}
			// Every element is hidden first, and then fillLens turns on only what applies, so
			// nothing from an earlier state stays visible.
			this.ResetLensElements();
			this.SetUserMark();
			this.fillLens();
			base.UpdateControl();
		}
		/// <summary>
		/// Closes the lens like HideControl but without zooming the map out.
		/// </summary>
		public void HideWithoutZoom()
		{
			this._userId = 0;
			this.ResetLensElements();
			base.HideControl();
			dalbelix.components.ControlManager.ShowViewport();
			dalbelix.controllers.GlobalMapController.getInstance().isMapBlocked = false;
			base.HideControl();
		}
		/// <summary>
		/// Closes the lens after zooming the map out. It clears the owner id, hides all elements,
		/// restores the viewport and unblocks the map. Every button handler ends by calling this,
		/// except sendResourcesButtonClick when the owner is in another alliance.
		/// </summary>
		public override void HideControl()
		{
			dalbelix.controllers.GlobalMapController.getInstance().ZoomMapOut(null);
			this._userId = 0;
			this.ResetLensElements();
			base.HideControl();
			dalbelix.components.ControlManager.ShowViewport();
			dalbelix.controllers.GlobalMapController.getInstance().isMapBlocked = false;
		}
		/// <summary>
		/// Hides every optional lens part and re-enables the four action buttons at full strength,
		/// which is the starting point that fillLens builds on.
		/// </summary>
		private void ResetLensElements()
		{
			this.goButtons.SetActive(false);
			this.goObjectInfo.SetActive(false);
			this.goTeleport.SetActive(false);
			this.goSendResources.SetActive(false);
			this.goAttack.SetActive(false);
			this.goScout.SetActive(false);
			this.goMark.SetActive(false);
			this.goReinforce.SetActive(false);
			this.goSendMessage.SetActive(false);
			this.goUserProfile.SetActive(false);
			this.goCityProfile.SetActive(false);
			this.goGoToCity.SetActive(false);
			this.goFoundCity.SetActive(false);
			this.goOwnerTitleBack.SetActive(false);
			this.goObjectName.SetActive(false);
			this.goCoordsLabel.SetActive(false);
			this.spriteOwnerTitleIcon.gameObject.SetActive(false);
			this.goMonsterTime.SetActive(false);
			dalbelix.components.KHAWUIHelper.SetButtonState(true, this.goAttackCityButton, 1f);
			dalbelix.components.KHAWUIHelper.SetButtonState(true, this.goMakeCampButton, 1f);
			dalbelix.components.KHAWUIHelper.SetButtonState(true, this.goTeleportButton, 1f);
			dalbelix.components.KHAWUIHelper.SetButtonState(true, this.goFoundCityButton, 1f);
		}
		/// <summary>
		/// Turns on the lens parts for the tile's state. Mark, buttons and info are always shown,
		/// and the name shows for any non-zero state. A state with no case here (3, 4, 6, 7, 10 or
		/// any other value) gets only those base parts. The make-camp and attack-city buttons sit
		/// inside the attack group, and each state that shows attack picks one of them.
		/// </summary>
		private void fillLens()
		{
			this.goMark.SetActive(true);
			this.goButtons.SetActive(true);
			this.goObjectInfo.SetActive(true);
			this.goObjectName.SetActive(this._tileInfo.state != 0);
			switch (this._tileInfo.state)
			{
			// In state 0, teleport and the attack group appear only when mapCanBuild is true, and
			// the group then offers make-camp under the FOUND_CAMP label instead of attack-city.
			case 0:
				this.goTeleport.SetActive(this._tileInfo.mapCanBuild);
				this.goAttack.SetActive(this._tileInfo.mapCanBuild);
				this.goCoordsLabel.SetActive(true);
				this._attackLabelText = Localization.Get("FOUND_CAMP");
				this.goMakeCampButton.SetActive(this._tileInfo.mapCanBuild);
				this.goAttackCityButton.SetActive(false);
				break;
			case 1:
				// SetOwnerTitle does nothing when the owner id is 0 or less, so no rank icon
				// appears without an owner.
				this.SetOwnerTitle();
				this._cityProfileText = Localization.Get("PROFILE_OF_OWNERSHIP");
				this.goCityProfile.SetActive(true);
				// Own tile: profile and go-to-city. Another player in the same non-zero alliance
				// gets reinforce and send-resources. Any other player gets attack and scout. The
				// clan test needs _ownerClanId > 0, so two players with no alliance (both 0) are
				// not counted as allies.
				if (this._userId == dalbelix.data.GameState.selfUserId)
				{
					this.goCityProfile.SetActive(true);
					this.goGoToCity.SetActive(true);
				}
				else
				{
					this.goUserProfile.SetActive(true);
					this.goSendMessage.SetActive(true);
					if (this._ownerClanId > 0 && this._ownerClanId == dalbelix.data.GameState.selfClanId)
					{
						this.goReinforce.SetActive(true);
						this.goSendResources.SetActive(true);
					}
					else
					{
						this._attackLabelText = Localization.Get("TO_ATTACK");
						this.goAttack.SetActive(true);
						this.goMakeCampButton.SetActive(false);
						this.goAttackCityButton.SetActive(true);
						this.goScout.SetActive(true);
					}
				}
				break;
			// State 2 always offers scout and attack, whoever the owner is.
			case 2:
				this.goScout.SetActive(true);
				this._attackLabelText = Localization.Get("TO_ATTACK");
				this.goAttack.SetActive(true);
				this.goMakeCampButton.SetActive(false);
				this.goAttackCityButton.SetActive(true);
				break;
			case 3:
				break;
			case 4:
				break;
			// Cases 5 and 12 are identical. Own field gets reinforce, another player's field gets
			// attack, scout, profile and message, and an unowned field (_userId <= 0) gets only
			// attack, under the CAPTURE label.
			case 5:
				this._cityProfileText = Localization.Get("PROFILE_OF_FIELD");
				this._attackLabelText = Localization.Get("CAPTURE");
				this.goCityProfile.SetActive(true);
				if (this._userId > 0)
				{
					if (this._userId == dalbelix.data.GameState.selfUserId)
					{
						this.goReinforce.SetActive(true);
					}
					else
					{
						this.goAttack.SetActive(true);
						this.goScout.SetActive(true);
						this.goMakeCampButton.SetActive(false);
						this.goAttackCityButton.SetActive(true);
						this.goUserProfile.SetActive(true);
						this.goSendMessage.SetActive(true);
					}
				}
				else
				{
					this.goAttack.SetActive(true);
					this.goMakeCampButton.SetActive(false);
					this.goAttackCityButton.SetActive(true);
				}
				break;
			case 6:
				break;
			case 7:
				break;
			case 8:
				this._cityProfileText = Localization.Get("PROFILE_OF_OWNERSHIP");
				this.goCityProfile.SetActive(true);
				if (this._userId == dalbelix.data.GameState.selfUserId)
				{
					this.goReinforce.SetActive(true);
				}
				else
				{
					this.goSendMessage.SetActive(true);
					this.goUserProfile.SetActive(true);
					// Attack and scout are shown unless the owner is in the player's own non-zero
					// alliance.
					if (this._ownerClanId <= 0 || this._ownerClanId != dalbelix.data.GameState.selfClanId)
					{
						this._attackLabelText = Localization.Get("TO_ATTACK");
						this.goAttack.SetActive(true);
						this.goMakeCampButton.SetActive(false);
						this.goAttackCityButton.SetActive(true);
						this.goScout.SetActive(true);
					}
				}
				break;
			// State 11 shows attack, profile and the monster timer, with no owner checks.
			case 10:
				break;
			case 11:
				this._cityProfileText = Localization.Get("REBELS_PROFILE");
				this._attackLabelText = Localization.Get("TO_ATTACK");
				this.goAttack.SetActive(true);
				this.goCityProfile.SetActive(true);
				this.goMakeCampButton.SetActive(false);
				this.goAttackCityButton.SetActive(true);
				this.goMonsterTime.SetActive(true);
				break;
			case 12:
				this._cityProfileText = Localization.Get("PROFILE_OF_FIELD");
				this._attackLabelText = Localization.Get("CAPTURE");
				this.goCityProfile.SetActive(true);
				if (this._userId > 0)
				{
					if (this._userId == dalbelix.data.GameState.selfUserId)
					{
						this.goReinforce.SetActive(true);
					}
					else
					{
						this.goAttack.SetActive(true);
						this.goScout.SetActive(true);
						this.goMakeCampButton.SetActive(false);
						this.goAttackCityButton.SetActive(true);
						this.goUserProfile.SetActive(true);
						this.goSendMessage.SetActive(true);
					}
				}
				else
				{
					this.goAttack.SetActive(true);
					this.goMakeCampButton.SetActive(false);
					this.goAttackCityButton.SetActive(true);
				}
				break;
			}
			// Lets the control framework know the lens changed.
			this.SetControlChanged();
		}
		/// <summary>
		/// Shows the owner name area and a rank icon whose sprite name is built from the owner's
		/// title, for example title 3 gives player_rank_lvl_3.
		/// </summary>
		private void SetOwnerTitle()
		{
			if (this._userId <= 0)
			{
				return;
			}
			this.goObjectName.SetActive(true);
			this.goOwnerTitleBack.SetActive(true);
			this.spriteOwnerTitleIcon.gameObject.SetActive(true);
			dalbelix.components.KHAWUIHelper.setControlImage(this.spriteOwnerTitleIcon, string.Format("player_rank_lvl_{0}", dalbelix.data.GameState.GetUserTitle(this._userId)));
		}
		private void SetUserMark()
		{
			// Packs the tile into a single cell number as y*10000+x. For x=123 and y=45 this gives
			// 450123, the same packing that the army, mark and teleport calls below use.
			int mapCell = this._tileInfo.y * 10000 + this._tileInfo.x;
			// Exists runs first so that Find is only called when a match is there. When nothing
			// matches, Defaults.UserMark is used.
			this._userMark = ((GameState.userMarksList.Exists((dalbelix.data.model.UserMark mark) => mark.MapCell == mapCell)) ? GameState.userMarksList.Find((dalbelix.data.model.UserMark mark) => mark.MapCell == mapCell) : dalbelix.data.model.Defaults.UserMark);
		}
		/// <summary>
		/// The label reads EDIT_MARK when the tile already has a mark with a positive Id and
		/// TAKE_MARK otherwise. It is registered with the UserMark source so the text can follow
		/// mark changes.
		/// </summary>
		protected string getSetMarkLabelText(dalbelix.components.ManagedLabel mLabel)
		{
			dalbelix.data.DALBELIXHelper.AddSubsciption(mLabel, dalbelix.data.DALBELIXDataSources.UserMark, 0);
			return Localization.Get((this._userMark.Id > 0) ? "EDIT_MARK" : "TAKE_MARK");
		}
		protected string getAttackLabelText(dalbelix.components.ManagedLabel mLabel)
		{
			return this._attackLabelText;
		}
		protected string getCityProfileLabelText(dalbelix.components.ManagedLabel mLabel)
		{
			return this._cityProfileText;
		}
		/// <summary>
		/// Returns "ALLIANCE name" from the clan_names cache if it is there, or else from a loaded
		/// clan object with a positive Id. It returns an empty string when the owner has no
		/// alliance or neither source has it yet.
		/// </summary>
		protected string getOwnerAllianceText(dalbelix.components.ManagedLabel mLabel)
		{
			dalbelix.data.DALBELIXHelper.AddSubsciption(mLabel, dalbelix.data.DALBELIXDataSources.Clan, 0);
			if (this._ownerClanId > 0)
			{
				if (dalbelix.data.GameState.clan_names.ContainsKey(this._ownerClanId))
				{
					return string.Format("{0} {1}", Localization.Get("ALLIANCE"), dalbelix.data.GameState.clan_names[this._ownerClanId]);
				}
				if (this.getClanById(this._ownerClanId).Id > 0)
				{
					return string.Format("{0} {1}", Localization.Get("ALLIANCE"), this.getClanById(this._ownerClanId).Name);
				}
			}
			return string.Empty;
		}
		/// <summary>
		/// For state 2 the owner id is looked up in darkLegionLeadersDict instead of the user
		/// names. For other states the text is empty when there is no positive owner id.
		/// </summary>
		protected string getOwnerNameText(dalbelix.components.ManagedLabel mLabel)
		{
			dalbelix.data.DALBELIXHelper.AddSubsciption(mLabel, dalbelix.data.DALBELIXDataSources.User, 0);
			dalbelix.data.DALBELIXHelper.AddSubsciption(mLabel, dalbelix.data.DALBELIXDataSources.City, 0);
			if (this._tileInfo.state != 2)
			{
				return (this._userId > 0) ? string.Format("{0} {1}", Localization.Get("BELONG_TO"), dalbelix.data.GameState.GetUserName(this._userId)) : string.Empty;
			}
			if (dalbelix.data.GameStateStatic.darkLegionLeadersDict.ContainsKey(this._userId))
			{
				return string.Format("{0} {1}", Localization.Get("BELONG_TO"), dalbelix.data.GameStateStatic.darkLegionLeadersDict[this._userId].GetName());
			}
			return string.Empty;
		}
		/// <summary>
		/// The coordinates are formatted as x:y, for example "COORDINATES: 123:45".
		/// </summary>
		protected string getCoordsLabelText(dalbelix.components.ManagedLabel mLabel)
		{
			return string.Format("{0}: {1}:{2}", Localization.Get("COORDINATES"), this._tileInfo.x, this._tileInfo.y);
		}
		protected string getTimeText(dalbelix.components.ManagedLabel mLabel)
		{
			// Packs the tile cell the same way as SetUserMark, y*10000+x.
			int y = this._tileInfo.y;
			int mapMineId = y * 10000 + this._tileInfo.x;
			// Time from the own city's cell to the packed tile cell, in seconds (the label shows a period).
			return ArmyHelper.getHeroTimeToWalk(dalbelix.data.GameState.selfCity.CellCoordinates, mapMineId).ToString();
		}
		/// <summary>
		/// The city name goes through TranslitCityName together with the tile state. The label is
		/// registered with the City source.
		/// </summary>
		protected string getObjectNameLabelText(dalbelix.components.ManagedLabel mLabel)
		{
			dalbelix.data.DALBELIXHelper.AddSubsciption(mLabel, dalbelix.data.DALBELIXDataSources.City, 0);
			return dalbelix.data.model.CityHelper.TranslitCityName(dalbelix.data.GameState.GetCityName(this._cityId), this._tileInfo.state);
		}
		protected string getObjectCoordsLabelText(dalbelix.components.ManagedLabel mLabel)
		{
			return string.Format("({0}:{1})", this._tileInfo.x, this._tileInfo.y);
		}
		/// <summary>
		/// Picks premium item 2761, but switches to 1623 when the player owns none of 2761 or the
		/// own city's type-19 building is above level 5. For example, a count of 3 with level 4
		/// keeps 2761, and level 6 switches to 1623. It then opens the buy-or-use popup with a
		/// CITY_TELEPORT text and the packed target cell as a string, and closes the lens.
		/// </summary>
		protected bool teleportButtonClick(GameObject go)
		{
			PremiumItems itemById = dalbelix.data.model.PremiumItemHelper.getPremiumItemById(2761);
			if (itemById.GetItemsCount() == 0 || dalbelix.data.model.CityExt.getBuildingInCityByType(GameState.selfCity, 19).Level > 5)
			{
				itemById = dalbelix.data.model.PremiumItemHelper.getPremiumItemById(1623);
			}
			string text = string.Format("{0} ({1}:{2})", new object[]
			{
				Localization.Get("COORDINATES"),
				this._tileInfo.x,
				this._tileInfo.y
			});
			// The city name is transliterated with state 0 here, not the tile's own state.
			string content = string.Format(Localization.Get("CITY_TELEPORT"), dalbelix.data.model.CityHelper.TranslitCityName(dalbelix.data.GameState.GetCityName(this._cityId), 0), text, itemById.GetName());
			dalbelix.components.Controls.get<dalbelix.ui.popups.BuyOrUsePremiumItemControl>(null).SetPremiumItemAndDescription(itemById, content, (this._tileInfo.y * 10000 + this._tileInfo.x).ToString(), 0).ShowControl();
			this.HideControl();
			return true;
		}
		/// <summary>
		/// Opens the selected city in normal city mode and closes the lens.
		/// </summary>
		protected bool goToCityButtonClick(GameObject go)
		{
			dalbelix.controllers.GameController.ShowCity(this._cityId, dalbelix.controllers.CityMode.Normal);
			this.HideControl();
			return true;
		}
		/// <summary>
		/// Chooses the profile screen by state: 5 resource field, 8 camp, 11 monster, 12 monster
		/// field. All four get the tile's mapObjectId. Any other state opens the player's own city
		/// profile when the owner is the player, and the enemy profile otherwise.
		/// </summary>
		protected bool cityProfileButtonClick(GameObject go)
		{
			if (this._tileInfo.state == 5)
			{
				dalbelix.components.Controls.get<dalbelix.ui.@field.ResourceFieldControl>(null).SetField(this._tileInfo.mapObjectId).ShowControl();
			}
			else if (this._tileInfo.state == 8)
			{
				dalbelix.components.Controls.get<dalbelix.ui.camp.CampControl>(null).SetCamp(this._tileInfo.mapObjectId).ShowControl();
			}
			else if (this._tileInfo.state == 11)
			{
				dalbelix.components.Controls.get<dalbelix.ui.monsters.MonsterControl>(null).SetMonster(this._tileInfo.mapObjectId).ShowControl();
			}
			else if (this._tileInfo.state == 12)
			{
				dalbelix.components.Controls.get<dalbelix.ui.monsters.MonsterFieldControl>(null).SetField(this._tileInfo.mapObjectId).ShowControl();
			}
			else if (this._userId == dalbelix.data.GameState.selfUserId)
			{
				dalbelix.components.Controls.get<dalbelix.ui.city_profile.CityProfile>(null).SetCity(this._cityId).ShowControl();
			}
			else
			{
				dalbelix.components.Controls.get<dalbelix.ui.city_profile.CityProfileEnemy>(null).SetCity(this._cityId).ShowControl();
			}
			this.HideControl();
			return true;
		}
		/// <summary>
		/// Checks in order that the own city has a type-8 building (Id &gt; 0) and that the army
		/// can reach the tile. The first check that fails shows its notification. When both pass,
		/// it opens army sending with mode 9 to the packed cell.
		/// </summary>
		protected bool makeCampButtonClick(GameObject go)
		{
			if (dalbelix.data.model.CityExt.getBuildingInCityByType(GameState.selfCity, 8).Id <= 0)
			{
				dalbelix.components.Controls.get<dalbelix.ui.popups.NotificationControl>(null).SetMessage(Localization.Get("RALLY_POINT_EXCEPTION"), string.Empty).ShowControl();
			}
			else if (!ArmyHelper.canArmyAttackOnDistance(new Vector3(this._tileInfo.x, this._tileInfo.y)))
			{
				dalbelix.components.Controls.get<dalbelix.ui.popups.NotificationControl>(null).SetMessage(Localization.Get("DISTANCE_EXCEPTION"), string.Empty).ShowControl();
			}
			else
			{
				int userProtectionType = GameState.selfUser.getUserProtectionType();
				// With protection type 2 or 6, a DROP_IMMORTAL_EXPL assistant popup is shown first
				// and wraps the army-send control, which it gets as its next control. Every
				// protection check in the handlers below follows this pattern.
				if (userProtectionType == 2 || userProtectionType == 6)
				{
					dalbelix.components.Controls.get<dalbelix.ui.popups.AssistantSmallControl>(null).Set(2, Localization.Get("DROP_IMMORTAL_EXPL"), this._attackLabelText, dalbelix.components.Controls.get<dalbelix.ui.army.ArmySendControl>(null).SetControl((this._tileInfo.y * 10000 + this._tileInfo.x), 9, -1)).ShowControl();
				}
				else
				{
					// x + 10000*y is the same packed cell as y*10000 + x.
					dalbelix.components.Controls.get<dalbelix.ui.army.ArmySendControl>(null).SetControl((this._tileInfo.x + 10000 * this._tileInfo.y), 9, -1).ShowControl();
				}
			}
			this.HideControl();
			return true;
		}
		/// <summary>
		/// Checks run in order: the target's guard type (2 or 6 blocks), then the own type-8
		/// building, then distance. After that the army-send mode follows the state: 0 uses mode 9
		/// with the packed cell, 1, 2, 7 and 8 use mode 1 with the city id, 5 and 12 use mode 6 or
		/// a clanmate popup, and 11 runs the monster attack. Any other state opens nothing, and the
		/// lens still closes.
		/// </summary>
		protected bool attackCityButtonClick(GameObject go)
		{
			int userGuardType = dalbelix.data.model.CityHelper.getUserGuardType(this._tileInfo);
			// Fetched once because the monster branch also reads its Specific value as the army
			// limit.
			dalbelix.data.model.Building buildingInCityByType = dalbelix.data.model.CityExt.getBuildingInCityByType(dalbelix.data.GameState.selfCity, 8);
			if (userGuardType == 2 || userGuardType == 6)
			{
				dalbelix.components.Controls.get<dalbelix.ui.popups.NotificationControl>(null).SetMessage(Localization.Get("IMMORTAL_EXCEPTION"), string.Empty).ShowControl();
			}
			else if (buildingInCityByType.Id <= 0)
			{
				dalbelix.components.Controls.get<dalbelix.ui.popups.NotificationControl>(null).SetMessage(Localization.Get("RALLY_POINT_EXCEPTION"), string.Empty).ShowControl();
			}
			else if (!ArmyHelper.canArmyAttackOnDistance(new Vector3(this._tileInfo.x, this._tileInfo.y)))
			{
				dalbelix.components.Controls.get<dalbelix.ui.popups.NotificationControl>(null).SetMessage(Localization.Get("DISTANCE_EXCEPTION"), string.Empty).ShowControl();
			}
			else
			{
				int userProtectionType = GameState.selfUser.getUserProtectionType();
				int state = this._tileInfo.state;
				if (state != 0)
				{
					if (state != 1 && state != 2 && state != 7 && state != 8)
					{
						if (state == 5 || state == 12)
						{
							// A field held by the player's own alliance is not attacked directly.
							// An assistant popup explains this and is set to action 7 on the
							// field, behind the protection warning when it applies.
							if (this._ownerClanId > 0 && this._ownerClanId == dalbelix.data.GameState.selfClanId)
							{
								dalbelix.ui.popups.AssistantSmallControl assistantSmallControl = dalbelix.components.Controls.get<dalbelix.ui.popups.AssistantSmallControl>(null).Set(2, Localization.Get("FIELD_CLANMATE_EXPLICATION"), Localization.Get("CAPTURE"), null).SetAction(7,this._cityId, null);
								if (userProtectionType == 2 || userProtectionType == 6)
								{
									dalbelix.components.Controls.get<dalbelix.ui.popups.AssistantSmallControl>(null).Set(2, Localization.Get("DROP_IMMORTAL_EXPL"), this._attackLabelText, assistantSmallControl).ShowControl();
								}
								else
								{
									assistantSmallControl.ShowControl();
								}
							}
							else if (userProtectionType == 2 || userProtectionType == 6)
							{
								// With protection 2 or 6, the warning popup is shown only after
								// the tutorial is finished. Before that the army-send control
								// opens directly.
								if ((userProtectionType == 2 || userProtectionType == 6) && dalbelix.quest.QuestHelper.isTutorialFinished())
								{
									dalbelix.components.Controls.get<dalbelix.ui.popups.AssistantSmallControl>(null).Set(2, Localization.Get("DROP_IMMORTAL_EXPL"), this._attackLabelText, dalbelix.components.Controls.get<dalbelix.ui.army.ArmySendControl>(null).SetControl(this._cityId, 6, -1)).ShowControl();
								}
								else
								{
									dalbelix.components.Controls.get<dalbelix.ui.army.ArmySendControl>(null).SetControl(this._cityId, 6, -1).ShowControl();
								}
							}
							else
							{
								dalbelix.components.Controls.get<dalbelix.ui.army.ArmySendControl>(null).SetControl(this._cityId, 6, -1).ShowControl();
							}
						}
						else if (state == 11)
						{
							// Attacking a monster needs an alliance. Without one, the player is
							// offered the alliance-create control on tab 1.
							if (dalbelix.data.GameState.selfUser.ClanId <= 0)
							{
								dalbelix.components.Controls.get<dalbelix.ui.popups.AssistantSmallControl>(null).Set(2, Localization.Get("CONDITION_ALLIANCE"), Localization.Get("IN_CLAN"), dalbelix.components.Controls.get<dalbelix.ui.alliance.AllianceCreateControl>(null).SetTab(1)).ShowControl();
							}
							else
							{
								// Counts armies whose home is the player's own city.
								int armiesFromSelfCity = dalbelix.data.GameState.armysList.Aggregate(0, (int acc, dalbelix.data.model.Army army) => acc + (army.HomeCityId == dalbelix.data.GameState.selfCityId ? 1 : 0));
								int bonusArmies = (int)Bonus.getBonusAmountByType(38, true);
								// The limit is the type-8 building's Specific plus the bonus of
								// type 38. For example, Specific 2, bonus 1 and 3 armies out gives
								// 3 <= 3, so no more can be sent.
								if (buildingInCityByType.Specific + bonusArmies <= armiesFromSelfCity)
								{
									// When bonus 38 is not active, premium item 1310 is offered to
									// raise the limit. When it is already active, only the
									// max-armies message is shown.
									if (!dalbelix.data.GameState.activeUserBonuses.ContainsKey(38))
									{
										dalbelix.components.Controls.get<dalbelix.ui.popups.BuyOrUsePremiumItemControl>(null).SetPremiumItemAndDescription(dalbelix.data.model.PremiumItemHelper.getPremiumItemById(1310), Localization.Get("FOR_SEND_MORE_ARMY_YOU_NEED"), string.Empty, 0).ShowControl();
									}
									else
									{
										dalbelix.components.Controls.get<dalbelix.ui.popups.AssistantSmallControl>(null).Set(1, Localization.Get("MAX_ARMIES_COUNT"), Localization.Get("OK"), null).ShowControl();
									}
								}
								else
								{
									int maxMonsterLevel = dalbelix.data.DALBELIXHelper.getMaxMonsterLevelForAttack();
									// A monster above the highest level the player may attack
									// leads to the science with bonus type 217 at the tile's
									// level, opened through a LEARN prompt.
									if (maxMonsterLevel < this._tileInfo.level)
									{
										dalbelix.data.model.Science science = dalbelix.data.model.ScienceHelper.getScienceByBonusTypeAndAmount(217, this._tileInfo.level);
										dalbelix.components.Controls.get<dalbelix.ui.popups.AssistantSmallControl>(null).Set(2, string.Format("{0} : {1}", Localization.Get("SCIENCE_NEEDED"), dalbelix.data.model.ScienceExt.GetName(science)), Localization.Get("LEARN"), dalbelix.components.Controls.get<dalbelix.ui.science.ScienceControl>(null).SetParentControl(null).SetScience(science.Id)).ShowControl();
									}
									else if (dalbelix.data.GameState.selfCity.HeroInCity <= 0 || dalbelix.data.model.HeroUserExt.isKilledAndResurrection(dalbelix.data.GameState.selfHero))
									{
										dalbelix.components.Controls.get<dalbelix.ui.popups.NotificationControl>(null).SetMessage(Localization.Get("WAIT_HERO_RETURN"), string.Empty).ShowControl();
									}
									else
									{
										dalbelix.data.model.Monsters monster = dalbelix.data.DALBELIXHelper.getMonsterByName(this._tileInfo.serverName);
										// The hero's current energy must cover the monster's
										// campaign energy. Otherwise a prompt opens the treasury
										// on category 21.
										if (dalbelix.data.model.HeroExt.getCurrentEnergy(dalbelix.data.GameState.selfHero) < Assets.dalbelix.data.model.MonstersExt.getEnergyCampaign(monster))
										{
											dalbelix.components.Controls.get<dalbelix.ui.popups.AssistantSmallControl>(null).Set(2, Localization.Get("NOT_ENOUGH_ENERGY"), Localization.Get("TREASURY"), dalbelix.components.Controls.get<dalbelix.ui.treasury.TreasureLightControl>(null).SetCategory(21)).ShowControl();
										}
										else
										{
											// Builds {"heroes": {selfCityId: selfHeroId}}, for
											// example {"heroes":{"77":5}} for city 77 and hero 5,
											// and sends it straight to the server with mode 10 and
											// this.CityId as the target. No army-send screen is
											// opened.
											com.synelix.json.JSONObject sendParams = new com.synelix.json.JSONObject();
											com.synelix.json.JSONObject heroes = new com.synelix.json.JSONObject();
											heroes.putInt(dalbelix.data.GameState.selfCityId.ToString(), dalbelix.data.GameState.selfHeroId);
											sendParams.putObject("heroes", heroes);
											dalbelix.communication.action.Action_WRAPPER_ARMY_SEND.create(dalbelix.data.GameState.selfCityId, this.CityId, 10, sendParams);
										}
									}
								}
							}
						}
					}
					else if (userProtectionType == 2 || userProtectionType == 6)
					{
						dalbelix.components.Controls.get<dalbelix.ui.popups.AssistantSmallControl>(null).Set(2, Localization.Get("DROP_IMMORTAL_EXPL"), this._attackLabelText, dalbelix.components.Controls.get<dalbelix.ui.army.ArmySendControl>(null).SetControl(this._cityId, 1, -1)).ShowControl();
					}
					else
					{
						dalbelix.components.Controls.get<dalbelix.ui.army.ArmySendControl>(null).SetControl(this._cityId, 1, -1).ShowControl();
					}
				}
				else if (userProtectionType == 2 || userProtectionType == 6)
				{
					dalbelix.components.Controls.get<dalbelix.ui.popups.AssistantSmallControl>(null).Set(2, Localization.Get("DROP_IMMORTAL_EXPL"), this._attackLabelText, dalbelix.components.Controls.get<dalbelix.ui.army.ArmySendControl>(null).SetControl((this._tileInfo.y * 10000 + this._tileInfo.x), 9, -1)).ShowControl();
				}
				else
				{
					dalbelix.components.Controls.get<dalbelix.ui.army.ArmySendControl>(null).SetControl((this._tileInfo.y * 10000 + this._tileInfo.x), 9, -1).ShowControl();
				}
			}
			this.HideControl();
			return true;
		}
		/// <summary>
		/// Follows the same order of checks and the same state routing as attackCityButtonClick,
		/// but has no monster branch (so state 11 opens nothing) and always shows the protection
		/// warning for types 2 and 6 without the tutorial check.
		/// </summary>
		protected bool attackCampButtonClick(GameObject go)
		{
			int userGuardType = dalbelix.data.model.CityHelper.getUserGuardType(this._tileInfo);
			if (userGuardType == 2 || userGuardType == 6)
			{
				dalbelix.components.Controls.get<dalbelix.ui.popups.NotificationControl>(null).SetMessage(Localization.Get("IMMORTAL_EXCEPTION"), string.Empty).ShowControl();
			}
			else if (dalbelix.data.model.CityExt.getBuildingInCityByType(dalbelix.data.GameState.selfCity, 8).Id <= 0)
			{
				dalbelix.components.Controls.get<dalbelix.ui.popups.NotificationControl>(null).SetMessage(Localization.Get("RALLY_POINT_EXCEPTION"), string.Empty).ShowControl();
			}
			else if (!ArmyHelper.canArmyAttackOnDistance(new Vector3(this._tileInfo.x, this._tileInfo.y)))
			{
				dalbelix.components.Controls.get<dalbelix.ui.popups.NotificationControl>(null).SetMessage(Localization.Get("DISTANCE_EXCEPTION"), string.Empty).ShowControl();
			}
			else
			{
				int userProtectionType = GameState.selfUser.getUserProtectionType();
				int state = this._tileInfo.state;
				if (state != 0)
				{
					if (state != 1 && state != 2 && state != 7 && state != 8)
					{
						if (state == 5 || state == 12)
						{
							if (this._ownerClanId > 0 && this._ownerClanId == dalbelix.data.GameState.selfClanId)
							{
								dalbelix.ui.popups.AssistantSmallControl assistantSmallControl = dalbelix.components.Controls.get<dalbelix.ui.popups.AssistantSmallControl>(null).Set(2, Localization.Get("FIELD_CLANMATE_EXPLICATION"), Localization.Get("CAPTURE"), null).SetAction(7, this._cityId, null);
								if (userProtectionType == 2 || userProtectionType == 6)
								{
									dalbelix.components.Controls.get<dalbelix.ui.popups.AssistantSmallControl>(null).Set(2, Localization.Get("DROP_IMMORTAL_EXPL"), this._attackLabelText, assistantSmallControl).ShowControl();
								}
								else
								{
									assistantSmallControl.ShowControl();
								}
							}
							else if (userProtectionType == 2 || userProtectionType == 6)
							{
								dalbelix.components.Controls.get<dalbelix.ui.popups.AssistantSmallControl>(null).Set(2, Localization.Get("DROP_IMMORTAL_EXPL"), this._attackLabelText, dalbelix.components.Controls.get<dalbelix.ui.army.ArmySendControl>(null).SetControl(this._cityId, 6, -1)).ShowControl();
							}
							else
							{
								dalbelix.components.Controls.get<dalbelix.ui.army.ArmySendControl>(null).SetControl(this._cityId, 6, -1).ShowControl();
							}
						}
					}
					else if (userProtectionType == 2 || userProtectionType == 6)
					{
						dalbelix.components.Controls.get<dalbelix.ui.popups.AssistantSmallControl>(null).Set(2, Localization.Get("DROP_IMMORTAL_EXPL"), this._attackLabelText, dalbelix.components.Controls.get<dalbelix.ui.army.ArmySendControl>(null).SetControl(this._cityId, 1, -1)).ShowControl();
					}
					else
					{
						dalbelix.components.Controls.get<dalbelix.ui.army.ArmySendControl>(null).SetControl(this._cityId, 1, -1).ShowControl();
					}
				}
				else if (userProtectionType == 2 || userProtectionType == 6)
				{
					dalbelix.components.Controls.get<dalbelix.ui.popups.AssistantSmallControl>(null).Set(2, Localization.Get("DROP_IMMORTAL_EXPL"), this._attackLabelText, dalbelix.components.Controls.get<dalbelix.ui.army.ArmySendControl>(null).SetControl((this._tileInfo.y * 10000 + this._tileInfo.x), 9, -1)).ShowControl();
				}
				else
				{
					dalbelix.components.Controls.get<dalbelix.ui.army.ArmySendControl>(null).SetControl((this._tileInfo.y * 10000 + this._tileInfo.x), 9, -1).ShowControl();
				}
			}
			this.HideControl();
			return true;
		}
		/// <summary>
		/// Scouting is refused for guard type 4 or 6. After the type-8 building and distance
		/// checks, a protection type above 2 shows a DROP_SCOUT_EXPL prompt before army mode 5.
		/// Because that check comes first, the field branch below is reached only when protection
		/// is 2 or less.
		/// </summary>
		protected bool scoutButtonClick(GameObject go)
		{
			int userGuardType = dalbelix.data.model.CityHelper.getUserGuardType(this._tileInfo);
			if (userGuardType == 4 || userGuardType == 6)
			{
				dalbelix.components.Controls.get<dalbelix.ui.popups.NotificationControl>(null).SetMessage(Localization.Get("SCOUT_EXCEPTION"), string.Empty).ShowControl();
			}
			else if (dalbelix.data.model.CityExt.getBuildingInCityByType(dalbelix.data.GameState.selfCity, 8).Id <= 0)
			{
				dalbelix.components.Controls.get<dalbelix.ui.popups.NotificationControl>(null).SetMessage(Localization.Get("RALLY_POINT_EXCEPTION"), string.Empty).ShowControl();
			}
			else if (!ArmyHelper.canArmyAttackOnDistance(new Vector3(this._tileInfo.x, this._tileInfo.y)))
			{
				dalbelix.components.Controls.get<dalbelix.ui.popups.NotificationControl>(null).SetMessage(Localization.Get("DISTANCE_EXCEPTION"), string.Empty).ShowControl();
			}
			else if (dalbelix.data.GameState.selfUser.getUserProtectionType() > 2)
			{
				dalbelix.components.Controls.get<dalbelix.ui.popups.AssistantSmallControl>(null).Set(2, Localization.Get("DROP_SCOUT_EXPL"), Localization.Get("SCOUT"), dalbelix.components.Controls.get<dalbelix.ui.army.ArmySendControl>(null).SetControl(this._cityId, 5, -1)).ShowControl();
			}
			else if (this._tileInfo.state == 5 || this._tileInfo.state == 12)
			{
				// A field of the player's own non-zero alliance gets a clanmate explanation popup
				// with action 9 in place of a direct scout.
				if (this._ownerClanId > 0 && this._ownerClanId == dalbelix.data.GameState.selfClanId)
				{
					dalbelix.ui.popups.AssistantSmallControl assistantSmallControl = dalbelix.components.Controls.get<dalbelix.ui.popups.AssistantSmallControl>(null).Set(2, Localization.Get("FIELD_CLANMATE_EXPLICATION"), Localization.Get("SCOUT"), null).SetAction(9,this._cityId, null);
					if (dalbelix.data.GameState.selfUser.getUserProtectionType() > 2)
					{
						dalbelix.components.Controls.get<dalbelix.ui.popups.AssistantSmallControl>(null).Set(2, Localization.Get("DROP_SCOUT_EXPL"), Localization.Get("SCOUT"), assistantSmallControl).ShowControl();
					}
					else
					{
						assistantSmallControl.ShowControl();
					}
				}
				else
				{
					dalbelix.components.Controls.get<dalbelix.ui.army.ArmySendControl>(null).SetControl(this._cityId, 5, -1).ShowControl();
				}
			}
			else
			{
				dalbelix.components.Controls.get<dalbelix.ui.army.ArmySendControl>(null).SetControl(this._cityId, 5, -1).ShowControl();
			}
			this.HideControl();
			return true;
		}
		/// <summary>
		/// After the type-8 building check, fields (states 5 and 12) get army mode 6 with no
		/// protection prompt. Other tiles get reinforcement mode 3, behind the DROP_IMMORTAL_EXPL
		/// prompt for protection 2 or 6.
		/// </summary>
		protected bool sendReinforceButtonClick(GameObject go)
		{
			if (dalbelix.data.model.CityExt.getBuildingInCityByType(dalbelix.data.GameState.selfCity, 8).Id <= 0)
			{
				dalbelix.components.Controls.get<dalbelix.ui.popups.NotificationControl>(null).SetMessage(Localization.Get("RALLY_POINT_EXCEPTION"), string.Empty).ShowControl();
			}
			else if (this._tileInfo.state == 5 || this._tileInfo.state == 12)
			{
				dalbelix.components.Controls.get<dalbelix.ui.army.ArmySendControl>(null).SetControl(this._cityId, 6, -1).ShowControl();
			}
			else
			{
				int userProtectionType = GameState.selfUser.getUserProtectionType();
				if (userProtectionType == 2 || userProtectionType == 6)
				{
					dalbelix.components.Controls.get<dalbelix.ui.popups.AssistantSmallControl>(null).Set(2, Localization.Get("DROP_IMMORTAL_EXPL"), Localization.Get("REINFORCEMENT"), dalbelix.components.Controls.get<dalbelix.ui.army.ArmySendControl>(null).SetControl(this._cityId, 3, -1)).ShowControl();
				}
				else
				{
					dalbelix.components.Controls.get<dalbelix.ui.army.ArmySendControl>(null).SetControl(this._cityId, 3, -1).ShowControl();
				}
			}
			this.HideControl();
			return true;
		}
		/// <summary>
		/// The mail dialog opens only for a positive owner id, and the lens closes either way.
		/// </summary>
		protected bool sendMessageButtonClick(GameObject go)
		{
			if (this._userId > 0)
			{
				dalbelix.components.Controls.get<dalbelix.ui.mail.MailUserDialogControl>(null).SetParentControl(null).SetUser(this._userId).ShowControl();
			}
			this.HideControl();
			return true;
		}
		/// <summary>
		/// Opens the enemy profile only for an owner who is not the player, with this lens set as
		/// its parent control.
		/// </summary>
		protected bool userProfileButtonClick(GameObject go)
		{
			if (this._userId > 0 && this._userId != dalbelix.data.GameState.selfUserId)
			{
				dalbelix.components.Controls.get<dalbelix.ui.player_profile.UserProfileEnemyControl>(null).SetParentControl(this).SetUser(this._userId).ShowControl();
			}
			this.HideControl();
			return true;
		}
		/// <summary>
		/// Acts only for an owner in the player's own non-zero alliance. The send-resources dialog
		/// then needs an own market with a positive Id, or else a MARKET_IS_MISSING notice is
		/// shown. In every other case the lens stays open.
		/// </summary>
		protected bool sendResourcesButtonClick(GameObject go)
		{
			if (this._ownerClanId > 0 && this._ownerClanId == dalbelix.data.GameState.selfClanId)
			{
				if (dalbelix.data.model.BuildingHelper.getMyCityBuildingByType(CommonConstants.BuildingType.MARKET).Id > 0)
				{
					dalbelix.components.Controls.get<dalbelix.ui.alliance.AllianceSendResourceControl>(null).SetParentControl(this).SetRecipient(this._userId, 2).SetCity(this._cityId).ShowControl();
				}
				else
				{
					dalbelix.components.Controls.get<dalbelix.ui.popups.AssistantSmallControl>(null).Set(1, Localization.Get("MARKET_IS_MISSING"), Localization.Get("OK"), null).ShowControl();
				}
				this.HideControl();
			}
			return true;
		}
		/// <summary>
		/// Opens the mark editor for the packed cell, in mode 2 when a mark with a positive Id
		/// exists and mode 1 otherwise. These match the EDIT_MARK and TAKE_MARK label texts.
		/// </summary>
		protected bool markButtonClick(GameObject go)
		{
			if (this._userMark.Id > 0)
			{
				dalbelix.components.Controls.get<dalbelix.ui.popups.MarkAddControl>(null).Set((this._tileInfo.y * 10000 + this._tileInfo.x), 2).ShowControl();
			}
			else
			{
				dalbelix.components.Controls.get<dalbelix.ui.popups.MarkAddControl>(null).Set((this._tileInfo.y * 10000 + this._tileInfo.x), 1).ShowControl();
			}
			this.HideControl();
			return true;
		}
		/// <summary>
		/// A click on the dark backdrop closes the lens with the zoom-out, the same as HideControl.
		/// </summary>
		protected bool darknessClick(GameObject go)
		{
			this.HideControl();
			return true;
		}
	}
}
