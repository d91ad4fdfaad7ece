/*
 * Shows a map field whose city record points, through Slot1 and Slot2, to a resource point and a
 * monster, with its lifetime timer, reward cards and a section that depends on who holds the
 * field. ShowControl subscribes to city, user and troop data with UpdateControl as the callback,
 * so each data change rebuilds the view. UpdateControl returns early while a record it needs is
 * missing, and it requests a missing city or user from the server. The label getters in the
 * binding region read the city, user, army, point and monster fields that UpdateControl caches.
 * The button handlers open army-sending or assistant controls and then hide this control, and
 * HideControl resets the cached fields and removes all cards.
 */
using dalbelix.components;
using dalbelix.communication;
using dalbelix.data;
using dalbelix.data.model;
using System.Collections.Generic;
using System;
using System.Linq;
using synelix.subscription;
using dalbelix.ui.camp;
using dalbelix.ui.city_profile;
using dalbelix.ui.army;
using dalbelix.ui.popups;
using dalbelix.communication.action;
using UnityEngine;

namespace dalbelix.ui.monsters {
	public class MonsterFieldControl : Control {
		[SerializeField]
		ManagedLabel lblPopUpDescription;
		[SerializeField]
		UISprite spriteResourceIcon;
		[SerializeField]
		GameObject goTimerLabelRemain;
		[SerializeField]
		GameObject goProgressBarTimeRemain;
		[SerializeField]
		GameObject goProgressBarResources;
		[SerializeField]
		GameObject goProgressLabel;
		[SerializeField]
		GameObject goContainerWithoutUser;
		[SerializeField]
		GameObject goContainerWithMyUser;
		[SerializeField]
		GameObject goUnitsGrid;
		[SerializeField]
		GameObject goContainerWithOtherUser;
		[SerializeField]
		GameObject goRewardGrid;
		[SerializeField]
		UISprite spriteGridContainer;
		[SerializeField]
		GameObject goRewardPanel;

		/// <summary>
		/// Hero and troop cards placed in goUnitsGrid; they are only filled when the local player
		/// holds the field.
		/// </summary>
		List<Control> cards = new List<Control>();
		/// <summary>
		/// Reward cards in goRewardGrid: one gold card first, then one card per premium item in the
		/// monster's award.
		/// </summary>
		List<Control> rewardCards = new List<Control>();
		/// <summary>
		/// Cached models start as Defaults, so the Id &lt;= 0 checks throughout treat them as not
		/// loaded yet.
		/// </summary>
		City city = Defaults.City;
		User user = Defaults.User;
		Army army = Defaults.Army;
		ResourcePoints point = Defaults.ResourcePoints;
		Monsters monster = Defaults.Monsters;
		List<ArmyTroop> troops = new List<ArmyTroop>();
		PremiumAwards awards;
		const int ITEMS_IN_PAGE = 5;
		int currentPage;
		int pageCount;
		int start, finish;

		public override ControlType getType() {
			return ControlType.Interface;
		}

		/// <summary>
		/// Stores the field's city id and returns this for chaining; call it before ShowControl,
		/// which subscribes and loads data by city id.
		/// </summary>
		public MonsterFieldControl SetField(int cityId) {
			this._cityId = cityId;
			return this;
		}

		public override void ShowControl() {
			subscribeToForeignData("city", "city_id", CityId.ToString());
			DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.City, 0, "UpdateControl");
			DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.User, 0, "UpdateControl");
			DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.ArmyTroop, 0, "UpdateControl");

			// Drops cards left from an earlier showing before the base control is shown again.
			RemoveCards();
			RemoveRewardCards();

			base.ShowControl();
			city = getCity();
			// An unloaded city is requested here; until it arrives, UpdateControl below returns at
			// its first check.
			if (city.Id <= 0) {
				MyConn.GetData(DALBELIXDataSources.City, new int[] { CityId });
			}
			UpdateControl();
		}

		public override void UpdateControl() {
			base.UpdateControl();
			city = getCity();
			if (city.Id <= 0) { return; }
			// A city record with no cell coordinates closes the control instead of drawing an
			// empty field.
			if (city.CellCoordinates <= 0) {
				HideControl();
				return;
			}
			// If the point or monster is not in the static dictionaries, this returns without
			// drawing, and the previously cached values are kept.
			if (!GameStateStatic.resourcePointsDict.ContainsKey(city.Slot1)) { return; }
			point = GameStateStatic.resourcePointsDict[city.Slot1];
			if (!GameStateStatic.monstersDict.ContainsKey(city.Slot2)) { return;}
			monster = GameStateStatic.monstersDict[city.Slot2];
			KHAWUIHelper.setControlImage(spriteResourceIcon, point.GetResourceIcon());

			_userId = city.UserId;
			user = getUser();
			// The field has an owner whose record is not loaded yet: request it and stop, so
			// nothing below is drawn with the default user.
			if (city.UserId > 0 && user.Id <= 0) {
				MyConn.GetData(DALBELIXDataSources.User, new int[] { UserId });
				return;
			}

			// Takes the first army stationed on this city; if none is found, army keeps its
			// earlier value, which after HideControl is Defaults.Army.
			int i = GameState.armysList.FindIndex(x => x.StationedCityId == CityId);
			if (i >= 0) {
				army = GameState.armysList[i];
				DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.Army, army.Id, "UpdateControl");
			}

			lblPopUpDescription.setServerString(monster.Description);
			// Lifetime bar: with LifetimeRuins 3600 and a city timestamp 600 seconds old, full is
			// 3600, passed is 600 and the countdown starts at 3000.
			float progressBarTimeRemainFull = monster.LifetimeRuins;
			float progressBarTimeRemainPassed = (float)GameState.currentServerTime - city.ResourcesTimestamp;
			goProgressBarTimeRemain.GetComponent<KHAWUIProgress>().full = progressBarTimeRemainFull;
			goProgressBarTimeRemain.GetComponent<KHAWUIProgress>().passed = progressBarTimeRemainPassed;
			goTimerLabelRemain.GetComponent<KHAWUICountDown>().time = progressBarTimeRemainFull - progressBarTimeRemainPassed;
			goTimerLabelRemain.GetComponent<KHAWUICountDown>().start();
			goProgressBarTimeRemain.GetComponent<KHAWUIProgress>().start();

			RemoveRewardCards();
			// Rebuilt on every update; the gold card uses item id -1, so the card skips the
			// premium item lookup and labels itself as crystals.
			awards = monster.PrizePremiumItemId.getPremiumItemById().getAward();
			MonsterFieldItemCard goldCard = goRewardGrid.get<MonsterFieldItemCard>().SetItem(-1, awards.Resources.GetValueOrDefault().Gold);
			goldCard.ShowControl();
			rewardCards.Add(goldCard);
			for (int _i = 0; _i < awards.PremiumItemsLength; _i++) {
				PremiumAward item = awards.PremiumItems(_i).GetValueOrDefault();
				MonsterFieldItemCard card = goRewardGrid.get<MonsterFieldItemCard>().SetItem(item.Id, item.Count);
				card.ShowControl();
				rewardCards.Add(card);
			}
			goRewardGrid.GetComponent<UIGrid>().Reposition();

			// Three layouts: the local player holds the field, nobody holds it (UserId <= 0), or
			// another player holds it.
			if (city.UserId == GameState.selfUserId) {
				goContainerWithMyUser.SetActive(true);
				goContainerWithOtherUser.SetActive(false);
				goContainerWithoutUser.SetActive(false);
				goProgressLabel.SetActive(true);
				// Collection bar measured from army.MoveFinish: full is Aim1 - MoveFinish, and
				// passed is the server time elapsed since MoveFinish.
				int resProgressBarResourcesFull = army.Aim1 - army.MoveFinish;
				int resProgressBarResourcesPassed = (int)GameState.currentServerTime - army.MoveFinish;
				goProgressBarResources.GetComponent<KHAWUIProgress>().full = resProgressBarResourcesFull;
				goProgressBarResources.GetComponent<KHAWUIProgress>().passed = resProgressBarResourcesPassed;
				goProgressBarResources.GetComponent<KHAWUIProgress>().start();

				troops = GameState.armyTroopsList.FindAll(x => x.ArmyId == army.Id).ToList();
				RemoveCards();
				_heroId = army.HeroId;
				if (HeroId > 0) {
					CampHeroCard card = goUnitsGrid.get<CampHeroCard>().SetCard(getHero());
					card.ShowControl();
					cards.Add(card);
				}
				foreach (ArmyTroop _armyTroop in troops) {
					TroopInCityCard card = goUnitsGrid.get<TroopInCityCard>().SetArmyTroopCard(_armyTroop);
					card.ShowControl();
					cards.Add(card);
				}
				goUnitsGrid.GetComponent<UIGrid>().Reposition();

				// Units are laid out four per row, rounded up: 5 cards give 2 rows, which moves
				// the reward panel to y = 4 - 460 = -456 and makes the container 70 + 460 = 530
				// high.
				int rowCount = cards.Count / 4;
				if (cards.Count % 4 > 0) {
					rowCount++;
				}
				goRewardPanel.transform.localPosition = new Vector3(0, 4 - 230 * rowCount, 0);
				spriteGridContainer.height = 70 + 230 * rowCount;
				MainScrollView.ResetPosition();

			} else if (city.UserId <= 0) {
				goContainerWithMyUser.SetActive(false);
				goContainerWithOtherUser.SetActive(false);
				goContainerWithoutUser.SetActive(true);
				goProgressLabel.SetActive(false);
				// full 1, passed 0 and stop() leave the collection bar empty and frozen while the
				// field has no owner.
				goProgressBarResources.GetComponent<KHAWUIProgress>().full = 1;
				goProgressBarResources.GetComponent<KHAWUIProgress>().passed = 0;
				goProgressBarResources.GetComponent<KHAWUIProgress>().stop();
				goRewardPanel.transform.localPosition = new Vector3(0, -226, 0);
				MainScrollView.ResetPosition();
			} else {
				goContainerWithMyUser.SetActive(false);
				goContainerWithOtherUser.SetActive(true);
				goContainerWithoutUser.SetActive(false);
				goProgressLabel.SetActive(true);
				int resProgressBarResourcesFull1 = army.Aim1 - army.MoveFinish;
				int resProgressBarResourcesPassed1 = (int)GameState.currentServerTime - army.MoveFinish;
				goProgressBarResources.GetComponent<KHAWUIProgress>().full = resProgressBarResourcesFull1;
				goProgressBarResources.GetComponent<KHAWUIProgress>().passed = resProgressBarResourcesPassed1;
				goProgressBarResources.GetComponent<KHAWUIProgress>().start();
				goRewardPanel.transform.localPosition = new Vector3(0, -226, 0);
				MainScrollView.ResetPosition();
			}

			SetControlChanged();
		}

		/// <summary>
		/// Resets every cached model and the page so that the next ShowControl starts from an empty
		/// state, and frees all unit and reward cards.
		/// </summary>
		public override void HideControl() {
			base.HideControl();
			user = Defaults.User;
			city = Defaults.City;
			army = Defaults.Army;
			point = Defaults.ResourcePoints;
			monster = Defaults.Monsters;
			currentPage = 0;
			RemoveCards();
			RemoveRewardCards();
		}

		/// <summary>
		/// Removes each unit card's control and then empties the list, so the next rebuild starts
		/// from zero cards.
		/// </summary>
		void RemoveCards() {
			foreach (Control card in cards) {
				card.RemoveControl();
			}
			cards.Clear();
		}

		void RemoveRewardCards() {
			foreach (Control card in rewardCards) {
				card.RemoveControl();
			}
			rewardCards.Clear();
		}

		/// <summary>
		/// Shows only the cards on currentPage, ITEMS_IN_PAGE per page: page 1 gives start 5 and
		/// finish 10, so cards 5 to 9 are shown and the rest are hidden.
		/// </summary>
		void UpdateTroopsGrid() {
			start = ITEMS_IN_PAGE * currentPage;
			finish = start + ITEMS_IN_PAGE;
			int j = 0;
			foreach (Control card in cards) {
				if (j >= start && j < finish) {
					card.ShowControl();
				} else {
					card.HideControl();
				}
				j++;
			}
			goUnitsGrid.GetComponent<UIGrid>().Reposition();
		}

		#region Label binding

		/// <summary>
		/// Each binding getter subscribes its own label to the data it reads, so the label is
		/// refreshed when that data changes.
		/// </summary>
		protected string getCoordsText(ManagedLabel managedLabel) {
			DALBELIXHelper.AddSubsciption(managedLabel, DALBELIXDataSources.City, 0);
			return city.Id > 0 ? city.GetCoordString() : string.Empty;
		}
		protected string getTextTitleText(ManagedLabel managedLabel) {
			DALBELIXHelper.AddSubsciption(managedLabel, DALBELIXDataSources.User, 0);
			DALBELIXHelper.AddSubsciption(managedLabel, DALBELIXDataSources.City, 0);
			if (city.UserId <= 0) {
				return Localization.Get("IS_FREE");
			}
			return string.Format(Localization.Get("BELONGS"), user.Login);
		}

		protected string getProgressLabelText(ManagedLabel managedLabel) {
			// Another player's field shows a single enemy count; the local player's field shows
			// progress over full, for example "120/400".
			if (city.Id <= 0 || point.Id <= 0 || army.Id <= 0) {
				return string.Empty;
			}
			if (city.UserId != GameState.selfUserId) {
				return point.getCollectProgressCountEnemy(army).ToString();
			} else {
				int collectFullCount = point.getCollectFullCount(army, city);
				int collectProgressCount = point.getCollectProgressCount(army, collectFullCount);
				return string.Format("{0}/{1}", collectProgressCount, collectFullCount);
			}
		}

		protected string getResCountText(ManagedLabel managedLabel) {
			if (city.Id <= 0 || point.Id <= 0) { return string.Empty; }
			// Remaining resources: with an award of 1000, 300 collected and 50 captured by the
			// army, the label shows 750.
			int capturedResourcesForFild = army.Id > 0 ? army.getCapturedResourcesForFild() : 0;
			float maxres = point.GetAwardFloat();
			float res = point.GetCollectedResourceFloat(city);
			return (maxres - res + capturedResourcesForFild).ToString();
		}

		protected string getTextDescriptionText(ManagedLabel managedLabel) {
			DALBELIXHelper.AddSubsciption(managedLabel, DALBELIXDataSources.City, 0);
			return (city.Id > 0 && point.Id > 0) ? point.GetDescription() : string.Empty;
		}

		protected string getPopUpDescriptionText(ManagedLabel managedLabel) {
			return point.Id < 1 ? null:point.GetDescription2();
		}

		protected string getTitleText(ManagedLabel managedLabel) {
			DALBELIXHelper.AddSubsciption(managedLabel, DALBELIXDataSources.City, 0);
			return (city.Id > 0 && point.Id > 0) ? string.Format(Localization.Get("REBEL_RUINS"), monster.Level) : string.Empty;
		}

		protected string getDefenceLabelText(ManagedLabel managedLabel) {
			if (army.Id > 0) {
				DALBELIXHelper.AddSubsciption(managedLabel, DALBELIXDataSources.Army, this.army.Id);
			}
			DALBELIXHelper.AddSubsciption(managedLabel, DALBELIXDataSources.ArmyTroop, 0);
			// Sums defence over all armies stationed on this city, not only the cached army: four
			// defence stats per troop times its count, e.g. (2+3+1+4) × 20 = 200.
			List<int> armyIds = GameState.armysList.Where(x => x.StationedCityId == CityId).Select(x => x.Id).ToList();
			List<ArmyTroop> armysTroups = GameState.armyTroopsList.Where(x => armyIds.Contains(x.ArmyId)).Select(x => x).ToList();
			int sum = 0;
			foreach (ArmyTroop item in armysTroups) {
				// The dictionary indexer throws if a troop id is absent from troopsDict.
				Troop troop = GameStateStatic.troopsDict[item.TroopId];
				sum += ((troop.DefenceCav + troop.DefenceInf + troop.DefenceRan + troop.DefenceMag) * item.TroopCount);
			}
			return sum.ToString();
		}

		protected bool reinforcementButtonClick(GameObject go) {
			Controls.get<ArmySendControl>().SetParentControl(this).SetControl(CityId, 6, -1).ShowControl();
			HideControl();
			return true;
		}

		protected bool returnButtonClick(GameObject go){
			// Issues the return action for the cached army, so army must have been set by
			// UpdateControl.
			Action_WRAPPER_ARMY_RETURN.create(this.army.Id);
			HideControl();
			return true;
		}

		protected bool scoutingButtonClick(GameObject go) {
			// Both scouting and attacking first require a building of type 8 in the player's own
			// city and a target within attack distance; otherwise a notification is shown and
			// false is returned.
			if (GameState.selfCity.getBuildingInCityByType(8).Id <= 0) {
				Controls.get<NotificationControl>().SetMessage(Localization.Get("RALLY_POINT_EXCEPTION"), string.Empty).ShowControl();
				return false;
			}
			if (!ArmyHelper.canArmyAttackOnDistance(new Vector3(city.CellCoordinates.getVectorCoordinates().x, city.CellCoordinates.getVectorCoordinates().y))) {
				Controls.get<NotificationControl>().SetMessage(Localization.Get("DISTANCE_EXCEPTION"), string.Empty).ShowControl();
				return false;
			}

			// For a clanmate's field, a clanmate assistant is built, and for protection types 4 or
			// 6 it is passed to a warning assistant; for other fields, a protection type above 2
			// also goes through a warning assistant.
			int protection = GameState.selfUser.getUserProtectionType();
			if (city.UserId > 0 && user.Id > 0 && user.ClanId > 0 && user.ClanId == GameState.selfClanId) {
				Control tempControl = Controls.get<AssistantSmallControl>().Set(2, Localization.Get("FIELD_CLANMATE_EXPLICATION"), Localization.Get("SCOUT"), null).SetAction(9, _cityId);
				if (protection == 4 || protection == 6) {
					Controls.get<AssistantSmallControl>().Set(2, Localization.Get("DROP_SCOUT_EXPL"), Localization.Get("SCOUT"), tempControl).ShowControl();
				} else {
					tempControl.ShowControl();
				}
			} else if (GameState.selfUser.getUserProtectionType() > 2) {
				Controls.get<AssistantSmallControl>().Set(2, Localization.Get("DROP_SCOUT_EXPL"), Localization.Get("SCOUT"), Controls.get<ArmySendControl>().SetControl(CityId, 5, -1)).ShowControl();
			} else {
				Controls.get<ArmySendControl>().SetParentControl(this).SetControl(CityId, 5, -1).ShowControl();
			}
			HideControl();
			return true;
		}

		/// <summary>
		/// Mirrors scoutingButtonClick with capture texts, send mode 6, assistant action 7 and
		/// warning protection types 2 or 6.
		/// </summary>
		protected bool attackButtonClick(GameObject go) {
			if (GameState.selfCity.getBuildingInCityByType(8).Id <= 0) {
				Controls.get<NotificationControl>().SetMessage(Localization.Get("RALLY_POINT_EXCEPTION"), string.Empty).ShowControl();
				return false;
			}
			if (!ArmyHelper.canArmyAttackOnDistance(new Vector3(city.CellCoordinates.getVectorCoordinates().x, city.CellCoordinates.getVectorCoordinates().y))) {
				Controls.get<NotificationControl>().SetMessage(Localization.Get("DISTANCE_EXCEPTION"), string.Empty).ShowControl();
				return false;
			}

			int protection = GameState.selfUser.getUserProtectionType();
			if (city.UserId > 0 && user.Id > 0 && user.ClanId > 0 && user.ClanId == GameState.selfClanId) {
				Control tempControl = Controls.get<AssistantSmallControl>().Set(2, Localization.Get("FIELD_CLANMATE_EXPLICATION"), Localization.Get("CAPTURE"), null).SetAction(7, _cityId);
				if (protection == 2 || protection == 6) {
					Controls.get<AssistantSmallControl>().Set(2, Localization.Get("DROP_IMMORTAL_EXPL"), Localization.Get("CAPTURE"), tempControl).ShowControl();
				} else {
					tempControl.ShowControl();
				}
			} else if (protection == 2 || protection == 6) {
				Controls.get<AssistantSmallControl>().Set(2, Localization.Get("DROP_IMMORTAL_EXPL"), Localization.Get("CAPTURE"), Controls.get<ArmySendControl>().SetControl(CityId, 6, -1)).ShowControl();
			} else {
				Controls.get<ArmySendControl>().SetParentControl(this).SetControl(CityId, 6, -1).ShowControl();
			}
			HideControl();
			return true;
		}

		protected string getRateOfAccumulationText(ManagedLabel managedLabel) {
			DALBELIXHelper.AddSubsciption(managedLabel, DALBELIXDataSources.City, city.Id);
			DALBELIXHelper.AddSubsciption(managedLabel, DALBELIXDataSources.Army, army.Id);
			if (army.Id > 0) {
				DALBELIXHelper.AddSubsciption(managedLabel, DALBELIXDataSources.Army, army.Id);
			}
			if (city.Id > 0 && city.UserId > 0 && point.Id > 0 && army.Id > 0) {
				float toPlayerRate = 0;
				if (point.Id == 26 || point.Id == 28) {
					// For these two point ids the rate is multiplied by 60 and floored: 2.5
					// becomes 150 per hour.
					toPlayerRate = point.RateOfAccumulation / 60f * 3600f;
					return Localization.Format("RATE_OF_ACCUMULATION_PER_HOUR", (int)Math.Floor(toPlayerRate));
				} else {
					toPlayerRate = point.getResourceCollectSpeed(UserId, HeroId > 0);
					return Localization.Format("RATE_OF_ACCUMULATION", toPlayerRate);
				}
			}
			// Shown until the city, owner, point and army are all loaded.
			return Localization.Format("RATE_OF_ACCUMULATION", "...");
		}
		#endregion
		#region Pagination
		/// <summary>
		/// The arrows move currentPage within 0..pageCount and re-page the unit grid.
		/// </summary>
		bool arrowLeftClick(GameObject gameObject) {
			if (currentPage > 0) {
				currentPage--;
				UpdateTroopsGrid();
			}
			return true;
		}

		bool arrowRightClick(GameObject gameObject) {
			if (currentPage < pageCount) {
				currentPage++;
				UpdateTroopsGrid();
			}
			return true;
		}
		#endregion
	}
}
