/*
 * Keeps four progress categories in step with game data: troop training, construction, army and
 * carriage movement, and research and crafting. ShowControl registers data-source subscriptions
 * that call the Update methods by name. Each Update method recounts its category into a newXCount
 * field, calls the virtual FillProgressCards with that category, stores the count as lastXCount
 * and refreshes the control. The update*Cards methods rebuild the ProgressElement lists from the
 * current city and GameState. updateArmyMovingCards first checks that every city an army, carriage
 * or clan attack refers to is loaded; if not, it requests the missing cities and sets a flag that
 * forces the next movement pass through.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using synelix.subscription;
using dalbelix.components;
using dalbelix.communication;
using dalbelix.communication.commands;
using dalbelix.data;
using dalbelix.data.model;

namespace dalbelix.ui.Mobile.progress_agregator {
	public class ProgressControl : Control {

		/// <summary>
		/// NONE is the default argument of FillProgressCards; the other values match the category
		/// card's constants.
		/// </summary>
		public const int PROGRESS_TYPE_NONE = 0;
		public const int PROGRESS_TYPE_TRAIN_TROOPS = 1;
		public const int PROGRESS_TYPE_CONSTRUCTION = 2;
		public const int PROGRESS_TYPE_ARMY_MOVEMENT = 3;
		public const int PROGRESS_TYPE_SCIENCES_AND_UPGRADES = 4;

	    public int _newIncomingAttackCount = 0;
	    public int _lastIncomingAttackCount = 0;

        public int _progressType = 0;

        public int newArmyCount = 0;
        public int newBuildingCount = 0;

        public int newArmyMovingCount = 0;
        public int currentArmyMovingCount = 0;
        /// <summary>
        /// Starts at -1 so the first UpdateMovements can never match a real count (0 or more) and
        /// always gets past the early return.
        /// </summary>
        public int lastArmyMovingCount = -1;

		/// <summary>
		/// Set when updateArmyMovingCards has to request unknown cities. It forces the next
		/// UpdateMovements past its early return, which then clears it.
		/// </summary>
		public bool _waitingForUpdate = false;

        public int newScienceCount = 0;

        public int lastArmyCount = 0;
        public int lastBuildingCount = 0;
        public int lastScienceCount = 0;

        /// <summary>
        /// Armies from the last completed card rebuild, keyed by Id, compared with the fresh list
        /// to detect changes.
        /// </summary>
        public Dictionary<int,Army> _currentArmies = new Dictionary<int, Army>();
		public List<Army> _allArmies = new List<Army>();
		public List<TradeCarriage> _allCarriages = new List<TradeCarriage>();
		public List<ClanAttack> _allClanAttacks = new List<ClanAttack>();

        public List<ProgressElement> _armyProductionCards = new List<ProgressElement>();
        public List<ProgressElement> _buildingProductionCards = new List<ProgressElement>();
        public List<ProgressElement> _armyMovingCards = new List<ProgressElement>();
        public List<ProgressElement> _scienceCards = new List<ProgressElement>();

        public ProgressAgregatorCategoryCard troopHireCategoryCard;
        public ProgressAgregatorCategoryCard buildingsCategoryCard;
        public ProgressAgregatorCategoryCard armyMovementsCategoryCard;
        public ProgressAgregatorCategoryCard sciencesCategoryCard;

        public ProgressControl () {
		}

		public override ControlType getType () {
			return ControlType.Interface;
		}

		public override void ShowControl () {
			_cityId = GameState.selfCityId;
			
			// Each subscription names its handler by string, so these strings must match the
			// public method names below. City and Concealment changes also go to UpdateArmies,
			// which gives a pending city request a pass that can finish the movement rebuild.
			DALBELIXHelper.AddSubsciption (this, DALBELIXDataSources.City, 0, "UpdateArmies");
            DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.Army, 0, "UpdateArmies");             
            DALBELIXHelper.AddSubsciption (this, DALBELIXDataSources.ClanAttack, 0, "UpdateArmies");
			DALBELIXHelper.AddSubsciption (this, DALBELIXDataSources.ClanAttackArmy, 0, "UpdateArmies");
			DALBELIXHelper.AddSubsciption (this, DALBELIXDataSources.TradeCarriage, 0, "UpdateCarriages");
			DALBELIXHelper.AddSubsciption (this, DALBELIXDataSources.Concealment, 0, "UpdateArmies");

			DALBELIXHelper.AddSubsciption (this, DALBELIXDataSources.HeroUserCraftQueue, 0, "UpdateScienceContent");
			DALBELIXHelper.AddSubsciption (this, DALBELIXDataSources.CityBuilding, 0, "UpdateScienceContent");

			DALBELIXHelper.AddSubsciption (this, DALBELIXDataSources.CityBuildingQueueProduction, 0, "UpdateArmyProductionContent");

			DALBELIXHelper.AddSubsciption (this, DALBELIXDataSources.CityQueueBuilding, 0, "UpdateBuildingQueueContent");
			DALBELIXHelper.AddSubsciption (this, DALBELIXDataSources.CityQueueBuildingDestroy, 0, "UpdateBuildingQueueContent");
			DALBELIXHelper.AddSubsciption (this, DALBELIXDataSources.CityQueueRoom, 0, "UpdateBuildingQueueContent");

			DALBELIXHelper.AddSubsciption (this, DALBELIXDataSources.CityQueueScience, 0, "UpdateScienceContent");

			base.ShowControl ();
		}

		/// <summary>
		/// Carriage updates pass updateAnyway, so they always refresh even when the army list and
		/// the total look unchanged.
		/// </summary>
		public void UpdateCarriages () {
			UpdateMovements (true);
		}

		public void UpdateArmies () {
			UpdateMovements ();
		}

		/// <summary>
		/// Movements are checked with updateAnyway false, so they may return early; the other three
		/// categories are always refilled.
		/// </summary>
		public void UpdateAllCategories () {
			UpdateMovements (false);
			UpdateScienceContent ();
			UpdateBuildingQueueContent ();
			UpdateArmyProductionContent ();
		}

        /// <summary>
        /// Empty here, so the Update methods only keep the counters and refresh the control unless
        /// a derived class overrides this method.
        /// </summary>
        public virtual void FillProgressCards(int updateOnlyType = 0)
        {

		}

		public void UpdateMovements (bool updateAnyway = false) {
            _allArmies = ArmyHelper.getAllArmyList();
			_allCarriages = ArmyHelper.getTradeCarriagesList ();
			_allClanAttacks = ArmyHelper.getAllianceAttackList ();

			// The total sums all three lists: 2 armies, 1 carriage and 0 clan attacks give 3.
			newArmyMovingCount = _allArmies.Count;
			newArmyMovingCount += _allCarriages.Count();
			newArmyMovingCount += _allClanAttacks.Count();

            bool armiesChanged = ArmyHelper.armiesListsDiffer (_currentArmies, _allArmies);

			// Work is skipped only when all four conditions hold: the army list is unchanged, no
			// city request is pending, the refresh is not forced, and the total equals the last
			// one. With 3 last time, 3 now and no army change, it returns here.
			if (!armiesChanged && !_waitingForUpdate && !updateAnyway && newArmyMovingCount == lastArmyMovingCount) {
				return;
			}

			_waitingForUpdate = false;

			// The fill runs before lastArmyMovingCount is updated, so during the fill the new and
			// last counts still differ when the total changed. The other Update methods use the
			// same order.
			FillProgressCards (ProgressControl.PROGRESS_TYPE_ARMY_MOVEMENT);

			if (lastArmyMovingCount != newArmyMovingCount) {
				lastArmyMovingCount = newArmyMovingCount;
			}

			// Counted from the same army list that was just used for the fill.
			_newIncomingAttackCount = ArmyHelper.getIncomingAttacksCount(_allArmies);
			
			UpdateControl ();
		}

		public void UpdateScienceContent () {
			newScienceCount = GameState.cityQueueSciencesList.Count;
			// Buildings with a positive ResearchId count as running research, alongside the
			// science queue and the hero craft queue.
			List<CityBuilding> researchingBuildings = getCity().buildingsValues ().Where (x => x.ResearchId > 0).ToList();

            if (researchingBuildings != null)
            {
                newScienceCount += researchingBuildings.Count;
            }
			newScienceCount += GameState.heroUserCraftQueuesList.Count;

			FillProgressCards (PROGRESS_TYPE_SCIENCES_AND_UPGRADES);

			if (lastScienceCount != newScienceCount) {
				lastScienceCount = newScienceCount;
			}

			UpdateControl ();
		}

		public void UpdateArmyProductionContent () {
            newArmyCount = getCity().productionTroops().Count;
			
			FillProgressCards (PROGRESS_TYPE_TRAIN_TROOPS);

			if (lastArmyCount != newArmyCount) {
				lastArmyCount = newArmyCount;
			}

			UpdateControl ();
		}

		public void UpdateBuildingQueueContent () {
            // Sums the same four sources that updateBuldingQueueCards turns into cards: buildings,
            // rooms, demolitions and restorations.
            newBuildingCount = getCity().productionBuildings().Count + getCity().destroyBuildings().Count + getCity().restoreBuildings().Count + getCity().productionRooms().Count;

			FillProgressCards (PROGRESS_TYPE_CONSTRUCTION);
			
			if (lastBuildingCount != newBuildingCount) {
				lastBuildingCount = newBuildingCount;
			}

			UpdateControl ();
		}

		public override void UpdateControl () {
			base.UpdateControl ();
		}

		public override void HideControl () {
			base.HideControl ();
		}

        /// <summary>
        /// Rebuilt from scratch on each call; Values is turned into a list with ToList before
        /// iterating.
        /// </summary>
        public void updateArmyProductionCards () {
			_armyProductionCards.Clear ();
            foreach (CityBuildingQueueProduction queue in getCity().productionTroops().Values.ToList())
            {
                _armyProductionCards.Add (new ProgressElement (queue));
            }
		}

		public void updateBuldingQueueCards () {
			_buildingProductionCards.Clear ();

            foreach (CityQueueBuilding cqb in getCity().productionBuildings().Values.ToList())
            {
                _buildingProductionCards.Add(new ProgressElement(cqb));
            }

            foreach (CityQueueRoom cqr in getCity().productionRooms().Values.ToList())
            {
				_buildingProductionCards.Add (new ProgressElement (cqr));
			}

            foreach (CityQueueBuildingDestroy cqd in getCity().destroyBuildings().Values.ToList())
            {
				_buildingProductionCards.Add (new ProgressElement (cqd));
			}

            foreach (CityBuilding cb in getCity().restoreBuildings())
            {
				_buildingProductionCards.Add (new ProgressElement (cb));
			}
		}

		public void updateArmyMovingCards () {
			_armyMovingCards.Clear ();

			// Collects ids of cities the cards refer to that are not loaded yet; a lookup whose Id
			// is below 1 counts as missing.
			List<int> cityIdsForUpdate = new List<int> ();
			foreach (Army army in _allArmies) {
				int cityId = 0;
				switch (army.MissionType) {
				case ArmyMissionType.Attack:
				case ArmyMissionType.Trade:
				case ArmyMissionType.Reinforcement:
				case ArmyMissionType.Pillage:
				case ArmyMissionType.LostVillage:
					// For an army from our city the other end is its destination; for an army
					// whose home is elsewhere, it is that home city.
					cityId = (army.HomeCityId == GameState.selfCityId) ? army.DestCityId : army.HomeCityId;
					break;
				case ArmyMissionType.Returning:
				case ArmyMissionType.ClanAttackReturning:
					cityId = army.DestCityId;
					break;
				case ArmyMissionType.Moving:
					// A move with a finish time but no start time or no destination resolves to
					// the city where the army is stationed; any other move resolves to its
					// destination.
					cityId = (army.MoveFinish > 0 && (army.MoveStart == 0 || army.DestCityId == 0)) ? army.StationedCityId : army.DestCityId;
					break;
				default:
					// Among the remaining mission types, only those ordered before Attack and sent
					// as scouts pick a city: the home city when the army is stationed in ours,
					// otherwise the stationed city.
					if (army.MissionType < ArmyMissionType.Attack && army.SendMissionType == ArmySendType.Scouts) {
						cityId = (army.StationedCityId == GameState.selfCityId) ? army.HomeCityId : army.StationedCityId;
					}
					break;
				}
				if (cityId != 0 && getCityById (cityId).Id < 1) {
					cityIdsForUpdate.Add (cityId);
				}
			}
			foreach (TradeCarriage carriage in _allCarriages) {
				int cityId = (carriage.LastCityId == GameState.selfCityId) ? carriage.DestCityId : carriage.LastCityId;
				if (getCityById (cityId).Id < 1) {
					cityIdsForUpdate.Add (cityId);
				}
			}
			foreach (ClanAttack attack in _allClanAttacks) {
				int cityId = attack.DestCityId;
				if (getCityById (cityId).Id < 1) {
					cityIdsForUpdate.Add (cityId);
				}
			}
			// Any missing city stops the rebuild here. The card list stays empty and
			// _currentArmies keeps the previous armies until a later UpdateMovements, which
			// _waitingForUpdate lets through.
			if (cityIdsForUpdate.Count > 0) {
				MyConn.GetData (DALBELIXDataSources.City, cityIdsForUpdate.ToArray ());
				_waitingForUpdate = true;
				return;
			}
			
            // _currentArmies is replaced only on a complete rebuild; Dictionary.Add throws if two
            // armies share an Id.
            _currentArmies.Clear();

			foreach (Army army in _allArmies) {
				_armyMovingCards.Add (new ProgressElement (army));
                _currentArmies.Add(army.Id, army);
            }
			foreach (TradeCarriage carriage in _allCarriages) {
				_armyMovingCards.Add (new ProgressElement (carriage));
			}
			foreach (ClanAttack attack in _allClanAttacks) {
				_armyMovingCards.Add (new ProgressElement (attack));
			}
		}

		public void updateScienceCards () {
			_scienceCards.Clear ();

			foreach (CityQueueScience queue in GameState.cityQueueSciencesList) {
				_scienceCards.Add (new ProgressElement (queue));
			}

			List<CityBuilding> researchingBuildings = getCity().buildingsValues ().Where (y => y.ResearchId > 0).ToList();

			if (researchingBuildings != null) {
				foreach (CityBuilding cb in researchingBuildings) {
					// Researching buildings are passed the HeroResearch element type explicitly,
					// unlike the queued sciences and crafts.
					_scienceCards.Add (new ProgressElement (cb, (int)ProgressElement.ProgressElementType.HeroResearch));
				}
			}

			foreach (HeroUserCraftQueue huq in GameState.heroUserCraftQueuesList) {
				_scienceCards.Add (new ProgressElement (huq));
			}
		}
	}
}
