/*
 * Runs the city-view progress strip: four tabs (troop training, construction, army movement,
 * research with upgrades and crafting), each with a count label and a notify badge, over one
 * slide-up panel of ProgressCard items. ShowControl registers data-source subscriptions, then runs
 * every Update method once. Each Update method recomputes its tab's count, refills the shared grid
 * only when that tab is the open one, and pings the badge tween when the count changes. Panel
 * slides run as coroutines that queue behind _isAnimatingInProcess. Army-movement drawing can
 * defer: it requests unloaded cities and sets _waitingForUpdate so a later UpdateMovements call
 * redraws.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using synelix.subscription;
using dalbelix.communication;
using dalbelix.components;
using dalbelix.controllers;
using dalbelix.data;
using dalbelix.data.model;
using dalbelix.quest;
using dalbelix.ui.building_info;
using dalbelix.ui.building_shop;
using dalbelix.ui.map;
using dalbelix.ui.popups;
using dalbelix.ui.progress;
using dalbelix.ui.science;
using dalbelix.ui.troop_shop;
using dalbelix.ui.troop_upgrade;
using UnityEngine;
using Object = UnityEngine.Object;

namespace dalbelix.ui.viewport
{
	/// <summary>
	/// Reports itself as a Viewport control and anchors to the bottom-left in UpdatePosition. All
	/// progress data is read from GameState, ArmyHelper and the current city on each refresh, not
	/// cached across refreshes.
	/// </summary>
	public class ViewPortProgress : Control
	{
		public override ControlType getType()
		{
			return ControlType.Viewport;
		}

		public override void ShowControl()
		{
			// Cached before the mode check because the early HideControl path calls clearGrid,
			// which dereferences _uiGrid.
			_uiGrid = goGrid.GetComponent<UIGrid>();
			// Outside Normal city mode the control hides at once and skips every subscription.
			if (GameController.CurrentCityMode != CityMode.Normal)
			{
				HideControl();
				return;
			}
			_cityId = GameState.selfCityId;
			// The last argument names the handler as a string matching the public Update methods
			// below, so keep them in step when renaming. City, army, clan-attack and concealment
			// changes go to UpdateArmies, but trade carriages go to UpdateCarriages, which forces
			// a movement redraw.
			DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.City, 0, "UpdateArmies");
			DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.Army, 0, "UpdateArmies");
			DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.ClanAttack, 0, "UpdateArmies");
			DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.ClanAttackArmy, 0, "UpdateArmies");
			DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.TradeCarriage, 0, "UpdateCarriages");
			DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.Concealment, 0, "UpdateArmies");
			DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.HeroUserCraftQueue, 0, "UpdateScienceContent");
			DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.CityBuilding, 0, "UpdateScienceContent");
			DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.CityBuildingQueueProduction, 0, "UpdateArmyProductionContent");
			DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.CityQueueBuilding, 0, "UpdateBuildingQueueContent");
			DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.CityQueueBuildingDestroy, 0, "UpdateBuildingQueueContent");
			DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.CityQueueRoom, 0, "UpdateBuildingQueueContent");
			DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.CityQueueScience, 0, "UpdateScienceContent");
			// Starts with the panel at its hidden y of -5 and the scroll bar at the top.
			goProgressPanel.transform.localPosition = new Vector3(goProgressPanel.transform.localPosition.x, -5f);
			goScrollBar.GetComponent<UISlider>().value = 0f;
			ResetState();
			// Seeds every count and badge once, so labels are correct before any data change
			// arrives.
			UpdateMovements();
			UpdateScienceContent();
			UpdateBuildingQueueContent();
			UpdateArmyProductionContent();
			_armyNotifyTweener = goArmyNotifyIcon.GetComponent<TweenPosition>();
			_armyMovingNotifyTweener = goArmyMovingNotifyIcon.GetComponent<TweenPosition>();
			_buildingNotifyTweener = goBuildingNotifyIcon.GetComponent<TweenPosition>();
			_scienceNotifyTweener = goScienceNotifyIcon.GetComponent<TweenPosition>();
			base.ShowControl();
		}

		/// <summary>
		/// Returns all four tabs to their unselected icon, hides the header, every empty-state
		/// label and the scroll area, and destroys the grid's cards. Each fill method starts here
		/// and re-enables only what its tab shows.
		/// </summary>
		private void ResetState()
		{
			goArmyNormalIcon.SetActive(true);
			goArmySelectedIcon.SetActive(false);
			goBuildingNormalIcon.SetActive(true);
			goBuildingSelectedIcon.SetActive(false);
			goArmyMovingNormalIcon.SetActive(true);
			goArmyMovingSelectedIcon.SetActive(false);
			goScienceNormalIcon.SetActive(true);
			goScienceSelectedIcon.SetActive(false);
			goProgressHeader.SetActive(false);
			goNoProgressArmy.SetActive(false);
			goNoProgressBuilding.SetActive(false);
			goNoProgressArmyMoving.SetActive(false);
			goNoProgressScience.SetActive(false);
			goScrollView.SetActive(false);
			goScrollBar.SetActive(false);
			clearGrid();
		}

		public void UpdateCarriages()
		{
			// updateAnyway makes carriage changes redraw even when the army list and the moving
			// count are unchanged.
			UpdateMovements(true);
		}

		public void UpdateArmies()
		{
			UpdateMovements();
		}

		/// <summary>
		/// Moving count is every army whose MoveFinish is at least 1, plus all carriages and clan
		/// attacks. Example: 3 armies with one at MoveFinish 0, 2 carriages and no attacks gives 3
		/// - 1 + 2 + 0 = 4.
		/// </summary>
		public void UpdateMovements(bool updateAnyway = false)
		{
			_allArmies = ArmyHelper.getAllArmyList();
			_allCarriages = ArmyHelper.getTradeCarriagesList();
			_allClanAttacks = ArmyHelper.getAllianceAttackList();
			newArmyMovingCount = _allArmies.Count;
			foreach (Army army in _allArmies)
			{
				if (army.MoveFinish < 1)
				{
					newArmyMovingCount--;
				}
			}
			newArmyMovingCount += _allCarriages.Count();
			newArmyMovingCount += _allClanAttacks.Count();
			// Compares the fresh army list with _currentArmies, the snapshot of what was last
			// drawn on the movement tab.
			bool armiesChanged = ArmyHelper.armiesListsDiffer(_currentArmies, _allArmies);
			// Skips all work when the armies, the count and the deferred flag are all unchanged
			// and no redraw is forced. Because lastArmyMovingCount starts at -1, the first call
			// never skips.
			if (!armiesChanged && !_waitingForUpdate && !updateAnyway && newArmyMovingCount == lastArmyMovingCount)
			{
				return;
			}
			_waitingForUpdate = false;
			// The grid is rebuilt only while the movement tab is showing; otherwise only the badge
			// and count change.
			if (_isProgressPanelOpened && _progressType == PROGRESS_TYPE_ARMY_MOVEMENT)
			{
				fillArmyMovingGrid(armiesChanged, updateAnyway);
			}
			goArmyMovingNotifyIcon.SetActive(newArmyMovingCount > 0);
			if (lastArmyMovingCount != newArmyMovingCount)
			{
				lastArmyMovingCount = newArmyMovingCount;
				KHAWUIHelper.AnimatePingPongTweenerOnce(_armyMovingNotifyTweener);
			}
			// Resets to the no-attack look (attack icon hidden, triangle green) before testing, so
			// the red state clears once incoming attacks reach zero.
			goArmyMovingAttackIcon.SetActive(false);
			spriteTriangle.color = KHAWUIHelper.SetColor(0f, 255f, 0f, 255f);
			List<int> cityIds = CityHelper.getCitiesListByUserId(GameState.selfUserId).
				Select(city => city.Id).ToList();
			_newIncomingAttackCount = ArmyHelper.getIncomingAttacksCount(_allArmies);
			if (_newIncomingAttackCount > 0)
			{
				goArmyMovingAttackIcon.SetActive(true);
				spriteTriangle.color = KHAWUIHelper.SetColor(255f, 0f, 0f, 255f);
			}
			_lastIncomingAttackCount = _newIncomingAttackCount;
			UpdateControl();
		}

		public void UpdateScienceContent()
		{
			// Research count is queued sciences, plus buildings with a ResearchId above 0, plus
			// hero craft queue entries. Example: 1 + 2 + 0 = 3, the same three sources
			// fillScienceQueueGrid lists.
			newScienceCount = GameState.cityQueueSciencesList.Count;
			List<CityBuilding> researchingBuildings = (from x in getCity().buildingsValues()
				where x.ResearchId > 0
				select x).ToList<CityBuilding>();
			if (researchingBuildings != null)
			{
				newScienceCount += researchingBuildings.Count;
			}
			newScienceCount += GameState.heroUserCraftQueuesList.Count;
			goScienceNotifyIcon.SetActive(newScienceCount > 0);
			if (_isProgressPanelOpened && _progressType == PROGRESS_TYPE_SCIENCES_AND_UPGRADES)
			{
				fillScienceQueueGrid();
			}
			if (lastScienceCount != newScienceCount)
			{
				lastScienceCount = newScienceCount;
				KHAWUIHelper.AnimatePingPongTweenerOnce(_scienceNotifyTweener);
			}
			UpdateControl();
		}

		public void UpdateArmyProductionContent()
		{
			// One card per entry in the city's troop production queue.
			newArmyCount = getCity().productionTroops().Count;
			if (_isProgressPanelOpened && _progressType == PROGRESS_TYPE_TRAIN_TROOPS)
			{
				fillArmyProductionGrid();
			}
			goArmyNotifyIcon.SetActive(newArmyCount > 0);
			if (lastArmyCount != newArmyCount)
			{
				lastArmyCount = newArmyCount;
				KHAWUIHelper.AnimatePingPongTweenerOnce(_armyNotifyTweener);
			}
			UpdateControl();
		}

		public void UpdateBuildingQueueContent()
		{
			// Sums building, demolition, restore and room queues, the four sources
			// fillBuldingQueueGrid lists.
			newBuildingCount = getCity().productionBuildings().Count +
				getCity().destroyBuildings().Count +
				getCity().restoreBuildings().Count +
				getCity().productionRooms().Count;
			// The badge stays hidden until the tutorial is finished, but the count and the ping
			// tween still update.
			goBuildingNotifyIcon.SetActive(newBuildingCount > 0 && QuestHelper.isTutorialFinished());
			if (_isProgressPanelOpened && _progressType == PROGRESS_TYPE_CONSTRUCTION)
			{
				fillBuldingQueueGrid();
			}
			if (lastBuildingCount != newBuildingCount)
			{
				lastBuildingCount = newBuildingCount;
				KHAWUIHelper.AnimatePingPongTweenerOnce(_buildingNotifyTweener);
			}
			UpdateControl();
		}

		public override void UpdateControl()
		{
			// Marks the control changed and re-anchors it before the base update.
			SetControlChanged();
			UpdatePosition();
			base.UpdateControl();
		}

		/// <summary>
		/// Emptying _currentArmies makes the next armiesListsDiffer call report a change. Only the
		/// opened flag is reset here; the panel transform is put back at -5 in ShowControl.
		/// </summary>
		public override void HideControl()
		{
			_currentArmies.Clear();
			clearGrid();
			_isProgressPanelOpened = false;
			base.HideControl();
		}

		/// <summary>
		/// Used by the selected-icon clicks, so clicking the active tab closes the panel.
		/// </summary>
		public void HidePanel()
		{
			if (_isProgressPanelOpened)
			{
				StartCoroutine(HideProgressPanel());
			}
		}

		/// <summary>
		/// Card filling shared by every fill method: hideInactive is off while filling so
		/// GetChildList also counts hidden cards, each index reuses the child there or creates one
		/// via goGrid.get, and surplus children are hidden.
		/// </summary>
		private void fillArmyProductionGrid()
		{
			ResetState();
			goProgressHeader.SetActive(true);
			goArmyNormalIcon.SetActive(false);
			goArmySelectedIcon.SetActive(true);
			if (newArmyCount > 0)
			{
				goScrollView.SetActive(true);
				goScrollBar.SetActive(true);
				goScrollBar.GetComponent<UISlider>().value = 0f;
				_uiGrid.hideInactive = false;
				int cardIndex = 0;
				foreach (CityBuildingQueueProduction cityBuildingQueueProduction in getCity().productionTroops().Values)
				{
					if (cardIndex < _uiGrid.GetChildList().Count)
					{
						_uiGrid.GetChild(cardIndex).GetComponent<ProgressCard>().
							SetTroopHire(cityBuildingQueueProduction).ShowControl();
					}
					else
					{
						goGrid.get<ProgressCard>().SetParentControl(this).
							SetTroopHire(cityBuildingQueueProduction).ShowControl();
					}
					cardIndex++;
				}
				for (int i = cardIndex; i < _uiGrid.GetChildList().Count; i++)
				{
					_uiGrid.GetChild(i).GetComponent<ProgressCard>().HideControl();
				}
				// Turned back on before Reposition so hidden surplus cards take no slot in the
				// layout.
				_uiGrid.hideInactive = true;
				_uiGrid.Reposition();
				return;
			}
			goNoProgressArmy.SetActive(true);
		}

		/// <summary>
		/// One running index spans four sources, in order: buildings under construction, rooms,
		/// demolitions, restores.
		/// </summary>
		private void fillBuldingQueueGrid()
		{
			ResetState();
			goProgressHeader.SetActive(true);
			goBuildingNormalIcon.SetActive(false);
			goBuildingSelectedIcon.SetActive(true);
			if (newBuildingCount > 0)
			{
				goScrollView.SetActive(true);
				goScrollBar.SetActive(true);
				goScrollBar.GetComponent<UISlider>().value = 0f;
				_uiGrid.hideInactive = false;
				int cardIndex = 0;
				foreach (CityQueueBuilding cityQueueBuilding in getCity().productionBuildings().Values)
				{
					if (cardIndex < _uiGrid.GetChildList().Count)
					{
						_uiGrid.GetChild(cardIndex).GetComponent<ProgressCard>().
							SetBuilding(cityQueueBuilding).ShowControl();
					}
					else
					{
						goGrid.get<ProgressCard>().SetParentControl(this).
							SetBuilding(cityQueueBuilding).ShowControl();
					}
					cardIndex++;
				}
				foreach (CityQueueRoom cityQueueRoom in getCity().productionRooms().Values)
				{
					if (cardIndex < _uiGrid.GetChildList().Count)
					{
						_uiGrid.GetChild(cardIndex).GetComponent<ProgressCard>().
							SetRoom(cityQueueRoom).ShowControl();
					}
					else
					{
						goGrid.get<ProgressCard>().SetParentControl(this).
							SetRoom(cityQueueRoom).ShowControl();
					}
					cardIndex++;
				}
				foreach (CityQueueBuildingDestroy cityQueueBuildingDestroy in getCity().destroyBuildings().Values)
				{
					if (cardIndex < _uiGrid.GetChildList().Count)
					{
						// SetBuildingDestroy may return null, in which case the card is not shown,
						// yet cardIndex still advances, so that slot is not taken by the next
						// entry.
						ProgressCard destroyCard = _uiGrid.GetChild(cardIndex).GetComponent<ProgressCard>().
							SetBuildingDestroy(cityQueueBuildingDestroy);
						if (destroyCard != null)
						{
							destroyCard.ShowControl();
						}
					}
					else
					{
						ProgressCard destroyCard = goGrid.get<ProgressCard>().SetParentControl(this).
							SetBuildingDestroy(cityQueueBuildingDestroy);
						if (destroyCard != null)
						{
							destroyCard.ShowControl();
						}
					}
					cardIndex++;
				}
				foreach (CityBuilding cityBuilding in getCity().restoreBuildings())
				{
					if (cardIndex < _uiGrid.GetChildList().Count)
					{
						_uiGrid.GetChild(cardIndex).GetComponent<ProgressCard>().
							SetBuildingRestore(cityBuilding).ShowControl();
					}
					else
					{
						goGrid.get<ProgressCard>().SetParentControl(this).
							SetBuildingRestore(cityBuilding).ShowControl();
					}
					cardIndex++;
				}
				// Children past the last used index are left over from earlier fills and are
				// hidden, not destroyed.
				for (int i = cardIndex; i < _uiGrid.GetChildList().Count; i++)
				{
					_uiGrid.GetChild(i).GetComponent<ProgressCard>().HideControl();
				}
				_uiGrid.hideInactive = true;
				_uiGrid.Reposition();
				return;
			}
			goNoProgressBuilding.SetActive(true);
		}

		/// <summary>
		/// Two passes. The first collects every city a card will need; if any is not loaded, it
		/// requests them all and returns with only the header shown. The City subscription then
		/// calls UpdateArmies, and _waitingForUpdate lets that call past the no-change check to
		/// draw.
		/// </summary>
		private void fillArmyMovingGrid(bool needUpdateArmies, bool updateAnyway = false)
		{
			ResetState();
			goProgressHeader.SetActive(true);
			goArmyMovingNormalIcon.SetActive(false);
			goArmyMovingSelectedIcon.SetActive(true);
			// Empty state is shown only when all three movement lists are empty.
			if (_allArmies.Count > 0 || _allCarriages.Count > 0 || _allClanAttacks.Count > 0)
			{
				goScrollView.SetActive(true);
				goScrollBar.SetActive(true);
				goScrollBar.GetComponent<UISlider>().value = 0f;
				_uiGrid.hideInactive = false;
				List<int> missingCityIds = new List<int>();
				using (List<Army>.Enumerator enumerator = _allArmies.GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						Army army = enumerator.Current;
						int neededCityId = 0;
						// Picks which city a card will need loaded for each mission type. Types 4,
						// 7 and 9 need none, so neededCityId stays 0 and they are skipped.
						switch (army.MissionType)
						{
						case 1:
						case 2:
						case 3:
						case 8:
						case 11:
							// Picks whichever end is not the player's own city. Example:
							// HomeCityId 12 with own city 7 gives 12; HomeCityId 7 gives
							// DestCityId.
							neededCityId = ((army.HomeCityId != GameState.selfCityId) ? army.HomeCityId : army.DestCityId);
							break;
						case 4:
						case 7:
						case 9:
							break;
						case 5:
						case 10:
							neededCityId = army.DestCityId;
							break;
						case 6:
							// Uses the stationed city when MoveFinish is set but MoveStart or
							// DestCityId is 0; otherwise the destination.
							neededCityId = ((army.MoveFinish > 0 && (army.MoveStart == 0 || army.DestCityId == 0)) ? army.StationedCityId : army.DestCityId);
							break;
						default:
							// Only mission types below 1 with a SendMissionType of 3 need a city:
							// the stationed one if foreign, else home.
							if (army.MissionType < 1 && army.SendMissionType == 3)
							{
								neededCityId = ((army.StationedCityId != GameState.selfCityId) ? army.StationedCityId : army.HomeCityId);
							}
							break;
						}
						if (neededCityId != 0)
						{
							// An Id below 1 from getCityById is treated as a city not yet loaded.
							if (getCityById(neededCityId).Id < 1)
							{
								missingCityIds.Add(neededCityId);
							}
						}
					}
				}
				using (IEnumerator<TradeCarriage> enumerator2 = _allCarriages.GetEnumerator())
				{
					while (enumerator2.MoveNext())
					{
						TradeCarriage tradeCarriage = enumerator2.Current;
						// Same own-city test as armies: the carriage's last city unless that is
						// the player's own, then its destination.
						int carriageCityId = (tradeCarriage.LastCityId != GameState.selfCityId) ? tradeCarriage.LastCityId : tradeCarriage.DestCityId;
						if (getCityById(carriageCityId).Id < 1)
						{
							missingCityIds.Add(carriageCityId);
						}
					}
				}
				using (IEnumerator<ClanAttack> enumerator3 = _allClanAttacks.GetEnumerator())
				{
					while (enumerator3.MoveNext())
					{
						ClanAttack clanAttack = enumerator3.Current;
						int attackCityId = clanAttack.DestCityId;
						if (getCityById(attackCityId).Id < 1)
						{
							missingCityIds.Add(attackCityId);
						}
					}
				}
				// Ids are sent as collected, so a city needed by several cards appears more than
				// once in the request.
				if (missingCityIds.Count > 0)
				{
					MyConn.GetData(DALBELIXDataSources.City, missingCityIds.ToArray());
					_waitingForUpdate = true;
					return;
				}
				int cardIndex = 0;
				// Rebuilt only once every needed city is known, so the next armiesListsDiffer
				// call compares against exactly what is on screen.
				_currentArmies.Clear();
				// Armies, then carriages, then clan attacks share one index into the grid.
				foreach (Army army2 in _allArmies)
				{
					if (cardIndex < _uiGrid.GetChildList().Count)
					{
						_uiGrid.GetChild(cardIndex).GetComponent<ProgressCard>().SetArmy(army2).ShowControl();
					}
					else
					{
						goGrid.get<ProgressCard>().SetParentControl(this).SetArmy(army2).ShowControl();
					}
					// Dictionary.Add throws on a repeated key, so army Ids in _allArmies must be
					// unique.
					_currentArmies.Add(army2.Id, army2);
					cardIndex++;
				}
				foreach (TradeCarriage tradeCarriage2 in _allCarriages)
				{
					if (cardIndex < _uiGrid.GetChildList().Count)
					{
						_uiGrid.GetChild(cardIndex).GetComponent<ProgressCard>().SetTradeCarriage(tradeCarriage2).ShowControl();
					}
					else
					{
						goGrid.get<ProgressCard>().SetParentControl(this).SetTradeCarriage(tradeCarriage2).ShowControl();
					}
					cardIndex++;
				}
				foreach (ClanAttack clanAttack2 in _allClanAttacks)
				{
					if (cardIndex < _uiGrid.GetChildList().Count)
					{
						_uiGrid.GetChild(cardIndex).GetComponent<ProgressCard>().SetAllianceAttack(clanAttack2).ShowControl();
					}
					else
					{
						goGrid.get<ProgressCard>().SetParentControl(this).SetAllianceAttack(clanAttack2).ShowControl();
					}
					cardIndex++;
				}
				for (int i = cardIndex; i < _uiGrid.GetChildList().Count; i++)
				{
					_uiGrid.GetChild(i).GetComponent<ProgressCard>().HideControl();
				}
				// Shows the empty label only when the grid has no children at all.
				if (_uiGrid.GetChildList().Count < 1)
				{
					goNoProgressArmyMoving.SetActive(true);
				}
				_uiGrid.hideInactive = true;
				_uiGrid.Reposition();
				return;
			}
			goNoProgressArmyMoving.SetActive(true);
		}

		/// <summary>
		/// Order is queued sciences, then buildings with a ResearchId above 0 as troop-upgrade
		/// cards, then hero craft queue entries, all on one index.
		/// </summary>
		private void fillScienceQueueGrid()
		{
			ResetState();
			goProgressHeader.SetActive(true);
			goProgressHeader.SetActive(true);
			goScienceNormalIcon.SetActive(false);
			goScienceSelectedIcon.SetActive(true);
			if (newScienceCount > 0)
			{
				goScrollView.SetActive(true);
				goScrollBar.SetActive(true);
				goScrollBar.GetComponent<UISlider>().value = 0f;
				_uiGrid.hideInactive = false;
				int cardIndex = 0;
				foreach (CityQueueScience cityQueueScience in GameState.cityQueueSciencesList)
				{
					if (cardIndex < _uiGrid.GetChildList().Count)
					{
						_uiGrid.GetChild(cardIndex).GetComponent<ProgressCard>().
							SetScience(cityQueueScience).ShowControl();
					}
					else
					{
						goGrid.get<ProgressCard>().SetParentControl(this).
							SetScience(cityQueueScience).ShowControl();
					}
					cardIndex++;
				}
				List<CityBuilding> researchingBuildings = (from y in getCity().buildingsValues()
					where y.ResearchId > 0
					select y).ToList<CityBuilding>();
				if (researchingBuildings != null)
				{
					foreach (CityBuilding cityBuilding in researchingBuildings)
					{
						if (cardIndex < _uiGrid.GetChildList().Count)
						{
							_uiGrid.GetChild(cardIndex).GetComponent<ProgressCard>().
								SetTroopUpgrade(cityBuilding).ShowControl();
						}
						else
						{
							goGrid.get<ProgressCard>().SetParentControl(this).
								SetTroopUpgrade(cityBuilding).ShowControl();
						}
						cardIndex++;
					}
				}
				foreach (HeroUserCraftQueue heroUserCraftQueue in GameState.heroUserCraftQueuesList)
				{
					if (cardIndex < _uiGrid.GetChildList().Count)
					{
						_uiGrid.GetChild(cardIndex).GetComponent<ProgressCard>().
							SetCraftItem(heroUserCraftQueue).ShowControl();
					}
					else
					{
						goGrid.get<ProgressCard>().SetParentControl(this).
							SetCraftItem(heroUserCraftQueue).ShowControl();
					}
					cardIndex++;
				}
				for (int i = cardIndex; i < _uiGrid.GetChildList().Count; i++)
				{
					_uiGrid.GetChild(i).GetComponent<ProgressCard>().HideControl();
				}
				_uiGrid.hideInactive = true;
				_uiGrid.Reposition();
				return;
			}
			goNoProgressScience.SetActive(true);
		}

		private bool buildingNormalIconClick(GameObject go)
		{
			// Clicks during a slide are refused with false, so the tab and panel state cannot
			// change mid-animation.
			if (_isAnimatingInProcess)
			{
				return false;
			}
			// Set before opening so getHeaderLabelText shows this tab's title while the panel
			// slides up.
			_progressType = PROGRESS_TYPE_CONSTRUCTION;
			if (!_isProgressPanelOpened && !_isAnimatingInProcess)
			{
				StartCoroutine(OpenProgressPanel());
			}
			else
			{
				goProgressHeader.SetActive(true);
			}
			// The grid is filled at once; the slide coroutine does not touch the grid, so cards
			// appear as the panel rises.
			fillBuldingQueueGrid();
			return true;
		}

		private bool armyNormalIconClick(GameObject go)
		{
			if (_isAnimatingInProcess)
			{
				return false;
			}
			_progressType = PROGRESS_TYPE_TRAIN_TROOPS;
			if (!_isProgressPanelOpened && !_isAnimatingInProcess)
			{
				StartCoroutine(OpenProgressPanel());
			}
			else
			{
				goProgressHeader.SetActive(true);
			}
			fillArmyProductionGrid();
			return true;
		}

		private bool armyMovingNormalIconClick(GameObject go)
		{
			if (_isAnimatingInProcess)
			{
				return false;
			}
			_progressType = PROGRESS_TYPE_ARMY_MOVEMENT;
			if (!_isProgressPanelOpened)
			{
				StartCoroutine(OpenProgressPanel());
			}
			else
			{
				goProgressHeader.SetActive(true);
			}
			// Both flags true, and the lists used are those from the last UpdateMovements call.
			fillArmyMovingGrid(true, true);
			return true;
		}

		private bool armyMovingAttackIconClick(GameObject go)
		{
			if (_isAnimatingInProcess)
			{
				return false;
			}
			// The attack warning icon opens the same movement tab as the normal movement icon.
			_progressType = PROGRESS_TYPE_ARMY_MOVEMENT;
			if (!_isProgressPanelOpened)
			{
				StartCoroutine(OpenProgressPanel());
			}
			else
			{
				goProgressHeader.SetActive(true);
			}
			fillArmyMovingGrid(true, true);
			return true;
		}

		private bool scienceNormalIconClick(GameObject go)
		{
			if (_isAnimatingInProcess)
			{
				return false;
			}
			_progressType = PROGRESS_TYPE_SCIENCES_AND_UPGRADES;
			// Filled before the slide starts; OpenProgressPanel only moves the panel and shows the
			// header, so this order gives the same result as the other tabs.
			fillScienceQueueGrid();
			if (!_isProgressPanelOpened)
			{
				StartCoroutine(OpenProgressPanel());
			}
			else
			{
				goProgressHeader.SetActive(true);
			}
			return true;
		}

		private bool progressHideButtonClick(GameObject go)
		{
			if (_isProgressPanelOpened)
			{
				StartCoroutine(HideProgressPanel());
			}
			// Cleared at once, even though HideProgressPanel clears again once any running slide
			// ends.
			ResetState();
			return true;
		}

		private bool hireButtonClick(GameObject go)
		{
			// Opens the troop shop with no parent control, then closes the panel.
			Controls.get<TroopShopControl>().
				SetParentControl(null).
				ShowControl();
			if (_isProgressPanelOpened)
			{
				StartCoroutine(HideProgressPanel());
			}
			ResetState();
			return true;
		}

		private bool buildButtonClick(GameObject go)
		{
			// From the map, stacked controls are closed, the own city is shown in Normal mode, and
			// the building shop is queued to appear after the switch; the panel is only hidden in
			// the in-city branch.
			if (GameController.CurrentMode == GameMode.Map)
			{
				ControlManager.HideAllVisibleStackControls();
				GameController.ShowCity(GameState.selfCityId, CityMode.Normal);
				Controls.get<SwitchStateControl>().
					SetControlToShow(Controls.get<BuildingShopControl>());
			}
			else
			{
				Controls.get<BuildingShopControl>().ShowControl();
				if (_isProgressPanelOpened)
				{
					StartCoroutine(HideProgressPanel());
				}
			}
			ResetState();
			return true;
		}

		private bool upgradeTroopsButtonClick(GameObject go)
		{
			// An Id above 0 means the city has that building; otherwise a one-button assistant
			// message is shown. The panel closes either way.
			if (getCity().getCityBuildingByType(CommonConstants.BuildingType.WAR_ACADEMY).Id > 0)
			{
				Controls.get<TroopUpgradeControl>().
					SetParentControl(null).
					ShowControl();
			}
			else
			{
				Controls.get<AssistantSmallControl>().
					Set(1, Localization.Get("NEED_BUILD_WAR_ACADEMY"), Localization.Get("OK")).
					ShowControl();
			}
			if (_isProgressPanelOpened)
			{
				StartCoroutine(HideProgressPanel());
			}
			return true;
		}

		private bool scienceButtonClick(GameObject go)
		{
			if (getCity().getCityBuildingByType(CommonConstants.BuildingType.UNIVERSITY).Id > 0)
			{
				Controls.get<ScienceControl>().ShowControl();
			}
			else
			{
				Controls.get<AssistantSmallControl>().
					Set(1, Localization.Get("UNIVERSICY_REQUIRED"), Localization.Get("OK")).
					ShowControl();
			}
			if (_isProgressPanelOpened)
			{
				StartCoroutine(HideProgressPanel());
			}
			return true;
		}

		private bool createItemsButtonClick(GameObject go)
		{
			// The building found here is passed straight to BuildingInfoControl when present.
			CityBuilding cityBuildingByType = getCity().getCityBuildingByType(CommonConstants.BuildingType.BLACKSMITH);
			if (cityBuildingByType.Id > 0)
			{
				Controls.get<BuildingInfoControl>().
					SetParentControl(null).
					SetBuilding(cityBuildingByType, 2).
					ShowControl();
			}
			else
			{
				Controls.get<AssistantSmallControl>().
					Set(1, Localization.Get("WAR_FABRIC_REQUIRED"), Localization.Get("OK")).
					ShowControl();
			}
			if (_isProgressPanelOpened)
			{
				StartCoroutine(HideProgressPanel());
			}
			return true;
		}

		private bool armySelectedIconClick(GameObject go)
		{
			HidePanel();
			return true;
		}

		private bool buildingSelectedIconClick(GameObject go)
		{
			HidePanel();
			return true;
		}

		private bool armyMovingSelectedIconClick(GameObject go)
		{
			HidePanel();
			return true;
		}

		private bool scienceSelectedIconClick(GameObject go)
		{
			HidePanel();
			return true;
		}

		/// <summary>
		/// Reads _progressType, so the header follows whichever tab was clicked last; type 0,
		/// before any click, gives null.
		/// </summary>
		private string getHeaderLabelText(ManagedLabel mLabel)
		{
			switch (_progressType)
			{
			case PROGRESS_TYPE_TRAIN_TROOPS:
				return Localization.Get("TRAIN_TROOPS");
			case PROGRESS_TYPE_CONSTRUCTION:
				return Localization.Get("CONSTRUCTION");
			case PROGRESS_TYPE_ARMY_MOVEMENT:
				return Localization.Get("ARMY_MOVEMENT");
			case PROGRESS_TYPE_SCIENCES_AND_UPGRADES:
				return Localization.Get("SCIENCES_AND_UPGRADES");
			}
			return null;
		}

		private string getArmyCountLabelText(ManagedLabel mLabel)
		{
			// Shows the count from the last UpdateArmyProductionContent call; the label parameter
			// is not used.
			return newArmyCount.ToString();
		}

		private string getBuildingCountLabelText(ManagedLabel mLabel)
		{
			return newBuildingCount.ToString();
		}

		private string getArmyMovingCountLabelText(ManagedLabel mLabel)
		{
			return newArmyMovingCount.ToString();
		}

		private string getScienceCountLabelText(ManagedLabel mLabel)
		{
			return newScienceCount.ToString();
		}

		/// <summary>
		/// Waits for any running slide, then marks the panel opened before moving it, so Update
		/// calls redraw the open tab during the slide. Translate steps 0.06 world units per frame
		/// while the loop tests local y, so the frame count depends on the hierarchy's scale; the
		/// last step snaps to exactly 453.
		/// </summary>
		private IEnumerator OpenProgressPanel()
		{
			while (_isAnimatingInProcess)
			{
				yield return true;
			}
			_isAnimatingInProcess = true;
			goProgressHeader.SetActive(true);
			_isProgressPanelOpened = true;
			while (goProgressPanel.transform.localPosition.y < 453f)
			{
				goProgressPanel.transform.Translate(0f, 0.06f, 0f);
				yield return new WaitForEndOfFrame();
			}
			goProgressPanel.transform.
				localPosition = new Vector3(goProgressPanel.
				transform.
				localPosition.x, 453f);
			_isAnimatingInProcess = false;
			yield break;
		}

		/// <summary>
		/// State is cleared and the opened flag dropped before sliding, so no Update call refills
		/// the grid while the panel moves down to -5.
		/// </summary>
		private IEnumerator HideProgressPanel()
		{
			while (_isAnimatingInProcess)
			{
				yield return true;
			}
			_isAnimatingInProcess = true;
			ResetState();
			_currentArmies.Clear();
			_isProgressPanelOpened = false;
			while (goProgressPanel.transform.localPosition.y > -5f)
			{
				goProgressPanel.transform.Translate(0f, -0.06f, 0f);
				yield return new WaitForEndOfFrame();
			}
			goProgressPanel.transform.
				localPosition = new Vector3(goProgressPanel.
				transform.
				localPosition.x, -5f);
			_isAnimatingInProcess = false;
			yield break;
		}

		private void clearGrid()
		{
			UIGrid uigrid = _uiGrid;
			uigrid.hideInactive = false;
			// hideInactive is off so hidden cards are also collected; each child Control is hidden
			// and removed before the grid list is cleared.
			foreach (Transform transform in uigrid.GetChildList())
			{
				Control component = transform.GetComponent<Control>();
				if (component != null)
				{
					component.HideControl();
					component.RemoveControl();
				}
			}
			uigrid.hideInactive = true;
			uigrid.clear();
		}

		public override void UpdatePosition()
		{
			// Anchors the control to the bottom-left of the screen before the base positioning
			// runs.
			MoveToBottom(0f, 860);
			MoveToLeft(0f, 0);
			base.UpdatePosition();
		}

		/// <summary>
		/// Green while no incoming attacks are counted, red otherwise.
		/// </summary>
		[SerializeField]
		private UISprite spriteTriangle;

		[SerializeField]
		private GameObject goProgressPanel;

		[SerializeField]
		private GameObject goProgressHeader;

		[SerializeField]
		private GameObject goNoProgressArmy;

		[SerializeField]
		private GameObject goNoProgressBuilding;

		[SerializeField]
		private GameObject goNoProgressArmyMoving;

		[SerializeField]
		private GameObject goNoProgressScience;

		[SerializeField]
		private GameObject goScrollView;

		[SerializeField]
		private GameObject goGrid;

		[SerializeField]
		private GameObject goScrollBar;

		[SerializeField]
		private GameObject goButtonPanel;

		[SerializeField]
		private GameObject goArmyNormalIcon;

		[SerializeField]
		private GameObject goArmySelectedIcon;

		[SerializeField]
		private GameObject goArmyNotifyIcon;

		[SerializeField]
		private GameObject goBuildingNormalIcon;

		[SerializeField]
		private GameObject goBuildingSelectedIcon;

		[SerializeField]
		private GameObject goBuildingNotifyIcon;

		[SerializeField]
		private GameObject goArmyMovingNormalIcon;

		[SerializeField]
		private GameObject goArmyMovingSelectedIcon;

		[SerializeField]
		private GameObject goArmyMovingAttackIcon;

		[SerializeField]
		private GameObject goArmyMovingNotifyIcon;

		[SerializeField]
		private GameObject goScienceNormalIcon;

		[SerializeField]
		private GameObject goScienceSelectedIcon;

		[SerializeField]
		private GameObject goScienceNotifyIcon;

		/// <summary>
		/// Values of _progressType, one per tab; 0 means no tab chosen yet.
		/// </summary>
		private const int PROGRESS_TYPE_TRAIN_TROOPS = 1;

		private const int PROGRESS_TYPE_CONSTRUCTION = 2;

		private const int PROGRESS_TYPE_ARMY_MOVEMENT = 3;

		private const int PROGRESS_TYPE_SCIENCES_AND_UPGRADES = 4;

		/// <summary>
		/// Same values as the 453 and -5 literals used by the slide coroutines and ShowControl.
		/// </summary>
		private const int progressOpenedPosY = 453;

		private const int progressHidedPosY = -5;

		/// <summary>
		/// True from the start of opening until the start of hiding; gates grid refreshes and
		/// chooses between sliding and just showing the header.
		/// </summary>
		public bool _isProgressPanelOpened;

		/// <summary>
		/// Set only by the slide coroutines; both coroutines and every tab click wait on or refuse
		/// while it is true.
		/// </summary>
		public bool _isAnimatingInProcess;

		private int _newIncomingAttackCount;

		private int _lastIncomingAttackCount;

		/// <summary>
		/// Set when city data was requested for movement cards; forces the next UpdateMovements
		/// call to redraw.
		/// </summary>
		private bool _waitingForUpdate;

		private int _progressType;

		private int newArmyCount;

		private int newBuildingCount;

		private int newArmyMovingCount;

		private int newScienceCount;

		private int lastArmyCount;

		private int lastBuildingCount;

		/// <summary>
		/// Starts at -1 so the first movement update always counts as a change.
		/// </summary>
		private int lastArmyMovingCount = -1;

		private int lastScienceCount;

		/// <summary>
		/// Armies last drawn on the movement tab, keyed by Id; cleared on hide so the next
		/// comparison reports a change.
		/// </summary>
		private Dictionary<int, Army> _currentArmies = new Dictionary<int, Army>();

		/// <summary>
		/// Filled by UpdateMovements and read by fillArmyMovingGrid, so clicks draw the lists from
		/// the last update.
		/// </summary>
		private List<Army> _allArmies = new List<Army>();

		private List<TradeCarriage> _allCarriages = new List<TradeCarriage>();

		private List<ClanAttack> _allClanAttacks = new List<ClanAttack>();

		private UIGrid _uiGrid;

		private TweenPosition _armyNotifyTweener;

		private TweenPosition _buildingNotifyTweener;

		private TweenPosition _armyMovingNotifyTweener;

		private TweenPosition _scienceNotifyTweener;
	}
}
