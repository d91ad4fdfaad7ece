/*
 * Two shop controls work together here: a card for each building on offer, and a details window
 * for the selected one. The card counts how many buildings of its type the city already has, both
 * built and queued at level 1, and checks that against the building's limit and its unmet
 * restrictions to choose an overlay. Clicking the card turns its toggle on, tells the parent
 * control, and asks the parent's BuildingShopControl to open the details. The window shows each
 * cost as "cost/stock" and starts placement on the city map after checking the queue and
 * resources, or after comparing the gold cost with the user's Money. Both controls need
 * SetParentControl before they are shown or clicked, because they read parentControl without a
 * null check.
 */
using System.Collections.Generic;
using System.Linq;

using dalbelix.components;
using dalbelix.controllers;
using dalbelix.data;
using dalbelix.data.model;
using dalbelix.ui.acceleration;
using dalbelix.ui.additional_info;
using dalbelix.ui.bank;
using dalbelix.ui.popups;
using dalbelix.ui.treasury;
using UnityEngine;

namespace dalbelix.ui.building_shop
{
	/// <summary>
	/// Shop card for one building; SetUnit fills it, and the UI calls the label getters and click
	/// handlers.
	/// </summary>
	public class BuildingBuyCard : Control
	{
		[SerializeField] UISprite spriteCardImage;
		[SerializeField] GameObject goBlockImage;
		[SerializeField] GameObject goLevelMaxImage;

		private Building _building;
		private List<BuildingRestriction> _restrictions = new List<BuildingRestriction>();
		/// <summary>
		/// Buildings of the same FType in the city, plus level-1 queue entries of that FType.
		/// </summary>
		private int _buildingCount;
		/// <summary>
		/// Counts every resource building, whatever its type, and only when this card's building is
		/// itself a resource building; otherwise it stays 0.
		/// </summary>
		private int _resourceBuildingCount;
		public int buildingType;
		public string name;

		private Control parentControl;

		/// <summary>
		/// Recomputes both counters and the overlay state from the current city. It returns this so
		/// calls can be chained.
		/// </summary>
		public BuildingBuyCard SetUnit(Building building)
		{
			_building = building;
			name = building.GetName();
			buildingType = building.FType;
			_restrictions = _building.GetBuildingRestrictions();

			// Counters are reset first, so calling SetUnit again does not add to the last count.
			_buildingCount = 0;
			_resourceBuildingCount = 0;
			var buildings = getCity().buildingsValues();

			foreach(var building_unit in buildings)
			{
				if(GameStateStatic.buildingsDict[building_unit.BuildingId()].FType == _building.FType)
				{
					_buildingCount ++;
				}
				// This test depends only on the card's building, so for a resource card every
				// resource building counts. Example: 1 building of this type and 2 other resource
				// buildings give _buildingCount 1 and _resourceBuildingCount 3.
				if(BuildingHelper.isResourceBuilding(_building.FType))
				{
					if(BuildingHelper.isResourceBuilding(GameStateStatic.buildingsDict[building_unit.BuildingId()].FType))
					{
						_resourceBuildingCount ++;
					}
				}
			}
			var productionBuildings = getCity().productionBuildings();
			foreach(var queueBuilding in productionBuildings.Values)
			{
				// Only queue entries whose definition has Level 1 are counted; all other queue
				// entries are skipped.
				if(GameStateStatic.buildingsDict[queueBuilding.BuildingId].Level == 1)
				{
					if(GameStateStatic.buildingsDict[queueBuilding.BuildingId].FType == _building.FType)
					{
						_buildingCount ++;
					}
					if(BuildingHelper.isResourceBuilding(_building.FType))
					{
						if(BuildingHelper.isResourceBuilding(GameStateStatic.buildingsDict[queueBuilding.BuildingId].FType))
						{
							_resourceBuildingCount ++;
						}
					}
				}
			}
			spriteCardImage.setControlImageAndRestrictImageSize(_building.GetImageForDetailInfoCard());
			spriteCardImage.transform.localScale = BuildingHelper.getBuildingImageScaleByType(_building.FType);
			spriteCardImage.transform.localPosition = BuildingHelper.getBuildingImagePositionNewByType(_building.FType, true);
			// A positive result selects the blocked overlay, but only if the limit check above has
			// not matched.
			var number = GameState.selfCity.getNeededBuildingRestrictionCount(_building);
			// The limit check comes first. With GetRestrictionCount 3, either 3 of this type or 3
			// resource buildings shows the max-level overlay, even when restrictions are unmet.
			if(_building.GetRestrictionCount() <= _buildingCount || _building.GetRestrictionCount() <= _resourceBuildingCount)
			{
				KHAWUIHelper.SetSpriteBlocked(true, spriteCardImage.gameObject);
				goLevelMaxImage.SetActive(true);
				goBlockImage.SetActive(false);
			}
			else if(number > 0)
			{
				KHAWUIHelper.SetSpriteBlocked(true, spriteCardImage.gameObject);
				goBlockImage.SetActive(true);
				goLevelMaxImage.SetActive(false);
			}
			else
			{
				KHAWUIHelper.SetSpriteBlocked(false, spriteCardImage.gameObject);
				goBlockImage.SetActive(false);
				goLevelMaxImage.SetActive(false);
			}
			SetControlChanged();
			return this;
		}

		public Building getBuilding()
		{
			return _building;
		}

		public List<BuildingRestriction> getRestrictions()
		{
			return _restrictions;
		}

		public BuildingBuyCard SetParentControl(Control control)
		{
			parentControl = control;
			return this;
		}

		public override ControlType getType()
		{
			return ControlType.SliderCard;
		}

		public override string getName()
		{
			return "BuildingBuyCard";
		}

		private bool fAQButtonClick(GameObject go)
		{
			return OpenBuildingInfo();
		}
		private bool backgroundSelectedClick(GameObject go)
		{
			return OpenBuildingInfo();
		}

		/// <summary>
		/// Returns false without acting when the building Id is below 1. Otherwise it forces the
		/// toggle on, tells the parent through OnControlToggle, and then opens details through the
		/// parent's BuildingShopControl. The parent must carry that component.
		/// </summary>
		public bool OpenBuildingInfo()
		{
			if(_building.Id < 1)
			{
				return false;
			}
			if(!GetComponent<UIToggle>().value)
			{
				GetComponent<UIToggle>().value = true;
			}
			OnControlToggle(GetComponent<UIToggle>());
			parentControl.GetComponent<BuildingShopControl>().OpenDetailInfo(_building);
			return true;
		}

		/// <summary>
		/// Only the building is reset to Defaults.Building; the counters and restrictions keep
		/// their old values until SetUnit runs again.
		/// </summary>
		public override void ResetControl()
		{
			_building = Defaults.Building;
			GetComponent<UIToggle>().ResetControl();
			GetComponent<UIToggledObjects>().ResetControl();
			base.ResetControl();
		}

		public override void ShowControl()
		{
			OnControlToggle(GetComponent<UIToggle>());
			base.ShowControl();
		}

		/// <summary>
		/// Refreshes only _buildingCount, with the same level-1 queue filter as SetUnit.
		/// _resourceBuildingCount and the overlays keep the values from the last SetUnit.
		/// </summary>
		public override void UpdateControl()
		{
			_buildingCount = 0;
			var buildings = getCity().buildingsValues();
			foreach(var building in buildings)
			{
				if(GameStateStatic.buildingsDict[building.BuildingId()].FType == _building.FType)
				{
					_buildingCount ++;
				}
			}
			var productionBuildings = getCity().productionBuildings();
			foreach(var queueBuilding in productionBuildings.Values)
			{
				if(GameStateStatic.buildingsDict[queueBuilding.BuildingId].FType == _building.FType)
				{
					if(GameStateStatic.buildingsDict[queueBuilding.BuildingId].Level == 1)
					{
						_buildingCount ++;
					}
				}
			}
			// Tells the parent again if this card is still toggled on, so a refresh keeps the
			// selection.
			OnControlToggle(GetComponent<UIToggle>());
			SetControlChanged();
			base.UpdateControl();
		}

		/// <summary>
		/// The parent is told only on the switch to selected; a toggle turning off does nothing
		/// here.
		/// </summary>
		public override void OnControlToggle(UIToggle toggle)
		{
             if(toggle.value)
             {
                  parentControl.OnToggleControl(this);
             }
		}

		private string getNameLabelText(ManagedLabel mLabel)
		{
			if(_building.Id < 1)
			{
				return null;
			}
			return _building.GetName();
		}

		private string getBuildingCountText(ManagedLabel mLabel)
		{
			// A zero count returns null, so no "built" text is supplied.
			if(_buildingCount < 1)
			{
				return null;
			}
			return string.Format(Localization.Get("BUILT_COLON"), _buildingCount);
		}

		private string getBuildTimeText(ManagedLabel managedLabel)
		{
			if(_building.Id < 1)
			{
				return null;
			}
			return _building.GetBuildingTime().ToString();
		}
	}

	/// <summary>
	/// Details window for a building chosen in the shop. SetUnitBuyCard must run before the cost
	/// getters, because they read _building and _city.
	/// </summary>
	public class BuildingDetailsWindow : Control
	{
		[SerializeField] ManagedLabel lblBuildingNameLabel;
		[SerializeField] ManagedLabel lblDescriptionLabel;
		[SerializeField] UISprite spriteBuildingImage;
		[SerializeField] GameObject goImagePanel;
		[SerializeField] GameObject goDescriptionPanel;
		[SerializeField] GameObject goRadar;
		[SerializeField] GameObject goFlags;
		[SerializeField] GameObject goWall;
		[SerializeField] GameObject goBuyPanel;
		[SerializeField] GameObject goBlockedPanel;
		[SerializeField] GameObject goGridRestrictions;
		[SerializeField] GameObject goMaxBuildingsPanel;

		/// <summary>
		/// Opens AdditionalInfoControl with Defaults.CityBuilding, since this building is not
		/// placed in the city yet.
		/// </summary>
		private bool buildingFAQButtonClick(GameObject go)
		{
			if(_building.Id < 1)
			{
				return false;
			}
			Controls.get<AdditionalInfoControl>(null).SetBuilding(_building,Defaults.CityBuilding).ShowControl();
			return true;
		}

		private string getFuelCountText(ManagedLabel mLabel)
		{
			if(_building.Id < 1)
			{
				return null;
			}
			var costFuel = _building.GetCostFuel();
			var storeFuelLong = _city.getStoreFuel();
			// The stock is wrapped in a colour tag only when the cost is positive and above the
			// stock. Example: cost 500 and stock 300 give "500/" followed by the tagged 300. A
			// zero cost always shows the stock untagged.
			var storeFuel = costFuel > 0 && costFuel > _city.getStoreFuel() ? string.Format("[ED1C24]{0}[-]", storeFuelLong.AsQuantityString()) : storeFuelLong.AsQuantityString();

			return string.Format("{0}/{1}", costFuel.AsQuantityString(), storeFuel);
		}

		/// <summary>
		/// Same cost/stock format and tagging rule as fuel.
		/// </summary>
		private string getEnergyCountText(ManagedLabel mLabel)
		{
			if(_building.Id < 1)
			{
				return null;
			}
			var costEnergy = _building.GetCostEnergy();
			var storeEnergyLong = _city.getStoreEnergy();
			var storeEnergy = costEnergy > 0 && costEnergy > _city.getStoreEnergy() ? string.Format("[ED1C24]{0}[-]", storeEnergyLong.AsQuantityString()) : storeEnergyLong.AsQuantityString();
			return string.Format("{0}/{1}", costEnergy.AsQuantityString(), storeEnergy);
		}

		/// <summary>
		/// Same cost/stock format and tagging rule as fuel.
		/// </summary>
		private string getMetalCountText(ManagedLabel mLabel)
		{
			if(_building.Id < 1)
			{
				return null;
			}
			var costMetal = _building.GetCostMetal();
			var storeMetalLong = _city.getStoreMetal();
			var storeMetal = costMetal > 0 && costMetal > _city.getStoreMetal() ? string.Format("[ED1C24]{0}[-]", storeMetalLong.AsQuantityString()) : storeMetalLong.AsQuantityString();
			return string.Format("{0}/{1}", costMetal.AsQuantityString(), storeMetal);
		}

		/// <summary>
		/// Same cost/stock format and tagging rule as fuel.
		/// </summary>
		private string getMoneyCountText(ManagedLabel mLabel)
		{
			if(_building.Id < 1)
			{
				return null;
			}
			var costMoney = _building.GetCostMoney();
			var storeMoneyLong = _city.getStoreMoney();
			var storeMoney = costMoney > 0 && costMoney > _city.getStoreMoney() ? string.Format("[ED1C24]{0}[-]", storeMoneyLong.AsQuantityString()) : storeMoneyLong.AsQuantityString();
			return string.Format("{0}/{1}", costMoney.AsQuantityString(), storeMoney);
		}

		/// <summary>
		/// Same cost/stock format and tagging rule as fuel.
		/// </summary>
		private string getPlasticCountText(ManagedLabel mLabel)
		{
			if(_building.Id < 1)
			{
				return null;
			}
			var costPlastic = _building.GetCostPlastic();
			var storePlasticLong = _city.getStorePlastic();
			var storePlastic = costPlastic > 0 && costPlastic > _city.getStorePlastic() ? string.Format("[ED1C24]{0}[-]", storePlasticLong.AsQuantityString()) : storePlasticLong.AsQuantityString();
			return string.Format("{0}/{1}", costPlastic.AsQuantityString(), storePlastic);
		}

		private string getTimeLabelText(ManagedLabel mLabel)
		{
			if(_building.Id < 1)
			{
				return null;
			}
			return _building.GetBuildingTime().ToString();
		}

		private string getCrystalsCountLabelText(ManagedLabel mLabel)
		{
			// Subscriptions are added before the Id check, so the label follows user, city and
			// productivity data even while no building is set.
			mLabel.AddSubsciption(DALBELIXDataSources.User, _userId);
			mLabel.AddSubsciption(DALBELIXDataSources.City, CityId);
			mLabel.AddSubsciption(DALBELIXDataSources.CityProductivity, 0);
			if(_building.Id < 1)
			{
				return null;
			}
			var cost = getCity().getGoldDynamicCost(_building);
			// Red only when the cost is positive and above the user's Money; an equal amount stays
			// white, which matches the purchase rule in buyButtonClick.
			if(cost > 0 && cost > getUser().Money)
			{
				mLabel.lbl.color = Color.red;
			}
			else
			{
				mLabel.lbl.color = Color.white;
			}
			return cost.getFormattedNumber();
		}

		private bool buildButtonClick(GameObject go)
		{
			if(_building.Id < 1)
			{
				return false;
			}
			// Refreshes _city, because CheckBuildState reads it.
			_city = getCity();
			// Any queued building for this city blocks construction, and the offer to accelerate
			// uses the first matching queue entry.
			if(GameState.cityQueueBuildingsList.Any(x => x.CityId == CityId))
			{
				Controls.get<AssistantSmallControl>(null).Set(2, Localization.Get("BUILDING_QUEUE_FILLED"), Localization.Get("ACCELERATE"), Controls.get<AccelerationControl>(null).SetParentControl(this).SetQueue(1, GameState.cityQueueBuildingsList.First(x => x.CityId == CityId).Id)).ShowControl();
			}
			else
			{
				if(CheckBuildState())
				{
					GameController.SetCityMode(CityMode.BuildNew);
					// The last argument is false for building with resources; buyButtonClick
					// passes true for the gold purchase.
					CityMapController.getInstance().CreateMovingObject(new BuildBuilding(_building.Id, _building.FType, _building.LocationType, false));
					parentControl.HideControl();
				}
				else
				{
					Controls.get<AssistantSmallControl>(null).Set(2, Localization.Get("NOT_ENOUGH_RES_GO_TO_PREMIUM"), Localization.Get("TREASURY"), Controls.get<TreasureLightControl>(null).SetCategory(1)).ShowControl();
				}
			}
			return true;
		}

		/// <summary>
		/// Returns true both when placement starts and when the bank offer is shown; it returns
		/// false only when no building is set.
		/// </summary>
		private bool buyButtonClick(GameObject go)
		{
			if(_building.Id < 1)
			{
				return false;
			}
			var cost = getCity().getGoldDynamicCost(_building);
			if(cost <= getUser().Money)
			{
				GameController.SetCityMode(CityMode.BuildNew);
				CityMapController.getInstance().CreateMovingObject(new BuildBuilding(_building.Id, _building.FType, _building.LocationType, true));
				parentControl.HideControl();
				return true;
			}

			Controls.get<AssistantSmallControl>(null).Set(2, Localization.Get("NOT_ENOUGH_CRYSTALS"), Localization.Get("BANK_TITLE"), Controls.get<BankControl>(null).SetParentControl(this)).ShowControl();
			return true;
		}

		/// <summary>
		/// Fails at the first resource whose positive cost is above the city's stock. Costs of zero
		/// or less are never checked. Example: fuel cost 0 and energy cost 200 with 150 stored
		/// returns false at energy.
		/// </summary>
		private bool CheckBuildState()
		{
			var costFuel = _building.GetCostFuel();
			if(costFuel > 0)
			{
				if(costFuel > _city.getStoreFuel())
				{
					return false;
				}
			}

			var costEnergy = _building.GetCostEnergy();
			if(costEnergy > 0)
			{
				if(costEnergy > _city.getStoreEnergy())
				{
					return false;
				}
			}

			var costMetal = _building.GetCostMetal();
			if(costMetal > 0)
			{
				if(costMetal > _city.getStoreMetal())
				{
					return false;
				}
			}

			var costMoney = _building.GetCostMoney();
			if(costMoney > 0)
			{
				if(costMoney > _city.getStoreMoney())
				{
					return false;
				}
			}

			var costPlastic = _building.GetCostPlastic();
			if(costPlastic > 0)
			{
				if(costPlastic > _city.getStorePlastic())
				{
					return false;
				}
			}
			return true;
		}

		private Building _building;
		private City _city;
		private Control parentControl;

		public override ControlType getType()
		{
			return ControlType.Window;
		}

		public void SetUnitBuyCard(Building building)
		{
			_building = building;
			// Costs are always shown against the player's own city here; buildButtonClick later
			// replaces _city with getCity().
			_city = GameState.selfCity;
			var path = _building.GetImageForDetailInfoCard();
			spriteBuildingImage.setControlImageAndRestrictImageSize(path);
			spriteBuildingImage.transform.localPosition = BuildingHelper.getBuildingImagePositionNewByType(_building.FType, true);
			spriteBuildingImage.transform.localScale = BuildingHelper.getBuildingImageScaleByType(_building.FType);
			lblBuildingNameLabel.setServerString(_building.Name);
			lblDescriptionLabel.setServerString(_building.Description);
		}

		public BuildingDetailsWindow SetParentControl(Control control)
		{
			parentControl = control;
			return this;
		}

		/// <summary>
		/// base.ShowControl runs first. Then both inner panels take the parent's panel depth and
		/// are registered with ControlManager, which needs parentControl to have a UIPanel.
		/// UpdateControl then refreshes the content.
		/// </summary>
		public override void ShowControl()
		{
			base.ShowControl();
			goImagePanel.GetComponent<UIPanel>().depth = parentControl.GetComponent<UIPanel>().depth;
			ControlManager.AddPanel(goImagePanel.GetComponent<UIPanel>(), false);
			goDescriptionPanel.GetComponent<UIPanel>().depth = parentControl.GetComponent<UIPanel>().depth;
			ControlManager.AddPanel(goDescriptionPanel.GetComponent<UIPanel>(), false);
			UpdateControl();
		}

		protected override bool controlCloseButtonClick(GameObject go)
		{
			// Closing goes through the parent BuildingShopControl, so it can hide the details
			// itself.
			var bShopControl = this.getParent<BuildingShopControl>();
			bShopControl.CloseDetailInfo();
			return true;
		}
	}
}
