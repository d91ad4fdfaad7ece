/*
 * Drives the information screen for one building in the player's own city. SetBuilding records the
 * building, registers data-source subscriptions naming "UpdateControl", hides every tab bar and
 * then shows the one for the building's type with the requested toggle preselected. It also caches
 * the child windows found among the registered controls. ShowControl must follow SetBuilding,
 * because it uses those cached windows, the stored tab number and any card id to decide which
 * child window to open. UpdateControl re-reads the building from the global list and passes the
 * refresh on to the windows for the building type. The tab handlers switch between child windows,
 * and the back button is offered to the child windows before the base handling.
 */
using dalbelix.components;
using dalbelix.components.scroll_effects;
using dalbelix.components.views;
using dalbelix.data;
using dalbelix.data.model;
using dalbelix.ui.departments;
using dalbelix.ui.hospital;
using dalbelix.ui.market;
using dalbelix.ui.science;
using dalbelix.ui.troop_upgrade;
using System.Collections.Generic;
using UnityEngine;

namespace dalbelix.ui.building_info
{
	/// <summary>
	/// One instance is reused for every building type, so each SetBuilding call first resets the
	/// tab bars and backgrounds that an earlier building may have turned on.
	/// </summary>
	public class BuildingInfoControl : Control
	{
		[SerializeField]
		private ManagedLabel lblTitle;

		[SerializeField]
		private UISprite spriteControlCloseButton;

		[SerializeField]
		private GameObject goDivider;

		[SerializeField]
		private GameObject goTabsUnivercity;

		[SerializeField]
		private GameObject goTabsWarAcademy;

		[SerializeField]
		private GameObject goTabsCraft;

		[SerializeField]
		private GameObject goTabsMarket;

		[SerializeField]
		private GameObject goTabsHospital;

		[SerializeField]
		private GameObject goTabsHeadquarters;

		[SerializeField]
		private GameObject goTabsHireArmy;

		[SerializeField]
		private GameObject goTabsHireDefenceStructures;

		[SerializeField]
		private GameObject goMarketBlueBG;

		[SerializeField]
		private GameObject goMarketRedBG;

		[SerializeField]
		private GameObject goBlueBG;

		[SerializeField]
		private GameObject goRedBG;

		/// <summary>
		/// Toggles are addressed by fixed index. 0, 1 and 10 are blacksmith; 2 to 5 are market; 6
		/// and 7 are hospital; 8 and 9 are castle; 11 and 12 are troop buildings; 13 and 14 are the
		/// wall. The list must therefore hold at least 15 entries.
		/// </summary>
		[SerializeField]
		private List<UIToggle> tabs = new List<UIToggle>();

		private BuildingInfoWindow buildingInfoWindow;

		private CraftEquipmentCategoryWindow craftEquipmentWindow;

		private CraftMaterialsWindow craftMaterialsWindow;

		private TroopShopWindow troopShopWindow;

		private MarketBuyWindow marketBuyWindow;

		private MarketSellWindow marketSellWindow;

		private MarketMyLotsWindow marketMyLotsWindow;

		private HospitalWoundedWindow hospitalWoundedWindow;

		private DepartmentsWindow departmentWindow;

		private CityBuilding _cityBuilding;

		/// <summary>
		/// 1 always means the info tab. Values 2 to 4 choose a later tab, and what that tab is
		/// depends on the building type (see ShowControl).
		/// </summary>
		private int _activeTabNum;

		/// <summary>
		/// Read once by ShowControl for troop, wall and castle buildings, then set back to 0 so a
		/// later show does not preselect the same card again.
		/// </summary>
		private int _cardId;

		private int _buildingType;

		/// <summary>
		/// Passed to BuildingInfoWindow.SetBuilding; it is set to false only for building types
		/// that fall to the default case in SetBuilding.
		/// </summary>
		private bool hasTabs = true;

		private Control parentControl;

		public override ControlType getType()
		{
			return ControlType.Interface;
		}

		/// <summary>
		/// Looks up the building of the given type in the player's own city. SetBuilding reads
		/// BuildingId from the result, so the lookup must find a building.
		/// </summary>
		public BuildingInfoControl SetBuildingByType(int buildingType, int activeTabNum = 1)
		{
			SetBuilding(GameState.selfCity.getCityBuildingByType(buildingType), activeTabNum);
			return this;
		}

		/// <summary>
		/// Chainable. It must be called before ShowControl for the card id to have any effect,
		/// because ShowControl consumes it and then clears it.
		/// </summary>
		public BuildingInfoControl SetCard(int cardId)
		{
			_cardId = cardId;
			return this;
		}

		/// <summary>
		/// Each of the Set*BG methods below turns on exactly one of these four objects and turns
		/// off the other three.
		/// </summary>
		public void OffBG()
		{
			goMarketBlueBG.SetActive(false);
			goMarketRedBG.SetActive(false);
			goBlueBG.SetActive(false);
			goRedBG.SetActive(false);
		}

		public void SetMarketBlueBG()
		{
			goMarketBlueBG.SetActive(true);
			goMarketRedBG.SetActive(false);
			goBlueBG.SetActive(false);
			goRedBG.SetActive(false);
		}

		public void SetMarketRedBG()
		{
			goMarketBlueBG.SetActive(false);
			goMarketRedBG.SetActive(true);
			goBlueBG.SetActive(false);
			goRedBG.SetActive(false);
		}

		public void SetBlueBG()
		{
			goMarketBlueBG.SetActive(false);
			goMarketRedBG.SetActive(false);
			goBlueBG.SetActive(true);
			goRedBG.SetActive(false);
		}

		public void SetRedBG()
		{
			goMarketBlueBG.SetActive(false);
			goMarketRedBG.SetActive(false);
			goBlueBG.SetActive(false);
			goRedBG.SetActive(true);
		}

		public BuildingInfoControl SetBuilding(CityBuilding cityBuilding, int activeTabNum = 1)
		{
			// Backgrounds are cleared on every call, so a caller that wants one must call a Set*BG
			// method after SetBuilding.
			OffBG();
			_activeTabNum = activeTabNum;
			_userId = GameState.selfUserId;
			_cityId = GameState.selfCityId;
			_cityBuilding = cityBuilding;
			this.AddSubsciption(DALBELIXDataSources.User, UserId, "UpdateControl");
			this.AddSubsciption(DALBELIXDataSources.City, CityId, "UpdateControl");
			this.AddSubsciption(DALBELIXDataSources.CityBuilding, CityId, "UpdateControl");
			// The destroy-queue and premium-item subscriptions are keyed with 0 rather than the
			// city id.
			this.AddSubsciption(DALBELIXDataSources.CityQueueBuildingDestroy, 0, "UpdateControl");
			this.AddSubsciption(DALBELIXDataSources.UserPremiumItems, 0, "UpdateControl");
			goTabsUnivercity.SetActive(false);
			goTabsWarAcademy.SetActive(false);
			goTabsMarket.SetActive(false);
			goTabsCraft.SetActive(false);
			goTabsHospital.SetActive(false);
			goTabsHeadquarters.SetActive(false);
			goTabsHireArmy.SetActive(false);
			goTabsHireDefenceStructures.SetActive(false);
			// Toggles that share a group number are exclusive with each other. Bumping the shared
			// static counter gives this set a number that no group assigned earlier through this
			// counter is using.
			Control.tabGroups++;
			foreach (UIToggle tab in tabs)
			{
				tab.group = Control.tabGroups;
			}
			// The dictionary indexer throws if the building id has no entry in the static building
			// table.
			dalbelix.data.model.Building building = GameStateStatic.buildingsDict[_cityBuilding.BuildingId()];
			_buildingType = building.FType;
			lblTitle.setServerString(building.Name);
			switch (_buildingType)
			{
			case CommonConstants.BuildingType.BARRACKS:
			case CommonConstants.BuildingType.WORKSHOP:
			case CommonConstants.BuildingType.SHOOTING_RANGE:
			case CommonConstants.BuildingType.STABLE:
			case CommonConstants.BuildingType.MAGE_TOWER:
			case CommonConstants.BuildingType.ARMORY:
				this.AddSubsciption(DALBELIXDataSources.CityBuildingQueueProduction, CityId, "UpdateControl");
				this.AddSubsciption(DALBELIXDataSources.CityTroop, CityId, "UpdateControl");
				this.AddSubsciption(DALBELIXDataSources.CityResearch, 0, "UpdateControl");
				this.AddSubsciption(DALBELIXDataSources.CityScience, 0, "UpdateControl");
				hasTabs = true;
				goTabsHireArmy.SetActive(true);
				// Any value other than 1 selects the hire toggle (12), so a request for tab 3 also
				// opens hire. The other toggle is cleared and reset before value is set, so the
				// chosen toggle ends up as the active one in the group.
				if (_activeTabNum == 1)
				{
					tabs[11].startsActive = true;
					tabs[12].startsActive = false;
					tabs[12].ResetControl();
					tabs[11].value = true;
				}
				else
				{
					tabs[12].startsActive = true;
					tabs[11].startsActive = false;
					tabs[11].ResetControl();
					tabs[12].value = true;
				}
				break;
			case CommonConstants.BuildingType.WALL:
				this.AddSubsciption(DALBELIXDataSources.CityBuildingQueueProduction, CityId, "UpdateControl");
				this.AddSubsciption(DALBELIXDataSources.CityTroop, CityId, "UpdateControl");
				this.AddSubsciption(DALBELIXDataSources.CityResearch, 0, "UpdateControl");
				this.AddSubsciption(DALBELIXDataSources.CityScience, 0, "UpdateControl");
				hasTabs = true;
				goTabsHireDefenceStructures.SetActive(true);
				if (_activeTabNum == 1)
				{
					tabs[13].startsActive = true;
					tabs[14].startsActive = false;
					tabs[14].ResetControl();
					tabs[13].value = true;
				}
				else
				{
					tabs[14].startsActive = true;
					tabs[13].startsActive = false;
					tabs[13].ResetControl();
					tabs[14].value = true;
				}
				break;
			case CommonConstants.BuildingType.UNIVERSITY:
				hasTabs = true;
				goTabsUnivercity.SetActive(true);
				break;
			case CommonConstants.BuildingType.WAR_ACADEMY:
				hasTabs = true;
				goTabsWarAcademy.SetActive(true);
				break;
			case CommonConstants.BuildingType.HOSPITAL:
				this.AddSubsciption(DALBELIXDataSources.HospitalTroop, 0, "UpdateControl");
				hasTabs = true;
				goTabsHospital.SetActive(true);
				if (_activeTabNum == 1)
				{
					tabs[6].startsActive = true;
					tabs[7].startsActive = false;
					tabs[7].ResetControl();
					tabs[6].value = true;
				}
				else
				{
					tabs[7].startsActive = true;
					tabs[6].startsActive = false;
					tabs[6].ResetControl();
					tabs[7].value = true;
				}
				break;
			case CommonConstants.BuildingType.CASTLE:
				this.AddSubsciption(DALBELIXDataSources.CityRoom, 0, "UpdateControl");
				this.AddSubsciption(DALBELIXDataSources.CityRoomBonus, 0, "UpdateControl");
				hasTabs = true;
				goTabsHeadquarters.SetActive(true);
				if (_activeTabNum == 1)
				{
					tabs[8].startsActive = true;
					tabs[9].startsActive = false;
					tabs[9].ResetControl();
					tabs[8].value = true;
				}
				else
				{
					tabs[9].startsActive = true;
					tabs[8].startsActive = false;
					tabs[8].ResetControl();
					tabs[9].value = true;
				}
				break;
			case CommonConstants.BuildingType.BLACKSMITH:
				this.AddSubsciption(DALBELIXDataSources.HeroUserMaterials, 0, "UpdateControl");
				hasTabs = true;
				goTabsCraft.SetActive(true);
				// Only 1 and 2 are handled here, and toggle 10 is never the one chosen. Any other
				// tab number leaves the blacksmith toggles as they were.
				if (_activeTabNum == 1)
				{
					tabs[0].startsActive = true;
					tabs[1].startsActive = false;
					tabs[10].startsActive = false;
					tabs[1].ResetControl();
					tabs[10].ResetControl();
					tabs[0].value = true;
				}
				else if (_activeTabNum == 2)
				{
					tabs[0].startsActive = false;
					tabs[1].startsActive = true;
					tabs[10].startsActive = false;
					tabs[0].ResetControl();
					tabs[10].ResetControl();
					tabs[1].value = true;
				}
				break;
			case CommonConstants.BuildingType.MARKET:
				this.AddSubsciption(DALBELIXDataSources.TradeLot, 0, "UpdateControl");
				this.AddSubsciption(DALBELIXDataSources.TradeCarriage, 0, "UpdateControl");
				hasTabs = true;
				goTabsMarket.SetActive(true);
				// Tab n maps to toggle n+1; for example, _activeTabNum 3 starts toggles[4] active
				// and resets 2, 3 and 5. Numbers outside 1 to 4 change nothing.
				if (_activeTabNum == 1)
				{
					tabs[2].startsActive = true;
					tabs[3].startsActive = false;
					tabs[4].startsActive = false;
					tabs[5].startsActive = false;
					tabs[3].ResetControl();
					tabs[4].ResetControl();
					tabs[5].ResetControl();
					tabs[2].value = true;
				}
				else if (_activeTabNum == 2)
				{
					tabs[2].startsActive = false;
					tabs[3].startsActive = true;
					tabs[4].startsActive = false;
					tabs[5].startsActive = false;
					tabs[2].ResetControl();
					tabs[4].ResetControl();
					tabs[5].ResetControl();
					tabs[3].value = true;
				}
				else if (_activeTabNum == 3)
				{
					tabs[2].startsActive = false;
					tabs[3].startsActive = false;
					tabs[4].startsActive = true;
					tabs[5].startsActive = false;
					tabs[2].ResetControl();
					tabs[3].ResetControl();
					tabs[5].ResetControl();
					tabs[4].value = true;
				}
				else if (_activeTabNum == 4)
				{
					tabs[2].startsActive = false;
					tabs[3].startsActive = false;
					tabs[4].startsActive = false;
					tabs[5].startsActive = true;
					tabs[2].ResetControl();
					tabs[3].ResetControl();
					tabs[4].ResetControl();
					tabs[5].value = true;
				}
				break;
			// University and war academy show their bars with no toggle preset. Every other type
			// shows no bar and no extra subscriptions.
			default:
				hasTabs = false;
				break;
			}
			// Each registered control is tested against the window types in order, and the first
			// match wins. Fields are never cleared, so windows cached by an earlier call remain
			// set. The hospital window is also given this control as its parent at this point.
			foreach (Control registeredControl in getRegisteredControls())
			{
				if ((bool)registeredControl.GetComponent<BuildingInfoWindow>())
				{
					buildingInfoWindow = registeredControl.GetComponent<BuildingInfoWindow>();
				}
				else if ((bool)registeredControl.GetComponent<CraftEquipmentCategoryWindow>())
				{
					craftEquipmentWindow = registeredControl.GetComponent<CraftEquipmentCategoryWindow>();
				}
				else if ((bool)registeredControl.GetComponent<CraftMaterialsWindow>())
				{
					craftMaterialsWindow = registeredControl.GetComponent<CraftMaterialsWindow>();
				}
				else if ((bool)registeredControl.GetComponent<TroopShopWindow>())
				{
					troopShopWindow = registeredControl.GetComponent<TroopShopWindow>();
				}
				else if ((bool)registeredControl.GetComponent<MarketBuyWindow>())
				{
					marketBuyWindow = registeredControl.GetComponent<MarketBuyWindow>();
				}
				else if ((bool)registeredControl.GetComponent<MarketSellWindow>())
				{
					marketSellWindow = registeredControl.GetComponent<MarketSellWindow>();
				}
				else if ((bool)registeredControl.GetComponent<MarketMyLotsWindow>())
				{
					marketMyLotsWindow = registeredControl.GetComponent<MarketMyLotsWindow>();
				}
				else if ((bool)registeredControl.GetComponent<HospitalWoundedWindow>())
				{
					hospitalWoundedWindow = registeredControl.GetComponent<HospitalWoundedWindow>().SetParentControl(this);
				}
				else if ((bool)registeredControl.GetComponent<DepartmentsWindow>())
				{
					departmentWindow = registeredControl.GetComponent<DepartmentsWindow>();
				}
			}
			return this;
		}

		public override void ShowControl()
		{
			_cityId = GameState.selfCityId;
			// Every child window is hidden first, so that only the one chosen below stays visible
			// after a tab switch.
			HideAllInterfaces();
			// The info window is configured even when another tab opens, so switching back to the
			// info tab shows the current building. It must have been found in SetBuilding.
			buildingInfoWindow.SetParentControl(this).SetBuilding(_cityBuilding, hasTabs);
			base.ShowControl();
			if (_activeTabNum == 1)
			{
				buildingInfoWindow.ShowControl();
			}
			else if (_activeTabNum == 2)
			{
				switch (_buildingType)
				{
				case CommonConstants.BuildingType.BLACKSMITH:
					craftEquipmentWindow.ShowControl();
					break;
				case CommonConstants.BuildingType.MARKET:
					marketBuyWindow.setParentControl(this).ShowControl();
					break;
				case CommonConstants.BuildingType.BARRACKS:
				case CommonConstants.BuildingType.WORKSHOP:
				case CommonConstants.BuildingType.SHOOTING_RANGE:
				case CommonConstants.BuildingType.STABLE:
				case CommonConstants.BuildingType.MAGE_TOWER:
				case CommonConstants.BuildingType.ARMORY:
					// A positive card id preselects that unit before the shop opens. tabHireClick
					// only proceeds when the shop is inactive, which HideAllInterfaces above has
					// ensured.
					if (_cardId > 0)
					{
						troopShopWindow.SetUnit(_cardId);
					}
					_cardId = 0;
					tabHireClick(tabs[12].gameObject);
					break;
				case CommonConstants.BuildingType.WALL:
					if (_cardId > 0)
					{
						troopShopWindow.SetUnit(_cardId);
					}
					_cardId = 0;
					tabHireClick(tabs[14].gameObject);
					break;
				case CommonConstants.BuildingType.CASTLE:
					if (_cardId > 0)
					{
						// Here the card id selects a room in the departments window rather than a
						// unit.
						departmentWindow.SetRoom(_cardId);
					}
					_cardId = 0;
					tabHeadquartersClick(tabs[9].gameObject);
					break;
				case CommonConstants.BuildingType.HOSPITAL:
					hospitalWoundedWindow.ShowControl();
					break;
				}
			}
			else if (_activeTabNum == 3)
			{
				// Tabs 3 and 4 have a meaning only for the market, where they open selling and the
				// player's own lots.
				if (_buildingType == CommonConstants.BuildingType.MARKET)
				{
					marketSellWindow.setParentControl(this).ShowControl();
				}
			}
			else if (_activeTabNum == 4)
			{
				if (_buildingType == CommonConstants.BuildingType.MARKET)
				{
					marketMyLotsWindow.setParentControl(this).ShowControl();
				}
			}
			// The fixed top offset of 86 is handed to the mobile resize. Then the scroll position
			// is reset so that the new content starts at the top.
			int topOffset = 86;
			MainScrollView.GetComponent<UIScrollView>().ResizeScrollViewOnMobiles(topOffset);
			MainScrollView.GetComponent<UIScrollView>().ResetPosition();
		}

		public override void UpdateControl()
		{
			// The stored building is replaced only by a matching entry whose ByteBuffer is set;
			// otherwise the previous data is kept.
			var listedBuilding = GameState.cityBuildingsList.Find((CityBuilding x) => x.Id == _cityBuilding.Id);
			if (listedBuilding.ByteBuffer != null) _cityBuilding = listedBuilding;
			buildingInfoWindow.UpdateControl();
			// The info window is always refreshed. This switch then refreshes only the windows
			// that the building type can show, and the market refreshes all three of its windows.
			switch (_buildingType)
			{
			case CommonConstants.BuildingType.WALL:
			case CommonConstants.BuildingType.BARRACKS:
			case CommonConstants.BuildingType.WORKSHOP:
			case CommonConstants.BuildingType.SHOOTING_RANGE:
			case CommonConstants.BuildingType.STABLE:
			case CommonConstants.BuildingType.MAGE_TOWER:
			case CommonConstants.BuildingType.ARMORY:
				troopShopWindow.UpdateControl();
				break;
			case CommonConstants.BuildingType.HOSPITAL:
				hospitalWoundedWindow.UpdateControl();
				break;
			case CommonConstants.BuildingType.CASTLE:
				departmentWindow.UpdateControl();
				break;
			case CommonConstants.BuildingType.BLACKSMITH:
				craftMaterialsWindow.UpdateControl();
				break;
			case CommonConstants.BuildingType.MARKET:
				marketBuyWindow.UpdateControl();
				marketSellWindow.UpdateControl();
				marketMyLotsWindow.UpdateControl();
				break;
			}
			// Child windows are refreshed before the base refresh runs.
			base.UpdateControl();
		}

		/// <summary>
		/// Each window is checked for null because only windows found among the registered controls
		/// in SetBuilding are cached.
		/// </summary>
		private void HideAllInterfaces()
		{
			if (craftEquipmentWindow != null)
			{
				craftEquipmentWindow.HideControl();
			}
			if (craftMaterialsWindow != null)
			{
				craftMaterialsWindow.HideControl();
			}
			if (troopShopWindow != null)
			{
				troopShopWindow.HideControl();
			}
			if (marketBuyWindow != null)
			{
				marketBuyWindow.HideControl();
			}
			if (marketSellWindow != null)
			{
				marketSellWindow.HideControl();
			}
			if (marketMyLotsWindow != null)
			{
				marketMyLotsWindow.HideControl();
			}
			if (hospitalWoundedWindow != null)
			{
				hospitalWoundedWindow.HideControl();
			}
			if (departmentWindow != null)
			{
				departmentWindow.HideControl();
			}
		}

		public BuildingInfoControl SetParentControl(Control control)
		{
			parentControl = control;
			return this;
		}

		public override void HideControl()
		{
			HideAllInterfaces();
			// Child windows are hidden first, so none stays visible once this control is hidden.
			base.HideControl();
		}

		private bool tabSciencesClick(GameObject go)
		{
			// The science control is opened on top, and this control stays shown.
			Controls.get<ScienceControl>().SetParentControl(this).ShowControl();
			return true;
		}

		private bool tabUpgradesClick(GameObject go)
		{
			// The upgrade control replaces this one, because this control hides itself right after
			// showing it.
			Controls.get<TroopUpgradeControl>().SetParentControl(this).ShowControl();
			HideControl();
			return true;
		}

		private bool tabInfoClick(GameObject go)
		{
			// The info window is reconfigured before being shown. Of the child windows, only the
			// troop shop is hidden here.
			buildingInfoWindow.SetParentControl(this).SetBuilding(_cityBuilding, hasTabs);
			buildingInfoWindow.ShowControl();
			if (troopShopWindow != null)
			{
				troopShopWindow.HideControl();
			}
			return true;
		}

		private bool tabCraftEquipmentClick(GameObject go)
		{
			// Returns false when the window was not found among the registered controls in
			// SetBuilding. The next two handlers follow the same rule.
			if (craftEquipmentWindow == null)
			{
				return false;
			}
			craftEquipmentWindow.ShowControl();
			return true;
		}

		private bool tabCraftMaterialsClick(GameObject go)
		{
			if (craftMaterialsWindow == null)
			{
				return false;
			}
			craftMaterialsWindow.SetParentControl(this).ShowControl();
			return true;
		}

		private bool tabHeadquartersClick(GameObject go)
		{
			if (departmentWindow == null)
			{
				return false;
			}
			departmentWindow.SetParentControl(this).ShowControl();
			return true;
		}

		private bool tabHireClick(GameObject go)
		{
			// An already active shop is left alone, so a repeated click does not reload its list.
			if (troopShopWindow == null || troopShopWindow.gameObject.activeSelf)
			{
				return false;
			}
			troopShopWindow.setParentControl(this);
			List<int> troopIds = new List<int>();
			switch (_buildingType)
			{
			// The wall returns early: it shows defence structures instead of a troop id list.
			case CommonConstants.BuildingType.WALL:
				troopShopWindow.SetDefenceStructures();
				troopShopWindow.ShowControl();
				return true;
			// Each troop building gets its own fixed set of ids. A building type not listed here
			// passes an empty list to the shop.
			case CommonConstants.BuildingType.BARRACKS:
				troopIds.Add(1);
				troopIds.Add(2);
				troopIds.Add(3);
				troopIds.Add(4);
				break;
			case CommonConstants.BuildingType.SHOOTING_RANGE:
				troopIds.Add(9);
				troopIds.Add(10);
				troopIds.Add(11);
				troopIds.Add(12);
				break;
			case CommonConstants.BuildingType.STABLE:
				troopIds.Add(5);
				troopIds.Add(6);
				troopIds.Add(7);
				troopIds.Add(8);
				break;
			case CommonConstants.BuildingType.MAGE_TOWER:
				troopIds.Add(13);
				troopIds.Add(14);
				troopIds.Add(15);
				troopIds.Add(16);
				break;
			case CommonConstants.BuildingType.ARMORY:
				troopIds.Add(17);
				break;
			case CommonConstants.BuildingType.WORKSHOP:
				troopIds.Add(18);
				troopIds.Add(19);
				break;
			}
			troopShopWindow.SetTroops(troopIds);
			troopShopWindow.ShowControl();
			return true;
		}

		protected override bool controlBackButtonClick(GameObject go)
		{
			// Open child windows are offered the back action first, departments before the troop
			// shop. If neither handles it, the base handling runs, and in every case the click is
			// reported as handled.
			if (departmentWindow != null && departmentWindow.isActiveAndEnabled && departmentWindow.backButtonClick())
			{
				return true;
			}
			if (troopShopWindow != null && troopShopWindow.isActiveAndEnabled && troopShopWindow.backButtonClick())
			{
				return true;
			}
			base.controlBackButtonClick(go);
			return true;
		}
	}
}
