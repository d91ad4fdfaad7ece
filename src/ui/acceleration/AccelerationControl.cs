/*
 * Shows a speed-up panel for one running timer, picked by a queue type and a queue id. ShowControl
 * builds a filtered, sorted list of premium acceleration items once, creates a card for each,
 * aligns panel depths, wires the countdown and then calls UpdateControl. UpdateControl finds the
 * queued entry in GameState for the current type and subscribes to its data source. It then
 * derives the two title texts and the total and elapsed seconds, and starts the progress bar and
 * countdown; it hides the control when the entry is gone or already finished. The label getters
 * return those texts and the crystal price for the remaining time, and the buttons send accelerate
 * or finish actions that match the queue type. SetQueue has to be called before ShowControl,
 * because everything UpdateControl reads is selected by queueType and queueId.
 */
using synelix.subscription;
using components;
using dalbelix.communication.action;
using dalbelix.components;
using dalbelix.data;
using dalbelix.data.model;
using dalbelix.quest;
using dalbelix.ui.bank;
using dalbelix.ui.popups;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace dalbelix.ui.acceleration {
	public class AccelerationControl : Control {
		[SerializeField] private ManagedLabel lblProgressNameLabel;
		[SerializeField] private UISprite spriteControlCloseButton;
		[SerializeField] private GameObject goScrollView;
		[SerializeField] private GameObject goGrid;
		[SerializeField] private GameObject goTitleDividerPanel;
		[SerializeField] private GameObject goFinishButton;
		[SerializeField] private GameObject goGoldBg;
		[SerializeField] private GameObject goProgressBarPanel;
		[SerializeField] private GameObject goProgressTimeLabel;

		/// <summary>
		/// Both widgets are fetched from child objects in ShowControl, and UpdateControl writes to
		/// them, so ShowControl must have run before any update.
		/// </summary>
		KHAWUIProgress progressWidget;
		KHAWUICountDown timeCountDown;

		/// <summary>
		/// Cards are created in ShowControl, refreshed on every UpdateControl, and hidden, removed
		/// and cleared in HideControl, so each show starts with a fresh set.
		/// </summary>
		List<Control> cards = new List<Control>();

		/// <summary>
		/// These select which switch case UpdateControl and the buy button take; the defaults of
		/// zero match no case.
		/// </summary>
		int queueId = 0;
		int queueType = 0;
		public const int QueueTypeArmyMoving = CommonConstants.Queue.ARMY;

		const int MOBILE_BOTTOM_PANEL_HEIGHT = 370; 

		/// <summary>
		/// Written by UpdateControl and read by the label getters below, so labels show the texts
		/// from the latest update.
		/// </summary>
		string dividerName = string.Empty;
		string bottomName = string.Empty;

		/// <summary>
		/// Each cached entry starts from a Defaults value, so it is non-null before the first
		/// lookup; only the case for the current queue type overwrites its own fields.
		/// </summary>
		CityQueueBuilding cqb = Defaults.CityQueueBuilding;
		CityQueueScience cqs = Defaults.CityQueueScience;
		CityBuildingQueueProduction cbpq = Defaults.CityBuildingQueueProduction;
		CityQueueRoom cqr = Defaults.CityQueueRoom;
		HeroUserCraftQueue hucq = Defaults.HeroUserCraftQueue;
		CityQueueBuildingDestroy cqbd = Defaults.CityQueueBuildingDestroy;
		Army army = Defaults.Army;
		Building building = Defaults.Building;
		Science science = Defaults.Science;
		Room room = Defaults.Room;
		HeroItemsStatic item = Defaults.HeroItemsStatic;
		UserDailyQuest userDailyQuest = Defaults.UserDailyQuest;
		DailyQuest dq = Defaults.DailyQuest;
		CityBuilding cb = Defaults.CityBuilding;
		TroopUpgrade troopUpgrade = Defaults.TroopUpgrade;
		HeroUser hu = Defaults.HeroUser;
		UserRunesQueue ur = Defaults.UserRunesQueue;
	
		public AccelerationControl() {
		}

		public override ControlType getType()
		{
			return ControlType.Interface;
		}

		/// <summary>
		/// Only stores the values and returns this for chaining; nothing is refreshed until
		/// ShowControl or UpdateControl runs.
		/// </summary>
		public AccelerationControl SetQueue(int queueType, int queueId){
			this.queueId = queueId;
			this.queueType = queueType;
			return this;
		}

		Control parentControl;
		/// <summary>
		/// Returns this so it can be chained with SetQueue.
		/// </summary>
		public AccelerationControl SetParentControl(Control control){
			this.parentControl = control;
			return this;
		}

		/// <summary>
		/// The list is filled only while it is empty, so later shows of the same instance reuse the
		/// first filtered and sorted result.
		/// </summary>
		List<PremiumItems> accelerations = new List<PremiumItems>();
		public override void ShowControl()
		{
			// Shrinks the scroll view on mobiles by the fixed bottom panel height, so the list
			// stays clear of the bottom panel.
			goScrollView.GetComponent<UIScrollView>().ResizeScrollViewOnMobiles(MOBILE_BOTTOM_PANEL_HEIGHT);

			// Records the current user, city and hero ids at each show.
			_userId = GameState.selfUserId;
			_cityId = GameState.selfCityId;
			_heroId = GameState.selfHeroId;

			// Keeps items that can be bought and grant neither VIP activation nor VIP points, and
			// that are flagged as premium accelerations with FType 4. Items without awards are
			// logged and skipped.
			if(accelerations.Count == 0){
				foreach (PremiumItems pItem in GameStateStatic.premiumItemsDict.Values) {
					PremiumAwards pAwards = pItem.Awards ?? new PremiumAwards();
					if(pItem.Awards == null){
						Debug.Log("Award is empty. Premiun item Id = "+pItem.Id);
						continue ;
					}

					if(pItem.CanBuy == 1 &&
					   pAwards.VipActivationLength < 1 &&
					   pAwards.VipPointsLength < 1
					   ){		
						// Items shown in category 14 are also dropped while the hero's level
						// equals the maximum level found in the hero statics.
						if(pItem.IsShowInCategory(14)){
							if(!pItem.IsShowInCategory(14)){
								continue;
							}
							
							if(getHero().Level == DALBELIXHelper.getMaxHeroLevel(GameStateStatic.heroStaticsDict)){
								continue;
							}
						}
						if(pItem.PremiumAccelerations == 1 && pItem.FType == 4){
							accelerations.Add(pItem);
						}
					}
				}

				// OrderBy sorts ascending by SortPriority and is stable, so ties keep the
				// dictionary's enumeration order.
				accelerations = accelerations.OrderBy(x=>x.SortPriority).ToList();
			}

			base.ShowControl ();

			foreach(PremiumItems pItem in accelerations) {
				// Every card receives the same queue type and id, so each card acts on this
				// control's timer.
				AccelerationCard accelerationCard = goGrid.gameObject.get<AccelerationCard>().SetPremiumItem(pItem, queueType, queueId);
				accelerationCard.ShowControl();
				cards.Add(accelerationCard);

			}

			// Repositioning runs after all cards are added, so the grid lays them out once; the
			// scroll view is then reset to its start.
			goGrid.GetComponent<UIGrid>().Reposition();
			goScrollView.GetComponent<UIScrollView>().ResetPosition();

			// Both child panels take this control's panel depth before they are registered with
			// ControlManager, so they draw on the same layer.
			goTitleDividerPanel.GetComponent<UIPanel>().depth = GetComponent<UIPanel>().depth;
			goScrollView.GetComponent<UIPanel>().depth = GetComponent<UIPanel>().depth;


			ControlManager.AddPanel(goTitleDividerPanel.GetComponent<UIPanel>());
			ControlManager.AddPanel(goScrollView.GetComponent<UIPanel>());

			timeCountDown = goProgressTimeLabel.GetComponent<KHAWUICountDown> ();
			progressWidget = goProgressBarPanel.GetComponent<KHAWUIProgress> ();

			// Registers this control with the countdown's finish hook. This has to happen before
			// UpdateControl starts the countdown.
			this.timeCountDown.setUpdateControlOnFinish (this);

			UpdateControl ();
		}

		public override void HideControl ()
		{
			// Stops the visibility switcher that cases 1 and 2 of UpdateControl may have started.
			GetComponent<VisibleSwitcher> ().stop ();

			foreach(Control card in cards) {
				card.HideControl();
				card.RemoveControl();
			}
			cards.Clear();

			base.HideControl ();
		}

		public override void UpdateControl ()
		{
			// Types that set no times, such as 8 or an unknown value, leave both at 0. The final
			// check then sees 0 <= 0 and hides the control.
			int time_length = 0;
			int time_length_passed = 0;
			int queueIndex = -1;

			// Resets the gold price area to shown and the finish button to hidden on each update;
			// only cases 1 and 2 change them afterwards.
			goGoldBg.SetActive (true);
			goFinishButton.SetActive (false);

			switch (this.queueType) {
			case 1 :
				DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.CityQueueBuilding);
				queueIndex = GameState.cityQueueBuildingsList.FindIndex(x=>x.Id == this.queueId);
				if(queueIndex < 0) {
					HideControl();
					return;
				}
				this.cqb = GameState.cityQueueBuildingsList[queueIndex];
				this.building = GameStateStatic.buildingsDict[this.cqb.BuildingId];
				dividerName = Localization.Get("UPGRADING");
				bottomName = string.Format("{0} [{1}]", this.building.GetName(), string.Format(Localization.Get("TH_LEVEL_2"), this.building.Level));
				time_length = this.cqb.BuildTime - this.cqb.StartTime;
				time_length_passed = (int) (GameState.currentServerTime - this.cqb.StartTime);

				// Compares the remaining seconds with the user's free speed-up time. For example,
				// a 600 s build with 420 s passed leaves 180 s. With 300 s free, 180 is not above
				// 300, so the finish button replaces the price. With 120 s free, the switcher is
				// set to 60 s, the time until the remaining time reaches the free threshold.
				if(time_length - time_length_passed > GameState.selfUser.getFreeSpeedUpTime())
				{
					this.GetComponent<VisibleSwitcher>().time = time_length - time_length_passed - GameState.selfUser.getFreeSpeedUpTime();
					this.GetComponent<VisibleSwitcher>().start();
					goGoldBg.SetActive (true);
					goFinishButton.SetActive (false);
				} else {
					goGoldBg.SetActive (false);
					goFinishButton.SetActive (true);
				}
				break;
			case 2 :
				DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.CityQueueScience);
				queueIndex = GameState.cityQueueSciencesList.FindIndex(x=>x.Id == this.queueId);
				if(queueIndex < 0) {
					HideControl();
					return;
				}
				this.cqs = GameState.cityQueueSciencesList[queueIndex];
				this.queueType = 2;
				this.science = GameStateStatic.sciencesDict[this.cqs.ScienceId];
				this.dividerName = Localization.Get("RESEARCH");
				this.bottomName = string.Format("{0} [{1}]", this.science.GetName(), string.Format(Localization.Get("TH_LEVEL_2"), this.science.Level));
				time_length = this.cqs.FinishTime - this.cqs.StartTime;
				time_length_passed = (int) (GameState.currentServerTime - this.cqs.StartTime);

				if(time_length - time_length_passed > GameState.selfUser.getFreeSpeedUpTime())
				{
					// Same threshold as buildings, but the switcher only starts once the tutorial
					// is finished; the gold and button state is set either way.
					if(QuestHelper.isTutorialFinished()){
						this.GetComponent<VisibleSwitcher>().time = time_length - time_length_passed - GameState.selfUser.getFreeSpeedUpTime();
						this.GetComponent<VisibleSwitcher>().start();
					}
					goGoldBg.SetActive (true);
					goFinishButton.SetActive (false);
				} else {
					goGoldBg.SetActive (false);
					goFinishButton.SetActive (true);
				}
				break;
			case 3 :
				DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.CityBuildingQueueProduction);
				queueIndex = GameState.cityBuildingQueueProductionsList.FindIndex(x=>x.Id == this.queueId);
				if(queueIndex < 0) {
					HideControl();
					return;
				}
				this.cbpq = GameState.cityBuildingQueueProductionsList[queueIndex];
				Troop troop = GameStateStatic.troopsDict[this.cbpq.TroopId];
				// Troops of FType 1 or 4 are labelled as studying; all others as production.
				this.dividerName = Localization.Get(troop.FType == 1 || troop.FType == 4 ? "STUDYING" : "PRODUCTION");
				this.bottomName = troop.GetName();
				time_length = this.cbpq.BuildTime - this.cbpq.StartTime;
				time_length_passed = (int) (GameState.currentServerTime - this.cbpq.StartTime);
				break;
			case 4 :
				// The army is looked up before subscribing, and the subscription is narrowed to
				// this army id.
				queueIndex = GameState.armysList.FindIndex(x=>x.Id == this.queueId);
				if(queueIndex < 0) {
					HideControl();
					return;
				}
				DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.Army, this.queueId);
				this.army = GameState.armysList[queueIndex];
				// Destination coordinates are packed as x = value % 10000 and y = value / 10000;
				// for example, 1230456 is shown as (456,123).
				this.bottomName = string.Format(Localization.Get("COMEBACK_TO"), this.army.DestCityId + " (" + (this.army.DestCoordinates % 10000) + "," + (this.army.DestCoordinates / 10000) + ")");
				this.dividerName = Localization.Get("COMEBACK");
				time_length = this.army.MoveFinish - this.army.MoveStart;
				time_length_passed = (int) (GameState.currentServerTime - this.army.MoveStart);
				break;
			case 5 :
				DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.CityQueueRoom);
				queueIndex = GameState.cityQueueRoomsList.FindIndex(x=>x.Id == queueId);
				if(queueIndex < 0) {
					HideControl();
					return;
				}
				cqr = GameState.cityQueueRoomsList[queueIndex];
				room = GameStateStatic.roomsDict[cqr.RoomId];
				// A room at level 1 is labelled as construction, and any other level as upgrading.
				dividerName = Localization.Get(room.Level == 1 ? "CONSTRUCTION" : "UPGRADING");
				bottomName = string.Format("{0} [{1}]", room.GetName(), string.Format(Localization.Get("TH_LEVEL_2"), room.Level));
				time_length = cqr.BuildTime - cqr.StartTime;
				time_length_passed = (int) (GameState.currentServerTime - cqr.StartTime);
				break;
			case 6 :
				DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.CityQueueBuildingDestroy);
				queueIndex = GameState.cityQueueBuildingDestroysList.FindIndex(x=>x.Id == this.queueId);
				if(queueIndex < 0) {
					HideControl();
					return;
				}
				this.cqbd = GameState.cityQueueBuildingDestroysList[queueIndex];
				// The destroy queue's BuildingId is matched against city building instance ids,
				// and that instance's BuildingId then picks the static building.
				this.cb = GameState.cityBuildingsList.Find(x=>x.Id == this.cqbd.BuildingId);
				this.building = GameStateStatic.buildingsDict[this.cb.BuildingId];
				this.dividerName = Localization.Get("DESTROING");
				this.bottomName = string.Format("{0} [{1}]", this.building.GetName(), string.Format(Localization.Get("TH_LEVEL_2"), this.building.Level));
				time_length = this.cqbd.DestroyTime - this.cqbd.StartTime;
				time_length_passed = (int) (GameState.currentServerTime - this.cqbd.StartTime);
				break;
			case 7 :
				DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.CityBuilding);
				// Only city buildings with a DestroyTime above 0 qualify; their timer runs from
				// DestroyTime to RestoreTime.
				queueIndex = GameState.cityBuildingsList.FindIndex(x=>x.Id == this.queueId && x.DestroyTime > 0);
				if(queueIndex < 0) {
					HideControl();
					return;
				}
				this.cb = GameState.cityBuildingsList[queueIndex];
				this.building = GameStateStatic.buildingsDict[this.cb.BuildingId];
				this.dividerName = Localization.Get("RECOVERY");
				this.bottomName = string.Format("{0} [{1}]", this.building.GetName(), string.Format(Localization.Get("TH_LEVEL_2"), this.building.Level));
				time_length = this.cb.RestoreTime - this.cb.DestroyTime;
				time_length_passed = (int) (GameState.currentServerTime - this.cb.DestroyTime);
				break;
			case 8 :
				break;
			case 9 :
				DALBELIXHelper.AddSubsciption (this, DALBELIXDataSources.UserDailyQuest);
				queueIndex = GameState.userDailyQuestsList.FindIndex(x=>x.Id == queueId);
				// A quest that is missing or already finished closes the panel instead of showing
				// a timer.
				if(queueIndex < 0 || UserDailyQuestExt.IsFinished(GameState.userDailyQuestsList[queueIndex])) {
					HideControl();
					return;
				}
				userDailyQuest = GameState.userDailyQuestsList[queueIndex];
				dq = GameStateStatic.dailyQuestsDict[userDailyQuest.DquestId];
				dividerName = Localization.Get("COMPLETING");
				// Type2 values other than 1, 2 or 3 leave bottomName as it was before.
				switch(dq.Type2){
				case 1 :
					this.bottomName = Localization.Get("PRIVATE_QUEST");
					break;
				case 2 :
					this.bottomName = Localization.Get("CLAN_QUEST");
					break;
				case 3 :
					this.bottomName = Localization.Get("VIP_QUEST");
					break;
				}
				time_length = this.userDailyQuest.FinishTime - this.userDailyQuest.StartTime;
				time_length_passed = (int) (GameState.currentServerTime - this.userDailyQuest.StartTime);
				break;
			case 10 :
				DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.HeroUserCraftQueue);
				queueIndex = GameState.heroUserCraftQueuesList.FindIndex(x=>x.Id == queueId);
				if(queueIndex < 0) {
					HideControl();
					return;
				}
				this.hucq = GameState.heroUserCraftQueuesList[queueIndex];
				this.item = GameStateStatic.heroItemsStaticsDict[this.hucq.ItemId];
				this.dividerName = Localization.Get("CRAFTING_ITEM");
				this.bottomName = this.item.GetName();
				time_length = this.hucq.FinishTime - this.hucq.StartTime;
				time_length_passed = (int) (GameState.currentServerTime - this.hucq.StartTime);
				break;
			case 11 :
				queueIndex = GameState.armysList.FindIndex(x=>x.Id == this.queueId);
				if(queueIndex < 0) {
					HideControl();
					return;
				}
				DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.Army, this.queueId);
				this.army = GameState.armysList[queueIndex];
				// Once the move start time has been reached, the camp is no longer being
				// dismantled and the panel hides.
				if(this.army.MoveStart <= GameState.currentServerTime) {
					HideControl();
					return;
				}
				// Models a fixed 1800 s window that ends at MoveStart. With MoveStart 600 s away,
				// passed is 1200 and the countdown shows 600. With MoveStart more than 1800 s
				// away, passed is negative and the final check hides the control.
				time_length = 1800;
				time_length_passed = (int) (1800d - (this.army.MoveStart - GameState.currentServerTime));
				this.bottomName = string.Format("{0} ({1},{2})", Localization.Get("CAMP"), (this.army.DestCoordinates % 10000), (this.army.DestCoordinates / 10000));
				this.dividerName = Localization.Get("DISMANTLING_CAMP");
				break;
            case 12:
				DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.CityBuilding);
				queueIndex = GameState.cityBuildingsList.FindIndex(x=>x.Id == this.queueId);
				if(queueIndex < 0) {
					HideControl();
					return;
				}
				this.cb = GameState.cityBuildingsList[queueIndex];
				// The building's ResearchId has to name a research whose Data is a key in the
				// troop upgrade table.
				if(!GameStateStatic.researchsDict.ContainsKey(this.cb.ResearchId) || !GameStateStatic.troopUpgradesDict.ContainsKey(GameStateStatic.researchsDict[this.cb.ResearchId].Data)) {
					HideControl();
				} else {
					this.troopUpgrade = GameStateStatic.troopUpgradesDict[GameStateStatic.researchsDict[this.cb.ResearchId].Data];
					Troop troopOuter = GameStateStatic.troopsDict[this.troopUpgrade.TroopId];
					this.dividerName = Localization.Get("UPGRADING");
					
					// Builds the text from the upgrade kind (attack when UpgradeType is 1, defence
					// otherwise), the target level and the current bonus as a percentage.
					this.bottomName = string.Format("{0} {1} {2} {3} (+{4})",
						(this.troopUpgrade.UpgradeType == 1) ? Localization.Get("ATTACK_IS_UPGRADING") : Localization.Get("DEFENCE_IS_UPGRADING"),
						Localization.Get("UNTIL_LOWER_CASE"),
						Localization.Get("LVL"),
						this.troopUpgrade.UpgradeLevel, DALBELIXHelper.PercentsAsString(this.troopUpgrade.GetCurrentUpgradeBonus()));
					time_length = this.cb.ResearchFinish - this.cb.ResearchStart;
					time_length_passed = (int) (GameState.currentServerTime - this.cb.ResearchStart);
					if(time_length_passed >= time_length)
					{
						this.HideControl();
					}
				}
				break;
			case 13 : //craft rune
				DALBELIXHelper.AddSubsciption (this, DALBELIXDataSources.UserRunesQueue);
				queueIndex = GameState.userRunesQueuesList.FindIndex(x=>x.Id == queueId);
				if(queueIndex < 0) {
					HideControl();
					return;
				}
				this.ur = GameState.userRunesQueuesList[queueIndex];
				this.dividerName = Localization.Get("CREATING");
				this.bottomName = GameStateStatic.runesDict[this.ur.CraftedRuneId].GetName();
				time_length = this.ur.FinishTime - this.ur.StartTime;
				time_length_passed = (int) (GameState.currentServerTime - this.ur.StartTime);
				break;
			case 14 : //hero resurrection
				DALBELIXHelper.AddSubsciption (this, DALBELIXDataSources.HeroUser);
				queueIndex = GameState.heroUsersList.FindIndex(x=>x.Id == queueId);
				if(queueIndex < 0) {
					HideControl();
					return;
				}
				this.hu = GameState.heroUsersList[queueIndex];
				this.dividerName = Localization.Get("HERO_RESURRECTION");
				// The level shown comes from the player's own hero, not from the looked-up hero
				// user.
				this.bottomName = string.Format("{0} ({1} {2})", Localization.Get("HERO"), GameState.selfHero.Level, Localization.Get("LVL"));
				time_length = (int)(this.hu.ResurrectionFinish - this.hu.ResurrectionStart);
				time_length_passed = (int) (GameState.currentServerTime - this.hu.ResurrectionStart);
				break;
			}

			// A negative elapsed time means the start is still in the future, and elapsed >= total
			// means the timer is done; either case closes the panel.
			if(time_length_passed < 0 || time_length <= time_length_passed)
			{
				HideControl();
				return;
			}

			// The progress bar gets the total and elapsed seconds, and the countdown gets the
			// remaining seconds, such as 600 - 420 = 180.
			this.progressWidget.full = time_length;
			this.progressWidget.passed = time_length_passed;
			this.timeCountDown.time = time_length - time_length_passed;

			this.progressWidget.start();
			this.timeCountDown.start();

			// Cards are refreshed after the new timer values are set, so they can price against
			// the current remaining time.
			SetControlChanged ();

			foreach(Control card in cards) {
				card.UpdateControl();
			}

			base.UpdateControl ();
		}

		/// <summary>
		/// Returns the title text from the latest UpdateControl; the label argument is not read.
		/// </summary>
		private string getTitleLabelText(ManagedLabel mLabel){
			return this.dividerName;
		}

		private string getLevelLabelText(ManagedLabel mLabel){
			return this.bottomName;
		}

		/// <summary>
		/// Joins title and subtitle with one space.
		/// </summary>
		private string getProgressNameLabelText(ManagedLabel mLabel){
			return string.Format ("{0} {1}", this.dividerName, this.bottomName);
		}

		/// <summary>
		/// Subscribes the label to user data so it refreshes when the user changes. It prices the
		/// countdown's remaining seconds and turns red when a positive price exceeds the user's
		/// Money.
		/// </summary>
		private string getCrystalsCountLabelText(ManagedLabel mLabel){
			DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.User);
			int crystals = PremiumItemHelper.getNearestAccelerationTimerCost((int) goProgressTimeLabel.GetComponent<KHAWUICountDown>().time);
			if(crystals > 0 && crystals > getUser().Money){
				mLabel.lbl.color = new Color32(255, 0, 10, 255);
			} else {
				mLabel.lbl.color = Color.white;
			}
			
			return DALBELIXHelper.getFormattedNumber(crystals);
		}

		/// <summary>
		/// Ids below 1 return false. Only building (1) and science (2) send a finish action; other
		/// types return true and send nothing.
		/// </summary>
		private bool finishButtonClick(GameObject go){
			if(this.queueId < 1){
				return false;
			}

			switch(this.queueType)
			{
			case 2 : return Action_WRAPPER_SCIENCE_FINISH.create(this.queueId);
			case 1 : return Action_WRAPPER_BUILDING_FINISH.create(this.queueId);
			default : return true;
			}
		}

		private bool buyInstantButtonClick(GameObject go){
			// The price is recomputed from the countdown at click time, and the same remaining
			// seconds are sent with the action.
			int crystals = PremiumItemHelper.getNearestAccelerationTimerCost((int) goProgressTimeLabel.GetComponent<KHAWUICountDown>().time);

			if(crystals <= getUser().Money){
				SoundPlayerFunctions.PlaySound(12);
				switch(queueType){
				case 3:
					return Action_WRAPPER_TROOP_ACCELERATE.create(GameState.selfCityId, queueId, 0, 1, (int) goProgressTimeLabel.GetComponent<KHAWUICountDown>().time);
				// Troop upgrades are addressed by the troop upgrade id cached in UpdateControl,
				// not by queueId.
				case 12:
					return Action_WRAPPER_RESEARCH_ACCELERATE.create(GameState.selfCityId, troopUpgrade.Id, 0, 1, (int) goProgressTimeLabel.GetComponent<KHAWUICountDown>().time);
				case 2:
					return Action_WRAPPER_SCIENCE_ACCELERATE.create(GameState.selfCityId, queueId, 0, 1, (int) goProgressTimeLabel.GetComponent<KHAWUICountDown>().time);
				case 1:
					return Action_WRAPPER_BUILDING_ACCELERATE.create(GameState.selfCityId, queueId, 0, 1, (int) goProgressTimeLabel.GetComponent<KHAWUICountDown>().time);
				case 5:
					return Action_WRAPPER_ROOM_ACCELERATE.create(GameState.selfCityId, queueId, 0, 1, (int) goProgressTimeLabel.GetComponent<KHAWUICountDown>().time);
				case 10:
					return Action_WRAPPER_HERO_CRAFT_ACCELERATE.create(queueId, 0, 1, (int) goProgressTimeLabel.GetComponent<KHAWUICountDown>().time);
				case 9:
					return Action_WRAPPER_ACCELERATE_DAILY_QUEST.create(queueId, 0, 1, (int) goProgressTimeLabel.GetComponent<KHAWUICountDown>().time);
				case 4:
					return Action_WRAPPER_ARMY_ACCELERATE.create(queueId, 0, 1, (int) goProgressTimeLabel.GetComponent<KHAWUICountDown>().time);
				case 11:
					return Action_WRAPPER_ARMY_ACCELERATE_DROP_CAMP.create(queueId, 0, 1, (int) goProgressTimeLabel.GetComponent<KHAWUICountDown>().time);
				case 14:
					return com.synelix.feudals2.communication.action.Action_WRAPPER_HERO_RESURRECTION_ACCELERATE.create(queueId, 0, 1, (int) goProgressTimeLabel.GetComponent<KHAWUICountDown>().time);
				case 6:
					// Destroy and restore use CityId rather than GameState.selfCityId, which the
					// city queue cases use.
					return Action_WRAPPER_BUILDING_DESTROY_ACCELERATE.create(CityId, queueId, 0, 1, (int) goProgressTimeLabel.GetComponent<KHAWUICountDown>().time);
				case 7:
					return Action_WRAPPER_BUILDING_RESTORE_ACCELERATE.create(CityId, queueId, 0, 1, (int) goProgressTimeLabel.GetComponent<KHAWUICountDown>().time);
				case 13:
					return dalbelix.communication.action.Action_WRAPPER_RUNES_CRAFT_RUNE_ACCELERATE.create(queueId, 0, 1, (int) goProgressTimeLabel.GetComponent<KHAWUICountDown>().time);
				// Types without a case send nothing and fall through to return true.
				default:
					break;
				}
			} else {
				// When crystals are short, the assistant popup offers the bank, with this control
				// set as the bank's parent.
				Controls.get<AssistantSmallControl>(null).Set(2, Localization.Get("NOT_ENOUGH_CRYSTALS"), Localization.Get("BANK_TITLE"), Controls.get<BankControl>(null).SetParentControl(this)).ShowControl();
			}
			
			return true;
		}
    }
}
