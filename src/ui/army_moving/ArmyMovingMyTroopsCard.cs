/*
 * Renders one card for a moving or stationed army, or for a trade carriage: the origin side
 * (attacker fields) and the destination side (defender fields) with avatar, border, clan and VIP
 * badge, plus a mission label, a countdown with progress bar, and cancel, withdraw or accelerate
 * buttons. A caller fills it through SetArmy or SetCarriage, each of which clears the other
 * source, and may set a parent details control. ShowControl subscribes to the data sources and
 * runs UpdateControl. UpdateControl resolves cities, then users, then clans from local lookups,
 * requests whatever is missing and stops early. The label-text methods read the fields it leaves
 * behind, and the click handlers use the same fields to open details, profiles or the map.
 */
using dalbelix.data;
using dalbelix.data.model;
using dalbelix.ui.acceleration;
using dalbelix.ui.army_moving;
using dalbelix.ui.map;
using dalbelix.ui.player_profile;
using dalbelix.ui.popups;
using System.Collections.Generic;
using UnityEngine;
using dalbelix.components;
using dalbelix.ui.camp;
using dalbelix.controllers;
using dalbelix.communication;
using dalbelix.communication.action;

namespace dalbelix.ui.army_moving
{
	/// <summary>
	/// getType reports the card as a SliderCard.
	/// </summary>
	public class ArmyMovingMyTroopsCard : Control
	{
		#region Components
		[SerializeField]
		private UISprite spriteAttackerUserImage;

		[SerializeField]
		private UISprite spriteAttackerUserVipImage;

		[SerializeField]
		private UISprite spriteDefenderUserImage;

		[SerializeField]
		private UISprite spriteDefenderUserVipImage;

		[SerializeField]
		private UISprite spriteMissionTypeImage;

		[SerializeField]
		private GameObject goProgressBar;

		[SerializeField]
		private GameObject goAttackerUserBorderImage;

		[SerializeField]
		private GameObject goAttackerUserBorderVipImage;

		[SerializeField]
		private GameObject goAttackerAllianceImage;

		[SerializeField]
		private GameObject goAttackerAllianceLabel;

		[SerializeField]
		private GameObject goDefenderUserBorderImage;

		[SerializeField]
		private GameObject goDefenderUserBorderVipImage;

		[SerializeField]
		private GameObject goDefenderAllianceImage;

		[SerializeField]
		private GameObject goDefenderAllianceLabel;

		[SerializeField]
		private GameObject goCancelButton;

		[SerializeField]
		private GameObject goWithdrawButton;

		[SerializeField]
		private GameObject goTimeLabel;

		[SerializeField]
		private GameObject goAccelerateButton;

		/// <summary>
		/// Holds one object per VIP level. The badge shows only entry Level - 1, so a level above
		/// the list's count shows no number.
		/// </summary>
		public List<GameObject> AttackerVipNums = new List<GameObject>();

		public List<GameObject> DefenderVipNums = new List<GameObject>();
		#endregion

		#region Data
		/// <summary>
		/// Localized mission text chosen in SetArmy or SetCarriage and returned as-is by
		/// getMissionTypeLabelText.
		/// </summary>
		private string _armyMissionType = null;

		/// <summary>
		/// Empty while a timed move is shown. Set to the CITY_ARMY text when the army is not
		/// travelling, and returned by the time label in that case.
		/// </summary>
		private string _armyStatus = null;

		/// <summary>
		/// Only one of _army and _carriage is meaningful at a time, because each setter resets the
		/// other to its default. Every branch tests _army.Id &gt; 0 before _carriage.Id &gt; 0.
		/// </summary>
		private Army _army = Defaults.Army;

		private TradeCarriage _carriage = Defaults.TradeCarriage;

		/// <summary>
		/// True when the card sits inside the details view. Background clicks then do nothing, and
		/// avatar clicks navigate instead of opening details.
		/// </summary>
		private bool _details = false;

		private User attackerUser = Defaults.User;

		private User defenderUser = Defaults.User;

		private City attackerCity = Defaults.City;

		private City defenderCity = Defaults.City;

		private Clan attackerClan = Defaults.Clan;

		private Clan defenderClan = Defaults.Clan;

		/// <summary>
		/// Resource point of a field city, looked up by the city's Slot1. The time label reads it
		/// to compute collection progress.
		/// </summary>
		private ResourcePoints point = Defaults.ResourcePoints;

		/// <summary>
		/// Its ArmyMovingDetailsControl component is hidden after withdraw or accelerate, when a
		/// settled camp is opened, or when UpdateControl sees the listed army or carriage change.
		/// </summary>
		private Control parentControl = null;
		#endregion

		public ArmyMovingMyTroopsCard()
		{
		}

		public override ControlType getType()
		{
			return ControlType.SliderCard;
		}

		public ArmyMovingMyTroopsCard SetParentControl(Control control)
		{
			parentControl = control;

			return this;
		}

		/// <summary>
		/// Picks one of three timing layouts from MoveStart, MoveFinish and server time, then
		/// derives the mission text and icon. MissionType is read first, and SendMissionType is
		/// used only when MissionType is not positive.
		/// </summary>
		public ArmyMovingMyTroopsCard SetArmy(Army army, bool details = false)
		{
			_carriage = Defaults.TradeCarriage;
			_armyStatus = string.Empty;
			_army = army;
			_details = details;

			// Off by default. Only the stationed-capture case below switches it back on, so the
			// collection count keeps refreshing.
			goTimeLabel.GetComponent<ManagedLabel>().UpdateByTimer = false;
			// MoveStart is set but MoveFinish is not: the countdown runs toward MoveStart against
			// a fixed full of 1800. With MoveStart - now = 600, passed = 1200, the countdown shows
			// 600 and the bar stands at 1200/1800. Only accelerate is offered.
			if (_army.MoveStart > 0 && _army.MoveFinish < 1)
			{
				goTimeLabel.GetComponent<ManagedLabel>().managedType = ManagedType.Ignored;

				float full = 1800;
				// The int cast truncates fractional seconds before passed is stored as a float.
				float passed = (int)(1800 - (_army.MoveStart - GameState.currentServerTime));
				goTimeLabel.GetComponent<KHAWUICountDown>().time = full - passed;
				goProgressBar.GetComponent<KHAWUIProgress>().full = full;
				goProgressBar.GetComponent<KHAWUIProgress>().passed = passed;
				goProgressBar.GetComponent<KHAWUIProgress>().rate = 1;
				goTimeLabel.GetComponent<KHAWUICountDown>().start();
				goProgressBar.GetComponent<KHAWUIProgress>().start();

				goWithdrawButton.SetActive(false);
				goCancelButton.SetActive(false);
				goAccelerateButton.SetActive(true);
			}
			else if (_army.MoveStart > 0 && _army.MoveFinish > 0 && _army.MoveFinish > GameState.currentServerTime)
			{
				goTimeLabel.GetComponent<ManagedLabel>().managedType = ManagedType.Ignored;

				float full = _army.MoveFinish - _army.MoveStart;
				float passed = (int)(GameState.currentServerTime - _army.MoveStart);
				goTimeLabel.GetComponent<KHAWUICountDown>().time = full - passed;
				goProgressBar.GetComponent<KHAWUIProgress>().full = full;
				goProgressBar.GetComponent<KHAWUIProgress>().passed = passed;
				goProgressBar.GetComponent<KHAWUIProgress>().rate = 1;
				goTimeLabel.GetComponent<KHAWUICountDown>().start();
				goProgressBar.GetComponent<KHAWUIProgress>().start();

				// Re-enables the cancel button first, because the comeback case below disables it
				// and the same card object can be filled again.
				KHAWUIHelper.SetButtonState(true, goCancelButton);
				goCancelButton.SetActive(_army.ClanAttack != 1);
				goWithdrawButton.SetActive(false);
				goAccelerateButton.SetActive(false);
			}
			else
			{
				goTimeLabel.GetComponent<ManagedLabel>().managedType = ManagedType.CodeManaged;
				goTimeLabel.GetComponent<KHAWUICountDown>().stop();
				goProgressBar.GetComponent<KHAWUIProgress>().stop();
				_armyStatus = Localization.Get("CITY_ARMY");

				goCancelButton.SetActive(false);
				goWithdrawButton.SetActive(true);
				goAccelerateButton.SetActive(false);
			}

			if (_army.MissionType > 0)
			{
				switch (_army.MissionType)
				{
					case Army.MissionAttack:
					case Army.MissionVisitRC:
						{
							_armyMissionType = Localization.Get("ATTACK");
							KHAWUIHelper.setControlImage(spriteMissionTypeImage, "icon_table_marker_attack_mob");
							break;
						}
					case Army.MissionDefence:
						{
							_armyMissionType = Localization.Get("DEFENCE");
							KHAWUIHelper.setControlImage(spriteMissionTypeImage, "icon_table_marker_reinforcement_mob");
							break;
						}
					case Army.MissionComeback:
						{
							_armyMissionType = Localization.Get("COMEBACK");
							if (_army.SendMissionType == Army.MissionDefence)
							{
								KHAWUIHelper.setControlImage(spriteMissionTypeImage, "icon_table_marker_defend_mob");
							}
							else
							{
								KHAWUIHelper.setControlImage(spriteMissionTypeImage, "icon_table_marker_camp_mob");
							}
							// A returning army keeps the cancel button visible if the timing
							// branch showed it, but marks it disabled.
							KHAWUIHelper.SetButtonState(false, goCancelButton);
							break;
						}
					case Army.MissionCapture:
						{
							// A capture army stationed on a city is collecting resources. The time
							// label is made code-managed and timer-driven so getTimeLabelText can
							// show the growing count.
							if (_army.StationedCityId > 0)
							{
								_armyMissionType = Localization.Get("RESOURCE_COLECTING");
								KHAWUIHelper.setControlImage(spriteMissionTypeImage, "icon_table_marker_movement_mob");
								goTimeLabel.GetComponent<ManagedLabel>().managedType = ManagedType.CodeManaged;
								goTimeLabel.GetComponent<ManagedLabel>().UpdateByTimer = true;
							}
							else
							{
								_armyMissionType = Localization.Get("CAPTURE");
								KHAWUIHelper.setControlImage(spriteMissionTypeImage, "icon_table_marker_attack_mob");
							}
							break;
						}
					case Army.MissionCamp:
						{
							// Uses the same timing test as the first branch: start without finish
							// means dismantling, neither set means a settled camp, otherwise the
							// camp is being set up.
							if (_army.MoveStart > 0 && _army.MoveFinish < 1)
							{
								_armyMissionType = Localization.Get("DISMANTLING_CAMP");
							}
							else if (_army.MoveStart < 1 && _army.MoveFinish < 1)
							{
								_armyMissionType = Localization.Get("CAMP");
							}
							else
							{
								_armyMissionType = Localization.Get("BASE_CAMP");
							}
							KHAWUIHelper.setControlImage(spriteMissionTypeImage, "icon_table_marker_camp_mob");
							break;
						}
					case Army.MissionReconnaissance:
						{
							_armyMissionType = Localization.Get("SCOUTS");
							KHAWUIHelper.setControlImage(spriteMissionTypeImage, "icon_table_marker_reconnaissance_mob");
							break;
						}
					default:
						{
							// Unlisted mission types keep the previous mission text and icon and
							// only log a warning.
							Debug.LogWarning("Mission type " + _army.MissionType + " is not processed");
							break;
						}
				}
			}
			else
			{
				switch (_army.SendMissionType)
				{
					case Army.MissionDefence:
						{
							// A defence send that is still moving reads as DEFENCE. Once settled
							// it reads as REINFORCEMENT.
							if (_army.MoveStart > 0 && _army.MoveFinish > 0)
							{
								_armyMissionType = Localization.Get("DEFENCE");
							}
							else
							{
								_armyMissionType = Localization.Get("REINFORCEMENT");
							}
							KHAWUIHelper.setControlImage(spriteMissionTypeImage, "icon_table_marker_defend_mob");
							break;
						}
					default:
						{
							Debug.LogWarning("Mission type " + _army.SendMissionType + " is not processed");
							break;
						}
				}
			}

			return this;
		}

		/// <summary>
		/// Shows a trade carriage. Withdraw and accelerate never apply to carriages. The timers are
		/// started only when both move times are set.
		/// </summary>
		public ArmyMovingMyTroopsCard SetCarriage(TradeCarriage carriage, bool details = false)
		{
			_army = Defaults.Army;
			_armyStatus = string.Empty;
			_carriage = carriage;
			_details = details;

			goWithdrawButton.SetActive(false);
			goAccelerateButton.SetActive(false);
			if (_carriage.MoveStart > 0 && _carriage.MoveFinish > 0)
			{
				goTimeLabel.GetComponent<ManagedLabel>().managedType = ManagedType.Ignored;

				float full = _carriage.MoveFinish - _carriage.MoveStart;
				// Unlike SetArmy, this path leaves the progress rate unchanged.
				float passed = (int)(GameState.currentServerTime - _carriage.MoveStart);
				goTimeLabel.GetComponent<KHAWUICountDown>().time = full - passed;
				goProgressBar.GetComponent<KHAWUIProgress>().full = full;
				goProgressBar.GetComponent<KHAWUIProgress>().passed = passed;
				goTimeLabel.GetComponent<KHAWUICountDown>().start();
				goProgressBar.GetComponent<KHAWUIProgress>().start();
			}

			// A carriage whose destination differs from its home is outbound. When the destination
			// equals home, it is returning.
			if (_carriage.HomeCityId != _carriage.DestCityId)
			{
				_armyMissionType = Localization.Get("SENDING_RESOURCES");
			}
			else
			{
				_armyMissionType = Localization.Get("COMEBACK_CARRIAGE");
			}

			// Cancel is offered only for carriages not bound for the player's own city and not
			// sent from the market (FromMarket == 0). UpdateControl repeats this test so it
			// follows data updates.
			if (_carriage.DestCityId != GameState.selfCityId)
			{
				goCancelButton.SetActive(_carriage.FromMarket == 0);
			}
			else
			{
				goCancelButton.SetActive(false);
			}

			KHAWUIHelper.setControlImage(spriteMissionTypeImage, "icon_table_marker_movement_mob");

			return this;
		}

		/// <summary>
		/// Subscriptions are added before base.ShowControl, then the card is drawn at once. Only
		/// the army or the carriage subscription is added, depending on which has a positive Id.
		/// </summary>
		public override void ShowControl()
		{
			this.AddSubsciption(DALBELIXDataSources.User, 0);
			this.AddSubsciption(DALBELIXDataSources.City, 0);
			if (_army.Id > 0)
			{
				this.AddSubsciption(DALBELIXDataSources.Army, _army.Id);
			}
			else if (_carriage.Id > 0)
			{
				this.AddSubsciption(DALBELIXDataSources.TradeCarriage, _carriage.Id);
			}

			base.ShowControl();

			UpdateControl();
		}

		/// <summary>
		/// Resolves, in order: the origin city, the origin user or resource point, the origin clan,
		/// then the destination city, user and clan. Any lookup that returns Id &lt; 1 triggers a
		/// server request and returns early, so SetAttackerVip and SetControlChanged run only once
		/// everything needed is present.
		/// </summary>
		public override void UpdateControl()
		{
			base.UpdateControl();

			// Clans are reset on every run so a clan from an earlier state is not left showing
			// when the new path skips clan lookup.
			attackerClan = Defaults.Clan;
			defenderClan = Defaults.Clan;

			int attackerUserId = 0;
			int attackerCityId = 0;
			int defenderCityId = 0;
			if (_army.Id > 0)
			{
				// While cancel is visible, the army is compared with its copy in
				// GameState.armysList. A missing buffer or a changed destination closes the parent
				// details view.
				if (goCancelButton.activeSelf)
				{
					var listedArmy = GameState.armysList.Find(x => x.Id == _army.Id);
					if ((listedArmy.ByteBuffer == null || listedArmy.DestCityId != _army.DestCityId) && parentControl != null)
					{
						parentControl.GetComponent<ArmyMovingDetailsControl>().HideControl();
					}
				}

				attackerUserId = _army.UserId;
				attackerCityId = _army.HomeCityId;
				// The player's own army on its way back shows LastCityId as its origin rather than
				// its home city.
				if (attackerUserId == GameState.selfUserId && _army.MissionType == Army.MissionComeback && _army.MoveStart > 0 && _army.MoveFinish > 0)
				{
					attackerCityId = _army.LastCityId;
				}
				defenderCityId = _army.DestCityId;
				// A stationed army has no destination id, so the city it sits in serves as the
				// destination side.
				if (defenderCityId < 1)
				{
					defenderCityId = _army.StationedCityId;
				}
			}
			else if (_carriage.Id > 0)
			{
				var listedCarriage = GameState.tradeCarriagesList.Find(x => x.Id == _carriage.Id);
				if ((listedCarriage.ByteBuffer == null || listedCarriage.DestCityId != _carriage.DestCityId) && parentControl != null)
				{
					parentControl.GetComponent<ArmyMovingDetailsControl>().HideControl();
				}

				defenderCityId = _carriage.DestCityId;
				// An outbound carriage starts from its home city. A returning one (destination
				// equals home) shows LastCityId as its origin.
				if (defenderCityId != _carriage.HomeCityId)
				{
					attackerCityId = _carriage.HomeCityId;
				}
				else
				{
					attackerCityId = _carriage.LastCityId;
				}
				if (_carriage.DestCityId != GameState.selfCityId)
				{
					goCancelButton.SetActive(_carriage.FromMarket == 0);
				}
				else
				{
					goCancelButton.SetActive(false);
				}
			}

			// With no origin id, or an id equal to the army's LastCoordinates value, the origin
			// city falls back to the default. The coordinate label then prints LastCoordinates
			// instead.
			if (attackerCityId > 0 && attackerCityId != _army.LastCoordinates)
			{
				attackerCity = getCityById(attackerCityId);
				if (attackerCity.Id < 1)
				{
					MyConn.GetData(DALBELIXDataSources.City, attackerCityId);
					return;
				}
			}
			else
			{
				attackerCity = Defaults.City;
			}
			// The origin user always comes from the resolved city, replacing the army's own UserId
			// read above.
			attackerUserId = attackerCity.UserId;

			// An army returning from a field tile shows that tile's resource icon and no user.
			if (_army.Id > 0 && _army.MissionType == Army.MissionComeback && attackerCity.State == City.FieldState)
			{
				attackerUser = Defaults.User;
				point = GameStateStatic.resourcePointsDict[attackerCity.Slot1];
				KHAWUIHelper.setControlImage(spriteAttackerUserImage, point.getIconSmall());
			}
			else if (attackerUserId > 0)
			{
				attackerUser = getUserById(attackerUserId);
				if (attackerUser.Id < 1)
				{
					MyConn.GetData(DALBELIXDataSources.User, attackerUserId);
					MyConn.GetUserVipInfoByUserId(attackerUserId);
					return;
				}

				KHAWUIHelper.setControlImage(spriteAttackerUserImage, attackerUser.getUserAvatarName());
			}
			else 
			{
				// No owning user: the avatar is chosen from the send mission type, then from the
				// city state, with a rebel image as the last case.
				if (_army.SendMissionType == Army.MissionCamp)
				{
					KHAWUIHelper.setControlImage(spriteAttackerUserImage, "icon_global_tile_empty_sm");
					attackerUser = Defaults.User;
				}
				else if (_army.SendMissionType == Army.MissionBarbarian)
				{
					KHAWUIHelper.setControlImage(spriteAttackerUserImage, "Ava terrorist");
					attackerUser = Defaults.User;
				}
				else if (attackerCity.State == City.BlockpostDestroyedState)
				{
					KHAWUIHelper.setControlImage(spriteAttackerUserImage, "icon_npc_blockpost_destroyed");
					attackerUser = Defaults.User;
				}
				else
				{
					KHAWUIHelper.setControlImage(spriteAttackerUserImage, "rebel_1");
					attackerUser = Defaults.User;
				}
			}

			// A clan is looked up only for a real user who has one. Otherwise the alliance image
			// and VIP border are hidden.
			if (attackerUser.Id > 0 && attackerUser.ClanId > 0)
			{
				attackerClan = getClanById(attackerUser.ClanId);
				if (attackerClan.Id < 1)
				{
					MyConn.GetData(DALBELIXDataSources.Clan, attackerUser.ClanId);
					return;
				}

				goAttackerAllianceImage.SetActive(true);
			}
			else
			{
				attackerClan = Defaults.Clan;
				goAttackerUserBorderVipImage.SetActive(false);
				goAttackerAllianceImage.SetActive(false);
			}

			// The origin border appears only for a loaded city that is neither a field nor a
			// destroyed blockpost, and not for a plain city while the army is coming back.
			if (attackerCity.Id > 0 && attackerCity.State != City.FieldState && attackerCity.State != City.BlockpostDestroyedState 
				&& !(attackerCity.State == City.CityState && _army.MissionType == Army.MissionComeback))
			{
				goAttackerUserBorderImage.SetActive(true);
			}
			else
			{
				goAttackerUserBorderImage.SetActive(false);
			}

			// A camp has no destination owner. The icon is an encampment once settled (no
			// MoveFinish), and an empty tile while still on the way.
			if (_army.MissionType == Army.MissionCamp)
			{
				defenderCity = Defaults.City;
				defenderUser = Defaults.User;
				goDefenderUserBorderImage.SetActive(false);
				goDefenderUserBorderVipImage.SetActive(false);
				goDefenderAllianceImage.SetActive(false);
				if (_army.MoveFinish < 1)
				{
					KHAWUIHelper.setControlImage(spriteDefenderUserImage, "icon_player_encampment_sm");
				}
				else
				{
					KHAWUIHelper.setControlImage(spriteDefenderUserImage, "icon_global_tile_empty_sm");
				}
			}
			else if (defenderCityId > 0)
			{
				defenderCity = getCityById(defenderCityId);
				if (defenderCity.Id < 1)
				{
					MyConn.GetData(DALBELIXDataSources.City, defenderCityId);
					return;
				}

				// Field and destroyed-blockpost tiles use their resource point icon. A stationed
				// army there drives the bar from MoveFinish to Aim1. With MoveFinish 1000, Aim1
				// 4600 and now 1900: full = 3600, passed = 900.
				if (defenderCity.State == City.FieldState || defenderCity.State == City.BlockpostDestroyedState)
				{
					point = GameStateStatic.resourcePointsDict[defenderCity.Slot1];
					KHAWUIHelper.setControlImage(spriteDefenderUserImage, point.getIconSmall());
					goDefenderUserBorderVipImage.SetActive(false);
					if (_army.StationedCityId > 0 && point.Id > 0)
					{
						float full = _army.Aim1 - _army.MoveFinish;
						float passed = (int)(GameState.currentServerTime - _army.MoveFinish);
						goProgressBar.GetComponent<KHAWUIProgress>().full = full;
						goProgressBar.GetComponent<KHAWUIProgress>().passed = passed;
						goProgressBar.GetComponent<KHAWUIProgress>().start();
					}
				}

				// Only a player-owned city resolves a defender user and clan. The VIP badge is
				// drawn for it here.
				if (defenderCity.UserId > 0 && defenderCity.State != City.FieldState && defenderCity.State != City.BlockpostDestroyedState)
				{
					defenderUser = getUserById(defenderCity.UserId);
					if (defenderUser.Id < 1)
					{
						MyConn.GetData(DALBELIXDataSources.User, defenderCity.UserId);
						MyConn.GetUserVipInfoByUserId(defenderCity.UserId);
						return;
					}

					if (defenderUser.ClanId > 0)
					{
						defenderClan = getClanById(defenderUser.ClanId);
						if (defenderClan.Id < 1)
						{
							MyConn.GetData(DALBELIXDataSources.Clan, defenderUser.ClanId);
							return;
						}

						goDefenderAllianceImage.SetActive(true);
					}
					else
					{
						defenderClan = Defaults.Clan;
						goDefenderAllianceImage.SetActive(false);
					}

					if (defenderCity.State != City.FieldState)
					{
						goDefenderUserBorderImage.SetActive(true);
						KHAWUIHelper.setControlImage(spriteDefenderUserImage, defenderUser.getUserAvatarName());
						SetDefenderVip();
					}
					else
					{
						goDefenderUserBorderImage.SetActive(false);
					}
				}
				else
				{
					// NPC-held or ownerless destinations get a fixed image. Only terrorist and
					// rebel targets get a border.
					if (defenderCity.State == City.MonsterTerrorist)
					{
						KHAWUIHelper.setControlImage(spriteDefenderUserImage, "Ava terrorist");
						goDefenderUserBorderImage.SetActive(true);
					}
					else if (defenderCity.State == City.BlockpostDestroyedState)
					{
						KHAWUIHelper.setControlImage(spriteDefenderUserImage, "icon_npc_blockpost_destroyed");
						goDefenderUserBorderImage.SetActive(false);
					}
					else if (defenderCity.State == City.MitreRebelClan)
					{
						KHAWUIHelper.setControlImage(spriteDefenderUserImage, "rebel_1");
						goDefenderUserBorderImage.SetActive(true);
					}
					else
					{
						goDefenderUserBorderImage.SetActive(false);
					}
					defenderUser = Defaults.User;
					goDefenderUserBorderVipImage.SetActive(false);
					goDefenderAllianceImage.SetActive(false);
				}
			}
			else
			{
				defenderCity = Defaults.City;
				defenderUser = Defaults.User;
				goDefenderUserBorderImage.SetActive(false);
				goDefenderUserBorderVipImage.SetActive(false);
				goDefenderAllianceImage.SetActive(false);
			}

			SetAttackerVip();
			SetControlChanged();
		}

		/// <summary>
		/// Shows the badge only when the VIP is active at the user's expiry date and has a positive
		/// Id and Level. FType picks the icon. All level numbers are hidden, then entry Level - 1
		/// is shown: Level 3 with five entries lights index 2, and Level 7 with five entries lights
		/// none.
		/// </summary>
		private void SetAttackerVip()
		{
			Vip cv = attackerUser.getCurrentVip();
			if (cv.isVipActive(attackerUser.getVipInfo().ExpireDate) && cv.Id > 0 && cv.Level > 0)
			{
				goAttackerUserBorderVipImage.SetActive(true);
				if (cv.FType == Vip.FTypeFor)
				{
					KHAWUIHelper.setControlImage(spriteAttackerUserVipImage, "gui_icon_vip_mob");
				}
				else if (cv.FType == Vip.FTypePrestige)
				{
					KHAWUIHelper.setControlImage(spriteAttackerUserVipImage, "gui_icon_prestige_mob");
				}

				foreach (GameObject go in AttackerVipNums)
				{
					go.SetActive(false);
				}
				if (AttackerVipNums.Count >= cv.Level)
				{
					AttackerVipNums[cv.Level - 1].SetActive(true);
				}
			}
			else
			{
				goAttackerUserBorderVipImage.SetActive(false);
			}
		}

		/// <summary>
		/// Mirrors SetAttackerVip for the destination user. It is called only from the player-owned
		/// branch of UpdateControl.
		/// </summary>
		private void SetDefenderVip()
		{
			Vip cv = defenderUser.getCurrentVip();
			if (cv.isVipActive(defenderUser.getVipInfo().ExpireDate) && cv.Id > 0 && cv.Level > 0)
			{
				goDefenderUserBorderVipImage.SetActive(true);
				if (cv.FType == Vip.FTypeFor)
				{
					KHAWUIHelper.setControlImage(spriteDefenderUserVipImage, "gui_icon_vip_mob");
				}
				else if (cv.FType == Vip.FTypePrestige)
				{
					KHAWUIHelper.setControlImage(spriteDefenderUserVipImage, "gui_icon_prestige_mob");
				}

				foreach (GameObject go in DefenderVipNums)
				{
					go.SetActive(false);
				}
				if (DefenderVipNums.Count >= cv.Level)
				{
					DefenderVipNums[cv.Level - 1].SetActive(true);
				}
			}
			else
			{
				goDefenderUserBorderVipImage.SetActive(false);
			}
		}

		#region Localization
		private string getMissionTypeLabelText(ManagedLabel mLabel)
		{
			return _armyMissionType;
		}

		/// <summary>
		/// For a stationed capture with a known resource point, returns "collected/total" using the
		/// point's collection counts. Otherwise returns _armyStatus, which is empty during timed
		/// moves.
		/// </summary>
		private string getTimeLabelText(ManagedLabel mLabel)
		{
			if (_army.MissionType == Army.MissionCapture || _army.MissionType == Army.MissionCapture)
			{
				if (_army.StationedCityId > 0 && point.Id > 0)
				{
					var full = point.getCollectFullCount(_army, defenderCity);
					var passed = point.getCollectProgressCount(_army, full);
					return string.Format("{0}/{1}", passed.getFormattedNumber(), full.getFormattedNumber());
				}
			}
			return _armyStatus;
		}

		/// <summary>
		/// Returns null until the origin city is loaded. Fields show the city name, negative
		/// UserIds are looked up in darkLegionLeadersDict, and players show their transliterated
		/// login once loaded. The User subscription is added only on the player branch.
		/// </summary>
		private string getAttackerPlayerLabelText(ManagedLabel mLabel)
		{
			mLabel.AddSubsciption(DALBELIXDataSources.City, 0);
			if (attackerCity.Id < 1)
			{
				return null;
			}
			else if (attackerCity.State == City.FieldState || attackerCity.State == City.BlockpostDestroyedState)
			{
				return attackerCity.GetName();
			}
			else
			{
				mLabel.AddSubsciption(DALBELIXDataSources.User, 0);
				if (attackerCity.UserId < 0)
				{
					return GameStateStatic.darkLegionLeadersDict[attackerCity.UserId].GetName();
				}
				else
				{
					if (attackerUser.Id < 1)
					{
						return null;
					}
					else
					{
						return attackerUser.Login.translitString();
					}
				}
			}
		}

		private string getAttackerCityLabelText(ManagedLabel mLabel)
		{
			mLabel.AddSubsciption(DALBELIXDataSources.City, 0);
			if (attackerCity.Id < 1)
			{
				return null;
			}
			else if (attackerCity.State == City.FieldState || attackerCity.State == City.BlockpostDestroyedState)
			{
				return Localization.Get("FIELD");
			}
			else
			{
				return attackerCity.GetName();
			}
		}

		/// <summary>
		/// Falls back to the army's LastCoordinates when the city is unknown or a city or field
		/// reports CellCoordinates 0. For LastCoordinates 1230045, the text is "(45:123)": the
		/// remainder by 10000 first, then the quotient.
		/// </summary>
		private string getAttackerCityCoordLabelText(ManagedLabel mLabel)
		{
			mLabel.AddSubsciption(DALBELIXDataSources.City, 0);
			if (attackerCity.Id < 1 || ((attackerCity.State == City.CityState || attackerCity.State == City.FieldState) && attackerCity.CellCoordinates == 0))
			{
				return string.Format("({0}:{1})", _army.LastCoordinates % 10000, _army.LastCoordinates / 10000);
			}
			else
			{
				return string.Format("({0})", attackerCity.GetCoordString());
			}
		}

		private string getAttackerAllianceLabelText(ManagedLabel mLabel)
		{
			mLabel.AddSubsciption(DALBELIXDataSources.Clan, 0);
			if (attackerClan.Id < 1)
			{
				return null;
			}
			else
			{
				return attackerClan.Name;
			}
		}

		/// <summary>
		/// Same resolution as the origin player label, applied to the destination city and user.
		/// </summary>
		private string getDefenderPlayerLabelText(ManagedLabel mLabel)
		{
			mLabel.AddSubsciption(DALBELIXDataSources.City, 0);
			if (defenderCity.Id < 1)
			{
				return null;
			}
			else if (defenderCity.State == City.FieldState || defenderCity.State == City.BlockpostDestroyedState)
			{
				return defenderCity.GetName();
			}
			else
			{
				mLabel.AddSubsciption(DALBELIXDataSources.User, 0);
				if (defenderCity.UserId < 0)
				{
					return GameStateStatic.darkLegionLeadersDict[defenderCity.UserId].GetName();
				}
				else
				{
					if (defenderUser.Id < 1)
					{
						return null;
					}
					else
					{
						return defenderUser.Login.translitString();
					}
				}
			}
		}

		/// <summary>
		/// A settled camp has no destination city but still reads as CAMP. Otherwise the rules
		/// match the origin city label.
		/// </summary>
		private string getDefenderCityLabelText(ManagedLabel mLabel)
		{
			mLabel.AddSubsciption(DALBELIXDataSources.City, 0);
			if (defenderCity.Id < 1)
			{
				if (_army.MissionType == Army.MissionCamp && _army.MoveFinish < 1)
				{
					return Localization.Get("CAMP");
				}
				return null;
			}
			else if (defenderCity.State == City.FieldState || defenderCity.State == City.BlockpostDestroyedState)
			{
				return Localization.Get("FIELD");
			}
			else
			{
				return defenderCity.GetName();
			}
		}

		/// <summary>
		/// A camp's coordinates come straight from DestCoordinates with the same encoding as
		/// LastCoordinates, so no subscription is added.
		/// </summary>
		private string getDefenderCityCoordLabelText(ManagedLabel mLabel)
		{
			if (_army.MissionType == Army.MissionCamp)
			{
				return string.Format("({0}:{1})", _army.DestCoordinates % 10000, _army.DestCoordinates / 10000);
			}
			mLabel.AddSubsciption(DALBELIXDataSources.City, 0);
			if (defenderCity.Id < 1)
			{
				return null;
			}
			else
			{
				return string.Format("({0})", defenderCity.GetCoordString());
			}
		}

		/// <summary>
		/// A field or destroyed blockpost reads as free only when it has no owner and this army is
		/// not stationed. Player cities show the clan name once loaded.
		/// </summary>
		private string getDefenderAllianceLabelText(ManagedLabel mLabel)
		{
			mLabel.AddSubsciption(DALBELIXDataSources.City, 0);
			if (defenderCity.Id < 1)
			{
				return null;
			}
			else if (defenderCity.State == City.FieldState || defenderCity.State == City.BlockpostDestroyedState)
			{
				if (defenderCity.UserId < 1 && _army.StationedCityId < 1)
				{
					return Localization.Get("The_field_is_free");
				}
				return null;
			}
			else {
				mLabel.AddSubsciption(DALBELIXDataSources.Clan, 0);
				if (defenderClan.Id < 1)
				{
					return null;
				}
				else
				{
					return defenderClan.Name;
				}
			}
		}

		/// <summary>
		/// A settled camp (no start, no finish) offers DISBAND instead of withdraw.
		/// </summary>
		private string getWithdrawLabelText(ManagedLabel mLabel)
		{
			if (_army.Id > 0 && _army.MissionType == Army.MissionCamp && _army.MoveStart < 1 && _army.MoveFinish < 1)
			{
				return Localization.Get("DISBAND");
			}
			return Localization.Get("WITHDRAW_UPPER");
		}
		#endregion

		#region Interactions
		/// <summary>
		/// Opens the premium-item dialog for the WithdrawArmy item, passing the army or carriage id
		/// as text with the matching UID type.
		/// </summary>
		private bool cancelButtonClick(GameObject go)
		{
			if (_army.Id > 0)
			{
				Controls.get<BuyOrUsePremiumItemControl>().SetPremiumItemAndDescription(PremiumItemHelper.getPremiumItemByType(PremiumItem.WithdrawArmy), Localization.Get("FOR_CANCEL_ARMY_YOU_NEED"), _army.Id.ToString(), PremiumItem.UID_TYPE_ARMY).ShowControl();
			}
			else if (_carriage.Id > 0)
			{
				Controls.get<BuyOrUsePremiumItemControl>().SetPremiumItemAndDescription(PremiumItemHelper.getPremiumItemByType(PremiumItem.WithdrawArmy), Localization.Get("FOR_CANCEL_ARMY_YOU_NEED"), _carriage.Id.ToString(), PremiumItem.UID_TYPE_CARRIAGE).ShowControl();
			}

			return true;
		}

		/// <summary>
		/// Sends the return action for the current army id, then closes the parent details view.
		/// </summary>
		private bool withdrawButtonClick(GameObject go)
		{
			Action_WRAPPER_ARMY_RETURN.create(_army.Id);
			if (parentControl != null)
			{
				parentControl.GetComponent<ArmyMovingDetailsControl>().HideControl();
			}

			return true;
		}

		/// <summary>
		/// Opens acceleration for the army-moving queue of this army without a parent, then closes
		/// the parent details view.
		/// </summary>
		private bool accelerateButtonClick(GameObject go)
		{
			Controls.get<AccelerationControl>().SetParentControl(null).SetQueue(AccelerationControl.QueueTypeArmyMoving, _army.Id).ShowControl();
			if (parentControl != null)
			{
				parentControl.GetComponent<ArmyMovingDetailsControl>().HideControl();
			}
			return true;
		}

		/// <summary>
		/// Opens the details control with this card as its parent, filled from the army if it has a
		/// positive Id, else from the carriage.
		/// </summary>
		private void OpenDetails()
		{
			if (_army.Id > 0)
			{
				Controls.get<ArmyMovingDetailsControl>().SetParentControl(this).SetArmy(_army).ShowControl();
			}
			else if (_carriage.Id > 0)
			{
				Controls.get<ArmyMovingDetailsControl>().SetParentControl(this).SetCarriage(_carriage).ShowControl();
			}
		}

		/// <summary>
		/// In details mode the background click returns false and does nothing.
		/// </summary>
		private bool bGClick(GameObject go)
		{
			if (_details)
			{
				return false;
			}

			OpenDetails();

			return true;
		}

		/// <summary>
		/// Outside details mode, opens details and returns false. Inside it, field, rebel,
		/// terrorist and destroyed-blockpost tiles jump to the global map, zoom in and open the
		/// lens on that cell after closing stacked controls. Players open the own or enemy profile.
		/// </summary>
		private bool attackerUserImageClick(GameObject go)
		{
			if (_details == false)
			{
				OpenDetails();

				return false;
			}

			if (attackerCity.Id > 0 && (attackerCity.State == City.FieldState || attackerCity.State == City.MitreRebelClan
				|| attackerCity.State == City.MonsterTerrorist || attackerCity.State == City.BlockpostDestroyedState))
			{
				Vector2 cellCoord = attackerCity.getVectorCoordinates();
				GameController.ShowGlobalMapOnTile(cellCoord, () => {
					GlobalMapController.getInstance().ZoomMapIn(() => {
						Controls.get<LensControl>().SetMapObject(GlobalMapController.decode(cellCoord)).ShowControl();
					});
				});
				ControlManager.HideAllVisibleStackControls();
			}
			else if (GameState.selfUserId == attackerUser.Id)
			{
				Controls.get<UserProfileControl>().SetParentControl(this).ShowControl();
			}
			else if (attackerUser.Id > 0)
			{
				Controls.get<UserProfileEnemyControl>().SetParentControl(this).SetUser(attackerUser.Id).ShowControl();
			}

			return true;
		}

		/// <summary>
		/// Same as the origin handler, plus a settled camp opens the camp control for its stationed
		/// id and closes the parent details view.
		/// </summary>
		private bool defenderUserImageClick(GameObject go)
		{
			if (_details == false)
			{
				OpenDetails();

				return false;
			}

			if (defenderCity.Id > 0 && (defenderCity.State == City.FieldState || defenderCity.State == City.MitreRebelClan 
				|| defenderCity.State == City.MonsterTerrorist || defenderCity.State == City.BlockpostDestroyedState))
			{
				Vector2 cellCoord = defenderCity.getVectorCoordinates();
				GameController.ShowGlobalMapOnTile(cellCoord, () => {
					GlobalMapController.getInstance().ZoomMapIn(() => {
						Controls.get<LensControl>().SetMapObject(GlobalMapController.decode(cellCoord)).ShowControl();
					});
				});
				ControlManager.HideAllVisibleStackControls();
			}
			else if (GameState.selfUserId == defenderUser.Id)
			{
				Controls.get<UserProfileControl>().SetParentControl(this).ShowControl();
			}
			else if (defenderUser.Id > 0)
			{
				Controls.get<UserProfileEnemyControl>().SetParentControl(this).SetUser(defenderUser.Id).ShowControl();
			}
			else if (_army.Id > 0 && _army.MissionType == Army.MissionCamp && _army.MoveFinish < 1)
			{
				Controls.get<CampControl>().SetParentControl(this).SetCamp(_army.StationedCityId).ShowControl();
				if (parentControl != null)
				{
					parentControl.GetComponent<ArmyMovingDetailsControl>().HideControl();
				}
			}

			return true;
		}
		#endregion
	}
}
