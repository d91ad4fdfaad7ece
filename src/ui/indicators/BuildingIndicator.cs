/*
 * Shows a marker over a city-map building: a plain level badge when nothing is running, or a
 * progress bar for the building's current timed job. UpdateControl runs again whenever a
 * subscribed data source changes. It looks for a job in this order: the build/upgrade or
 * demolition queue (which one depends on the map object's type), the building's own
 * destroy/restore timer, its production queue, its science queue, and finally a running research.
 * For the job it finds, it shows one foreground widget, starts the timer with total and elapsed
 * time from server time, and stores queueId and queueType for the click handlers.
 * ShowControl(ObjectPosition) must run first, because it sets obj and caches the progress
 * components.
 */
using System;
using synelix.subscription;
using components;
using dalbelix.communication.action;
using dalbelix.controllers;
using dalbelix.components;
using dalbelix.animation;
using dalbelix.data;
using dalbelix.data.model;
using dalbelix.ui.acceleration;
using dalbelix.ui.building_info;
using dalbelix.ui.world_map_info;
using UnityEngine;


namespace dalbelix.ui.indicators
{
	public class BuildingIndicator: Control
	{
		[SerializeField]
		private GameObject goIndicatorNormal;
		[SerializeField]
		private GameObject goIndicatorProgress;
		[SerializeField]
		private GameObject goForegroundBuild;
		[SerializeField]
		private GameObject goForegroundFree;
		[SerializeField]
		private GameObject goForegroundDestroy;
		[SerializeField]
		private GameObject goForegroundDo;



		/// <summary>
		/// Map object this indicator belongs to; its ObjectType picks which queue list is searched,
		/// and its indicator position places this control.
		/// </summary>
		private ObjectPosition obj;
		private CityBuilding cityBuilding;
		/// <summary>
		/// Job found by the last UpdateControl; read by indicatorProgressClick and not cleared when
		/// no job is found.
		/// </summary>
		private int queueId;

		private UIProgressBar progress;
		private KHAWUIProgress khawprogress;

		/// <summary>
		/// Level shown by both level labels, refreshed in ShowControl(obj) and on every
		/// UpdateControl.
		/// </summary>
		private int level;

		private int queueType;

		#region inits
		public override ControlType getType ()
		{
			return ControlType.Indicator;
		}

		/// <summary>
		/// Subscribes every listed data source to UpdateControl, so any change to buildings or
		/// queues re-evaluates the indicator. Must precede the parameterless ShowControl, because
		/// UpdateControl dereferences obj and progress.
		/// </summary>
		public void ShowControl(ObjectPosition obj)
		{
			this.AddSubsciption(DALBELIXDataSources.CityBuilding, 0, "UpdateControl");
			this.AddSubsciption(DALBELIXDataSources.CityQueueBuilding, 0, "UpdateControl");
			this.AddSubsciption(DALBELIXDataSources.CityQueueBuildingDestroy, 0, "UpdateControl");
			this.AddSubsciption(DALBELIXDataSources.CityBuildingQueueProduction, 0, "UpdateControl");
			this.AddSubsciption(DALBELIXDataSources.CityQueueScience, 0, "UpdateControl");

			this.obj = obj;
			level = obj.getCityBuilding ().GetBuildingLevel ();

			// Both components sit on the progress object: UIProgressBar gets its foreground widget
			// swapped per job kind, while KHAWUIProgress is started by SetAndStartProgress.
			progress = goIndicatorProgress.GetComponent<UIProgressBar> ();
			khawprogress = goIndicatorProgress.GetComponent<KHAWUIProgress> ();

			base.ShowControl();
			this.UpdateControl ();
		}

		#endregion

		#region control

		public override void ShowControl ()
		{
			base.ShowControl ();
			this.UpdateControl ();
		}

		public override void UpdateControl ()
		{
			base.UpdateControl ();

			// A destroyed map object leaves the indicator in its last state.
			if (obj.Destroyed)
				return;
			
			this.transform.localPosition = obj.getIndicatorPos ();
			cityBuilding = obj.getCityBuilding ();
			level = cityBuilding.GetBuildingLevel ();

			//building is build/upgrade
			int i = -1;

			// A first-level queue object matches by obj.Id in the player's own city, a demolition
			// object by location in the player's own city, and any other building by location
			// within its own city.
			if(obj.ObjectType == CityMapController.OP_TYPE_FIRST_LEVEL_BUILDING_QUEUE)
			{
				i = GameState.cityQueueBuildingsList.FindIndex(x => x.LocationId == obj.Id && x.CityId == GameState.selfCityId);
			}
			else if(obj.ObjectType == CityMapController.OP_TYPE_BUILDING_DESTROY_QUEUE)
			{
				i = GameState.cityQueueBuildingDestroysList.FindIndex(x => x.LocationId == cityBuilding.LocationId && x.CityId == GameState.selfCityId);
			}
			else
			{ 
				i = GameState.cityQueueBuildingsList.FindIndex(x => x.LocationId == cityBuilding.LocationId && x.CityId == cityBuilding.CityId);
			}

			// i indexes the demolition list for demolition objects and the build list otherwise,
			// so it is only valid for the list it came from.
			if (i >= 0) 
			{
				if (obj.ObjectType == CityMapController.OP_TYPE_BUILDING_DESTROY_QUEUE)
				{
					goIndicatorNormal.SetActive (false);
					goIndicatorProgress.SetActive (true);
					goForegroundDestroy.SetActive (true);
					this.progress.foregroundWidget = goForegroundDestroy.GetComponent<UIWidget>();
					goForegroundBuild.SetActive (false);
					goForegroundFree.SetActive (false);
					goForegroundDo.SetActive (false);

					CityQueueBuildingDestroy queue = GameState.cityQueueBuildingDestroysList [i];
					queueId = queue.Id;
					queueType = 6;

					SetAndStartProgress (queue.DestroyTime - queue.StartTime, (int)GameState.currentServerTime - queue.StartTime);
				}
				else
				{
					CityQueueBuilding queue = GameState.cityQueueBuildingsList [i];
					// Example: StartTime 1000, BuildTime 1600, server time 1300 gives full 600,
					// passed 300, remaining 300.
					int full = queue.BuildTime - queue.StartTime;
					int passed = (int)GameState.currentServerTime - queue.StartTime;

					queueId = queue.Id;
					SetAndStartProgress (full, passed);

					// With remaining 300 and free speed-up time 120, the build foreground shows
					// and VisibleSwitcher waits 180. At remaining 120 or less, the free foreground
					// shows and a click finishes the build.
					if (full-passed > GameState.selfUser.getFreeSpeedUpTime())
					{
						goIndicatorNormal.SetActive (false);
						goIndicatorProgress.SetActive (true);
						goForegroundBuild.SetActive (true);
						this.progress.foregroundWidget = goForegroundBuild.GetComponent<UIWidget>();
						goForegroundDestroy.SetActive (false);
						goForegroundFree.SetActive (false);
						goForegroundDo.SetActive (false);

						this.GetComponent<VisibleSwitcher> ().time = full-passed - GameState.selfUser.getFreeSpeedUpTime();
						this.GetComponent<VisibleSwitcher> ().start ();

						queueType = 1;
					}
					else
					{
						goIndicatorNormal.SetActive (false);
						goIndicatorProgress.SetActive (true);
						goForegroundFree.SetActive (true);
						this.progress.foregroundWidget = goForegroundFree.GetComponent<UIWidget>();
						goForegroundDestroy.SetActive (false);
						goForegroundBuild.SetActive (false);
						goForegroundDo.SetActive (false);
					}
				}
			}
			//building is destroy
			else if (cityBuilding.DestroyBuildingId > 0)
			{
				goIndicatorNormal.SetActive (false);
				goIndicatorProgress.SetActive (true);
				goForegroundBuild.SetActive (true);
				this.progress.foregroundWidget = goForegroundBuild.GetComponent<UIWidget>();
				goForegroundDestroy.SetActive (false);
				goForegroundFree.SetActive (false);
				goForegroundDo.SetActive (false);

				SetAndStartProgress (cityBuilding.RestoreTime - cityBuilding.DestroyTime, (int)GameState.currentServerTime - cityBuilding.DestroyTime);
				queueId = cityBuilding.Id;
				queueType = 7;
			}
			//do something
			else
			{
				// Production is matched by building id, then the science queue, then research.
				i = GameState.cityBuildingQueueProductionsList.FindIndex(x => x.CityBuildingId == cityBuilding.Id);
				if (i >= 0) 
				{
					goIndicatorNormal.SetActive (false);
					goIndicatorProgress.SetActive (true);
					goForegroundDo.SetActive (true);
					this.progress.foregroundWidget = goForegroundDo.GetComponent<UIWidget>();
					goForegroundDestroy.SetActive (false);
					goForegroundFree.SetActive (false);
					goForegroundBuild.SetActive (false);

					CityBuildingQueueProduction queue = GameState.cityBuildingQueueProductionsList [i];
					SetAndStartProgress (queue.BuildTime - queue.StartTime, (int)GameState.currentServerTime - queue.StartTime);
					queueId = queue.Id;
					queueType = 3;
				}
				else if((i = GameState.cityQueueSciencesList.FindIndex(x=>x.CityBuildingId == cityBuilding.Id)) >= 0)
				{
					goIndicatorNormal.SetActive (false);
					goIndicatorProgress.SetActive (true);
					goForegroundDo.SetActive (true);
					this.progress.foregroundWidget = goForegroundDo.GetComponent<UIWidget>();
					goForegroundDestroy.SetActive (false);
					goForegroundFree.SetActive (false);
					goForegroundBuild.SetActive (false);

					CityQueueScience queue = GameState.cityQueueSciencesList [i];
					SetAndStartProgress (queue.FinishTime - queue.StartTime, (int)GameState.currentServerTime - queue.StartTime);
					queueId = queue.Id;
					queueType = 2;
				}
				else if(cityBuilding.BuildingType() == 27 && GameState.cityBuildingsList.FindIndex(x=>x.ResearchId > 0) >= 0)
				{
					CityBuilding building = GameState.cityBuildingsList.Find(x=>x.ResearchId > 0);
					goIndicatorNormal.SetActive (false);
					goIndicatorProgress.SetActive (true);
					goForegroundDo.SetActive (true);
					this.progress.foregroundWidget = goForegroundDo.GetComponent<UIWidget>();
					goForegroundDestroy.SetActive (false);
					goForegroundFree.SetActive (false);
					goForegroundBuild.SetActive (false);

					SetAndStartProgress (building.ResearchFinish - building.ResearchStart, (int)GameState.currentServerTime - building.ResearchStart);
					queueId = building.Id;
					queueType = 12;
				}
				else
				{
					// No job was found: only the badge is shown, and the foreground children keep
					// their previous states under the hidden progress object.
					goIndicatorNormal.SetActive (true);
					goIndicatorProgress.SetActive (false);
				}
			}
		}

		public override void HideControl ()
		{
			base.HideControl ();
		}

		#endregion

		#region UI mediatos

		/// <summary>
		/// Subscribes the label so it refreshes on building or queue changes, and returns the level
		/// cached by the last update.
		/// </summary>
		protected String getLevelNormalText (ManagedLabel managedLabel)
		{
			managedLabel.AddSubsciption(DALBELIXDataSources.CityBuilding, 0);
			managedLabel.AddSubsciption(DALBELIXDataSources.CityQueueBuilding, 0);

			return level.ToString();
		}

		protected String getLevelProgressText (ManagedLabel managedLabel)
		{
			managedLabel.AddSubsciption(DALBELIXDataSources.CityBuilding, 0);
			managedLabel.AddSubsciption(DALBELIXDataSources.CityQueueBuilding, 0);

			return level.ToString();
		}

		/// <summary>
		/// Free finish is chosen only when UpdateControl left the free foreground active, and the
		/// created action's result is returned. Otherwise the acceleration window opens with the
		/// stored queueType and queueId, and the method returns true.
		/// </summary>
		protected bool indicatorProgressClick(GameObject gameObject)
		{
			if(goForegroundFree.activeSelf)
			{
				return Action_WRAPPER_BUILDING_FINISH.create(queueId);
			}
			else
			{

				Controls.get<AccelerationControl>(null).SetParentControl(null).SetQueue(queueType, queueId).ShowControl();
			}

			return true;
		}

		protected bool indicatorNormalClick(GameObject gameObject)
		{
			// Outside Normal city mode the click does nothing but still returns true.
			if(GameController.CurrentCityMode == CityMode.Normal)
			{
				SoundPlayerFunctions.PlaySoundOnCityBuildingClick(cityBuilding.BuildingType());
				Controls.get<BuildingInfoControl>(null).SetParentControl(null).SetBuilding(cityBuilding, 1).ShowControl();
			}

			return true;
		}

		/// <summary>
		/// Hands total and elapsed time to KHAWUIProgress and restarts it; every branch of
		/// UpdateControl funnels through here.
		/// </summary>
		private void SetAndStartProgress(int full, int passed)
		{
			khawprogress.full = full;
			khawprogress.passed = passed;
			khawprogress.start ();
		}

		#endregion
	}
}
