/*
 * Lets the player pick amounts of five resources to send from their own city to a recipient city,
 * then submits the choice as a trade action. Callers set it up through SetParentControl and
 * SetRecipient or SetCity before ShowControl. ShowControl subscribes to user, city and clan data,
 * clears the selection and runs UpdateControl. UpdateControl resolves the recipient city, derives
 * per-resource and total caps from carriage count times carriage capacity, and sets the tax
 * percentage. The five slider handlers keep the summed selection within the total cap and report
 * changes to addTotalResources; the label getters read these fields, and sendButtonClick turns the
 * selection into JSON.
 */
using System;
using UnityEngine;
using synelix.subscription;
using dalbelix.components;
using dalbelix.data;
using dalbelix.data.model;
using com.synelix.json;
using dalbelix.communication;
using dalbelix.communication.action;

namespace dalbelix.ui.alliance
{
	class AllianceSendResourceControl : Control
	{

		[SerializeField]
		private UISprite spriteControlCloseButton;

		[SerializeField]
		private GameObject goSendPanel;

		[SerializeField]
		private GameObject goTrucksLimitPanel;

		[SerializeField]
		private GameObject goSliderFuel;

		[SerializeField]
		private GameObject goSliderPlastic;

		[SerializeField]
		private GameObject goSliderEnergy;

		[SerializeField]
		private GameObject goSliderMetal;

		[SerializeField]
		private GameObject goSliderMoney;

		[SerializeField]
		private GameObject goBlueBG;

		[SerializeField]
		private GameObject goRedBG;

		/// <summary>
		/// Total units all carriages can hold, CarriageCount × carriageCapacity(), recomputed in
		/// UpdateControl and copied into _maxTotalCount.
		/// </summary>
		int carriagesCapacity;

		/// <summary>
		/// Values for _sendType passed to SetRecipient; they choose both the tax rule in
		/// UpdateControl and which resources sendButtonClick includes.
		/// </summary>
		public const int SEND_TO_CITADEL = 1;
		public const int SEND_TO_OTHER_CITY = 2;

		/// <summary>
		/// Per-resource slider ceilings, each the smaller of the carriage capacity and the own
		/// city's stock; resetSliders zeroes them all, including when the city has no carriages.
		/// </summary>
		int _maxFuelCount;
		int _maxPlasticCount;
		int _maxEnergyCount;
		int _maxMetalCount;
		int _maxMoneyCount;

		/// <summary>
		/// Amounts currently chosen on each slider; the handlers keep _totalSelectedCount in step
		/// by adding only the change.
		/// </summary>
		int _fuelSelectedCount;
		int _plasticSelectedCount;
		int _energySelectedCount;
		int _metalSelectedCount;
		int _moneySelectedCount;

		/// <summary>
		/// Carriages needed for _totalSelectedCount, shown against the city's carriage count.
		/// </summary>
		int _requiredCarriageCount;

		Control _parentControl;

		City _recipientCity;
		int _recipientCityId;
		User _recipientUser;
		int _sendType;
		/// <summary>
		/// Tax as a percentage number, e.g. 15 means 15%; the tax label getters divide it by 100.
		/// </summary>
		float _taxAmount;

		/// <summary>
		/// Cap on the sum of all sliders and the running sum itself; resetSliders zeroes the cap
		/// but leaves the sum alone.
		/// </summary>
		public int _maxTotalCount;
		public int _totalSelectedCount;

		public AllianceSendResourceControl (): base(){
		}

		public override ControlType getType (){
			return ControlType.Interface;
		}

		public override void ShowControl (){
			DALBELIXHelper.AddSubsciption (this, DALBELIXDataSources.User, 0, "UpdateControl");
			DALBELIXHelper.AddSubsciption (this, DALBELIXDataSources.City, 0, "UpdateControl");
			DALBELIXHelper.AddSubsciption (this, DALBELIXDataSources.Clan, 0, "UpdateControl");
			// Own city and clan ids come from GameState; the recipient must already be set,
			// because UpdateControl below reads _recipientCityId.
			_cityId = GameState.selfCityId;
			_clanId = GameState.selfClanId;
			// Cleared here because resetSliders does not touch the running total.
			_totalSelectedCount = 0;
			resetSliders ();
			UpdateControl ();
			base.ShowControl ();
		}

		public override void UpdateControl (){
			// If the recipient city is not loaded yet (Id below 1), it is requested from the
			// server and the method stops, so no panels, caps or tax are set on this pass;
			// ShowControl registered UpdateControl against the City source.
			_recipientCity = getCityById(_recipientCityId);
			if (_recipientCity.Id < 1){
				MyConn.GetData(DALBELIXDataSources.City, new int[] { _recipientCityId });
				return;
			}
			// With carriages, the caps come from total capacity: 4 carriages × 500 = 2000, so 1200
			// fuel in stock gives a fuel cap of 1200, while 5000 money is capped at 2000. Each cap
			// stays at or below carriagesCapacity, so the int cast keeps the value.
			if (getCity ().CarriageCount > 0) {
				goBlueBG.SetActive (true);
				goRedBG.SetActive (false);
				goSendPanel.SetActive (true);
				goTrucksLimitPanel.SetActive (false);
				carriagesCapacity = getCity ().CarriageCount * getCity ().carriageCapacity ();
				_maxTotalCount = carriagesCapacity;
				_maxFuelCount = (int)Math.Min ((long)carriagesCapacity, getCity ().getStoreFuel ());
				_maxPlasticCount = (int)Math.Min ((long)carriagesCapacity, getCity ().getStorePlastic ());
				_maxEnergyCount = (int)Math.Min ((long)carriagesCapacity, getCity ().getStoreEnergy ());
				_maxMetalCount = (int)Math.Min ((long)carriagesCapacity, getCity ().getStoreMetal ());
				_maxMoneyCount = (int)Math.Min ((long)carriagesCapacity, getCity ().getStoreMoney ());
			} else {
				goBlueBG.SetActive (false);
				goRedBG.SetActive (true);
				resetSliders ();
				goSendPanel.SetActive (false);
				goTrucksLimitPanel.SetActive (true);
			}
			// Any other send type keeps the previous _taxAmount.
			switch (_sendType)
			{
			case SEND_TO_CITADEL:
				// A fixed 0.1 in the percentage units the tax getters use.
				_taxAmount = 0.1f;
				break;
			case SEND_TO_OTHER_CITY:
				// The percentage comes from the own city's building of type 11: Specific2 times
				// 100, rounded, so 0.15 gives 15.
				Building building = getCity().getBuildingInCityByType(11);
				_taxAmount = (float)Math.Round((double)(building.Specific2 * 100f));
				break;
			}
			SetControlChanged();
			base.UpdateControl();
		}

		public AllianceSendResourceControl SetParentControl(Control parent){
			_parentControl = parent;
			return this;
		}

		/// <summary>
		/// Targets the recipient user's capital; the City object itself is looked up in
		/// UpdateControl. This is the only method that sets _sendType.
		/// </summary>
		public AllianceSendResourceControl SetRecipient(int userId, int sendType){
			_sendType = sendType;
			_recipientUser = getUserById(userId);
			_recipientCityId = _recipientUser.Capital;
			return this;
		}

		/// <summary>
		/// Targets a city directly without changing _sendType; UpdateControl looks the city up
		/// again by id.
		/// </summary>
		public AllianceSendResourceControl SetCity(int cityId){
			_recipientCityId = cityId;
			_recipientCity = getCityById(cityId);
			return this;
		}

		/// <summary>
		/// Zeroes all five slider positions, the caps, the per-resource selections and the carriage
		/// count, but not _totalSelectedCount.
		/// </summary>
		void resetSliders(){
			goSliderFuel.GetComponent<UISlider>().value = 0f;
			goSliderPlastic.GetComponent<UISlider>().value = 0f;
			goSliderEnergy.GetComponent<UISlider>().value = 0f;
			goSliderMetal.GetComponent<UISlider>().value = 0f;
			goSliderMoney.GetComponent<UISlider>().value = 0f;

			_maxEnergyCount = 0;
			_maxFuelCount = 0;
			_maxMetalCount = 0;
			_maxMoneyCount = 0;
			_maxPlasticCount = 0;
			_maxTotalCount = 0;

			_fuelSelectedCount = 0;
			_plasticSelectedCount = 0;
			_energySelectedCount = 0;
			_metalSelectedCount = 0;
			_moneySelectedCount = 0;

			_requiredCarriageCount = 0;
		}

		public void OnSliderFuelValueChange(){
			// tempSub is the change the new slider position asks for. Example: fuel cap 1000,
			// total cap 600, 500 selected of which 100 is fuel; moving to 0.5 asks for +400, which
			// passes the cap, so tempSub becomes 100, fuel becomes 200, the slider snaps to 0.2
			// and the total reaches 600.
			int tempSub = (int)(_maxFuelCount * goSliderFuel.GetComponent<UISlider>().value) - _fuelSelectedCount;
			if (tempSub + _totalSelectedCount > _maxTotalCount) {
				tempSub = _maxTotalCount - _totalSelectedCount;
				_fuelSelectedCount += tempSub;
				// Moves the slider to match the clamped amount; false is NGUI's notify argument,
				// so the change does not raise the handler again.
				goSliderFuel.GetComponent<UISlider> ().Set ((float) _fuelSelectedCount / (float)_maxFuelCount, false);
			} else {
				// Within the cap the slider position is taken as is; a decrease lands here while
				// the sum is within the cap.
				_fuelSelectedCount = (int)(_maxFuelCount * goSliderFuel.GetComponent<UISlider>().value);
			}
			addTotalResources (tempSub);
		}

		/// <summary>
		/// Same clamping as the fuel handler, applied to plastic.
		/// </summary>
		public void OnSliderPlasticValueChange(){
			int tempSub = (int)(_maxPlasticCount * goSliderPlastic.GetComponent<UISlider>().value) - _plasticSelectedCount;
			if (tempSub + _totalSelectedCount > _maxTotalCount) {
				tempSub = _maxTotalCount - _totalSelectedCount;
				_plasticSelectedCount += tempSub;
				goSliderPlastic.GetComponent<UISlider> ().Set ((float) _plasticSelectedCount/ (float)_maxPlasticCount, false);
			} else {
				_plasticSelectedCount = (int)(_maxPlasticCount * goSliderPlastic.GetComponent<UISlider>().value);
			}
			addTotalResources (tempSub);
		}

		/// <summary>
		/// Same clamping as the fuel handler, applied to energy.
		/// </summary>
		public void OnSliderEnergyValueChange(){
			int tempSub = (int)(_maxEnergyCount * goSliderEnergy.GetComponent<UISlider>().value) - _energySelectedCount;
			if (tempSub + _totalSelectedCount > _maxTotalCount) {
				tempSub = _maxTotalCount - _totalSelectedCount;
				_energySelectedCount += tempSub;
				goSliderEnergy.GetComponent<UISlider> ().Set ((float) _energySelectedCount/ (float)_maxEnergyCount, false);
			} else {
				_energySelectedCount = (int)(_maxEnergyCount * goSliderEnergy.GetComponent<UISlider>().value);
			}
			addTotalResources (tempSub);
		}

		/// <summary>
		/// Same clamping as the fuel handler, applied to metal.
		/// </summary>
		public void OnSliderMetalValueChange(){
			int tempSub = (int)(_maxMetalCount * goSliderMetal.GetComponent<UISlider>().value) - _metalSelectedCount;
			if (tempSub + _totalSelectedCount > _maxTotalCount) {
				tempSub = _maxTotalCount - _totalSelectedCount;
				_metalSelectedCount += tempSub;
				goSliderMetal.GetComponent<UISlider> ().Set ((float) _metalSelectedCount / (float)_maxMetalCount, false);
			} else {
				_metalSelectedCount = (int)(_maxMetalCount * goSliderMetal.GetComponent<UISlider>().value);
			}
			addTotalResources (tempSub);
		}

		/// <summary>
		/// Same clamping as the fuel handler, applied to money.
		/// </summary>
		public void OnSliderMoneyValueChange(){
			int tempSub = (int)(_maxMoneyCount * goSliderMoney.GetComponent<UISlider>().value) - _moneySelectedCount;
			if (tempSub + _totalSelectedCount > _maxTotalCount) {
				tempSub = _maxTotalCount - _totalSelectedCount;
				_moneySelectedCount += tempSub;
				goSliderMoney.GetComponent<UISlider> ().Set ((float) _moneySelectedCount/ (float)_maxMoneyCount, false);
			} else {
				_moneySelectedCount = (int)(_maxMoneyCount * goSliderMoney.GetComponent<UISlider>().value);
			}
			addTotalResources (tempSub);
		}

		/// <summary>
		/// Applies a slider's change to the running total, then recomputes the carriages needed
		/// before flagging a redraw.
		/// </summary>
		void addTotalResources(int delta){
			_totalSelectedCount += delta;
			_requiredCarriageCount = carriagesRequired (_totalSelectedCount);
			SetControlChanged ();
		}

		int carriagesRequired(int resourceCount){
			int result =  0;
			// Ceiling division by carriage capacity: 1250 units at capacity 500 fill 2 carriages
			// with a remainder, so 3; 0 units need 0.
			int tempCarriageCount = resourceCount / getCity().carriageCapacity();
			if (resourceCount % getCity().carriageCapacity() > 0)
				tempCarriageCount++;
			if (tempCarriageCount > result)
				result = tempCarriageCount;

			return result;
		}

		string getCityFuelCountLabelText(ManagedLabel mLabel){
			if (getCity().Id < 1) return null;
			// Shows the cap minus the selection, not the full stock; getters in this group return
			// null while the own city is not loaded.
			return string.Format ("{0} {1}", Localization.Get ("TOTAL_COLON"), (_maxFuelCount-_fuelSelectedCount).getFormattedNumber());
		}

		string getCityPlasticCountLabelText(ManagedLabel mLabel){
			if (getCity().Id < 1) return null;
			return string.Format ("{0} {1}", Localization.Get ("TOTAL_COLON"), (_maxPlasticCount-_plasticSelectedCount).getFormattedNumber());
		}

		string getCityEnergyCountLabelText(ManagedLabel mLabel){
			if (getCity().Id < 1) return null;
			return string.Format ("{0} {1}", Localization.Get ("TOTAL_COLON"), (_maxEnergyCount-_energySelectedCount).getFormattedNumber());
		}

		string getCityMetalCountLabelText(ManagedLabel mLabel){
			if (getCity().Id < 1) return null;
			return string.Format ("{0} {1}", Localization.Get ("TOTAL_COLON"), (_maxMetalCount-_metalSelectedCount).getFormattedNumber());
		}

		string getCityMoneyCountLabelText(ManagedLabel mLabel){
			if (getCity().Id < 1) return null;
			return string.Format ("{0} {1}", Localization.Get ("TOTAL_COLON"), (_maxMoneyCount-_moneySelectedCount).getFormattedNumber());
		}

		string getSliderFuelCountLabelText(ManagedLabel mLabel){
			if (getCity().Id < 1) return null;
			// Slider value labels show the raw selected count, and return null until the own city
			// is loaded.
			return _fuelSelectedCount.ToString();
		}

		string getSliderPlasticCountLabelText(ManagedLabel mLabel){
			if (getCity().Id < 1) return null;
			return _plasticSelectedCount.ToString();
		}

		string getSliderEnergyCountLabelText(ManagedLabel mLabel){
			if (getCity().Id < 1) return null;
			return _energySelectedCount.ToString();
		}

		string getSliderMetalCountLabelText(ManagedLabel mLabel){
			if (getCity().Id < 1) return null;
			return _metalSelectedCount.ToString();
		}

		string getSliderMoneyCountLabelText(ManagedLabel mLabel){
			if (getCity().Id < 1) return null;
			return _moneySelectedCount.ToString();
		}

		string getCarriageCountLabelText(ManagedLabel mLabel){
			// Subscribes the label itself to City data so the carriage count refreshes along with
			// the city.
			DALBELIXHelper.AddSubsciption (mLabel, DALBELIXDataSources.City, 0);
			if (getCity().Id < 1) return null;
			return _requiredCarriageCount + " / " + getCity().CarriageCount;
		}

		string getRecipientNameLabelText(ManagedLabel mLabel){
			// Recipient labels fall back to an empty name and "(0:0)" until the recipient city is
			// loaded.
			return _recipientCity.Id > 0 ? _recipientCity.Name : string.Empty;
		}

		string getRecipientCoordsLabelText(ManagedLabel mLabel){
			return _recipientCity.Id > 0 ? string.Format ("({0})", _recipientCity.GetCoordString ()) : "(0:0)";
		}

		string getTimeWalkLabelText(ManagedLabel mLabel){
			if (_recipientCity.Id < 1) return Localization.Get("TRAVEL_TIME");
			// Travel time between the own and recipient cell coordinates at the player's trade
			// carriage speed.
			return DALBELIXHelper.walkTimeBetweenCoords (getCity().CellCoordinates, _recipientCity.CellCoordinates, GameState.selfUser.getTradeCarriagesSpeed ()).ToString ();
		}

		string getTaxAmountLabelText(ManagedLabel mLabel){
			return getCity().Id > 0 ? string.Format ("{0} {1}%:", Localization.Get ("TAXES"), _taxAmount) : Localization.Get ("TAXES");
		}

		string getFuelTaxText(ManagedLabel mLabel){
			// Tax per resource is selected × percentage / 100, truncated: 250 fuel at 15 gives 37.
			return ((int)(_fuelSelectedCount * _taxAmount / 100f)).ToString();
		}

		string getPlasticTaxText(ManagedLabel mLabel){
			return ((int)(_plasticSelectedCount * _taxAmount / 100f)).ToString();
		}

		string getEnergyTaxText(ManagedLabel mLabel){
			return ((int)(_energySelectedCount * _taxAmount / 100f)).ToString();
		}

		string getMetallTaxText(ManagedLabel mLabel){
			return ((int)(_metalSelectedCount * _taxAmount / 100f)).ToString();
		}

		string getMoneyTaxText(ManagedLabel mLabel){
			return ((int)(_moneySelectedCount * _taxAmount / 100f)).ToString();
		}

		bool sendButtonClick(GameObject go){
			print (_plasticSelectedCount);
			// Nothing happens until the recipient city is loaded; otherwise the trade action goes
			// from the own city to the recipient and the control hides.
			if (_recipientCity.Id > 0) {
				JSONObject resources = new JSONObject ();
				// Citadel sends carry only the energy amount, while other cities get all five. The
				// JSON keys differ from the slider names: energy goes as "food", plastic as
				// "wood", metal as "iron", money as "silver" and fuel as "stone".
				switch (_sendType) {
				case SEND_TO_CITADEL:
					resources.putInt ("food", _energySelectedCount);
					break;
				case SEND_TO_OTHER_CITY:
					resources.putInt ("food", _energySelectedCount);
					resources.putInt ("wood", _plasticSelectedCount);
					resources.putInt ("iron", _metalSelectedCount);
					resources.putInt ("silver", _moneySelectedCount);
					resources.putInt ("stone", _fuelSelectedCount);
					break;
				}

				Action_WRAPPER_TRADE_SEND.create(getCity().Id, _recipientCity.Id, 0, resources);
				HideControl();
			}
			return false;
		}
	}
}
