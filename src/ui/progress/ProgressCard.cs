/*
 * Shows one timed in-game process as a card with a name, a progress bar, a countdown and action
 * buttons. The process can be a troop hire, a room, a building, a demolition or restoration, a
 * science, a troop upgrade, a crafted item, an army movement, a trade carriage or a clan attack.
 * SetCard picks a Set method by card type; each Set method calls ResetValues first, stores its
 * model and chooses the bar width, colour sprite and name. It then feeds start, finish and server
 * time into the countdown and bar. The click handlers read whichever stored model has a positive
 * Id, since ResetValues puts default models in all the others.
 */
using UnityEngine;
using System;
using dalbelix.components;
using dalbelix.data;
using dalbelix.data.model;
using dalbelix.ui.acceleration;

namespace dalbelix.ui.progress
{
    public class ProgressCard : Control
    {
        [SerializeField]
		private UISprite			spriteHeaderBg;
        [SerializeField]
		private UISprite			spriteProgressBody;
        
        /// <summary>
        /// Its UISprite width is changed by SetProgressBig/SetProgressSmall, and its KHAWUIProgress
        /// component is cached into _progressBar by ResetValues.
        /// </summary>
        [SerializeField]
        private GameObject			goProgressBar;
        [SerializeField]
        private GameObject			goTimeLabel;
        [SerializeField]
        private GameObject			goProgressLabel;
		
		[SerializeField]
        private GameObject			goAccelerateButton;
		[SerializeField]
        private GameObject			goCancelButton;
		[SerializeField]
        private GameObject			goDisbandButton;
		[SerializeField]
        private GameObject			goWithdrawButton;
		[SerializeField]
        private GameObject			goHelpButton;
		[SerializeField]
        private GameObject			goFinishButton;
		
		/// <summary>
		/// Full card title built by the Set methods; getNameLabelText shortens it for display.
		/// </summary>
		private string				_name = string.Empty;
        /// <summary>
        /// Suffix inserted into the body sprite name: "_long" for the wide layout, empty for the
        /// narrow one. It must be set before the sprite name is built.
        /// </summary>
        private string				_progressSize = string.Empty;
		
        /// <summary>
        /// Used only by SetArmy: when true, the shared countdown/bar block at the end of SetArmy
        /// runs; branches that draw a fixed or frozen bar clear it.
        /// </summary>
        private bool				progressFill = false;

        /// <summary>
        /// Set only in the stationed-army branch of SetArmy; getProgressLabelText returns an empty
        /// string while its Id is below 1.
        /// </summary>
        private City				_resourcePointCity;
        /// <summary>
        /// Each model field below holds the item the card currently shows; ResetValues sets all of
        /// them back to default instances, so at most one has a positive Id at a time.
        /// </summary>
        private CityBuildingQueueProduction _troopHire;
        private ResourcePoints		_resourcePoint;
        private CityQueueBuilding	_building;
        private CityBuilding		_buildingRestore;
        private CityQueueBuildingDestroy _buildingDestroy;
        private CityQueueRoom		_room;
        private CityQueueScience	_science;
        private CityBuilding		_troopUpgradeBuilding;
		private HeroUserCraftQueue	_craftItem;
		private Army				_army;
		private	City				_stationedCity;
		private TradeCarriage		_tradeCarriage;
		private ClanAttack			_allianceAttack;

		/// <summary>
		/// When true, Update watches the finish time and swaps Accelerate for Finish; only
		/// SetBuilding and SetScience set it, which matches the two cases finishButtonClick
		/// handles.
		/// </summary>
		private bool				_run = false;
		/// <summary>
		/// End time (server seconds) that Update compares against; left at its previous value by
		/// ResetValues, so it matters only while _run is true.
		/// </summary>
		private long				_buildTime = 0;
        /// <summary>
        /// Total and elapsed seconds of the process; the countdown shows their difference, and the
        /// bar receives both.
        /// </summary>
        private float				_timeFull = 0f;
        private float				_timePassed = 0f;
		
		public int					_cardType = 0;

        private KHAWUIProgress		_progressBar;
		private KHAWUICountDown		_countDown;
		private Control				parentControl = null;
		
        public override ControlType getType() { return ControlType.SliderCard; }

        public override void ShowControl()
        {
			// Sets the base control's city id to the player's own city before the base show logic
			// runs.
			_cityId = GameState.selfCityId;
			base.ShowControl();
			SetControlChanged();
        }

		void Update()
		{
			// Only building and science cards set _run, so other cards skip this check.
			if(_run)
			{
				// Example: a bonus amount of 0.5 gives 1.5, so the window below becomes 450
				// seconds instead of 300.
				float bonus = 1 + (float)Bonus.getBonusAmountByType(288, true);
				
				// Point in server time where the Finish button appears: 5 minutes times the bonus
				// before _buildTime. With _buildTime 10000 and bonus 1.5, that is 9550.
				long runningTime = _buildTime - (long) (5 * 60 * bonus);
				if (GameState.currentServerTime >= runningTime)
				{
					// Cleared so the swap happens once and the check stops running.
					_run = false;
					goAccelerateButton.SetActive(false);
					goFinishButton.SetActive(true);
				}
			}
		}
		
		/// <summary>
		/// Picks the Set method from the element's card type and passes it the matching model. An
		/// unlisted type returns null, and SetBuildingDestroy can also return null, so callers must
		/// handle a null card.
		/// </summary>
		public ProgressCard SetCard(ProgressElement progressElement)
		{
			switch(progressElement.getCardType())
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
		
		/// <summary>
		/// Shows a troop production queue entry; the time runs from StartTime to BuildTime.
		/// </summary>
		public ProgressCard SetTroopHire(CityBuildingQueueProduction troopHire)
        {
			_run = false;
            ResetValues();
			SetProgressSmall();
			
			goAccelerateButton.SetActive(true);
            // The sprite name is built after SetProgressSmall, so _progressSize is empty and the
            // narrow blue body is used.
            KHAWUIHelper.setControlImage(spriteProgressBody, "viewport_progress_body"+_progressSize+"_blue");

            _troopHire = troopHire;

            if (GameStateStatic.troopsDict[_troopHire.TroopId].FType == 1 || GameStateStatic.troopsDict[_troopHire.TroopId].FType == 4) //scout or slave
            {
				_name = string.Format(Localization.Get("STUDYING_COLON"),
                    GameStateStatic.troopsDict[_troopHire.TroopId].GetName(), _troopHire.TroopCount);
            }
            else
            {
				_name = string.Format(Localization.Get("PRODUCE_COLON"),
                    GameStateStatic.troopsDict[_troopHire.TroopId].GetName(), _troopHire.TroopCount);
            }

            goTimeLabel.SetActive(true);
            // Example: StartTime 1000, BuildTime 1600, server time 1200 gives full 600, passed 200
            // and a countdown of 400 seconds. The same pattern repeats in the other Set methods.
            _timeFull = _troopHire.BuildTime - _troopHire.StartTime;
            _timePassed = (int)(GameState.currentServerTime - _troopHire.StartTime);

			_countDown.time = _timeFull - _timePassed;
            _progressBar.full = _timeFull;
            _progressBar.passed = _timePassed;

			_countDown.start();
			_progressBar.start();
			
			return this;
        }

        /// <summary>
        /// Room queue card; _buildTime is stored, but _run stays false, so no Finish button appears
        /// for rooms.
        /// </summary>
        public ProgressCard SetRoom(CityQueueRoom room)
        {
			_run = false;
            ResetValues();
			SetProgressSmall();
            
			goAccelerateButton.SetActive(true);
            KHAWUIHelper.setControlImage(spriteProgressBody, "viewport_progress_body" + _progressSize + "_blue");
            
			_room          	= room;     
			_name = GameStateStatic.roomsDict[_room.RoomId].GetName()+" ["+string.Format(Localization.Get("TH_LEVEL_2"),
				GameStateStatic.roomsDict[_room.RoomId].Level)+"]";

			_buildTime = _room.BuildTime;

            goTimeLabel.SetActive(true);
			_timeFull = (_room.BuildTime - _room.StartTime);
			_timePassed = (int) (GameState.currentServerTime - _room.StartTime);
            
			_countDown.time = _timeFull - _timePassed;
            _progressBar.full = _timeFull;
            _progressBar.passed = _timePassed;

			_countDown.start();
			_progressBar.start();
			
			return this;
        }

        /// <summary>
        /// Building queue card and one of two cases with _run set, so Update can switch to the
        /// Finish button near the end.
        /// </summary>
        public ProgressCard SetBuilding(CityQueueBuilding building)
        {
            ResetValues();
			SetProgressSmall();
			            
			goAccelerateButton.SetActive(true);
            KHAWUIHelper.setControlImage(spriteProgressBody, "viewport_progress_body"+_progressSize+"_blue");

			_building = building;            
			_name = GameStateStatic.buildingsDict[_building.BuildingId].GetName()+" ["+string.Format(Localization.Get("TH_LEVEL_2"),
				GameStateStatic.buildingsDict[_building.BuildingId].Level)+"]";

			_buildTime = _building.BuildTime;

			_run = true;
			
			goTimeLabel.SetActive(true);
			_timeFull = (_building.BuildTime - _building.StartTime);
			_timePassed = (int) (GameState.currentServerTime - _building.StartTime);
			
			_countDown.time = _timeFull - _timePassed;
            _progressBar.full = _timeFull;
            _progressBar.passed = _timePassed;

			_countDown.start();
			_progressBar.start();
			
			return this;
		}

        /// <summary>
        /// Demolition card. It returns null and shows nothing if the entry is not in the current
        /// destroy queue list, if the matched building's Id is negative, or if DestroyTime has
        /// already passed.
        /// </summary>
        public ProgressCard SetBuildingDestroy(CityQueueBuildingDestroy buildingDestroy)
        {
            ResetValues();
            if (GameState.cityQueueBuildingDestroysList.Contains(buildingDestroy))
            {
                _buildingDestroy = buildingDestroy;
            }
            else
            {
                return null;
            }
            // Looks up the city building being demolished, so the title can show its static name
            // and level through BuildingId().
            CityBuilding destroyingBuild = GameState.cityBuildingsList.Find(x => x.Id == _buildingDestroy.BuildingId);
            if (destroyingBuild.Id < 0 || _buildingDestroy.DestroyTime < GameState.currentServerTime)
            {
                return null;
            }
            // Narrow layout is chosen only after the checks pass; an early null return leaves the
            // wide layout from ResetValues and all buttons hidden.
            SetProgressSmall();
            goAccelerateButton.SetActive(true);
            // The red body marks demolition, unlike the blue used for the other building queues.
            KHAWUIHelper.setControlImage(spriteProgressBody, "viewport_progress_body" + _progressSize + "_red");
            _name = string.Format(Localization.Get("PROCESS_DESTROY_BUILDING"),
                GameStateStatic.buildingsDict[destroyingBuild.BuildingId()].GetName() +
                " [" + string.Format(Localization.Get("TH_LEVEL_2"),
                    GameStateStatic.buildingsDict[destroyingBuild.BuildingId()].Level) + "]");
            _buildTime = _buildingDestroy.DestroyTime;

            _run = false;

            goTimeLabel.SetActive(true);
            _timeFull = (_buildingDestroy.DestroyTime - _buildingDestroy.StartTime);
            _timePassed = (int)(GameState.currentServerTime - _buildingDestroy.StartTime);
            _countDown.time = _timeFull - _timePassed;
            _progressBar.full = _timeFull;
            _progressBar.passed = _timePassed;
            _countDown.start();
            _progressBar.start();
            return this;
        }

        /// <summary>
        /// Restoration card; the time runs from the building's DestroyTime to its RestoreTime.
        /// </summary>
        public ProgressCard SetBuildingRestore(CityBuilding building)
        {
            ResetValues();
            SetProgressSmall();

            goAccelerateButton.SetActive(true);
            KHAWUIHelper.setControlImage(spriteProgressBody, "viewport_progress_body" + _progressSize + "_blue");

            _buildingRestore = building;
            _name = string.Format("{0} {1}",
                Localization.Get("RECOVERY_COLON"), GameStateStatic.buildingsDict[_buildingRestore.BuildingId].GetName());
            _buildTime = _buildingRestore.RestoreTime;

            _run = false;

            goTimeLabel.SetActive(true);
            // Example: DestroyTime 5000, RestoreTime 8600, server time 6800 gives full 3600,
            // passed 1800 and a half-filled bar.
            _timeFull = (_buildingRestore.RestoreTime - _buildingRestore.DestroyTime);
            _timePassed = (int)(GameState.currentServerTime - _buildingRestore.DestroyTime);

            _countDown.time = _timeFull - _timePassed;
            _progressBar.full = _timeFull;
            _progressBar.passed = _timePassed;

            _countDown.start();
            _progressBar.start();

            return this;
        }

        /// <summary>
        /// Science queue card; like SetBuilding it sets _run, so Update can replace Accelerate with
        /// Finish.
        /// </summary>
        public ProgressCard SetScience(CityQueueScience science)
        {
            ResetValues();
			SetProgressSmall();
			
			goAccelerateButton.SetActive(true);
            KHAWUIHelper.setControlImage(spriteProgressBody, "viewport_progress_body"+_progressSize+"_blue");

            _science = science;
			_name = GameStateStatic.sciencesDict[_science.ScienceId].GetName()+" ["+string.Format(Localization.Get("TH_LEVEL_2"),
				GameStateStatic.sciencesDict[_science.ScienceId].Level)+"]";
			_buildTime = _science.FinishTime;

			_run = true;
			
			goTimeLabel.SetActive(true);
			_timeFull = (_science.FinishTime - _science.StartTime);
			_timePassed = (int) (GameState.currentServerTime - _science.StartTime);
			
			_countDown.time = _timeFull - _timePassed;
            _progressBar.full = _timeFull;
            _progressBar.passed = _timePassed;

			_countDown.start();
			_progressBar.start();
			
			return this;
        }

        /// <summary>
        /// Troop upgrade research card: the building's ResearchId leads to a research entry, and
        /// that entry's Data is the key into the troop upgrades table.
        /// </summary>
        public ProgressCard SetTroopUpgrade(CityBuilding building)
		{
			_run = false;
			ResetValues();
			SetProgressSmall();
			
			goAccelerateButton.SetActive(true);
            KHAWUIHelper.setControlImage(spriteProgressBody, "viewport_progress_body"+_progressSize+"_blue");

            _troopUpgradeBuilding = building;
            TroopUpgrade upgradeTroop = GameStateStatic.troopUpgradesDict[GameStateStatic.researchsDict[_troopUpgradeBuilding.ResearchId].Data];
			string upgradeTypeText = string.Empty;
            // UpgradeType 1 labels the upgrade as attack; any other value is labelled defence.
            if (upgradeTroop.UpgradeType == 1)
            {
				upgradeTypeText = Localization.Get("ATTACK");
            }
            else
            {
				upgradeTypeText = Localization.Get("DEFENCE");
            }
            _name = GameStateStatic.troopsDict[upgradeTroop.TroopId].GetName() + ": " + upgradeTypeText +" "+ string.Format(Localization.Get("TH_LEVEL_2"), upgradeTroop.UpgradeLevel);

            goTimeLabel.SetActive(true);
			// Time comes from the building's own research start and finish fields.
			_timeFull = (_troopUpgradeBuilding.ResearchFinish - _troopUpgradeBuilding.ResearchStart);
			_timePassed = (int) (GameState.currentServerTime - _troopUpgradeBuilding.ResearchStart);
			
			_countDown.time = _timeFull - _timePassed;
			_progressBar.full = _timeFull;
			_progressBar.passed = _timePassed;

			_countDown.start();
			_progressBar.start();
			
			return this;
		}
		
		/// <summary>
		/// Hero item crafting card; the title is the crafted item's static name with no level.
		/// </summary>
		public ProgressCard SetCraftItem(HeroUserCraftQueue craftItem)
        {
			_run = false;
            ResetValues();
			SetProgressSmall();
			
			goAccelerateButton.SetActive(true);
            KHAWUIHelper.setControlImage(spriteProgressBody, "viewport_progress_body"+_progressSize+"_blue");

			_craftItem = craftItem;
			_name = GameStateStatic.heroItemsStaticsDict[_craftItem.ItemId].GetName();
			            
            goTimeLabel.SetActive(true);
			_timeFull = (_craftItem.FinishTime - _craftItem.StartTime);
			_timePassed = (int) (GameState.currentServerTime - _craftItem.StartTime);
			
			_countDown.time = _timeFull - _timePassed;
			_progressBar.full = _timeFull;
			_progressBar.passed = _timePassed;

			_countDown.start();
			_progressBar.start();
			
			return this;
        }
		
		/// <summary>
		/// Army movement card. The branch used depends on MissionType, or on SendMissionType when
		/// MissionType is below 1, and on whether the army's home city is the player's city. Each
		/// branch sets the layout, colour, buttons and title; the shared timing block at the end
		/// runs only while progressFill is still true.
		/// </summary>
		public ProgressCard SetArmy(Army army)
		{
			_run = false;
            ResetValues();

			_army = army;
			
			// x and y stay 0 when neither coordinate is positive, so titles then show "(0:0)".
			int x = 0;
			int y = 0;
			
			// Reading of hostile armies is graded by this level: above 8 the full origin is shown,
			// above 4 a "???" prefix is added, at 4 or less only "???" appears, and above 6 the
			// bar is filled.
			int intelligenceLevel = GameState.selfCity.GetIntelligenceLevel();
			if (_army.DestCoordinates > 0)
			{
				// Coordinates are packed as y*10000 + x; for example, 1230456 gives x = 456 and y
				// = 123.
				x = _army.DestCoordinates % 10000;
				y = _army.DestCoordinates / 10000;
			}
			else if (_army.LastCoordinates > 0)
			{
				x = _army.LastCoordinates % 10000;
				y = _army.LastCoordinates / 10000;
			}

            // Default timing is the army's move window; some branches below replace these values.
            _timeFull = _army.MoveFinish - _army.MoveStart;
			_timePassed = (int) (GameState.currentServerTime - _army.MoveStart);

            progressFill = true;

			City stationedCity; 
			City homeCity;
			if (_army.MissionType < 1)
			{
				// Stationed and home cities are resolved only for this branch; in the other
				// branch, destination and home cities are resolved instead.
				stationedCity  = getCityById(army.StationedCityId);
				homeCity = getCityById(army.HomeCityId);
				switch (_army.SendMissionType)
				{
					// Send mission types 1 and 2 set no title or layout here; progressFill stays
					// true, so the move timing still runs.
					case 1:
						break;

					case 2:
						break;

					case 3:
						SetProgressSmall();
						goWithdrawButton.SetActive(true);

						// A stationed army has no running timer: the bar is drawn full (1 of 1),
						// and the timing block below is skipped.
						progressFill = false;
						_progressBar.full = 1;
						_progressBar.passed = 1;
					
						KHAWUIHelper.setControlImage(spriteProgressBody, "viewport_progress_body"+_progressSize+"_blue");
                        // The title depends on which side the player is: an army stationed in the
                        // player's city names its home city, while the player's own army names the
                        // city it is stationed in; in any other case the title is not set.
                        if (_army.StationedCityId == GameState.selfCityId)
						{
							_name = string.Format(Localization.Get("PROGRESS_TEXT_MOVEMENT_DEFENCE"), homeCity.GetName()+" ("+x+":"+y+")");
                        }
                        else if (_army.HomeCityId == GameState.selfCityId)
						{
							_name = string.Format(Localization.Get("PROGRESS_TEXT_MOVEMENT_REINFORCEMENT"), stationedCity.GetName()+" ("+x+":"+y+")");
                        }

						break;
				}
			}
			else
			{
				City	destCity	= getCityById(army.DestCityId);
				homeCity	= getCityById(army.HomeCityId);
				switch (_army.MissionType)
				{
					case 1:
					case 2:
					case 8:
					case 11:
                        // Own outgoing attack: a clan attack gets the wide bar and no Cancel
                        // button, and a normal attack gets the narrow bar with Cancel.
                        if (_army.HomeCityId == GameState.selfCityId)
						{
                            if (_army.ClanAttack == 1)
                            {
                                SetProgressBig();
                            }
                            else
                            {
                                SetProgressSmall();
                            }
                            goCancelButton.SetActive(!(_army.ClanAttack == 1));
							KHAWUIHelper.setControlImage(spriteProgressBody, "viewport_progress_body"+_progressSize+"_blue");

							_name = string.Format(Localization.Get("PROGRESS_TEXT_MOVEMENT_ATTACK_2"), destCity.GetName() +
								string.Format(" ({0})", destCity.GetCoordString()));
                        }
                        else
						{
							// Incoming attack: the body is red, and _progressSize is still "_long"
							// here unless the help button makes the bar narrow below.
							KHAWUIHelper.setControlImage(spriteProgressBody, "viewport_progress_body"+_progressSize+"_red");
							
							// Help is offered only when the player is in a clan, the army is not
							// yet flagged for clan help, and the destination city's State is
							// neither 8 nor 5.
							goHelpButton.SetActive(GameState.selfClanId > 0 && _army.NeedClanHelp == 0
							                       && destCity.State != 8
					                               	&& destCity.State != 5);

							if (goHelpButton.activeSelf)
							{
								SetProgressSmall();
							}
							
							if (_army.ClanAttack == 1)
							{
								_name = Localization.Get("GROUP_ATTACK");
							}
							else if (intelligenceLevel > 8)
							{
								_name = string.Format(Localization.Get("PROGRESS_TEXT_MOVEMENT_DANGEROUS"), homeCity.GetName() +
									string.Format(" ({0})", homeCity.GetCoordString()));
							}
							else if (intelligenceLevel > 4)
							{
								_name = "??? "+ homeCity.GetName() +
									string.Format(" ({0})", homeCity.GetCoordString());
							}
							else
							{
								_name = "???";
							}

							// At intelligence 6 or less, the body sprite is removed and the bar is
							// stopped empty (0 of 1). Clearing progressFill keeps the timing block
							// from restarting it.
							if (intelligenceLevel > 6)
							{
								progressFill = true;
							}
							else
							{
								KHAWUIHelper.setControlImage(spriteProgressBody, string.Empty);
								
								//START TMP HACK QA-37
								progressFill = false;
								_progressBar.stop();
								_progressBar.full = 1;
								_progressBar.passed = 0;
								//END TMP HACK QA-37
							}
                        }
						break;

					case 3:
						// Reinforcement movement: only the player's own army gets the narrow bar
						// and Cancel. An army arriving from another city keeps the wide layout and
						// names its home city.
						if (_army.HomeCityId == GameState.selfCityId)
						{
							SetProgressSmall();
							goCancelButton.SetActive(true);
						    KHAWUIHelper.setControlImage(spriteProgressBody, "viewport_progress_body"+_progressSize+"_blue");
						
							_name = string.Format(Localization.Get("PROGRESS_TEXT_MOVEMENT_REINFORCEMENT"),
							                      destCity.GetName()+string.Format(" ({0})", destCity.GetCoordString()));
						}
						else
						{
							goCancelButton.SetActive(false);
							KHAWUIHelper.setControlImage(spriteProgressBody, "viewport_progress_body"+_progressSize+"_blue");
						
							_name = string.Format(Localization.Get("PROGRESS_TEXT_MOVEMENT_DEFENCE"),
							                      homeCity.GetName()+string.Format(" ({0})", homeCity.GetCoordString()));
						}

						break;

                    case 5:
                        // Scouting: own scouts get Cancel; incoming scouts get a red body,
                        // optional Help, and the same intelligence thresholds as attacks for the
                        // title.
                        if (_army.HomeCityId == GameState.selfCityId)
                        {
                            SetProgressSmall();
							goCancelButton.SetActive(true);
							KHAWUIHelper.setControlImage(spriteProgressBody, "viewport_progress_body"+_progressSize+"_blue");
						
							_name = string.Format(Localization.Get("PROGRESS_TEXT_MOVEMENT_SCOUT"), destCity.GetName()+
								string.Format(" ({0})",
									destCity.GetCoordString())); 
                            
						}
                        else
                        {
							
							goCancelButton.SetActive(false);
							KHAWUIHelper.setControlImage(spriteProgressBody, "viewport_progress_body"+_progressSize+"_red");
	
							goHelpButton.SetActive(GameState.selfClanId > 0 && _army.NeedClanHelp == 0);

							if (goHelpButton.activeSelf)
							{
								SetProgressSmall();
							}
							
							if (intelligenceLevel > 8)
							{
								_name = string.Format(Localization.Get("PROGRESS_TEXT_MOVEMENT_SCOUT_FROM"),
									homeCity.GetName()+string.Format(" ({0})", homeCity.GetCoordString()));
							}
							else if (intelligenceLevel > 4)
							{
								_name = "??? "+ homeCity.GetName() +
									string.Format(" ({0})", homeCity.GetCoordString());
							}
							else
							{
								_name = "???";
							}
                        }
						break;

                    case 9:
                        // Dismantling: a started move with no finish. Here MoveStart acts as the
                        // end time, so the time runs over a fixed 1800 seconds. Example: MoveStart
                        // 600 seconds ahead gives passed = 1800 - 600 = 1200 and a countdown of
                        // 600.
                        if (_army.MoveStart > 0 && _army.MoveFinish < 1)
                        {
							SetProgressSmall();
							goAccelerateButton.SetActive(true);
							KHAWUIHelper.setControlImage(spriteProgressBody, "viewport_progress_body"+_progressSize+"_blue");
														
                            _name = Localization.Get("DISMANTLING_CAMP") + " (" + x + ":" + y + ")";
                            _timeFull = 1800;
                            _timePassed = (int)(1800 - (_army.MoveStart - GameState.currentServerTime));
                        }
                        else if (army.MoveStart < 1 && army.MoveFinish < 1)
                        {
							SetProgressSmall();
							KHAWUIHelper.setControlImage(spriteProgressBody, "viewport_progress_body"+_progressSize+"_blue");
							
							goDisbandButton.SetActive(true);
							
                            _name = Localization.Get("CAMP") + " "+Localization.Get("IN")+" (" + x + ":" + y + ")";

							//START TMP HACK QA-106
							progressFill = false;
							_progressBar.stop();
							_progressBar.full = 1;
							_progressBar.passed = 1;
							//END TMP HACK QA-106

						}
                        else
                        {
							// Any other camp state is a move toward the camp, which can be
							// cancelled.
							SetProgressSmall();
							goCancelButton.SetActive(true);
							KHAWUIHelper.setControlImage(spriteProgressBody, "viewport_progress_body"+_progressSize+"_blue");

                            _name = string.Format(Localization.Get("BASE_CAMP_TO"), ("("+x+":"+y+")"));
                        }
                        break;

					case 6:
						if (_army.HomeCityId == GameState.selfCityId)
						{
							// An own army that has finished moving, with no start time or no
							// destination city, is shown as stationed on a resource point. The
							// timing runs from MoveFinish to Aim1 and drives only the bar and the
							// progress label, not the countdown.
							if (_army.MoveFinish > 0 && (_army.MoveStart == 0 || _army.DestCityId == 0))
							{
								//START TMP HACK QA-106
								progressFill = false;
								//END TMP HACK QA-106
								
								_stationedCity = getCityById(army.StationedCityId);
								// The stationed city's Slot1 is the key into the static resource
								// points table; getProgressLabelText uses both the point and the
								// city.
								_resourcePoint = GameStateStatic.resourcePointsDict[_stationedCity.Slot1];

								SetProgressSmall();
								goWithdrawButton.SetActive(true);
								KHAWUIHelper.setControlImage(spriteProgressBody, "viewport_progress_body"+_progressSize+"_blue");

								_name = string.Format("{0} {1} {2} ({3})", Localization.Get("ARMY"), Localization.Get("IN"), _stationedCity.GetName(),
									_stationedCity.GetCoordString());
															
								// Example: MoveFinish 2000, Aim1 5600, server time 2900 gives full
								// 3600 and passed 900; the bar is started here because
								// progressFill is false.
								_timeFull = _army.Aim1 - _army.MoveFinish;
								_timePassed = (int)GameState.currentServerTime - _army.MoveFinish;

								_resourcePointCity = _stationedCity;
								
								_progressBar.full = _timeFull;
					            _progressBar.passed = _timePassed;
					            _progressBar.start();
					            
					            goProgressLabel.SetActive(true);
							}
							else
							{
								SetProgressSmall();
								goCancelButton.SetActive(true);
								KHAWUIHelper.setControlImage(spriteProgressBody, "viewport_progress_body"+_progressSize+"_blue");
								
								_name = string.Format(Localization.Get("FILED_PROGRESS"),
									                      destCity.GetName()+string.Format(" ({0})", destCity.GetCoordString()));
							}
						}
						else 
						{
							// Army of another player: the body is red and the title names the
							// destination city.
							KHAWUIHelper.setControlImage(spriteProgressBody, "viewport_progress_body"+_progressSize+"_red");

							_name = string.Format(Localization.Get("ENEMY_ATTACKS"),
								                      destCity.GetName()+string.Format(" ({0})", destCity.GetCoordString()));
						}

						break;
						
					// Return movement: no layout call, so the wide layout from ResetValues stays,
					// and no button is shown.
					case 4:
						KHAWUIHelper.setControlImage(spriteProgressBody, "viewport_progress_body"+_progressSize+"_blue");

						_name = string.Format(Localization.Get("COMEBACK_TO"), homeCity.Name + string.Format(" ({0})", homeCity.GetCoordString()));
						
						break;
						
				

					case 10: //DESTROY_MONSTER_CMD
						SetProgressSmall();
						goCancelButton.SetActive(true);
						KHAWUIHelper.setControlImage(spriteProgressBody, "viewport_progress_body"+_progressSize+"_blue");

                        _name = string.Format(Localization.Get("HIKE_TO_MONSTER"), ("("+x+":"+y+")"));

						break;

				}
			}
			
			// Shared timing for every branch that left progressFill true, using the default move
			// window or the values a branch replaced.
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



		/// <summary>
		/// Trade carriage card. cityId is the other end of the trip: the destination when the
		/// carriage last stood in the player's city, otherwise that last city.
		/// </summary>
		public ProgressCard SetTradeCarriage(TradeCarriage tradeCarriage)
        {
			_run = false;
            ResetValues();

			_tradeCarriage = tradeCarriage;
			
			int cityId = _tradeCarriage.LastCityId == GameState.selfCityId ?
					_tradeCarriage.DestCityId : _tradeCarriage.LastCityId;
			
			// Own carriage going out: yellow, with Cancel only when FromMarket is 0, and the
			// narrow bar only when Cancel is shown. Own carriage coming back: green and wide.
			// Another player's carriage heading to the player's city: yellow. Otherwise no title
			// or colour is set.
			if (_tradeCarriage.HomeCityId == GameState.selfCityId)
			{
				if (_tradeCarriage.DestCityId != GameState.selfCityId)
				{

					goCancelButton.SetActive(_tradeCarriage.FromMarket == 0);

					if (goCancelButton.activeSelf)
					{
						SetProgressSmall();
					}
					
					
					KHAWUIHelper.setControlImage(spriteProgressBody, "viewport_progress_body"+_progressSize+"_yellow");
					
					_name = Localization.Get("SENDING_RESOURCES")+" "+Localization.Get("IN")+" "+getCityById(cityId).Name;
				}
				else
				{
					KHAWUIHelper.setControlImage(spriteProgressBody, "viewport_progress_body"+_progressSize+"_green");
					
					_name = Localization.Get("COMEBACK_TRUCKS")+" "+Localization.Get("FROM")+" "+getCityById(cityId).Name;
				}
			}
			else
			{
				if (_tradeCarriage.DestCityId == GameState.selfCityId)
				{
					KHAWUIHelper.setControlImage(spriteProgressBody, "viewport_progress_body"+_progressSize+"_yellow");
					
					_name = Localization.Get("SENDING_RESOURCES")+" "+Localization.Get("FROM")+" "+getCityById(cityId).Name;
				}
			}
			
            goTimeLabel.SetActive(true);
			_timeFull = _tradeCarriage.MoveFinish - _tradeCarriage.MoveStart;
			_timePassed = (int) (GameState.currentServerTime - _tradeCarriage.MoveStart);
			
			_countDown.time = _timeFull - _timePassed;
			_progressBar.full = _timeFull;
			_progressBar.passed = _timePassed;

			_countDown.start();
			_progressBar.start();
			
			return this;
		}

		/// <summary>
		/// Clan attack card that counts down from CreateTime to StartTime, so the timer ends when
		/// the attack begins. No layout call is made, so the wide bar from ResetValues is used.
		/// </summary>
		public ProgressCard SetAllianceAttack(ClanAttack attack)
		{
			// The destination city is resolved before ResetValues; its name and coordinates form
			// the title.
			City destCity = getCityById(attack.DestCityId);
			
			_run = false;
			ResetValues();

			KHAWUIHelper.setControlImage(spriteProgressBody, "viewport_progress_body"+_progressSize+"_blue");

			_allianceAttack = attack;
			
			_name = string.Format(Localization.Get("PROGRESS_TEXT_MOVEMENT_ATTACK_2"), destCity.GetName() +
				string.Format(" ({0})", destCity.GetCoordString()));
		
			
            goTimeLabel.SetActive(true);
			_timeFull = _allianceAttack.StartTime - _allianceAttack.CreateTime;
			_timePassed = (int) (GameState.currentServerTime - _allianceAttack.CreateTime);
			
			_countDown.time = _timeFull - _timePassed;
			_progressBar.full = _timeFull;
			_progressBar.passed = _timePassed;

			_countDown.start();
			_progressBar.start();
			
			return this;
		}

		/// <summary>
		/// Stores the owning control and returns this card, so calls can be chained.
		/// </summary>
		public ProgressCard SetParentControl(Control control)
		{
			parentControl = control;
			
			return this;
		}

		/// <summary>
		/// Must run first in every Set method. It puts default models in all fields, so the click
		/// handlers' Id &gt; 0 checks match only the new item, hides all labels and buttons, and
		/// re-reads the bar and countdown components the Set methods then use. It ends on the wide
		/// layout.
		/// </summary>
		private void ResetValues()
		{
			_timeFull = 0;
            _timePassed = 0;
			
            _troopHire = Defaults.CityBuildingQueueProduction;
            _building = Defaults.CityQueueBuilding;
            _buildingDestroy = Defaults.CityQueueBuildingDestroy;
            _room         = Defaults.CityQueueRoom;
            _science      = Defaults.CityQueueScience;
            _troopUpgradeBuilding = Defaults.CityBuilding;
			_craftItem	= Defaults.HeroUserCraftQueue;
			_army		= Defaults.Army;
			_tradeCarriage = Defaults.TradeCarriage;
			_allianceAttack = Defaults.ClanAttack;
			 
			_resourcePoint = Defaults.ResourcePoints;
			_stationedCity = Defaults.City;
			_buildingRestore = Defaults.CityBuilding;

			// Starting with everything hidden means each Set method only shows the controls it
			// needs.
			goProgressLabel.SetActive(false);
            goTimeLabel.SetActive(false);
			goAccelerateButton.SetActive(false);
			goCancelButton.SetActive(false);
			goDisbandButton.SetActive(false);
			goWithdrawButton.SetActive(false);
			goHelpButton.SetActive(false);
			goFinishButton.SetActive(false);

		    _progressBar = goProgressBar.GetComponent<KHAWUIProgress>();
		    _countDown = goTimeLabel.GetComponent<KHAWUICountDown>();
			
			SetProgressBig();
        }

		/// <summary>
		/// Wide layout: bar 1032 and body 1024 wide, with the "_long" sprite suffix.
		/// </summary>
		private void SetProgressBig()
		{
			goProgressBar.GetComponent<UISprite>().width = 1032;
            spriteProgressBody.width = 1024;
			
            _progressSize = "_long";
		}
		
		/// <summary>
		/// Narrow layout used when a button takes space on the card: bar 716 and body 706 wide,
		/// with no sprite suffix.
		/// </summary>
		private void SetProgressSmall()
		{
			goProgressBar.GetComponent<UISprite>().width = 716;
			spriteProgressBody.width = 706;
			
            _progressSize = string.Empty;
		}
		
		/// <summary>
		/// Cuts the title to 30 characters and appends "...". A 40-character name becomes its first
		/// 30 characters plus "..." (33 in all), while a 30-character name is returned unchanged.
		/// </summary>
		private string getNameLabelText(ManagedLabel mLabel)
		{
			string name = _name;
			int labelLimit = 30;
			if (name.Length > labelLimit)
			{
				name = name.Substring(0, labelLimit);
				return string.Format("{0}...", name);
			}
			else
			{
				return name;
			}
		}
		
		/// <summary>
		/// Text for the progress label, shown only by the stationed-army branch of SetArmy. It
		/// reads "collected/total" from the resource point for the current army and city.
		/// </summary>
		private string getProgressLabelText(ManagedLabel mLabel)
		{
			if (_resourcePointCity.Id < 1)
			{
				return string.Empty;
			}
			
			float withdrawSpeed = _resourcePoint.getResourceCollectSpeed(GameState.selfUserId, false);
			
			// The total is computed first because the progress count is derived from it.
			int fullCount = _resourcePoint.getCollectFullCount(_army, _resourcePointCity);
			int progressCount = _resourcePoint.getCollectProgressCount(_army, fullCount);
			
			return string.Format("{0}/{1}", progressCount.getFormattedNumber(), fullCount.getFormattedNumber());
		}
		
		/// <summary>
		/// Clicking the card background opens the progress aggregator control.
		/// </summary>
		private bool cardBgButtonClick(GameObject go)
		{
			Controls.get<ui.Mobile.progress_agregator.ProgressAgregator>().ShowControl();
			return true;
		}
		
		/// <summary>
		/// Checks the stored models in a fixed order and opens acceleration for the first one with
		/// a positive Id, passing that queue's type code and the item Id. Armies qualify only with
		/// MissionType 9 or 4; others do nothing.
		/// </summary>
		private bool accelerateButtonClick(GameObject go)
		{
            if (_troopHire.Id > 0)
            {
                Controls.get<AccelerationControl>().SetParentControl(null).SetQueue(3, _troopHire.Id).ShowControl();
            }
			else if (_building.Id > 0)
			{
				Controls.get<AccelerationControl>().SetParentControl(null).SetQueue(1, _building.Id).ShowControl();
			}
            else if (_buildingRestore.Id > 0)
            {
                Controls.get<AccelerationControl>().SetParentControl(null).SetQueue(7, _buildingRestore.Id).ShowControl();
            }
            else if (_buildingDestroy.Id > 0)
            {
                Controls.get<AccelerationControl>().SetParentControl(null).SetQueue(6, _buildingDestroy.Id).ShowControl();
            }
			else if (_room.Id > 0)
			{
				Controls.get<AccelerationControl>().SetParentControl(null).SetQueue(5, _room.Id).ShowControl();
			}
			else if (_science.Id > 0)
			{
				Controls.get<AccelerationControl>().SetParentControl(null).SetQueue(2, _science.Id).ShowControl();
			}
			else if (_troopUpgradeBuilding.Id > 0)
			{
				Controls.get<AccelerationControl>().SetParentControl(null).SetQueue(12, _troopUpgradeBuilding.Id).ShowControl();
			}
			else if (_craftItem.Id > 0)
			{
				Controls.get<AccelerationControl>().SetParentControl(null).SetQueue(10, _craftItem.Id).ShowControl();
			}
			else if (_army.Id > 0)
			{
				if (_army.MissionType == 9)
				{
					Controls.get<AccelerationControl>().SetParentControl(null).SetQueue(11, _army.Id).ShowControl();
				}
				else if (_army.MissionType == 4)
				{
					Controls.get<AccelerationControl>().SetParentControl(null).SetQueue(4, _army.Id).ShowControl();
				}
			}
			return true;
		}

		/// <summary>
		/// Sends a finish request for the current building or science entry and returns that
		/// request's result; for any other card it returns false.
		/// </summary>
		private bool finishButtonClick(GameObject go)
		{
			if (_building.Id > 0)
			{
				return communication.action.Action_WRAPPER_BUILDING_FINISH.create(_building.Id);
			}
			else if (_science.Id > 0)
			{
				return communication.action.Action_WRAPPER_SCIENCE_FINISH.create(_science.Id);
			}
			
			return false;
		}
		
		/// <summary>
		/// Both cases open the premium item popup with item type 40 and the same text; the army Id
		/// or carriage Id is passed with a different final argument (2 for armies, 1 for
		/// carriages).
		/// </summary>
		private bool cancelButtonClick(GameObject go)
		{
			if (_army.Id > 0)
			{
				Controls.get<popups.BuyOrUsePremiumItemControl>().SetPremiumItemAndDescription(PremiumItemHelper.getPremiumItemByType(
						40), Localization.Get("FOR_CANCEL_ARMY_YOU_NEED"),
					_army.Id.ToString(), 2).ShowControl();
			}
			else if (_tradeCarriage.Id > 0)
			{
				Controls.get<popups.BuyOrUsePremiumItemControl>().SetPremiumItemAndDescription(PremiumItemHelper.getPremiumItemByType(
						40), Localization.Get("FOR_CANCEL_ARMY_YOU_NEED"),
					_tradeCarriage.Id.ToString(), 1).ShowControl();
			}
			return true;
		}
		
		/// <summary>
		/// Disband and Withdraw both send the same army return request for the current army.
		/// </summary>
		private bool disbandButtonClick(GameObject go)
		{
			if (_army.Id > 0)
			{
				communication.action.Action_WRAPPER_ARMY_RETURN.create(_army.Id);
			}
			return true;
		}
		
		private bool withdrawButtonClick(GameObject go)
		{
			if (_army.Id > 0)
			{
				communication.action.Action_WRAPPER_ARMY_RETURN.create(_army.Id);
			}
			return true;
		}
		
		/// <summary>
		/// Sends a clan help request with the army Id and the player's clan Id, only when both are
		/// set.
		/// </summary>
		private bool helpButtonClick(GameObject go)
		{
			if (_army.Id > 0 && GameState.selfClanId > 0)
			{
				communication.WrapperHelper.wrapperRequest(124, _army.Id.ToString(),  GameState.selfClanId.ToString());
			}
			return false;
		}
		

		
		
    }
}
