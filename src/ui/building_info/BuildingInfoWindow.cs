/*
 * Drives a building details window: it shows a city building's current and next level, its upgrade
 * costs, and any running upgrade, demolition or restoration, and offers the build, buy,
 * accelerate, finish, destroy and info actions. SetBuilding and SetParentControl must run before
 * ShowControl, because ShowControl copies the parent's panel depth and UpdateControl hides the
 * parent when the building has left the city. ShowControl subscribes UpdateControl to city,
 * productivity and building data sources, so each change re-reads the city, picks exactly one
 * state panel and rebuilds restriction cards. The many ManagedLabel getters return null when there
 * is no building or next level, and recompute text and colours from the same _city and
 * _buildingNextLevel fields.
 */
using System.Collections.Generic;
using System.Linq;
using synelix.subscription;
using dalbelix.animation;
using dalbelix.communication.action;
using dalbelix.components;
using dalbelix.controllers;
using dalbelix.data;
using dalbelix.data.model;
using dalbelix.ui.acceleration;
using dalbelix.ui.additional_info;
using dalbelix.ui.bank;
using dalbelix.ui.popups;
using dalbelix.ui.treasury;
using dalbelix.ui.troop_shop;
using UnityEngine;

namespace dalbelix.ui.building_info {
	public class BuildingInfoWindow : Control {
		/// <summary>
		/// Shows the name of whatever is in progress: the next level while upgrading, the current
		/// building while it is being destroyed or restored.
		/// </summary>
		[SerializeField] private ManagedLabel lblProgressBuildingNameLabel;
		[SerializeField] private UISprite spriteBuildingImage;
		[SerializeField] private UISprite spriteBuildingBG;
		[SerializeField] private UISprite spriteColliderBGPanel;

		[SerializeField] private UISprite spriteCurrentLevelIcon;
		[SerializeField] private UISprite spriteNextLevelIcon;

		[SerializeField] private GameObject goBuildingsInfoPanel;
		[SerializeField] private GameObject goImagePanel;
		[SerializeField] private GameObject goRadar;
		[SerializeField] private GameObject goFlags;
		[SerializeField] private GameObject goWall;
		[SerializeField] private GameObject goScrollView;
		[SerializeField] private GameObject goCurrentLevelDurability;
		[SerializeField] private GameObject goNextLevelPanel;
		[SerializeField] private GameObject goNextLevelDurability;
		[SerializeField] private GameObject goBuyPanel;
		[SerializeField] private GameObject goProcessPanel;
		[SerializeField] private GameObject goProgressBarPanel;
		[SerializeField] private GameObject goProgressTimeLabel;
		[SerializeField] private GameObject goFinishButton;
		[SerializeField] private GameObject goAccelerationButton;
		[SerializeField] private GameObject goBlockedPanel;
		[SerializeField] private GameObject goGridRestrictions;
		[SerializeField] private GameObject goMaxLevelPanel;
		[SerializeField] private GameObject goLevelDescriptionPanel;
		[SerializeField] private GameObject goLevelDescriptionTable;
		[SerializeField] private GameObject goBottomPanel;
		[SerializeField] private GameObject goDestructionButton;

		/// <summary>
		/// Height of the tab strip; the bottom panel is lowered by it and the scroll view is
		/// resized by it depending on _hasTabs.
		/// </summary>
		private const int TABS_HEIGHT = 120;
		private const int BLOCKED_PANEL_HEX_BG_HEIGHT = 430;
		/// <summary>
		/// Vertical offset applied to the restriction grid only when it holds more than one card.
		/// </summary>
		private const int RESTRICTIONS_POS = 67;

		private City _city = Defaults.City;
		private Building _building;
		private CityBuilding _cityBuilding;
		private Building _buildingNextLevel;
		/// <summary>
		/// Starts as the default entry with Id 0; SetLevelDescriptionPanel replaces it only when
		/// the city has a production entry for the next-level building.
		/// </summary>
		private CityQueueBuilding _productionBuilding = Defaults.CityQueueBuilding;
		private List<BuildingRestriction> _restrictions = new List<BuildingRestriction>();
		/// <summary>
		/// Restriction cards created for the blocked panel; they are removed and cleared before
		/// each rebuild and on HideControl, so old cards never pile up.
		/// </summary>
		private List<RestrictionCard> cards = new List<RestrictionCard> { };
		/// <summary>
		/// Used for need-count labels whose positive cost exceeds the city's stock.
		/// </summary>
		Color32 COLOR_RED = new Color32(255, 0, 10, 255);
		/// <summary>
		/// Set only while an upgrade is shown as in progress; Update polls it to swap the
		/// acceleration button for the finish button.
		/// </summary>
		private bool _run;
		/// <summary>
		/// End time of the running upgrade, copied from the production entry when the progress
		/// panel is shown.
		/// </summary>
		private long _buildTime;
		private bool _hasTabs;

		private Control parentControl;

		public override ControlType getType() {
			return ControlType.Window;
		}

		/// <summary>
		/// Once the server time comes within the speed-up margin of the build end, shows Finish
		/// instead of Accelerate and stops polling. With a bonus of 0.5 the margin is 300 * 1.5 =
		/// 450, so for _buildTime 10000 the swap happens at server time 9550 or later.
		/// </summary>
		void Update() {
			if (_run) {
				var buildSpeedupAmount = 1 + Bonus.getBonusAmountByType(288, true);
				var buildTile = _buildTime - (long)(300f * buildSpeedupAmount);
				if (GameState.currentServerTime >= buildTile) {
					_run = false;
					goAccelerationButton.SetActive(false);
					goFinishButton.SetActive(true);
				}
			}
		}

		/// <summary>
		/// Resets every building field to defaults before taking the new one, so an Id of 0 or less
		/// leaves the window with default data, and every Id guard in the getters returns null or
		/// false. The building image is set only for a real building. Returns this for chaining.
		/// </summary>
		public BuildingInfoWindow SetBuilding(CityBuilding building, bool hasTabs) {
			_run = false;
			_userId = GameState.selfUserId;
			_cityId = GameState.selfCityId;
			_building = Defaults.Building;
			_cityBuilding = Defaults.CityBuilding;
			_buildingNextLevel = Defaults.Building;
			_hasTabs = hasTabs;
			// Without tabs the bottom panel moves down by TABS_HEIGHT and the window sits higher,
			// at 360 instead of 304.
			goBottomPanel.transform.localPosition = new Vector3(0, hasTabs ? 0 : -TABS_HEIGHT);
			transform.localPosition = new Vector3(0, hasTabs ? 304 : 360);

			if (building.Id > 0) {
				_cityBuilding = building;
				// Looks up static level data by the city building's BuildingId; the next level
				// comes from that record.
				_building = GameStateStatic.buildingsDict[_cityBuilding.BuildingId()];
				_buildingNextLevel = _building.NextLevel();
				SetBuildingImageParts();
			}
			return this;
		}

		/// <summary>
		/// Each subscription names UpdateControl as its callback, so any city, productivity or
		/// city-building change repaints the window.
		/// </summary>
		public override void ShowControl() {
			_city = getCity();
			DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.City, CityId, "UpdateControl");
			DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.CityProductivity, 0, "UpdateControl");
			DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.CityBuilding, 0, "UpdateControl");

			base.ShowControl();
			// The three inner panels take the parent's depth; parentControl must have been set
			// through SetParentControl before this call.
			MainScrollView.GetComponent<UIPanel>().depth = parentControl.GetComponent<UIPanel>().depth;
			goImagePanel.GetComponent<UIPanel>().depth = parentControl.GetComponent<UIPanel>().depth;
			goLevelDescriptionPanel.GetComponent<UIPanel>().depth = parentControl.GetComponent<UIPanel>().depth;
			ControlManager.AddPanel(MainScrollView.GetComponent<UIPanel>(), false);
			ControlManager.AddPanel(goImagePanel.GetComponent<UIPanel>(), false);
			ControlManager.AddPanel(goLevelDescriptionPanel.GetComponent<UIPanel>(), false);
			// The scroll view is shrunk by the tab height only when tabs are shown, then scrolled
			// back to the top before the first repaint.
			MainScrollView.GetComponent<UIScrollView>().ResizeScrollViewOnMobiles(_hasTabs ? TABS_HEIGHT : 0);
			MainScrollView.GetComponent<UIScrollView>().ResetPosition();
			UpdateControl();
		}

		/// <summary>
		/// Hides all state panels, then enables one. The order of the checks sets priority: max
		/// level when not being demolished, an upgrade in progress, demolition, restoration, unmet
		/// restrictions, and otherwise the buy panel.
		/// </summary>
		public override void UpdateControl() {
			_city = getCity();
			goBuyPanel.SetActive(false);
			goBlockedPanel.SetActive(false);
			goProcessPanel.SetActive(false);
			goMaxLevelPanel.SetActive(false);
			// Walls, castles and mage towers never get a destroy button; the branches below can
			// also hide it for any building.
			goDestructionButton.SetActive(_building.FType != CommonConstants.BuildingType.WALL && _building.FType != CommonConstants.BuildingType.CASTLE && _building.FType != CommonConstants.BuildingType.MAGE_TOWER);
			_restrictions.Clear();
			// When the building is no longer in the city, for example after demolition finishes,
			// the parent window is closed and nothing else is updated.
			if (!_city.buildings().ContainsKey(_cityBuilding.Id)) {
				parentControl.HideControl();
				return;
			}
			// Reloads the building from the fresh city data, so a level change made on the server
			// updates both the current and next level.
			_cityBuilding = _city.buildings()[_cityBuilding.Id];
			_building = GameStateStatic.buildingsDict[_cityBuilding.BuildingId()];
			_buildingNextLevel = _building.NextLevel();
			// Must be reset before SetLevelDescriptionPanel, which fills it again only if a
			// matching production entry exists; otherwise a stale entry could keep the progress
			// branch active.
			_productionBuilding = Defaults.CityQueueBuilding;
			var destructionBuildings = _city.destroyBuildings();



			// Also refills _restrictions from the next level, which the blocked branch below
			// reads.
			SetLevelDescriptionPanel();
			if (_building.Level == _building.GetMaxLevel() && !destructionBuildings.ContainsKey(_cityBuilding.Id)) {
				parentControl.GetComponent<BuildingInfoControl>().SetBlueBG();
				goMaxLevelPanel.SetActive(true);
			} else if (_buildingNextLevel.Id > 0
					   && _productionBuilding.Id > 0
					   && _productionBuilding.LocationId == _cityBuilding.LocationId
					   && _productionBuilding.BuildTime > _productionBuilding.StartTime) {
				// Upgrade/Build Building
				parentControl.GetComponent<BuildingInfoControl>().SetBlueBG();
				lblProgressBuildingNameLabel.setServerString(_buildingNextLevel.Name);
				goProgressTimeLabel.GetComponent<KHAWUICountDown>().stop();
				// For start 1000, build end 1600 and server time 1150: full 600, passed 150, and
				// the countdown starts at 450.
				var full = _productionBuilding.BuildTime - _productionBuilding.StartTime;
				var passed = (int)(GameState.currentServerTime - _productionBuilding.StartTime);
				goProgressBarPanel.GetComponent<KHAWUIProgress>().full = full;
				goProgressBarPanel.GetComponent<KHAWUIProgress>().passed = passed;
				goProgressTimeLabel.GetComponent<KHAWUICountDown>().time = full - passed;
				goProgressTimeLabel.GetComponent<KHAWUICountDown>().start();
				goProgressBarPanel.GetComponent<KHAWUIProgress>().start();
				goAccelerationButton.SetActive(true);
				goFinishButton.SetActive(false);
				goProcessPanel.SetActive(true);
				// Hands the end time to Update, which decides when the finish button replaces the
				// acceleration button.
				_buildTime = _productionBuilding.BuildTime;
				_run = true;
				goDestructionButton.SetActive(false);
			} else if (destructionBuildings.ContainsKey(_cityBuilding.Id)) {
				// Destroy Building
				parentControl.GetComponent<BuildingInfoControl>().SetBlueBG();
				goDestructionButton.SetActive(false);
				lblProgressBuildingNameLabel.setServerString(_building.Name);
				goProgressTimeLabel.GetComponent<KHAWUICountDown>().stop();
				// Same progress arithmetic as the upgrade branch, but using the demolition
				// record's start and destroy times for this building.
				var full = destructionBuildings[_cityBuilding.Id].DestroyTime - destructionBuildings[_cityBuilding.Id].StartTime;
				var passed = (int)(GameState.currentServerTime - destructionBuildings[_cityBuilding.Id].StartTime);
				goProgressBarPanel.GetComponent<KHAWUIProgress>().full = full;
				goProgressBarPanel.GetComponent<KHAWUIProgress>().passed = passed;
				goProgressTimeLabel.GetComponent<KHAWUICountDown>().time = full - passed;
				goProgressTimeLabel.GetComponent<KHAWUICountDown>().start();
				goProgressBarPanel.GetComponent<KHAWUIProgress>().start();
				goAccelerationButton.SetActive(true);
				goFinishButton.SetActive(false);
				goProcessPanel.SetActive(true);
			} else if (_cityBuilding.DestroyBuildingId > 0) {
				//Restore Building
				lblProgressBuildingNameLabel.setServerString(_building.Name);
				goProgressTimeLabel.GetComponent<KHAWUICountDown>().stop();
				// Restoration runs from the building's DestroyTime to its RestoreTime, with
				// elapsed time measured from DestroyTime.
				var full = _cityBuilding.RestoreTime - _cityBuilding.DestroyTime;
				var passed = (int)(GameState.currentServerTime - _cityBuilding.DestroyTime);
				goProgressBarPanel.GetComponent<KHAWUIProgress>().full = full;
				goProgressBarPanel.GetComponent<KHAWUIProgress>().passed = passed;
				goProgressTimeLabel.GetComponent<KHAWUICountDown>().time = full - passed;
				goProgressTimeLabel.GetComponent<KHAWUICountDown>().start();
				goProgressBarPanel.GetComponent<KHAWUIProgress>().start();
				goAccelerationButton.SetActive(true);
				goFinishButton.SetActive(false);
				goDestructionButton.SetActive(false);
				goProcessPanel.SetActive(true);
			} else if (GameState.selfCity.getNeededBuildingRestrictionCount(_buildingNextLevel) > 0) {
				foreach (var card in cards) {
					card.RemoveControl();
				}
				cards.Clear();
				foreach (var restriction in _restrictions) {
					// One card per restriction, each passed its type and both values.
					var card = Controls.get<RestrictionCard>(goGridRestrictions).SetRestriction(restriction.FType, restriction.Value, restriction.Value2);
					card.ShowControl();
					cards.Add(card);
				}
				goGridRestrictions.GetComponent<UIGrid>().Reposition();
				goBlockedPanel.SetActive(true);
				parentControl.GetComponent<BuildingInfoControl>().SetRedBG();
				// A single card stays centred at 0; two or more shift the grid up by
				// RESTRICTIONS_POS.
				goGridRestrictions.transform.localPosition = new Vector3(0, cards.Count > 1 ? RESTRICTIONS_POS : 0, 0);
			} else {
				parentControl.GetComponent<BuildingInfoControl>().SetBlueBG();
				goBuyPanel.SetActive(true);
			}
			// Resets the scroll view after the panel switch so the newly shown content starts at
			// the top.
			goScrollView.GetComponent<UIScrollView>().ResetPosition();
			base.UpdateControl();
			SetControlChanged();
		}

		/// <summary>
		/// Removes the restriction cards before hiding so they are not left under the grid.
		/// </summary>
		public override void HideControl() {
			foreach (var card in cards) {
				card.RemoveControl();
			}
			cards.Clear();
			base.HideControl();
		}

		public BuildingInfoWindow SetParentControl(Control control) {
			parentControl = control;
			return this;
		}

		/// <summary>
		/// With a next level, shows its panel, picks up any production entry and restrictions for
		/// it, and repositions the table. Without one (max level), hides the panel and repositions
		/// the table to close the gap.
		/// </summary>
		void SetLevelDescriptionPanel() {

				if (_buildingNextLevel.Id > 0) {
					if (_city.productionBuildings().ContainsKey(_buildingNextLevel.Id)) {
						// The production dictionary is keyed by the next-level building Id, not by
						// the city building Id.
						_productionBuilding = _city.productionBuildings()[_buildingNextLevel.Id];
					}
					goNextLevelPanel.SetActive(true);
					spriteNextLevelIcon.UpdateAnchors();
					KHAWUIHelper.SetSpriteBlockedForMobile(true, spriteNextLevelIcon.gameObject);
					goLevelDescriptionTable.GetComponent<UITable>().Reposition();
					_restrictions = _buildingNextLevel.GetBuildingRestrictions();

				} else {
					goNextLevelPanel.SetActive(false);
					KHAWUIHelper.SetSpriteBlockedForMobile(false, spriteNextLevelIcon.gameObject);
					goLevelDescriptionTable.GetComponent<UITable>().Reposition();
				}

		}
		/// <summary>
		/// Image position and scale depend only on the building type, not on its level.
		/// </summary>
		void SetBuildingImageParts() {
			var imgName = _building.GetImage();
			KHAWUIHelper.setControlImageAndRestrictImageSize(spriteBuildingImage, imgName);
			spriteBuildingImage.transform.localPosition = BuildingHelper.getBuildingImagePositionNewByType(_building.FType);
			spriteBuildingImage.transform.localScale = BuildingHelper.getBuildingImageScaleByType(_building.FType);
		}

		/// <summary>
		/// Returns false at the first resource whose positive cost exceeds the city's stock; a zero
		/// or negative cost never blocks. Costs of 100 fuel against a stock of 80 return false
		/// before the other resources are checked.
		/// </summary>
		bool CheckBuildState() {
			var cost = _buildingNextLevel.GetCostFuel();
			if (cost > 0 && cost > _city.getStoreFuel()) {
				return false;
			}

			cost = _buildingNextLevel.GetCostEnergy();
			if (cost > 0 && cost > _city.getStoreEnergy()) {
				return false;
			}

			cost = _buildingNextLevel.GetCostMetal();
			if (cost > 0 && cost > _city.getStoreMetal()) {
				return false;
			}

			cost = _buildingNextLevel.GetCostMoney();
			if (cost > 0 && cost > _city.getStoreMoney()) {
				return false;
			}

			cost = _buildingNextLevel.GetCostPlastic();
			if (cost > 0 && cost > _city.getStorePlastic()) {
				return false;
			}
			return true;
		}

		/// <summary>
		/// The click handlers return false when no building is set and true otherwise, even when
		/// they only open a hint.
		/// </summary>
		bool buildingFAQButtonClick(GameObject go) {
			if (_building.Id < 1) {
				return false;
			}
			Controls.get<AdditionalInfoControl>().SetBuilding(_building, _cityBuilding).ShowControl();
			return true;
		}
		bool buildingDestroyButtonClick(GameObject go) {
			if (_building.Id < 1) {
				return false;
			}
			// The destroy dialog opens only if the city map finds an object for this city-building
			// Id.
			var wallObject = CityMapController.getInstance().getObjectPositionByCityBuildingId(_cityBuilding.Id);
			if (wallObject != null) {
				Controls.get<DestroyBuildingControl>().SetBuilding(wallObject).ShowControl();
			}
			return true;
		}

		/// <summary>
		/// Picks the queue to accelerate: type 7 with the city-building Id while restoring, type 6
		/// with the demolition record Id while being destroyed, and otherwise type 1 with the
		/// production entry Id.
		/// </summary>
		bool accelerationButtonClick(GameObject go) {
			if (_building.Id < 1) {
				return false;
			}
			if (_cityBuilding.DestroyBuildingId > 0) {
				Controls.get<AccelerationControl>().SetParentControl(this).SetQueue(7, _cityBuilding.Id).ShowControl();
				return true;
			}
			if (_city.destroyBuildings().ContainsKey(_cityBuilding.Id)) {
				Controls.get<AccelerationControl>().SetParentControl(this).SetQueue(6, _city.destroyBuildings()[_cityBuilding.Id].Id).ShowControl();
			} else {
				Controls.get<AccelerationControl>().SetParentControl(this).SetQueue(1, _productionBuilding.Id).ShowControl();
			}
			return true;
		}

		bool finishButtonClick(GameObject go) {
			if (_building.Id < 1) {
				return false;
			}
			// Sends the finish request for the current production entry; its result becomes the
			// handler's return value.
			return Action_WRAPPER_BUILDING_FINISH.create(_productionBuilding.Id);
		}

		private string getNameLabelText(ManagedLabel mLabel) {
			if (_building.Id < 1) {
				return null;
			}
			return _building.GetName();
		}

		private string getDescriptionLabelText(ManagedLabel mLabel) {
			if (_building.Id < 1) {
				return null;
			}
			return _building.GetDescription();
		}

		private string getLevelCountText(ManagedLabel mLabel) {
			if (_building.Id < 1) {
				return null;
			}
			return _building.Level.ToString();
		}

		private string getNextLevelCountText(ManagedLabel mLabel) {
			if (_buildingNextLevel.Id < 1) {
				return null;
			}
			return _buildingNextLevel.Level.ToString();
		}

		private string getCurrentLevelTxtText(ManagedLabel mLabel) {
			if (_building.Id < 1) {
				return null;
			}
			return Localization.Get("CURRENT_LEVEL") + " (" + _building.Level + "):";
		}

		private string getNextLevelTxtText(ManagedLabel mLabel) {
			if (_buildingNextLevel.Id < 1) {
				return null;
			}
			return Localization.Get("NEXT_LEVEL") + " (" + _buildingNextLevel.Level + "):";
		}
		private string getCurrentLevelDescriptionText(ManagedLabel mLabel) {
			if (_building.Id < 1) {
				return null;
			}
			return _building.GetDescription1();
		}
		private string getNextLevelDescriptionText(ManagedLabel mLabel) {
			if (_buildingNextLevel.Id < 1) {
				return null;
			}
			return _buildingNextLevel.GetDescription1();
		}
		private string getCurrentLevelDurabilityText(ManagedLabel mLabel) {
			if (_building.Id < 1) {
				return null;
			}
			return string.Format("{0}: {1}", Localization.Get("DURABILITY"), DALBELIXHelper.getFormattedNumber(_building.GetDurability()));
		}
		private string getNextLevelDurabilityText(ManagedLabel mLabel) {
			if (_buildingNextLevel.Id < 1) {
				return null;
			}
			return string.Format("{0}: {1}", Localization.Get("DURABILITY"), DALBELIXHelper.getFormattedNumber(_buildingNextLevel.GetDurability()));
		}

		/// <summary>
		/// Subscribes the label itself to city-building changes on every call. The text follows the
		/// same priority as UpdateControl: max level, being destroyed, destroyed, else the next
		/// level number, so level 4 shows the upgrade text filled with 5.
		/// </summary>
		private string getDividerLabelText(ManagedLabel mLabel) {
			DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.CityBuilding, 0);
			if (_building.Id < 1) {
				return null;
			}
			if (_building.Level == _building.GetMaxLevel()) {
				return Localization.Get("BUILDING_MAX_LEVEL");
			}
			if (_city.destroyBuildings().ContainsKey(_cityBuilding.Id)) {
				return string.Format("{0} {1} {2} {3}", Localization.Get("DESTROING_COLON"), _building.GetName(), _building.Level, Localization.Get("LVL"));
			}
			if (_cityBuilding.DestroyBuildingId > 0) {
				return Localization.Get("BUILDING_DESTROY");
			}
			return string.Format(Localization.Get("UPGRADE_NEXT_LEVEL"), (_building.Level + 1).ToString());
		}

		/// <summary>
		/// The have-count getters show raw stock values and, unlike the need getters, never return
		/// null.
		/// </summary>
		private string getFuelHaveCountText(ManagedLabel mLabel) {
			return _city.getStoreFuel().ToString();
		}

		private string getEnergyHaveCountText(ManagedLabel mLabel) {
			return _city.getStoreEnergy().ToString();
		}

		private string getMetalHaveCountText(ManagedLabel mLabel) {
			return _city.getStoreMetal().ToString();
		}

		private string getMoneyHaveCountText(ManagedLabel mLabel) {
			return _city.getStoreMoney().ToString();
		}

		private string getPlasticHaveCountText(ManagedLabel mLabel) {
			return _city.getStorePlastic().ToString();
		}

		/// <summary>
		/// Each need-count getter returns the raw cost of one resource and colours the label red
		/// only when that cost is positive and above the stock, otherwise white.
		/// </summary>
		private string getFuelNeedCountText(ManagedLabel mLabel) {
			if (_buildingNextLevel.Id < 1) {
				return null;
			}
			var cost = _buildingNextLevel.GetCostFuel();
			if (cost > 0 && cost > _city.getStoreFuel()) {
				mLabel.lbl.color = COLOR_RED;
			} else {
				mLabel.lbl.color = Color.white;
			}
			return cost.ToString();
		}

		private string getEnergyNeedCountText(ManagedLabel mLabel) {
			if (_buildingNextLevel.Id < 1) {
				return null;
			}
			var cost = _buildingNextLevel.GetCostEnergy();
			if (cost > 0 && cost > _city.getStoreEnergy()) {
				mLabel.lbl.color = COLOR_RED;
			} else {
				mLabel.lbl.color = Color.white;
			}
			return cost.ToString();
		}

		private string getMetalNeedCountText(ManagedLabel mLabel) {
			if (_buildingNextLevel.Id < 1) {
				return null;
			}
			var cost = _buildingNextLevel.GetCostMetal();
			if (cost > 0 && cost > _city.getStoreMetal()) {
				mLabel.lbl.color = COLOR_RED;
			} else {
				mLabel.lbl.color = Color.white;
			}
			return cost.ToString();
		}

		private string getMoneyNeedCountText(ManagedLabel mLabel) {
			if (_buildingNextLevel.Id < 1) {
				return null;
			}
			var cost = _buildingNextLevel.GetCostMoney();
			if (cost > 0 && cost > _city.getStoreMoney()) {
				mLabel.lbl.color = COLOR_RED;
			} else {
				mLabel.lbl.color = Color.white;
			}
			return cost.ToString();
		}

		private string getPlasticNeedCountText(ManagedLabel mLabel) {
			if (_buildingNextLevel.Id < 1) {
				return null;
			}
			var cost = _buildingNextLevel.GetCostPlastic();
			if (cost > 0 && cost > _city.getStorePlastic()) {
				mLabel.lbl.color = COLOR_RED;
			} else {
				mLabel.lbl.color = Color.white;
			}
			return cost.ToString();
		}

		/// <summary>
		/// The count getters build cost/stock text with both formatted by AsQuantityString. When a
		/// positive cost exceeds the stock, the stock is wrapped in NGUI colour markup, so only
		/// that number is drawn red.
		/// </summary>
		private string getFuelCountText(ManagedLabel mLabel) {
			if (_buildingNextLevel.Id < 1) {
				return null;
			}
			var cost = _buildingNextLevel.GetCostFuel();
			var have = _city.getStoreFuel();
			var haveStr = (cost > 0 && cost > _city.getStoreFuel()) ? string.Format("[ED1C24]{0}[-]", DALBELIXHelper.AsQuantityString(have)) : DALBELIXHelper.AsQuantityString(have);
			return string.Format("{0}/{1}", DALBELIXHelper.AsQuantityString(cost), haveStr);
		}

		private string getEnergyCountText(ManagedLabel mLabel) {
			if (_buildingNextLevel.Id < 1) {
				return null;
			}
			var cost = _buildingNextLevel.GetCostEnergy();
			var have = _city.getStoreEnergy();
			var haveStr = (cost > 0 && cost > _city.getStoreEnergy()) ? string.Format("[ED1C24]{0}[-]", DALBELIXHelper.AsQuantityString(have)) : DALBELIXHelper.AsQuantityString(have);
			return string.Format("{0}/{1}", DALBELIXHelper.AsQuantityString(cost), haveStr);
		}

		private string getMetalCountText(ManagedLabel mLabel) {
			if (_buildingNextLevel.Id < 1) {
				return null;
			}
			var cost = _buildingNextLevel.GetCostMetal();
			var have = _city.getStoreMetal();
			var haveStr = (cost > 0 && cost > _city.getStoreMetal()) ? string.Format("[ED1C24]{0}[-]", DALBELIXHelper.AsQuantityString(have)) : DALBELIXHelper.AsQuantityString(have);
			return string.Format("{0}/{1}", DALBELIXHelper.AsQuantityString(cost), haveStr);
		}

		private string getMoneyCountText(ManagedLabel mLabel) {
			if (_buildingNextLevel.Id < 1) {
				return null;
			}
			var cost = _buildingNextLevel.GetCostMoney();
			var have = _city.getStoreMoney();
			var haveStr = (cost > 0 && cost > _city.getStoreMoney()) ? string.Format("[ED1C24]{0}[-]", DALBELIXHelper.AsQuantityString(have)) : DALBELIXHelper.AsQuantityString(have);
			return string.Format("{0}/{1}", DALBELIXHelper.AsQuantityString(cost), haveStr);
		}

		private string getPlasticCountText(ManagedLabel mLabel) {
			if (_buildingNextLevel.Id < 1) {
				return null;
			}
			var cost = _buildingNextLevel.GetCostPlastic();
			var have = _city.getStorePlastic();
			var haveStr = (cost > 0 && cost > _city.getStorePlastic()) ? string.Format("[ED1C24]{0}[-]", DALBELIXHelper.AsQuantityString(have)) : DALBELIXHelper.AsQuantityString(have);
			return string.Format("{0}/{1}", DALBELIXHelper.AsQuantityString(cost), haveStr);
		}

		/// <summary>
		/// Converts the next level's build time straight to a string, with no formatting.
		/// </summary>
		private string getTimeLabelText(ManagedLabel mLabel) {
			if (_buildingNextLevel.Id < 1) {
				return null;
			}
			return _buildingNextLevel.GetBuildingTime().ToString();
		}

		/// <summary>
		/// Compares the dynamic crystal price for the next level with the user's Money, turning the
		/// label red when it cannot be paid.
		/// </summary>
		private string getCrystalsCountLabelText(ManagedLabel mLabel) {
			if (_buildingNextLevel.Id < 1) {
				return null;
			}
			var cost = _city.getGoldDynamicCost(_buildingNextLevel);
			if (cost > 0
					&& cost > getUser().Money) {
				mLabel.lbl.color = COLOR_RED;
			} else {
				mLabel.lbl.color = Color.white;
			}
			return DALBELIXHelper.getFormattedNumber(cost);
		}

		/// <summary>
		/// If this city already has any queue entry, shows a hint that offers to accelerate the
		/// first one instead of building. Otherwise it either starts the build or, when
		/// CheckBuildState fails, points to the treasury. Returns true except where the start
		/// action's own result is returned.
		/// </summary>
		bool buildButtonClick(GameObject go) {
			if (GameState.cityQueueBuildingsList.Any(x => x.CityId == CityId)) {
				Controls.get<AssistantSmallControl>()
					.Set(2, Localization.Get("BUILDING_QUEUE_FILLED"), Localization.Get("ACCELERATE"),
						Controls.get<AccelerationControl>().SetParentControl(this).SetQueue(1,
							GameState.cityQueueBuildingsList.First(x => x.CityId == CityId).Id)).ShowControl();
			} else {
				if (CheckBuildState()) {
					var locationId = 0;
					if (_building.FType == CommonConstants.BuildingType.WALL) {
						// Walls use a fixed location packed as x * 10000 + y, so a tile at (12,
						// 34) becomes 120034; other buildings keep their own LocationId.
						locationId = (int)(CommonConstants.WALL_TILE_POSITION.x * 10000 + CommonConstants.WALL_TILE_POSITION.y);
					} else {
						locationId = _cityBuilding.LocationId;
					}
					return Action_WRAPPER_BUILDING_START.create(CityId, _buildingNextLevel.Id, locationId, false, false);
				} else {
					Controls.get<AssistantSmallControl>()
						.Set(2, Localization.Get("NOT_ENOUGH_RES_GO_TO_PREMIUM"), Localization.Get("TREASURY"),
							Controls.get<TreasureLightControl>().SetCategory(1)).ShowControl();
				}
			}
			return true;
		}

		/// <summary>
		/// Buys the next level with crystals when the dynamic cost is at most the user's Money;
		/// otherwise it shows a hint that opens the bank.
		/// </summary>
		bool buyButtonClick(GameObject go) {
			if (_buildingNextLevel.Id < 1) {
				return false;
			}
			var cost = _city.getGoldDynamicCost(_buildingNextLevel);
			if (cost <= getUser().Money) {
				var locationId = 0;
				// Type 7 takes the packed wall tile location; every other type keeps its own
				// LocationId.
				if (_building.FType == 7) {
					locationId = (int)(CommonConstants.WALL_TILE_POSITION.x * 10000 + CommonConstants.WALL_TILE_POSITION.y);
				} else {
					locationId = _cityBuilding.LocationId;
				}
				// The extra true flag is sent only while some queue entry of this city still has a
				// build end later than the server time.
				if (GameState.cityQueueBuildingsList.Any(x => x.CityId == CityId && x.BuildTime > GameState.currentServerTime)) {
					return Action_WRAPPER_BUILDING_START.create(CityId, _buildingNextLevel.Id, locationId, true, true);
				} else {
					return Action_WRAPPER_BUILDING_START.create(CityId, _buildingNextLevel.Id, locationId, true);
				}
			} else {
				Controls.get<AssistantSmallControl>().Set(2, Localization.Get("NOT_ENOUGH_CRYSTALS"), Localization.Get("BANK_TITLE"), Controls.get<BankControl>().SetParentControl(this)).ShowControl();
			}
			return true;
		}

		/// <summary>
		/// Chooses the progress caption with the same checks as the branches in UpdateControl:
		/// demolition first, then restoration, and otherwise upgrading.
		/// </summary>
		string getConstructionLabelText(ManagedLabel managedLabel) {
			if (_city.destroyBuildings().ContainsKey(_cityBuilding.Id)) {
				return Localization.Get("DESTROING_COLON");
			}
			if (_cityBuilding.DestroyBuildingId > 0) {
				return Localization.Get("RECOVERY_COLON");
			}
			return Localization.Get("UPGRADING");
		}
	}
}
