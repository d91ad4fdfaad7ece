/*
 * Shows one resource field on the map, identified by a city id, and keeps the view in step with
 * city, user, army and troop data. ShowControl registers subscriptions with UpdateControl as the
 * callback name, requests the city if it is not yet known, and then runs UpdateControl.
 * UpdateControl resolves the city, its resource point, the owner and the army stationed there. It
 * starts the collection countdown once per showing, then picks one of three layouts: own field
 * with unit cards, free field, or field held by someone else. The callback region supplies
 * managed-label texts and button handlers, and HideControl resets the cached records and removes
 * the cards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using dalbelix.components;
using dalbelix.data;
using dalbelix.data.model;
using dalbelix.data.extension;
using dalbelix.communication;
using dalbelix.ui.resources;
using dalbelix.ui.popups;
using dalbelix.communication.action;
using dalbelix.ui.army;
using dalbelix.ui.camp;
using dalbelix.ui.city_profile;

namespace dalbelix.ui.field
{
	public class ResourceFieldControl :  Control
	{
        [SerializeField] UISprite spriteFieldIcon;
        [SerializeField] UISprite spriteResourceIcon;
		[SerializeField] GameObject goTimerLabelRemain;
		[SerializeField] GameObject goProgressBarTimeRemain;
		[SerializeField] GameObject goProgressBarResources;
		[SerializeField] GameObject goProgressLabel;
        [SerializeField] GameObject goContainerWithoutUser;
        [SerializeField] GameObject goContainerWithMyUser;
		[SerializeField] GameObject goUnitsGrid;
        [SerializeField] GameObject goContainerWithOtherUser;
        [SerializeField] UISprite spriteGridContainer;
        [SerializeField] GameObject goBottomPanel;

		/// <summary>
		/// Page size for UpdateTroopsGrid: with 5 per page, page 2 covers card indexes 10 to 14.
		/// </summary>
		private const int ITEMS_IN_PAGE = 5; 
		private int currentPage;
		private int pageCount;
		private int start;
		private int finish;
		/// <summary>
		/// Set once the countdown and time bar are configured, so later updates do not restart
		/// them. ShowControl clears it so a reopened control configures them again.
		/// </summary>
		private bool setTimer = false;
        /// <summary>
        /// Cards created inside goUnitsGrid for the current army. This control removes them through
        /// RemoveCards before rebuilding or hiding.
        /// </summary>
        List<Control> cards = new List<Control>();

		/// <summary>
		/// Cached records start as Defaults, and the code treats an Id of 0 or less as not loaded
		/// yet.
		/// </summary>
		private City    city = Defaults.City;
        private User    user = Defaults.User;
        private Army     army = Defaults.Army;
		private ResourcePoints point = Defaults.ResourcePoints;
        private List<ArmyTroop> troops = new List<ArmyTroop>();

		public ResourceFieldControl()
		{

		}

        public override ControlType getType()
		{
			return ControlType.Interface;
		}
			
		/// <summary>
		/// Stores the city id in the inherited _cityId, which is read back as CityId, and returns
		/// this for chaining. Call it before ShowControl, because the foreign-data subscription and
		/// every lookup use CityId.
		/// </summary>
		public ResourceFieldControl SetField(int cityId)
		{
			this._cityId = cityId;
			return this;
		}
			
		public override void ShowControl()
		{
			// Foreign-data subscription keyed on city_id, so only changes to this city's record
			// concern the control.
			subscribeToForeignData("city", "city_id", CityId.ToString());

            DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.City, 0, "UpdateControl");
            DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.User, 0, "UpdateControl");
            DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.ArmyTroop, 0, "UpdateControl");

            // Clears cards left over from a previous showing before the base class shows the
            // control.
            RemoveCards();
			base.ShowControl();

			city = getCity();
            // The city is not in local state, so it is requested from the server. Until it
            // arrives, UpdateControl returns early and the view stays blank.
            if (city.Id <= 0)
            {
                MyConn.GetData(DALBELIXDataSources.City, new int[] { CityId });
            }

			// Forces the countdown to be configured again for this showing.
			setTimer = false;
			UpdateControl();
		}
			
		public override void UpdateControl()
		{
			base.UpdateControl();
			city = getCity();
            // City not loaded yet; a later update triggered by the City subscription fills the
            // view.
            if (city.Id <= 0)
            {
                return;
            }

			// A city without a map cell cannot be shown as a field, so the control closes itself.
			if(city.CellCoordinates <= 0)
			{
				HideControl();
				return;
			}
			// The resource point definition is looked up in static data by the city's Slot1 value.
			point = GameStateStatic.resourcePointsDict[city.Slot1];
            // Sets the inherited user id to the field owner, so getUser and UserId refer to the
            // owner rather than the local player.
            _userId = city.UserId;
            user = getUser();
            // The field is owned but the owner's record is missing. It is requested, and the rest
            // of the update waits for the User subscription to fire again.
            if (city.UserId > 0 && user.Id <= 0)
            {
                MyConn.GetData(DALBELIXDataSources.User, new int[] { UserId });
                return;
            }

            // Takes the first army stationed at this city. If none is found, army keeps its
            // previous value, which is Defaults after HideControl.
            int armyIndex = GameState.armysList.FindIndex(x => x.StationedCityId == CityId);
            if (armyIndex >= 0)
            {
                army = GameState.armysList[armyIndex];
                DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.Army, army.Id, "UpdateControl");
            }

            KHAWUIHelper.setControlImage(spriteFieldIcon, point.getIcon());
            KHAWUIHelper.setControlImage(spriteResourceIcon, point.GetResourceIcon());

			if(!setTimer)
			{

				// The countdown runs from Slot2 to ResourcesTimestamp. For example, Slot2 = 1000,
				// ResourcesTimestamp = 4600 and server time 2800 give full 3600, passed 1800 and a
				// remaining time of 1800.
				float timeFull = city.ResourcesTimestamp - city.Slot2;
				float timePassed = (float)GameState.currentServerTime - city.Slot2;

				goProgressBarTimeRemain.GetComponent<KHAWUIProgress>().full = timeFull;
				goProgressBarTimeRemain.GetComponent<KHAWUIProgress>().passed = timePassed;

                goTimerLabelRemain.GetComponent<KHAWUICountDown>().time = timeFull - timePassed;
				goTimerLabelRemain.GetComponent<KHAWUICountDown>().start();
				goProgressBarTimeRemain.GetComponent<KHAWUIProgress>().start();
				setTimer = true;
			}

            // Layout depends on ownership: the local player, nobody (UserId of 0 or less), or
            // another user.
            if (city.UserId == GameState.selfUserId)
            {
                goContainerWithMyUser.SetActive(true);
                goContainerWithOtherUser.SetActive(false);
                goContainerWithoutUser.SetActive(false);
                goProgressLabel.SetActive(true);
                // The resource bar spans the army's MoveFinish to Aim1. For example, MoveFinish
                // 2000, Aim1 5000 and server time 3500 give full 3000 and passed 1500.
                int progressFull = army.Aim1 - army.MoveFinish;
                int progressPassed = (int)GameState.currentServerTime - army.MoveFinish;
                goProgressBarResources.GetComponent<KHAWUIProgress>().full = progressFull;
                goProgressBarResources.GetComponent<KHAWUIProgress>().passed = progressPassed;
                goProgressBarResources.GetComponent<KHAWUIProgress>().start();
                troops = GameState.armyTroopsList.FindAll(x => x.ArmyId == army.Id).ToList<ArmyTroop>();
                // Cards are rebuilt on every update, so the old ones are removed first to avoid
                // duplicates in the grid.
                RemoveCards();
                // The hero id comes from the stationed army. A hero card, when present, is added
                // before the troop cards.
                _heroId = army.HeroId;
                if (HeroId > 0)
                {
                    CampHeroCard campCard = ((CampHeroCard)Controls.get<CampHeroCard>(goUnitsGrid).SetCard(getHero()));
                    campCard.ShowControl();
                    cards.Add(campCard);
                }
                foreach (ArmyTroop armyTroop in troops)
                {
                    TroopInCityCard infantry = ((TroopInCityCard)Controls.get<TroopInCityCard>(goUnitsGrid).SetArmyTroopCard(armyTroop));
                    infantry.ShowControl();
                    cards.Add(infantry);
                }
                goUnitsGrid.GetComponent<UIGrid>().Reposition();
                // Number of grid rows at 4 cards per row, rounded up: 9 cards give 2 rows plus 1,
                // so 3.
                int c = cards.Count / 4;
                if (cards.Count % 4 > 0)
                {
                    ++c;
                }
                // With several rows the panel and container grow by 230 per row; for 3 rows the
                // panel sits at y = -772 and the container is 760 high. With one row or none, the
                // fixed values -420 and 408 are used.
                if (c > 1)
                {
                    goBottomPanel.transform.localPosition = new Vector3(0, -82 - 230 * c, 0);
                    spriteGridContainer.height = 70 + 230 * c;
                }
                else
                {
                    goBottomPanel.transform.localPosition = new Vector3(0, -420, 0);
                    spriteGridContainer.height = 408;
                };
                // Resets the scroll view after the layout changed size.
                MainScrollView.ResetPosition();
            }
            else if (city.UserId <= 0)
            {
                goContainerWithMyUser.SetActive(false);
                goContainerWithOtherUser.SetActive(false);
                goContainerWithoutUser.SetActive(true);
                goProgressLabel.SetActive(false);
                // A free field has no collection in progress, so the resource bar is set to 0 of 1
                // and stopped.
                goProgressBarResources.GetComponent<KHAWUIProgress>().full = 1;
                goProgressBarResources.GetComponent<KHAWUIProgress>().passed = 0;
                goProgressBarResources.GetComponent<KHAWUIProgress>().stop();
                goBottomPanel.transform.localPosition = new Vector3(0, -420, 0);
                MainScrollView.ResetPosition();
            }
            else
            {
                goContainerWithMyUser.SetActive(false);
                goContainerWithOtherUser.SetActive(true);
                goContainerWithoutUser.SetActive(false);
                goProgressLabel.SetActive(true);
                // Another user's field shows the same resource progress as the player's own field,
                // but no unit cards are built for it.
                int progressFull = army.Aim1 - army.MoveFinish;
                int progressPassed = (int)GameState.currentServerTime - army.MoveFinish;
                goProgressBarResources.GetComponent<KHAWUIProgress>().full = progressFull;
                goProgressBarResources.GetComponent<KHAWUIProgress>().passed = progressPassed;
                goProgressBarResources.GetComponent<KHAWUIProgress>().start();
                goBottomPanel.transform.localPosition = new Vector3(0, -420, 0);
                MainScrollView.ResetPosition();
            }

			SetControlChanged();
		}
			
		public override void HideControl()
		{
			base.HideControl();

            // Resets the cached records to their not-loaded state and returns paging to the first
            // page, so the next ShowControl starts clean.
            user = Defaults.User;
			city = Defaults.City;
            army = Defaults.Army;
			point = Defaults.ResourcePoints;
			currentPage = 0;
            RemoveCards();
		}
        /// <summary>
        /// Calls RemoveControl on every card and then empties the list; the control owns these
        /// cards.
        /// </summary>
        private void RemoveCards()
        {
            foreach (Control card in cards)
            {
                card.RemoveControl();
            }
            cards.Clear();
        }
		/// <summary>
		/// Shows only the cards whose index lies in [start, finish) and hides the rest. For page 1
		/// that is indexes 5 to 9.
		/// </summary>
		private void UpdateTroopsGrid()
		{
			start = ITEMS_IN_PAGE * currentPage;
			finish = start + ITEMS_IN_PAGE;
			int counter = 0;
            foreach (Control card in cards)
			{
				if(counter >= start && counter < finish)
				{
					card.ShowControl();
				}
				else
				{
					card.HideControl();
				}
				counter++;
			}
            goUnitsGrid.GetComponent<UIGrid>().Reposition();
		}
		#region CALLBACKS
		/// <summary>
		/// Subscribes the label to City updates and shows nothing until the city is loaded.
		/// </summary>
		protected string getCoordsText(ManagedLabel managedLabel)
		{
            DALBELIXHelper.AddSubsciption(managedLabel, DALBELIXDataSources.City, 0);
            return city.Id > 0 ? city.GetCoordString() : string.Empty;
		}

		/// <summary>
		/// Subscribes to both User and City, because the text depends on who owns the city and on
		/// that user's login.
		/// </summary>
		protected string getTextTitleText(ManagedLabel managedLabel)
		{
            DALBELIXHelper.AddSubsciption(managedLabel, DALBELIXDataSources.User, 0);
            DALBELIXHelper.AddSubsciption(managedLabel, DALBELIXDataSources.City, 0);

            if (city.UserId <= 0)
			{
				return Localization.Get("IS_FREE");
			}
            return string.Format(Localization.Get("BELONGS"), user.Login);
		}

		/// <summary>
		/// Empty until city, point and army are all loaded. Other owners see a single enemy count,
		/// while the player's own field shows "collected/total".
		/// </summary>
		protected string getProgressLabelText(ManagedLabel managedLabel)
		{
			if(city.Id <= 0 || point.Id <= 0|| army.Id <= 0)
			{
				return string.Empty;
			}
            
            if(city.UserId != GameState.selfUserId)
            {
                return ResourcePointsExt.getCollectProgressCountEnemy(point, army).ToString();
            }
			int progressFull = ResourcePointsExt.getCollectFullCount(point, army, city);
			int progressPassed = ResourcePointsExt.getCollectProgressCount(point, army, progressFull);

			return string.Format("{0}/{1}", progressPassed, progressFull);
		}

		/// <summary>
		/// Shows what remains on the field: the award, minus what the city has already collected,
		/// plus what the army has captured. For example, 1000 − 300 + 50 gives 750.
		/// </summary>
		protected string getResCountText(ManagedLabel managedLabel)
		{
			if(city.Id <= 0 || point.Id <= 0)
			{
                return string.Empty;
			}
            int resourcesCaptured = (army.Id > 0 ? army.getCapturedResourcesForFild() : 0);

			float possibleToGet = point.GetAwardFloat() - point.GetCollectedResourceFloat(city) + resourcesCaptured;
			return possibleToGet.ToString();
		}

		protected string getTextDescriptionText(ManagedLabel managedLabel)
		{
            DALBELIXHelper.AddSubsciption(managedLabel, DALBELIXDataSources.City, 0);
            return (city.Id > 0 && point.Id > 0) ? point.GetDescription() : string.Empty;
		}
			
		/// <summary>
		/// Returns null rather than an empty string when no point is loaded.
		/// </summary>
		protected string getPopUpDescriptionText(ManagedLabel managedLabel)
		{
			if(point.Id < 1)
			{
				return null;
			}
            return point.GetDescription2();
		}
			
		protected string getTitleText(ManagedLabel managedLabel)
		{
            DALBELIXHelper.AddSubsciption(managedLabel, DALBELIXDataSources.City, 0);
            return (city.Id > 0 && point.Id > 0) ? point.GetName() : string.Empty;
		}

		/// <summary>
		/// Sums defence over every army stationed at this city, not only the cached army. Each
		/// troop adds its four defence values times its count: (2+3+1+4) × 20 gives 200.
		/// </summary>
		protected string getDefenceLabelText(ManagedLabel managedLabel)
		{
			if(army.Id > 0)
			{
                DALBELIXHelper.AddSubsciption(managedLabel, DALBELIXDataSources.Army, army.Id);
			}
            DALBELIXHelper.AddSubsciption(managedLabel, DALBELIXDataSources.ArmyTroop, 0);
            List<int> armyIds = GameState.armysList.Where(x => x.StationedCityId == CityId).Select(x => x.Id).ToList<int>();
            List<ArmyTroop> troopsList = GameState.armyTroopsList.Where(x => armyIds.Contains(x.ArmyId)).Select(x => (ArmyTroop)x).ToList<ArmyTroop>();
            int defPower = 0;
            foreach (ArmyTroop troopInUnravel in troopsList)
            {
                Troop troop = GameStateStatic.troopsDict[troopInUnravel.TroopId];
                defPower += (troop.DefenceCav + troop.DefenceInf + troop.DefenceRan + troop.DefenceMag) * troopInUnravel.TroopCount;
            }
			return defPower.ToString();
		}

		/// <summary>
		/// Opens the army-send control for this city with mode 6 and hides this control.
		/// </summary>
		protected bool reinforcementButtonClick(GameObject go)
		{
			Controls.get<ArmySendControl>(null).SetParentControl(this).SetControl(CityId, 6).ShowControl();
			HideControl();
			return true;
		}

		/// <summary>
		/// Sends the return action for the stationed army and closes the control.
		/// </summary>
		protected bool returnButtonClick(GameObject go)
		{
            Action_WRAPPER_ARMY_RETURN.create(army.Id);
			HideControl();
			return true;
		}

		/// <summary>
		/// Both checks must pass: a building of type 8 in the player's own city and a target in
		/// range. Otherwise a notification is shown and false is returned, leaving this control
		/// open.
		/// </summary>
		protected bool scoutingButtonClick(GameObject go)
		{
            if (GameState.selfCity.getBuildingInCityByType(8).Id <= 0)
            {
                Controls.get<NotificationControl>(null).SetMessage(Localization.Get("RALLY_POINT_EXCEPTION")).ShowControl();
            }
            else if (!ArmyHelper.canArmyAttackOnDistance(new Vector3(DALBELIXHelper.getVectorCoordinates(city.CellCoordinates).x, DALBELIXHelper.getVectorCoordinates(city.CellCoordinates).y)))
            {
                Controls.get<NotificationControl>(null).SetMessage(Localization.Get("DISTANCE_EXCEPTION")).ShowControl();
            }
            else
            {
                int currentProtectionType = GameState.selfUser.getUserProtectionType();
                // For a clanmate's field, a clan explanation assistant with action 9 is shown.
                // Protection types 4 and 6 first show the drop-scout prompt, which chains to that
                // assistant.
                if (city.UserId > 0 && user.Id > 0 && user.ClanId > 0 && user.ClanId == GameState.selfClanId)
                {
                    AssistantSmallControl assistant = Controls.get<AssistantSmallControl>(null).Set(2, Localization.Get("FIELD_CLANMATE_EXPLICATION"), Localization.Get("SCOUT"), null).SetAction(9, _cityId);
                    if (currentProtectionType == 4 || currentProtectionType == 6)
                    {
                        Controls.get<AssistantSmallControl>(null).Set(2, Localization.Get("DROP_SCOUT_EXPL"), Localization.Get("SCOUT"), assistant).ShowControl();
                    }
                    else
                    {
                        assistant.ShowControl();
                    }
                }
                else
                {
                    // For any other field, a protection type above 2 shows the drop-scout prompt
                    // leading to the mode 5 send control; otherwise that control opens directly.
                    if (GameState.selfUser.getUserProtectionType() > 2)
                    {
                        Controls.get<AssistantSmallControl>(null).Set(2, Localization.Get("DROP_SCOUT_EXPL"), Localization.Get("SCOUT"), Controls.get<ArmySendControl>(null).SetControl(CityId, 5)).ShowControl();
                    }
                    else
                    {
                        Controls.get<ArmySendControl>(null).SetParentControl(this).SetControl(CityId, 5).ShowControl();
                    }
                }
                HideControl();
                return true;
            }
            return false;
		}

		/// <summary>
		/// Follows the same flow as scouting, but uses the capture labels, assistant action 7, send
		/// mode 6, and the immortal prompt for protection types 2 and 6.
		/// </summary>
		protected bool attackButtonClick(GameObject go)
		{
            if (GameState.selfCity.getBuildingInCityByType(8).Id <= 0)
            {
                Controls.get<NotificationControl>(null).SetMessage(Localization.Get("RALLY_POINT_EXCEPTION")).ShowControl();
            }
            else if (!ArmyHelper.canArmyAttackOnDistance(new Vector3(DALBELIXHelper.getVectorCoordinates(city.CellCoordinates).x, DALBELIXHelper.getVectorCoordinates(city.CellCoordinates).y)))
            {
                Controls.get<NotificationControl>(null).SetMessage(Localization.Get("DISTANCE_EXCEPTION")).ShowControl();
            }
            else
            {
                int currentProtectionType = GameState.selfUser.getUserProtectionType();
                if (city.UserId > 0 && user.Id > 0 && user.ClanId > 0 && user.ClanId == GameState.selfClanId)
                {
                    AssistantSmallControl assistant = Controls.get<AssistantSmallControl>(null).Set(2, Localization.Get("FIELD_CLANMATE_EXPLICATION"), Localization.Get("CAPTURE"), null).SetAction(7, _cityId);
                    if (currentProtectionType == 2 || currentProtectionType == 6)
                    {
                        Controls.get<AssistantSmallControl>(null).Set(2, Localization.Get("DROP_IMMORTAL_EXPL"), Localization.Get("CAPTURE"), assistant).ShowControl();
                    }
                    else
                    {
                        assistant.ShowControl();
                    }
                }
                else
                {
                    if (currentProtectionType == 2 || currentProtectionType == 6)
                    {
                        Controls.get<AssistantSmallControl>(null).Set(2, Localization.Get("DROP_IMMORTAL_EXPL"), Localization.Get("CAPTURE"), Controls.get<ArmySendControl>(null).SetControl(CityId, 6)).ShowControl();
                    }
                    else
                    {
                        Controls.get<ArmySendControl>(null).SetParentControl(this).SetControl(CityId, 6).ShowControl();
                    }
                }
                HideControl();
                return true;
            }
            return false;
		}

		/// <summary>
		/// Shows "..." until city, owner, point and army are all known.
		/// </summary>
		protected string getRateOfAccumulationText(ManagedLabel managedLabel)
		{
            DALBELIXHelper.AddSubsciption(managedLabel, DALBELIXDataSources.City, city.Id);
            DALBELIXHelper.AddSubsciption(managedLabel, DALBELIXDataSources.Army, army.Id);
            if (army.Id > 0)
            {
                DALBELIXHelper.AddSubsciption(managedLabel, DALBELIXDataSources.Army, army.Id);
            }
			if( city.Id > 0 && city.UserId > 0 && point.Id > 0 && army.Id > 0)
			{
                float resPerHour = 0.0f;
				// get res per hour
                if (point.Id == 26 || point.Id == 28)
				{
					// Points 26 and 28 store a per-minute rate, which is converted to per hour and
					// floored. For example, 2.5 per minute gives 150.
					resPerHour = ((point.RateOfAccumulation / 60.0f) * 3600.0f); // per min->per hour
					return Localization.Format("RATE_OF_ACCUMULATION_PER_HOUR", (int)Math.Floor(resPerHour));
				}
				// Other points take their speed from the helper, using the owner and whether a
				// hero is present.
				resPerHour = ResourcePointsExt.getResourceCollectSpeed(point, UserId, HeroId > 0);
				return Localization.Format("RATE_OF_ACCUMULATION", resPerHour);
			}
			return Localization.Format("RATE_OF_ACCUMULATION", "...");
		}
        /// <summary>
        /// Moves back one page, but not below the first.
        /// </summary>
        bool arrowLeftClick(GameObject gameObject)
        {
            if (currentPage > 0)
            {
                currentPage -= 1;
                UpdateTroopsGrid();
            }
            return true;
        }
        /// <summary>
        /// Moves forward one page while currentPage is below pageCount.
        /// </summary>
        bool arrowRightClick(GameObject gameObject)
        {
            if (currentPage < pageCount)
            {
                currentPage += 1;
                UpdateTroopsGrid();
            }
            return true;
        }
		#endregion



	}
}
