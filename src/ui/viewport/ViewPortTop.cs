/*
 * Drives the top viewport bar by switching which panels are visible for map mode and each city
 * sub-mode. It also supplies the text of bound labels for stored resources, player power and map
 * coordinates. ShowControl binds the control to the player's own user and city, then UpdateControl
 * sets panel visibility and repositions the bar. Each resource label getter subscribes its label
 * to city data and passes the amount through setLabel for coloring. The place and destroy handlers
 * flip between the Constructor and Destroy city modes and keep the pressed and normal button pairs
 * in step.
 */
using UnityEngine;
using dalbelix.data;
using dalbelix.data.model;
using dalbelix.controllers;
using dalbelix.ui.popups;
using dalbelix.components;
using dalbelix.ui.rating;
using dalbelix.ui.resourcesdetail;
using dalbelix;

namespace dalbelix.ui.viewport {
	public class ViewPortTop : Control {

		[SerializeField]
		private ManagedLabel lblCoordinatesLabel;
		[SerializeField]
		private GameObject goResourcesPanel;
		[SerializeField]
		private GameObject goConstructorPanel;
		[SerializeField]
		private GameObject goDestroyBtnNormal;
		[SerializeField]
		private GameObject goDestroyBtnPressed;
		[SerializeField]
		private GameObject goPlaceBtnNormal;
		[SerializeField]
		private GameObject goPlaceBtnPressed;
		[SerializeField]
		private GameObject goCoordinatesPanel;
		[SerializeField]
		private GameObject goPowerPanel;

		public override ControlType getType() {
			return ControlType.Viewport;
		}

		public override void ShowControl() {

			// The ids are set before UpdateControl because the label getters read the city and
			// user through them.
			_userId = GameState.selfUserId;
			_cityId = GameState.selfCityId;
			UpdateControl();
			base.ShowControl();
		}
		/// <summary>
		/// Only Map and City modes change panels, so any other game mode leaves them as they were.
		/// Within City mode, sub-modes other than Normal, Constructor and BuildNew (such as Destroy
		/// or Build) also leave the panels untouched. This lets the destroy toggle state set by the
		/// click handlers survive a refresh.
		/// </summary>
		public override void UpdateControl() {

			switch(GameController.CurrentMode) {
				case (GameMode.Map) : {
						goResourcesPanel.SetActive(true);
						goConstructorPanel.SetActive(false);
						goCoordinatesPanel.SetActive(true);
						goPowerPanel.SetActive(false);
						// Only the map branch flags the control as changed here.
						SetControlChanged();
						break;
					}
				case (GameMode.City) : {
						if(GameController.CurrentCityMode == CityMode.Normal) {
							goResourcesPanel.SetActive(true);
							goConstructorPanel.SetActive(false);
							goCoordinatesPanel.SetActive(false);
							goPowerPanel.SetActive(true);
						} else if(GameController.CurrentCityMode == CityMode.Constructor) {
							goResourcesPanel.SetActive(false);
							goConstructorPanel.SetActive(true);
							goCoordinatesPanel.SetActive(false);
							goPowerPanel.SetActive(false);
							goPlaceBtnPressed.SetActive(true);
							goPlaceBtnNormal.SetActive(false);
							goDestroyBtnNormal.SetActive(true);
							goDestroyBtnPressed.SetActive(false);
						} else if(GameController.CurrentCityMode == CityMode.BuildNew) {
							goResourcesPanel.SetActive(false);
							goConstructorPanel.SetActive(true);
							goCoordinatesPanel.SetActive(false);
							goPowerPanel.SetActive(false);
							goPlaceBtnPressed.SetActive(true);
							goPlaceBtnNormal.SetActive(false);
							goDestroyBtnNormal.SetActive(true);
							goDestroyBtnPressed.SetActive(false);
						}
						break;
					}
			}
			UpdatePosition();
			base.UpdateControl();
		}
		/// <summary>
		/// Marks the coordinates label changed so it re-reads getCoordinatesLabelText.
		/// </summary>
		public void UpdateCoordinates() {
			lblCoordinatesLabel.SetLabelChanged();
		}

		#region Listeners
		/// <summary>
		/// Each resource click handler opens the shared ResourcesDetailControl with no parent on a
		/// fixed tab: fuel 1, metal 2, energy 3, plastic 4, money 5.
		/// </summary>
		private bool showFuelInfoClick(GameObject go) {
			var Control = Controls.get<ResourcesDetailControl>(null);
			Control
				.SetParentControl(null)
				.SetTab(1)
				.ShowControl();
			return true;
		}

		private bool showEnergyInfoClick(GameObject go) {
			var Control = Controls.get<ResourcesDetailControl>(null);
			Control
				.SetParentControl(null)
				.SetTab(3)
				.ShowControl();
			return true;
		}

		private bool showMetalInfoClick(GameObject go) {
			var Control = Controls.get<ResourcesDetailControl>(null);
			Control
				.SetParentControl(null)
				.SetTab(2)
				.ShowControl();
			return true;
		}

		private bool showMoneyInfoClick(GameObject go) {
			var Control = Controls.get<ResourcesDetailControl>(null);
			Control
				.SetParentControl(null)
				.SetTab(5)
				.ShowControl();
			return true;
		}

		private bool showPlasticInfoClick(GameObject go) {
			var Control = Controls.get<ResourcesDetailControl>(null);
			Control
				.SetParentControl(null)
				.SetTab(4)
				.ShowControl();
			return true;
		}

		private bool coordinatesPanelClick(GameObject go) {
			Controls.get<EnterCoordinatesControl>(null).ShowControl();
			return true;
		}

		private bool powerPanelClick(GameObject go) {
			Controls.get<RatingControl>(null).ShowControl();
			return true;
		}

		#endregion

		#region Helper methods

		/// <summary>
		/// Formats the global map's current tile as "x : y", so tile (12, 7) gives "12 : 7".
		/// </summary>
		private string getCoordinatesLabelText(ManagedLabel mLabel) {
			Vector2 tile = GlobalMapController.getInstance().currentTile;
			return string.Format("{0} : {1}", tile.x, tile.y);
		}
		 
		/// <summary>
		/// Wraps the formatted amount in one of three color tags, and the negative test is checked
		/// first. A negative amount, or a negative productivity entry at productivityType, picks
		/// the first tag even when the store is full. Otherwise a store at or above its maximum
		/// picks the second tag, but a maximum of 0 never counts as full. For example, current 500,
		/// max 500 and productivity 3 give the second tag, while current 500 with max 0 gives the
		/// third.
		/// </summary>
		private string setLabel(long currentVal, int maxVal, int productivityType) {
			var quantityText = DALBELIXHelper.AsQuantityString(currentVal);
			var productivity = CityExt.productivity(getCity())[productivityType];

			if((productivity < 0) || currentVal < 0) {
				return string.Format("[E0000C]{0}[-]", quantityText);
			} else if(currentVal >= maxVal && maxVal != 0) {
				return string.Format("[4BBE00]{0}[-]", quantityText);
			} else {
				return string.Format("[3B8D9A]{0}[-]", quantityText);
			}
		}
		/// <summary>
		/// Each store getter re-registers its label on the City source for this city and on
		/// CityProductivity, so the label is rebuilt when either changes. The maximum is truncated
		/// to int before comparing.
		/// </summary>
		private string getFuelStoreAmountText(ManagedLabel mLabel) {
			DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.City, CityId);
			DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.CityProductivity, 0);
			return setLabel(CityExt.getStoreFuel(getCity()), (int)CityExt.getMaxFuel(getCity()), 2);
		}
		private string getEnergyStoreAmountText(ManagedLabel mLabel) {
			DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.City, CityId);
			DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.CityProductivity, 0);
			return setLabel(CityExt.getStoreEnergy(getCity()), (int)CityExt.getMaxEnergy(getCity()), 4);
		}
		private string getMetalStoreAmountText(ManagedLabel mLabel) {
			DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.City, CityId);
			DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.CityProductivity, 0);
			return setLabel(CityExt.getStoreMetal(getCity()), (int)CityExt.getMaxMetal(getCity()), 3);
		}
		private string getMoneyStoreAmountText(ManagedLabel mLabel) {
			DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.City, CityId);
			DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.CityProductivity, 0);
			return setLabel(CityExt.getStoreMoney(getCity()), (int)CityExt.getMaxMoney(getCity()), 35);
		}
		private string getPlasticStoreAmountText(ManagedLabel mLabel) {
			DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.City, CityId);
			DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.CityProductivity, 0);
			return setLabel(CityExt.getStorePlastic(getCity()), (int)CityExt.getMaxPlastic(getCity()), 1);
		}

		/// <summary>
		/// Subscribes the label to this user's record so the power figure refreshes when it
		/// changes.
		/// </summary>
		private string getPowerLabelText(ManagedLabel mLabel) {
			DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.User, UserId);
			return getUser().Power.ToString();
		}

		/// <summary>
		/// Acts only from Destroy: it shows place pressed and destroy released, then returns to
		/// Constructor. From any other mode the click does nothing.
		/// </summary>
		protected bool placeBtnNormalClick(GameObject go) {
			if(GameController.CurrentCityMode == CityMode.Destroy) {
				goPlaceBtnPressed.SetActive(true);
				goPlaceBtnNormal.SetActive(false);
				goDestroyBtnNormal.SetActive(true);
				goDestroyBtnPressed.SetActive(false);
				GameController.SetCityMode(CityMode.Constructor);
			}
			return true;
		}
		/// <summary>
		/// Mirrors placeBtnNormalClick: only from Constructor does it press destroy and enter
		/// Destroy mode.
		/// </summary>
		protected bool destroyBtnNormalClick(GameObject go) {
			if(GameController.CurrentCityMode == CityMode.Constructor) {
				goPlaceBtnPressed.SetActive(false);
				goPlaceBtnNormal.SetActive(true);
				goDestroyBtnNormal.SetActive(false);
				goDestroyBtnPressed.SetActive(true);
				GameController.SetCityMode(CityMode.Destroy);
			}
			return true;
		}

		/// <summary>
		/// In Build mode the moving object is cancelled and the mode falls back to Constructor.
		/// From any other mode, cancel goes straight to Normal.
		/// </summary>
		protected bool cancelBtnClick(GameObject go) {
			if(GameController.CurrentCityMode == CityMode.Build) {
				CityMapController.getInstance().CancelMovingObject();
				GameController.SetCityMode(CityMode.Constructor);
			} else {
				GameController.SetCityMode(CityMode.Normal);
			}

			return true;
		}

		#endregion

		/// <summary>
		/// Pins the bar to the top edge with zero offset before the base positioning runs.
		/// </summary>
		public override void UpdatePosition() {
			MoveToTop(0f);
			base.UpdatePosition();
		}
	}
}
