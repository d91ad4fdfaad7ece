/*
 * Builds a sell offer from one stored resource and a per-unit price coefficient. SetWindow reads
 * the tax rate and resets the sliders through SetDefaults, then SetData caps each resource at the
 * lesser of stock and total carriage capacity and shows either the lot panel or the no-trucks
 * panel. Moving a resource slider zeroes the other three so that a single resource is selected,
 * and recomputes the amount and the carriages needed; the cost slider sets the coefficient. The
 * label getters read these fields, and makeLotButtonClick sends the lot and resets the form.
 */
namespace dalbelix.ui.market
{
using System;
using System.Linq;
using com.synelix.json;
using synelix.subscription;
using dalbelix.communication;
using dalbelix.communication.action;
using dalbelix.data;
using dalbelix.data.model;
using dalbelix.components;
using UnityEngine;


public class MarketSellWindow
	:
		Control
	{
        [SerializeField] UISprite spriteResourceSellIcon;
        [SerializeField] GameObject goSliderFuel;
        [SerializeField] GameObject goSliderPlastic;
        [SerializeField] GameObject goSliderEnergy;
        [SerializeField] GameObject goSliderMetal;
        [SerializeField] GameObject goSliderCost;
        [SerializeField] GameObject goTrucksLimitPanel;
        [SerializeField] GameObject goMakeLotPanel;

		/// <summary>
		/// _resource stays 0 until a resource slider moves, which is what makeLotButtonClick checks
		/// before sending.
		/// </summary>
		int _resource = 0;
		int _resourceCount = 0;

		int carriagesCapacity;
		int MaxFuelCount;
		int MaxPlasticCount;
		int MaxEnergyCount;
		int MaxMetalCount;
		int FuelCount;
		int PlasticCount;
		int EnergyCount;
		int MetalCount;
		int requiredCarriageCount;
		/// <summary>
		/// The price coefficient ranges from 0.1 to maxMoneyCoeff; MoneyCoeff is the current value,
		/// starting at the minimum.
		/// </summary>
		float maxMoneyCoeff = 1.3f;
		float MoneyCoeff = 0.1f;
		/// <summary>
		/// Fraction of the gross sale taken as tax, read from the storage building; 0.1 means 10%.
		/// </summary>
		double taxPercent;

		Control parentControl;

		public MarketSellWindow()
		{
		}
	
		public override ControlType getType()
		{
			return ControlType.Window;
		}
	
		public override void ShowControl()
		{
			base.ShowControl();
		}
		public MarketSellWindow SetParent(Control control)
		{
			parentControl = control;
			return this;
		}
	
		public override void UpdateControl()
		{
			SetData();

			base.UpdateControl();
		}
		
		public void SetWindow()
		{
			_cityId = GameState.selfCityId;
			SetDefaults();
			SetData();
		}
		void SetDefaults()
		{
			_resource = 0;
			_resourceCount = 0;

			Building building = getCity().getBuildingInCityByType(EBuildingType.Storage);
			taxPercent = building.Specific2;

			goSliderFuel.GetComponent<UISlider>().value = 0;
			goSliderPlastic.GetComponent<UISlider>().value = 0;
			goSliderEnergy.GetComponent<UISlider>().value = 0;
			goSliderMetal.GetComponent<UISlider>().value = 0;
			// Gives the cost slider discrete steps about 0.1 of coefficient apart, in line with
			// the one-decimal rounding in OnSliderMoneyValueChange.
			goSliderCost.GetComponent<UISlider>().numberOfSteps = (int)(maxMoneyCoeff / 0.1f) + 1;
			goSliderCost.GetComponent<UISlider>().value = 0;
		
			FuelCount = 0;
			PlasticCount = 0;
			EnergyCount = 0;
			MetalCount = 0;
			MoneyCoeff = 0.1f;
			requiredCarriageCount = 0;
		}
		void SetData()
		{
			// Total cargo all carriages can move in one lot. Each resource's maximum is the
			// smaller of this and the stored amount; for example, 3 carriages of 100 with 250 fuel
			// stored caps fuel at 250.
			carriagesCapacity = getCity().CarriageCount * getCity().carriageCapacity();
			MaxFuelCount = (int)Math.Min(carriagesCapacity, getCity().getStoreFuel());
			MaxPlasticCount = (int)Math.Min(carriagesCapacity, getCity().getStorePlastic());
			MaxEnergyCount = (int)Math.Min(carriagesCapacity, getCity().getStoreEnergy());
			MaxMetalCount = (int)Math.Min(carriagesCapacity, getCity().getStoreMetal());

            // With no carriages, the lot form is swapped for the trucks-limit panel and the parent
            // background turns red.
            if (getCity().CarriageCount > 0)
            {
				getParentControl().GetComponent<dalbelix.ui.building_info.BuildingInfoControl>().SetMarketBlueBG();
                goMakeLotPanel.SetActive(true);
                goTrucksLimitPanel.SetActive(false);
            }
            else
            {
				getParentControl().GetComponent<dalbelix.ui.building_info.BuildingInfoControl>().SetMarketRedBG();
                goMakeLotPanel.SetActive(false);
                goTrucksLimitPanel.SetActive(true);
            }
		}

		public void OnSliderFuelValueChange()
		{
			goSliderPlastic.GetComponent<UISlider>().value = 0;
			goSliderEnergy.GetComponent<UISlider>().value = 0;
			goSliderMetal.GetComponent<UISlider>().value = 0;
			PlasticCount = 0;
			EnergyCount = 0;
			MetalCount = 0;
			KHAWUIHelper.setControlImage(spriteResourceSellIcon, "icon_resources_oil_small_mob");
			// The slider value 0..1 scales the fuel cap and is truncated; at 0.5 with a cap of 250
			// this gives 125 fuel.
			FuelCount = (int)(MaxFuelCount * goSliderFuel.GetComponent<UISlider>().value);
			_resource = EResource.Fuel;
			_resourceCount = FuelCount;
			requiredCarriageCount = carriagesRequired(_resourceCount);
			SetControlChanged();
		}
		public void OnSliderPlasticValueChange()
		{	
			goSliderFuel.GetComponent<UISlider>().value = 0;
			goSliderEnergy.GetComponent<UISlider>().value = 0;
			goSliderMetal.GetComponent<UISlider>().value = 0;
			FuelCount = 0;
			EnergyCount = 0;
			MetalCount = 0;
			KHAWUIHelper.setControlImage(spriteResourceSellIcon, "icon_resources_plast_small_mob");
			PlasticCount = (int)(MaxPlasticCount * goSliderPlastic.GetComponent<UISlider>().value);
			_resource = EResource.Plastic;
			_resourceCount = PlasticCount;
			requiredCarriageCount = carriagesRequired(_resourceCount);
			SetControlChanged();
		}
		public void OnSliderEnergyValueChange()
		{
			goSliderFuel.GetComponent<UISlider>().value = 0;
			goSliderPlastic.GetComponent<UISlider>().value = 0;
			goSliderMetal.GetComponent<UISlider>().value = 0;
			FuelCount = 0;
			PlasticCount = 0;
			MetalCount = 0;
			KHAWUIHelper.setControlImage(spriteResourceSellIcon, "icon_resources_energy_small_mob");
			EnergyCount = (int)(MaxEnergyCount * goSliderEnergy.GetComponent<UISlider>().value);
			_resource = EResource.Energy;
			_resourceCount = EnergyCount;
			requiredCarriageCount = carriagesRequired(_resourceCount);
			SetControlChanged();
		}
		public void OnSliderMetalValueChange()
		{
			goSliderFuel.GetComponent<UISlider>().value = 0;
			goSliderPlastic.GetComponent<UISlider>().value = 0;
			goSliderEnergy.GetComponent<UISlider>().value = 0;
			FuelCount = 0;
			PlasticCount = 0;
			EnergyCount = 0;
			KHAWUIHelper.setControlImage(spriteResourceSellIcon, "icon_resources_metall_small_mob");
			MetalCount = (int)(MaxMetalCount * goSliderMetal.GetComponent<UISlider>().value);
			_resource = EResource.Metal;
			_resourceCount = MetalCount;
			requiredCarriageCount = carriagesRequired(_resourceCount);
			SetControlChanged();
		}
		public void OnSliderMoneyValueChange()
		{
			// Maps slider 0..1 linearly onto 0.1..maxMoneyCoeff and rounds to one decimal: 0 gives
			// 0.1, 0.5 gives 0.7 and 1 gives 1.3.
			MoneyCoeff = (float)Math.Round(((maxMoneyCoeff-0.1f) * goSliderCost.GetComponent<UISlider>().value) + 0.1f, 1);
			SetControlChanged();
		}
		int carriagesRequired(int resourceCount)
		{
			int count = 0;
			
			// Ceiling division by one carriage's capacity: 250 units at 100 per carriage give 2
			// full carriages plus 1 for the remainder, so 3, while 0 units give 0.
			int carriageCount = resourceCount / getCity().carriageCapacity();
			
			if (resourceCount % getCity().carriageCapacity() > 0)
				carriageCount++;
			
			if (carriageCount > count)
				count = carriageCount;

			return count;
		}
		int WillHaveMoney()
		{
			float money = _resourceCount * MoneyCoeff;
			// Net income after tax: 1000 units at 0.5 make 500, and a 0.1 tax leaves 450,
			// truncated to an int.
			int willHave = (int)(money - (money*taxPercent));
			return willHave;
		}

		string getCityFuelCountLabelText(ManagedLabel mLabel)
		{
			if (getCity().Id < 1)
				return null;
			
			// Shows the stock left after the planned sale, measured against the capped maximum
			// rather than full storage.
			return Localization.Get("TOTAL_COLON") + " " + DALBELIXHelper.getFormattedNumber(MaxFuelCount - FuelCount);
		}
		string getCityPlasticCountLabelText(ManagedLabel mLabel)
		{
			if (getCity().Id < 1)
				return null;

			return Localization.Get("TOTAL_COLON") + " " + DALBELIXHelper.getFormattedNumber(MaxPlasticCount - PlasticCount);
		}
		string getCityEnergyCountLabelText(ManagedLabel mLabel)
		{
			if (getCity().Id < 1)
				return null;
			
			return Localization.Get("TOTAL_COLON") + " " + DALBELIXHelper.getFormattedNumber(MaxEnergyCount - EnergyCount);
		}
		string getCityMetalCountLabelText(ManagedLabel mLabel)
		{
			if (getCity().Id < 1)
				return null;
			
			return Localization.Get("TOTAL_COLON") + " " + DALBELIXHelper.getFormattedNumber(MaxMetalCount - MetalCount);
		}
		string getSliderFuelCountLabelText(ManagedLabel mLabel)
		{
			if (getCity().Id < 1)
				return null;
			
			return DALBELIXHelper.getFormattedNumber(FuelCount);
		}
		string getSliderPlasticCountLabelText(ManagedLabel mLabel)
		{
			if (getCity().Id < 1)
				return null;
			
			return DALBELIXHelper.getFormattedNumber(PlasticCount);
		}
		string getSliderEnergyCountLabelText(ManagedLabel mLabel)
		{
			if (getCity().Id < 1)
				return null;
			
			return DALBELIXHelper.getFormattedNumber(EnergyCount);
		}
		string getSliderMetalCountLabelText(ManagedLabel mLabel)
		{
			if (getCity().Id < 1)
				return null;
			
			return DALBELIXHelper.getFormattedNumber(MetalCount);
		}
		string getSellingCountLabelText(ManagedLabel mLabel)
		{
			if (getCity().Id < 1)
				return null;
			
			return DALBELIXHelper.getFormattedNumber(_resourceCount);
		}
		string getMoneyCountLabelText(ManagedLabel mLabel)
		{
			if (getCity().Id < 1)
				return null;
			
			return MoneyCoeff.ToString();
		}
		string getSellingForCountLabelText(ManagedLabel mLabel)
		{
			if (getCity().Id < 1)
				return null;
			
			// Gross amount before tax, the same figure that is sent as the lot price.
			return DALBELIXHelper.getFormattedNumber((int)(_resourceCount * MoneyCoeff));
		}
		string getWillHaveCountLabelText(ManagedLabel mLabel)
		{
			if (getCity().Id < 1)
				return null;
			
			return DALBELIXHelper.getFormattedNumber(WillHaveMoney());
		}
		string getTaxCountLabelText(ManagedLabel mLabel)
		{
			if (getCity().Id < 1)
				return null;
			
			// Converts the tax fraction to a whole percentage, so 0.1 becomes 10%.
			return (float)Math.Round(taxPercent * 100) + "%";
		}
		string getCarriageCountLabelText(ManagedLabel mLabel)
		{
			// Registers this label with the city data source on every read, before the id check.
			DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.City, 0);
			if (getCity().Id < 1)
				return null;
			
			return requiredCarriageCount + " / " + getCity().CarriageCount;
		}

		bool makeLotButtonClick(GameObject go)
		{
			if (_resource > 0 && _resourceCount > 0)
			{
				// The lot's price is the gross total, count times coefficient, before tax; for
				// example, 1000 units at 0.5 ask 500.
				JSONObject data = DALBELIXHelper.makeLot(_resource, _resourceCount, (int)(_resourceCount * MoneyCoeff));
				// The form is reset before the action is created, so sliders and counts return to
				// zero whatever the action returns.
				SetDefaults();
				return Action_WRAPPER_TRADE_MAKE_LOT.create(CityId, 0, data);
			}
			
			return false;
		}
	}
}
