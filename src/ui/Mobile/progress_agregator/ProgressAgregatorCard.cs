/*
 * Fills one progress card in the mobile progress aggregator for one of eleven kinds of timed
 * activity: troop hiring, room and building construction, building demolition and recovery,
 * science, troop upgrades, item crafting, army movements, trade carriages and alliance attacks.
 * SetCard routes a ProgressElement to the matching Set method by its card type. Each Set method
 * calls ResetValues, which clears every stored item, hides all buttons and labels and fetches the
 * progress bar and countdown components; the method then stores its own item, picks the width,
 * colour, caption and visible buttons, and starts the timers. The button handlers later inspect
 * the stored items in a fixed order and act on the first one whose Id is above zero. Update swaps
 * the accelerate button for the finish button near the end of building or science work.
 */
using System.Collections.Generic;
using System.Linq;
using dalbelix.components;
using dalbelix.data;
using dalbelix.data.model;
using dalbelix.ui.army_moving;
using dalbelix.ui.building_info;
using dalbelix.ui.troop_shop;
using dalbelix.ui.acceleration;
using dalbelix.ui.science;
using dalbelix.ui.troop_upgrade;
using dalbelix.communication;
using dalbelix.communication.action;
using dalbelix.ui.popups;
using dalbelix.ui.alliance;
using dalbelix.ui.city_army;
using UnityEngine;

namespace dalbelix.ui.Mobile.progress_agregator
{
	/// <summary>
	/// A card can be refilled: each Set method resets the stored items, buttons and layout through
	/// ResetValues before applying the new item.
	/// </summary>
	internal class ProgressAgregatorCard : Control
	{
		/// <summary>
		/// The header, body and progress bar sprites are resized together by SetProgressBig and
		/// SetProgressSmall.
		/// </summary>
		[SerializeField]
		private UISprite spriteHeaderBg;

		[SerializeField]
		private UISprite spriteProgressBody;

		[SerializeField]
		private GameObject goProgressBar;

		[SerializeField]
		private GameObject goTimeLabel;

		[SerializeField]
		private GameObject goProgressLabel;

		/// <summary>
		/// Each button below is hidden by ResetValues and turned on only by the Set branch that
		/// offers its action.
		/// </summary>
		[SerializeField]
		private GameObject goAccelerateButton;

		[SerializeField]
		private GameObject goCancelButton;

		[SerializeField]
		private GameObject goDisbandButton;

		[SerializeField]
		private GameObject goWithdrawButton;

		[SerializeField]
		private GameObject goHelpButton;

		[SerializeField]
		private GameObject goFinishButton;

		/// <summary>
		/// Caption returned by the name label callbacks and rebuilt by the Set methods.
		/// </summary>
		private string _name = string.Empty;

		/// <summary>
		/// Either "_long" or empty. It is inserted into sprite names such as
		/// viewport_progress_body_long_red, so the layout must be chosen before setControlImage is
		/// called.
		/// </summary>
		private string _progressSize = string.Empty;

		/// <summary>
		/// Set only in the resource gathering branch of SetArmy. The progress label stays empty
		/// while its Id is below one.
		/// </summary>
		private City _resourcePointCity;

		/// <summary>
		/// There is one field per item kind. ResetValues sets each of them to its Defaults value,
		/// so an item from a previously shown card is not left behind for the click handlers' Id
		/// checks.
		/// </summary>
		private CityBuildingQueueProduction _troopHire;

		private ResourcePoints _resourcePoint;

		private CityQueueBuilding _building;

		private CityBuilding _buildingRestore;

		private CityQueueBuildingDestroy _buildingDestroy;

		private CityQueueRoom _room;

		private CityQueueScience _science;

		private CityBuilding _troopUpgradeBuilding;

		private HeroUserCraftQueue _craftItem;

		private Army _army;

		private City _stationedCity;

		private TradeCarriage _tradeCarriage;

		private ClanAttack _allianceAttack;

		/// <summary>
		/// Used by SetArmy. When it is false, the final block skips starting the countdown and the
		/// bar, and the fixed bar values set by the branch remain.
		/// </summary>
		private bool progressFill;

		private KHAWUIProgress _progressBar;

		private KHAWUICountDown _countDown;

		/// <summary>
		/// Becomes true only in SetBuilding and SetScience. While it is true, Update watches for
		/// the moment the free finish window opens.
		/// </summary>
		private bool _run;

		/// <summary>
		/// Server time at which the tracked work ends; Update compares against it.
		/// </summary>
		private long _buildTime;

		/// <summary>
		/// Total duration in seconds, taken from server timestamps. The countdown shows this value
		/// minus _timePassed.
		/// </summary>
		private float _timeFull;

		private float _timePassed;

		public int _cardType;

		private Control parentControl;

		/// <summary>
		/// Identifies this control to the framework as a slider card.
		/// </summary>
		public override ControlType getType()
		{
			return ControlType.SliderCard;
		}

		public override void ShowControl()
		{
			// Points the base city id at the player's own city before the base show runs.
			base._cityId = GameState.selfCityId;
			base.ShowControl();
			SetControlChanged();
		}

		private void Update()
		{
			if (_run)
			{
				// For example, a bonus of 0.5 for type 288 gives a scale of 1.5, so the finish
				// window opens 450 seconds before _buildTime. With no bonus it opens 300 seconds
				// before.
				float freeFinishScale = 1f + Bonus.getBonusAmountByType(288, true);
				long finishFrom = _buildTime - (long)(300f * freeFinishScale);
				if (GameState.currentServerTime >= finishFrom)
				{
					// Clearing _run makes the swap happen only once. Nothing here turns the
					// accelerate button back on.
					_run = false;
					goAccelerateButton.SetActive(false);
					goFinishButton.SetActive(true);
				}
			}
		}

		public ProgressAgregatorCard SetCard(ProgressElement progressElement)
		{
			// Returns the filled card, or null when the card type matches none of the cases, so
			// callers must check the result.
			int cardType = progressElement.getCardType();
			switch (cardType)
			{
			case 1:
				return SetTroopHire(progressElement._troopHire);
			case 2:
				return SetRoom(progressElement._room);
			case 3:
				return SetBuilding(progressElement._building);
			case 4:
				return SetBuildingDestroy(progressElement._buildingDestroy);
			case 5:
				return SetBuildingRestore(progressElement._buildingRestore);
			case 6:
				return SetScience(progressElement._science);
			case 7:
				return SetTroopUpgrade(progressElement._troopUpgradeBuilding);
			case 8:
				return SetCraftItem(progressElement._craftItem);
			case 10:
				return SetTradeCarriage(progressElement._tradeCarriage);
			case 9:
				return SetArmy(progressElement._army);
			case 11:
				return SetAllianceAttack(progressElement._allianceAttack);
			}
			return null;
		}

		public ProgressAgregatorCard SetTroopHire(CityBuildingQueueProduction troopHire)
		{
			_run = false;
			ResetValues();
			SetProgressSmall();
			goAccelerateButton.SetActive(true);
			spriteProgressBody.setControlImage("viewport_progress_body" + _progressSize + "_blue");
			_troopHire = troopHire;
			// Troops with FType 1 or 4 get the studying caption and all other troops get the
			// produce caption. Both captions format the troop name and the count.
			if (GameStateStatic.troopsDict[_troopHire.TroopId].FType == 1 || GameStateStatic.troopsDict[_troopHire.TroopId].FType == 4)
			{
				_name = string.Format(Localization.Get("STUDYING_COLON"), GameStateStatic.troopsDict[_troopHire.TroopId].GetName(), _troopHire.TroopCount);
			}
			else
			{
				_name = string.Format(Localization.Get("PRODUCE_COLON"), GameStateStatic.troopsDict[_troopHire.TroopId].GetName(), _troopHire.TroopCount);
			}
			goTimeLabel.SetActive(true);
			// For example, StartTime 1000, BuildTime 1600 and server time 1250 give a full span of
			// 600, 250 seconds passed and a countdown of 350.
			_timeFull = _troopHire.BuildTime - _troopHire.StartTime;
			_timePassed = (int)(GameState.currentServerTime - _troopHire.StartTime);
			_countDown.time = _timeFull - _timePassed;
			_progressBar.full = _timeFull;
			_progressBar.passed = _timePassed;
			_countDown.start();
			_progressBar.start();
			return this;
		}

		public ProgressAgregatorCard SetRoom(CityQueueRoom room)
		{
			_run = false;
			ResetValues();
			SetProgressSmall();
			goAccelerateButton.SetActive(true);
			spriteProgressBody.setControlImage("viewport_progress_body" + _progressSize + "_blue");
			_room = room;
			_name = GameStateStatic.roomsDict[_room.RoomId].GetName() + " [" + string.Format(Localization.Get("TH_LEVEL_2"), GameStateStatic.roomsDict[_room.RoomId].Level) + "]";
			// _buildTime is stored but _run stays false, so rooms never switch to the finish
			// button.
			_buildTime = _room.BuildTime;
			goTimeLabel.SetActive(true);
			_timeFull = _room.BuildTime - _room.StartTime;
			_timePassed = (int)(GameState.currentServerTime - _room.StartTime);
			_countDown.time = _timeFull - _timePassed;
			_progressBar.full = _timeFull;
			_progressBar.passed = _timePassed;
			_countDown.start();
			_progressBar.start();
			return this;
		}

		public ProgressAgregatorCard SetBuilding(CityQueueBuilding building)
		{
			ResetValues();
			SetProgressSmall();
			goAccelerateButton.SetActive(true);
			spriteProgressBody.setControlImage("viewport_progress_body" + _progressSize + "_blue");
			_building = building;
			_name = GameStateStatic.buildingsDict[_building.BuildingId].GetName() + " [" + string.Format(Localization.Get("TH_LEVEL_2"), GameStateStatic.buildingsDict[_building.BuildingId].Level) + "]";
			_buildTime = _building.BuildTime;
			// Enabling _run lets Update replace the accelerate button with the finish button,
			// which finishButtonClick handles for buildings.
			_run = true;
			goTimeLabel.SetActive(true);
			_timeFull = _building.BuildTime - _building.StartTime;
			_timePassed = (int)(GameState.currentServerTime - _building.StartTime);
			_countDown.time = _timeFull - _timePassed;
			_progressBar.full = _timeFull;
			_progressBar.passed = _timePassed;
			_countDown.start();
			_progressBar.start();
			return this;
		}

		public ProgressAgregatorCard SetBuildingDestroy(CityQueueBuildingDestroy buildingDestroy)
		{
			ResetValues();
			SetProgressSmall();
			goAccelerateButton.SetActive(true);
			// Demolition uses the red body; the other queue kinds use blue.
			spriteProgressBody.setControlImage("viewport_progress_body" + _progressSize + "_red");
			_buildingDestroy = buildingDestroy;
			// The destroy entry's BuildingId is matched against a city building's Id. The static
			// building data is then looked up through that building's BuildingId().
			CityBuilding cityBuilding = GameState.cityBuildingsList.Find((CityBuilding x) => x.Id == _buildingDestroy.BuildingId);
			_name = string.Format(Localization.Get("PROCESS_DESTROY_BUILDING"), GameStateStatic.buildingsDict[cityBuilding.BuildingId()].GetName() + " [" + string.Format(Localization.Get("TH_LEVEL_2"), GameStateStatic.buildingsDict[cityBuilding.BuildingId()].Level) + "]");
			_buildTime = _buildingDestroy.DestroyTime;
			// _buildTime is recorded but _run stays false, so no finish button appears.
			_run = false;
			goTimeLabel.SetActive(true);
			_timeFull = _buildingDestroy.DestroyTime - _buildingDestroy.StartTime;
			_timePassed = (int)(GameState.currentServerTime - _buildingDestroy.StartTime);
			_countDown.time = _timeFull - _timePassed;
			_progressBar.full = _timeFull;
			_progressBar.passed = _timePassed;
			_countDown.start();
			_progressBar.start();
			return this;
		}

		public ProgressAgregatorCard SetBuildingRestore(CityBuilding building)
		{
			ResetValues();
			SetProgressSmall();
			goAccelerateButton.SetActive(true);
			spriteProgressBody.setControlImage("viewport_progress_body" + _progressSize + "_blue");
			_buildingRestore = building;
			_name = string.Format("{0} {1}", Localization.Get("RECOVERY_COLON"), GameStateStatic.buildingsDict[_buildingRestore.BuildingId].GetName());
			_buildTime = _buildingRestore.RestoreTime;
			_run = false;
			goTimeLabel.SetActive(true);
			// Recovery runs from the moment of destruction up to RestoreTime.
			_timeFull = _buildingRestore.RestoreTime - _buildingRestore.DestroyTime;
			_timePassed = (int)(GameState.currentServerTime - _buildingRestore.DestroyTime);
			_countDown.time = _timeFull - _timePassed;
			_progressBar.full = _timeFull;
			_progressBar.passed = _timePassed;
			_countDown.start();
			_progressBar.start();
			return this;
		}

		public ProgressAgregatorCard SetScience(CityQueueScience science)
		{
			ResetValues();
			SetProgressSmall();
			goAccelerateButton.SetActive(true);
			spriteProgressBody.setControlImage("viewport_progress_body" + _progressSize + "_blue");
			_science = science;
			_name = GameStateStatic.sciencesDict[_science.ScienceId].GetName() + " [" + string.Format(Localization.Get("TH_LEVEL_2"), GameStateStatic.sciencesDict[_science.ScienceId].Level) + "]";
			_buildTime = _science.FinishTime;
			// As with buildings, Update can switch this card to the finish button, and
			// finishButtonClick handles sciences.
			_run = true;
			goTimeLabel.SetActive(true);
			_timeFull = _science.FinishTime - _science.StartTime;
			_timePassed = (int)(GameState.currentServerTime - _science.StartTime);
			_countDown.time = _timeFull - _timePassed;
			_progressBar.full = _timeFull;
			_progressBar.passed = _timePassed;
			_countDown.start();
			_progressBar.start();
			return this;
		}

		public ProgressAgregatorCard SetTroopUpgrade(CityBuilding building)
		{
			_run = false;
			ResetValues();
			SetProgressSmall();
			goAccelerateButton.SetActive(true);
			spriteProgressBody.setControlImage("viewport_progress_body" + _progressSize + "_blue");
			_troopUpgradeBuilding = building;
			// The research record's Data value is the key into the troop upgrade table.
			// cardBgButtonClick follows the same chain again.
			TroopUpgrade troopUpgrade = GameStateStatic.troopUpgradesDict[GameStateStatic.researchsDict[_troopUpgradeBuilding.ResearchId].Data];
			string upgradeTypeName = string.Empty;
			// UpgradeType 1 is labelled attack; every other value is labelled defence.
			if (troopUpgrade.UpgradeType == 1)
			{
				upgradeTypeName = Localization.Get("ATTACK");
			}
			else
			{
				upgradeTypeName = Localization.Get("DEFENCE");
			}
			_name = GameStateStatic.troopsDict[troopUpgrade.TroopId].GetName() + ": " + upgradeTypeName + " " + string.Format(Localization.Get("TH_LEVEL_2"), troopUpgrade.UpgradeLevel);
			goTimeLabel.SetActive(true);
			// The span comes from the building's ResearchStart and ResearchFinish, not from a
			// queue entry.
			_timeFull = _troopUpgradeBuilding.ResearchFinish - _troopUpgradeBuilding.ResearchStart;
			_timePassed = (int)(GameState.currentServerTime - _troopUpgradeBuilding.ResearchStart);
			_countDown.time = _timeFull - _timePassed;
			_progressBar.full = _timeFull;
			_progressBar.passed = _timePassed;
			_countDown.start();
			_progressBar.start();
			return this;
		}

		public ProgressAgregatorCard SetCraftItem(HeroUserCraftQueue craftItem)
		{
			_run = false;
			ResetValues();
			SetProgressSmall();
			goAccelerateButton.SetActive(true);
			spriteProgressBody.setControlImage("viewport_progress_body" + _progressSize + "_blue");
			_craftItem = craftItem;
			_name = GameStateStatic.heroItemsStaticsDict[_craftItem.ItemId].GetName();
			goTimeLabel.SetActive(true);
			_timeFull = _craftItem.FinishTime - _craftItem.StartTime;
			_timePassed = (int)(GameState.currentServerTime - _craftItem.StartTime);
			_countDown.time = _timeFull - _timePassed;
			_progressBar.full = _timeFull;
			_progressBar.passed = _timePassed;
			_countDown.start();
			_progressBar.start();
			return this;
		}

		public ProgressAgregatorCard SetArmy(Army army)
		{
			_run = false;
			ResetValues();
			_army = army;
			// Coordinates stay 0,0 when neither the destination nor the last coordinates are
			// positive.
			int coordX = 0;
			int coordY = 0;
			int intelligenceLevel = GameState.selfCity.GetIntelligenceLevel();
			if (_army.DestCoordinates > 0)
			{
				// Coordinates are packed as y * 10000 + x. For example, 1230456 gives x 456 and y
				// 123.
				coordX = _army.DestCoordinates % 10000;
				coordY = _army.DestCoordinates / 10000;
			}
			else if (_army.LastCoordinates > 0)
			{
				coordX = _army.LastCoordinates % 10000;
				coordY = _army.LastCoordinates / 10000;
			}
			// This is the default movement span. The camp branch replaces it, and some branches
			// turn it off through progressFill.
			_timeFull = _army.MoveFinish - _army.MoveStart;
			_timePassed = (int)(GameState.currentServerTime - _army.MoveStart);
			progressFill = true;
			// A MissionType below one is handled through SendMissionType. Only value 3 gets a
			// layout, a caption and a withdraw button, with a full static bar and no countdown.
			if (_army.MissionType < 1)
			{
				City stationedCity = getCityById(army.StationedCityId);
				City homeCity = getCityById(army.HomeCityId);
				switch (_army.SendMissionType)
				{
				case 3:
					SetProgressSmall();
					goWithdrawButton.SetActive(true);
					progressFill = false;
					_progressBar.full = 1f;
					_progressBar.passed = 1f;
					spriteProgressBody.setControlImage("viewport_progress_body" + _progressSize + "_blue");
					// The caption depends on whether the army is stationed in the player's city or
					// comes from it.
					if (_army.StationedCityId == GameState.selfCityId)
					{
						_name = string.Format(Localization.Get("PROGRESS_TEXT_MOVEMENT_DEFENCE"), homeCity.GetName() + " (" + coordX + "," + coordY + ")");
					}
					else if (_army.HomeCityId == GameState.selfCityId)
					{
						_name = string.Format(Localization.Get("PROGRESS_TEXT_MOVEMENT_REINFORCEMENT"), stationedCity.GetName() + " (" + coordX + "," + coordY + ")");
					}
					break;
				}
			}
			else
			{
				City destCity = getCityById(army.DestCityId);
				City homeCity = getCityById(army.HomeCityId);
				switch (_army.MissionType)
				{
				case 1:
				case 2:
				case 8:
				case 11:
					// Own outgoing attack: group attacks (ClanAttack 1) use the wide layout and
					// cannot be cancelled here. Other attacks use the small layout with a cancel
					// button.
					if (_army.HomeCityId == GameState.selfCityId)
					{
						int clanAttack = _army.ClanAttack;
						if (clanAttack == 1)
						{
							SetProgressBig();
						}
						else
						{
							SetProgressSmall();
						}
						goCancelButton.SetActive(_army.ClanAttack != 1);
						spriteProgressBody.setControlImage("viewport_progress_body" + _progressSize + "_blue");
						_name = string.Format(Localization.Get("PROGRESS_TEXT_MOVEMENT_ATTACK_2"), destCity.GetName() + string.Format(" ({0})", destCity.GetCoordString()));
					}
					else
					{
						// Incoming attack with a red body. The help button appears only when the
						// player is in a clan, NeedClanHelp is 0, and the target city's State is
						// neither 8 nor 5. The layout shrinks only when that button shows.
						spriteProgressBody.setControlImage("viewport_progress_body" + _progressSize + "_red");
						goHelpButton.SetActive(GameState.selfClanId > 0 && _army.NeedClanHelp == 0 && destCity.State != 8 && destCity.State != 5);
						if (goHelpButton.activeSelf)
						{
							SetProgressSmall();
						}
						// A group attack always shows the group caption. Otherwise the caption
						// reveals more with intelligence level: above 8 the full text names the
						// sender, 5 to 8 shows ??? with the sender, and 4 or below shows only ???.
						if (_army.ClanAttack == 1)
						{
							_name = Localization.Get("GROUP_ATTACK");
						}
						else if (intelligenceLevel > 8)
						{
							_name = string.Format(Localization.Get("PROGRESS_TEXT_MOVEMENT_DANGEROUS"), homeCity.GetName() + string.Format(" ({0})", homeCity.GetCoordString()));
						}
						else if (intelligenceLevel > 4)
						{
							_name = "??? " + homeCity.GetName() + string.Format(" ({0})", homeCity.GetCoordString());
						}
						else
						{
							_name = "???";
						}
						// Progress is visible only above intelligence level 6. Otherwise the body
						// image is cleared and the bar is stopped empty (0 of 1) with no
						// countdown.
						if (intelligenceLevel > 6)
						{
							progressFill = true;
						}
						else
						{
							spriteProgressBody.setControlImage(string.Empty);
							progressFill = false;
							_progressBar.stop();
							_progressBar.full = 1f;
							_progressBar.passed = 0f;
						}
					}
					break;
				case 3:
					// Reinforcements sent by the player can be cancelled. Those arriving from
					// others only show who is defending.
					if (_army.HomeCityId == GameState.selfCityId)
					{
						SetProgressSmall();
						goCancelButton.SetActive(true);
						spriteProgressBody.setControlImage("viewport_progress_body" + _progressSize + "_blue");
						_name = string.Format(Localization.Get("PROGRESS_TEXT_MOVEMENT_REINFORCEMENT"), destCity.GetName() + string.Format(" ({0})", destCity.GetCoordString()));
					}
					else
					{
						goCancelButton.SetActive(false);
						spriteProgressBody.setControlImage("viewport_progress_body" + _progressSize + "_blue");
						_name = string.Format(Localization.Get("PROGRESS_TEXT_MOVEMENT_DEFENCE"), homeCity.GetName() + string.Format(" ({0})", homeCity.GetCoordString()));
					}
					break;
				case 5:
					// Scouting follows the attack pattern, but without the group caption, without
					// the city State check, and without hiding progress at low intelligence.
					if (_army.HomeCityId == GameState.selfCityId)
					{
						SetProgressSmall();
						goCancelButton.SetActive(true);
						spriteProgressBody.setControlImage("viewport_progress_body" + _progressSize + "_blue");
						_name = string.Format(Localization.Get("PROGRESS_TEXT_MOVEMENT_SCOUT"), destCity.GetName() + string.Format(" ({0})", destCity.GetCoordString()));
					}
					else
					{
						goCancelButton.SetActive(false);
						spriteProgressBody.setControlImage("viewport_progress_body" + _progressSize + "_red");
						goHelpButton.SetActive(GameState.selfClanId > 0 && _army.NeedClanHelp == 0);
						if (goHelpButton.activeSelf)
						{
							SetProgressSmall();
						}
						if (intelligenceLevel > 8)
						{
							_name = string.Format(Localization.Get("PROGRESS_TEXT_MOVEMENT_SCOUT_FROM"), homeCity.GetName() + string.Format(" ({0})", homeCity.GetCoordString()));
						}
						else if (intelligenceLevel > 4)
						{
							_name = "??? " + homeCity.GetName() + string.Format(" ({0})", homeCity.GetCoordString());
						}
						else
						{
							_name = "???";
						}
					}
					break;
				case 9:
					// Camp states are told apart by MoveStart and MoveFinish. A positive start
					// with no finish means dismantling, neither set means a standing camp, and
					// anything else means travel to the camp.
					if (_army.MoveStart > 0 && _army.MoveFinish < 1)
					{
						SetProgressSmall();
						goAccelerateButton.SetActive(true);
						spriteProgressBody.setControlImage("viewport_progress_body" + _progressSize + "_blue");
						_name = Localization.Get("DISMANTLING_CAMP") + " (" + coordX + "," + coordY + ")";
						// Dismantling uses a fixed 1800 second span in which MoveStart acts as the
						// end time. For example, MoveStart 600 seconds ahead gives 1200 passed and
						// a 600 second countdown.
						_timeFull = 1800f;
						_timePassed = (int)(1800.0 - (_army.MoveStart - GameState.currentServerTime));
					}
					else if (army.MoveStart < 1 && army.MoveFinish < 1)
					{
						// A standing camp shows a disband button and a full static bar with no
						// countdown.
						SetProgressSmall();
						spriteProgressBody.setControlImage("viewport_progress_body" + _progressSize + "_blue");
						goDisbandButton.SetActive(true);
						_name = Localization.Get("CAMP") + " " + Localization.Get("IN") + " (" + coordX + "," + coordY + ")";
						progressFill = false;
						_progressBar.stop();
						_progressBar.full = 1f;
						_progressBar.passed = 1f;
					}
					else
					{
						SetProgressSmall();
						goCancelButton.SetActive(true);
						spriteProgressBody.setControlImage("viewport_progress_body" + _progressSize + "_blue");
						_name = string.Format(Localization.Get("BASE_CAMP_TO"), "(" + coordX + "," + coordY + ")");
					}
					break;
				case 6:
					if (_army.HomeCityId == GameState.selfCityId)
					{
						if (_army.MoveFinish > 0)
						{
							// An own army that has arrived (MoveFinish set) with no MoveStart or
							// no destination city is treated as gathering at the resource point in
							// its stationed city's Slot1.
							if (_army.MoveStart == 0 || _army.DestCityId == 0)
							{
								progressFill = false;
								_stationedCity = getCityById(army.StationedCityId);
								_resourcePoint = GameStateStatic.resourcePointsDict[_stationedCity.Slot1];
								SetProgressSmall();
								goWithdrawButton.SetActive(true);
								spriteProgressBody.setControlImage("viewport_progress_body" + _progressSize + "_blue");
								_name = string.Format("{0} {1} {2} ({3})", Localization.Get("ARMY"), Localization.Get("IN"), _stationedCity.GetName(), _stationedCity.GetCoordString());
								// The bar runs from arrival to Aim1 without a countdown, because
								// progressFill is false. The break leaves the switch before the
								// travel caption below is applied.
								_timeFull = _army.Aim1 - _army.MoveFinish;
								_timePassed = (int)GameState.currentServerTime - _army.MoveFinish;
								// Storing the city lets getProgressLabelText show the collected
								// amount.
								_resourcePointCity = _stationedCity;
								_progressBar.full = _timeFull;
								_progressBar.passed = _timePassed;
								_progressBar.start();
								goProgressLabel.SetActive(true);
								break;
							}
						}
						// Otherwise the own army is still travelling and can be cancelled.
						SetProgressSmall();
						goCancelButton.SetActive(true);
						spriteProgressBody.setControlImage("viewport_progress_body" + _progressSize + "_blue");
						_name = string.Format(Localization.Get("FILED_PROGRESS"), destCity.GetName() + string.Format(" ({0})", destCity.GetCoordString()));
					}
					else
					{
						// An army of another player heading for this mission gets a red body and
						// no buttons.
						spriteProgressBody.setControlImage("viewport_progress_body" + _progressSize + "_red");
						_name = string.Format(Localization.Get("ENEMY_ATTACKS"), destCity.GetName() + string.Format(" ({0})", destCity.GetCoordString()));
					}
					break;
				case 4:
					// Return trips keep the wide layout from ResetValues and show no buttons.
					spriteProgressBody.setControlImage("viewport_progress_body" + _progressSize + "_blue");
					_name = string.Format(Localization.Get("COMEBACK_TO"), homeCity.Name + string.Format(" ({0})", homeCity.GetCoordString()));
					break;
				case 10:
					SetProgressSmall();
					goCancelButton.SetActive(true);
					spriteProgressBody.setControlImage("viewport_progress_body" + _progressSize + "_blue");
					_name = string.Format(Localization.Get("HIKE_TO_MONSTER"), "(" + coordX + "," + coordY + ")");
					break;
				}
			}
			// Shared timing for every branch that left progressFill true.
			if (progressFill)
			{
				goTimeLabel.SetActive(true);
				_countDown.time = _timeFull - _timePassed;
				_progressBar.full = _timeFull;
				_progressBar.passed = _timePassed;
				_countDown.start();
				_progressBar.start();
			}
			return this;
		}

		public ProgressAgregatorCard SetTradeCarriage(TradeCarriage tradeCarriage)
		{
			_run = false;
			ResetValues();
			_tradeCarriage = tradeCarriage;
			// The other city is LastCityId unless that is the player's own city, in which case
			// DestCityId is used.
			int otherCityId = ((_tradeCarriage.LastCityId != GameState.selfCityId) ? _tradeCarriage.LastCityId : _tradeCarriage.DestCityId);
			if (_tradeCarriage.HomeCityId == GameState.selfCityId)
			{
				// Own carriage travelling out, with a yellow body. It can be cancelled only when
				// FromMarket is 0, and the layout shrinks only when the cancel button shows.
				if (_tradeCarriage.DestCityId != GameState.selfCityId)
				{
					goCancelButton.SetActive(_tradeCarriage.FromMarket == 0);
					if (goCancelButton.activeSelf)
					{
						SetProgressSmall();
					}
					spriteProgressBody.setControlImage("viewport_progress_body" + _progressSize + "_yellow");
					_name = Localization.Get("SENDING_RESOURCES") + " " + Localization.Get("IN") + " " + getCityById(otherCityId).Name;
				}
				else
				{
					// Own carriage heading home: green body and no buttons.
					spriteProgressBody.setControlImage("viewport_progress_body" + _progressSize + "_green");
					_name = Localization.Get("COMEBACK_TRUCKS") + " " + Localization.Get("FROM") + " " + getCityById(otherCityId).Name;
				}
			}
			else if (_tradeCarriage.DestCityId == GameState.selfCityId)
			{
				// A carriage of another player coming to this city: yellow body and no buttons.
				spriteProgressBody.setControlImage("viewport_progress_body" + _progressSize + "_yellow");
				_name = Localization.Get("SENDING_RESOURCES") + " " + Localization.Get("FROM") + " " + getCityById(otherCityId).Name;
			}
			goTimeLabel.SetActive(true);
			_timeFull = _tradeCarriage.MoveFinish - _tradeCarriage.MoveStart;
			_timePassed = (int)(GameState.currentServerTime - _tradeCarriage.MoveStart);
			_countDown.time = _timeFull - _timePassed;
			_progressBar.full = _timeFull;
			_progressBar.passed = _timePassed;
			_countDown.start();
			_progressBar.start();
			return this;
		}

		public ProgressAgregatorCard SetAllianceAttack(ClanAttack attack)
		{
			// The target city is looked up before ResetValues. The card keeps the wide layout and
			// shows no buttons.
			City destCity = getCityById(attack.DestCityId);
			_run = false;
			ResetValues();
			spriteProgressBody.setControlImage("viewport_progress_body" + _progressSize + "_blue");
			_allianceAttack = attack;
			_name = string.Format(Localization.Get("PROGRESS_TEXT_MOVEMENT_ATTACK_2"), destCity.GetName() + string.Format(" ({0})", destCity.GetCoordString()));
			goTimeLabel.SetActive(true);
			// The bar runs from CreateTime to StartTime, so the countdown reaches zero when the
			// attack starts.
			_timeFull = _allianceAttack.StartTime - _allianceAttack.CreateTime;
			_timePassed = (int)(GameState.currentServerTime - _allianceAttack.CreateTime);
			_countDown.time = _timeFull - _timePassed;
			_progressBar.full = _timeFull;
			_progressBar.passed = _timePassed;
			_countDown.start();
			_progressBar.start();
			return this;
		}

		public ProgressAgregatorCard SetParentControl(Control control)
		{
			parentControl = control;
			return this;
		}

		/// <summary>
		/// Every Set method depends on this method. It clears each tracked item to its Defaults
		/// value, hides all labels and buttons, fetches the bar and countdown components the Set
		/// methods then fill, and restores the wide layout.
		/// </summary>
		private void ResetValues()
		{
			_timeFull = 0f;
			_timePassed = 0f;
			_troopHire = Defaults.CityBuildingQueueProduction;
			_building = Defaults.CityQueueBuilding;
			_buildingDestroy = Defaults.CityQueueBuildingDestroy;
			_room = Defaults.CityQueueRoom;
			_science = Defaults.CityQueueScience;
			_troopUpgradeBuilding = Defaults.CityBuilding;
			_craftItem = Defaults.HeroUserCraftQueue;
			_army = Defaults.Army;
			_tradeCarriage = Defaults.TradeCarriage;
			_allianceAttack = Defaults.ClanAttack;
			_resourcePoint = Defaults.ResourcePoints;
			_stationedCity = Defaults.City;
			_buildingRestore = Defaults.CityBuilding;
			goProgressLabel.SetActive(false);
			goTimeLabel.SetActive(false);
			goAccelerateButton.SetActive(false);
			goCancelButton.SetActive(false);
			goDisbandButton.SetActive(false);
			goWithdrawButton.SetActive(false);
			goHelpButton.SetActive(false);
			goFinishButton.SetActive(false);
			// The components are looked up on each reset, so no Set method may use _progressBar or
			// _countDown before calling this.
			_progressBar = goProgressBar.GetComponent<KHAWUIProgress>();
			_countDown = goTimeLabel.GetComponent<KHAWUICountDown>();
			SetProgressBig();
		}

		private void SetProgressBig()
		{
			// Wide layout: the header, bar and body grow together, and sprite names gain the _long
			// suffix.
			spriteHeaderBg.width = 1006;
			goProgressBar.GetComponent<UISprite>().width = 1032;
			spriteProgressBody.width = 1024;
			_progressSize = "_long";
		}

		private void SetProgressSmall()
		{
			// Small layout, which leaves room beside the bar for a button. Sprite names get no
			// size suffix.
			spriteHeaderBg.width = 690;
			goProgressBar.GetComponent<UISprite>().width = 716;
			spriteProgressBody.width = 706;
			_progressSize = string.Empty;
		}

		/// <summary>
		/// Returns the caption from the last Set call; the label argument is not read.
		/// </summary>
		private string getNameLabelText(ManagedLabel mLabel)
		{
			return _name;
		}

		/// <summary>
		/// Same caption as getNameLabelText.
		/// </summary>
		private string getAgregatorNameLabelText(ManagedLabel mLabel)
		{
			return _name;
		}

		/// <summary>
		/// Shows the collected amount against the total for a gathering army. Both counts come from
		/// the resource point record with the stored army, and the total feeds the progress count.
		/// </summary>
		private string getProgressLabelText(ManagedLabel mLabel)
		{
			if (_resourcePointCity.Id < 1)
			{
				return string.Empty;
			}
			float collectSpeed = _resourcePoint.getResourceCollectSpeed(GameState.selfUserId, false);
			int collectFullCount = _resourcePoint.getCollectFullCount(_army, _resourcePointCity);
			int collectProgressCount = _resourcePoint.getCollectProgressCount(_army, collectFullCount);
			return string.Format("{0}/{1}", DALBELIXHelper.getFormattedNumber(collectProgressCount), DALBELIXHelper.getFormattedNumber(collectFullCount));
		}

		/// <summary>
		/// Same computation and output as getProgressLabelText.
		/// </summary>
		private string getAgregatorProgressLabel(ManagedLabel mLabel)
		{
			if (_resourcePointCity.Id < 1)
			{
				return string.Empty;
			}
			float collectSpeed = _resourcePoint.getResourceCollectSpeed(GameState.selfUserId, false);
			int collectFullCount = _resourcePoint.getCollectFullCount(_army, _resourcePointCity);
			int collectProgressCount = _resourcePoint.getCollectProgressCount(_army, collectFullCount);
			return string.Format("{0}/{1}", DALBELIXHelper.getFormattedNumber(collectProgressCount), DALBELIXHelper.getFormattedNumber(collectFullCount));
		}

		/// <summary>
		/// Opens the detail screen for the current item. The first field whose Id is above zero
		/// decides which screen opens.
		/// </summary>
		private bool cardBgButtonClick(GameObject go)
		{
			if (_troopHire.Id > 0)
			{
				Controls.get<TroopShopControl>().SetParentControl(null).SetUnit(_troopHire.TroopId, 0)
					.ShowControl();
			}
			else if (_building.Id > 0)
			{
				// Shows info for the building standing at the queued location. If no building is
				// found there, nothing opens.
				List<CityBuilding> cityBuildings = getCity().buildingsValues();
				if (cityBuildings.Any((CityBuilding x) => x.LocationId == _building.LocationId))
				{
					CityBuilding standingBuilding = cityBuildings.Find((CityBuilding x) => x.LocationId == _building.LocationId);
					Controls.get<BuildingInfoControl>().SetParentControl(null).SetBuilding(standingBuilding, 1)
						.ShowControl();
				}
			}
			else if (_buildingDestroy.Id > 0)
			{
				// Demolition opens the building standing at the demolished location, taking the
				// first match.
				CityBuilding standingBuilding = getCity().buildingsValues().FirstOrDefault((CityBuilding x) => x.LocationId == _buildingDestroy.LocationId);
				Controls.get<BuildingInfoControl>().SetParentControl(null).SetBuilding(standingBuilding, 1)
					.ShowControl();
			}
			else if (_buildingRestore.Id > 0)
			{
				Controls.get<BuildingInfoControl>().SetParentControl(null).SetBuilding(_buildingRestore, 1)
					.ShowControl();
			}
			else if (_room.Id > 0)
			{
				// Rooms open building info for the castle type with argument 2, then select the
				// card given by the room's FType.
				Controls.get<BuildingInfoControl>().SetParentControl(null).SetBuildingByType(CommonConstants.BuildingType.CASTLE, 2)
					.SetCard(_room.FType)
					.ShowControl();
			}
			else if (_science.Id > 0)
			{
				Controls.get<ScienceControl>().SetParentControl(null).SetScience(_science.ScienceId)
					.ShowControl();
			}
			else if (_troopUpgradeBuilding.Id > 0)
			{
				Troop troop = GameStateStatic.troopsDict[GameStateStatic.troopUpgradesDict[GameStateStatic.researchsDict[_troopUpgradeBuilding.ResearchId].Data].TroopId];
				Controls.get<TroopUpgradeControl>().SetParentControl(null).SetTroop(troop)
					.ShowControl();
			}
			else if (_craftItem.Id > 0)
			{
				// Crafting opens the blacksmith's info only when the city has a blacksmith.
				CityBuilding cityBuildingByType = getCity().getCityBuildingByType(CommonConstants.BuildingType.BLACKSMITH);
				if (cityBuildingByType.Id > 0)
				{
					Controls.get<BuildingInfoControl>().SetParentControl(null).SetBuilding(cityBuildingByType, 2)
						.ShowControl();
				}
			}
			else if (_army.Id > 0 && _army.MissionType < 1 && _army.SendMissionType == 3 && _army.StationedCityId == getCity().Id)
			{
				Controls.get<CityArmyControl>().SetParentControl(null).SetTab(2)
					.ShowControl();
			}
			else if (_army.Id > 0)
			{
				Controls.get<ArmyMovingDetailsControl>().SetParentControl(null).SetArmy(_army, false)
					.ShowControl();
			}
			else if (_tradeCarriage.Id > 0)
			{
				Controls.get<ArmyMovingDetailsControl>().SetParentControl(null).SetCarriage(_tradeCarriage)
					.ShowControl();
			}
			else if (_allianceAttack.Id > 0)
			{
				Controls.get<AllianceAttackDetailsControl>().SetAttack(_allianceAttack)
					.ShowControl();
			}
			return true;
		}

		/// <summary>
		/// Each item kind maps to a queue code for SetQueue: troop hire 3, building 1, recovery 7,
		/// demolition 6, room 5, science 2, troop upgrade 12 and crafting 10. Armies use 11 for
		/// mission 9 and 4 for mission 4.
		/// </summary>
		private bool accelerateButtonClick(GameObject go)
		{
			if (_troopHire.Id > 0)
			{
				Controls.get<AccelerationControl>().SetParentControl(null).SetQueue(3, _troopHire.Id)
					.ShowControl();
			}
			else if (_building.Id > 0)
			{
				Controls.get<AccelerationControl>().SetParentControl(null).SetQueue(1, _building.Id)
					.ShowControl();
			}
			else if (_buildingRestore.Id > 0)
			{
				Controls.get<AccelerationControl>().SetParentControl(null).SetQueue(7, _buildingRestore.Id)
					.ShowControl();
			}
			else if (_buildingDestroy.Id > 0)
			{
				Controls.get<AccelerationControl>().SetParentControl(null).SetQueue(6, _buildingDestroy.Id)
					.ShowControl();
			}
			else if (_room.Id > 0)
			{
				Controls.get<AccelerationControl>().SetParentControl(null).SetQueue(5, _room.Id)
					.ShowControl();
			}
			else if (_science.Id > 0)
			{
				Controls.get<AccelerationControl>().SetParentControl(null).SetQueue(2, _science.Id)
					.ShowControl();
			}
			else if (_troopUpgradeBuilding.Id > 0)
			{
				Controls.get<AccelerationControl>().SetParentControl(null).SetQueue(12, _troopUpgradeBuilding.Id)
					.ShowControl();
			}
			else if (_craftItem.Id > 0)
			{
				Controls.get<AccelerationControl>().SetParentControl(null).SetQueue(10, _craftItem.Id)
					.ShowControl();
			}
			else if (_army.Id > 0)
			{
				if (_army.MissionType == 9)
				{
					Controls.get<AccelerationControl>().SetParentControl(null).SetQueue(11, _army.Id)
						.ShowControl();
				}
				else if (_army.MissionType == 4)
				{
					Controls.get<AccelerationControl>().SetParentControl(null).SetQueue(4, _army.Id)
						.ShowControl();
				}
			}
			return true;
		}

		/// <summary>
		/// Only buildings and sciences can be finished, matching the two Set methods that enable
		/// _run. The action's result is returned.
		/// </summary>
		private bool finishButtonClick(GameObject go)
		{
			if (_building.Id > 0)
			{
				return Action_WRAPPER_BUILDING_FINISH.create(_building.Id);
			}
			if (_science.Id > 0)
			{
				return Action_WRAPPER_SCIENCE_FINISH.create(_science.Id);
			}
			return false;
		}

		/// <summary>
		/// Both cancellations go through the premium item dialog for item type 40. It receives the
		/// item's Id as text, plus 2 for armies or 1 for carriages.
		/// </summary>
		private bool cancelButtonClick(GameObject go)
		{
			if (_army.Id > 0)
			{
				Controls.get<BuyOrUsePremiumItemControl>().SetPremiumItemAndDescription(PremiumItemHelper.getPremiumItemByType(40), Localization.Get("FOR_CANCEL_ARMY_YOU_NEED"), _army.Id.ToString(), 2)
					.ShowControl();
			}
			else if (_tradeCarriage.Id > 0)
			{
				Controls.get<BuyOrUsePremiumItemControl>().SetPremiumItemAndDescription(PremiumItemHelper.getPremiumItemByType(40), Localization.Get("FOR_CANCEL_ARMY_YOU_NEED"), _tradeCarriage.Id.ToString(), 1)
					.ShowControl();
			}
			return true;
		}

		/// <summary>
		/// Disbanding a camp sends the same army return action that withdrawButtonClick sends.
		/// </summary>
		private bool disbandButtonClick(GameObject go)
		{
			if (_army.Id > 0)
			{
				Action_WRAPPER_ARMY_RETURN.create(_army.Id);
			}
			return true;
		}

		/// <summary>
		/// Withdrawing a stationed or gathering army sends the army return action.
		/// </summary>
		private bool withdrawButtonClick(GameObject go)
		{
			if (_army.Id > 0)
			{
				Action_WRAPPER_ARMY_RETURN.create(_army.Id);
			}
			return true;
		}

		/// <summary>
		/// Sends request 124 with the army and clan ids, but only when the player is in a clan.
		/// Unlike the other handlers, it returns false.
		/// </summary>
		private bool helpButtonClick(GameObject go)
		{
			if (_army.Id > 0 && GameState.selfClanId > 0)
			{
				WrapperHelper.wrapperRequest(124, _army.Id.ToString(), GameState.selfClanId.ToString());
			}
			return false;
		}
	}
}
