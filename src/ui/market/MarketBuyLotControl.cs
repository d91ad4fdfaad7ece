using UnityEngine;

using dalbelix;
using dalbelix.data;
using dalbelix.components;
using dalbelix.data.model;
using dalbelix.ui.popups;
using dalbelix.communication.action;
using dalbelix.ui;

namespace dalbelix.ui.market {
	/// <summary>
	/// Detail popup for a single market lot: your own (withdraw) or another player's (buy).
	/// </summary>
	public class MarketBuyLotControl : Control {

		[SerializeField]
		private UISprite spriteGoodIcon;
		[SerializeField]
		private GameObject goMyLot;
		[SerializeField]
		private GameObject goLotExistTimeLabel;
		[SerializeField]
		private GameObject goOtherLot;
		[SerializeField]
		private GameObject goBuyButton;

		private TradeLot _lot = Defaults.TradeLot;
		private int _carriageCount = 0;
		private int _offer = 0;
		private bool _isMyLot = false;
		private City _sellerCity;
		private User _sellerUser;

		#region Constructor and Override Methods

		public MarketBuyLotControl() {
		}

		public override ControlType getType() {
			return ControlType.SmallInterface;
		}

		#endregion

		public MarketBuyLotControl SetLot(TradeLot lot, bool isMyLot = false) {

			_cityId = lot.CityId;
			_sellerCity = getCityById(_cityId);
			_sellerUser = getUserById(_sellerCity.UserId);

			_lot = lot;
			_isMyLot = isMyLot;

			goMyLot.SetActive(_isMyLot);
			goOtherLot.SetActive(!_isMyLot);

			if (_isMyLot) {
                // The counter starts at the lot's age in seconds and counts upward. For example, a
                // lot made 600 s ago shows 600 and rises.
                goLotExistTimeLabel.GetComponent<KHAWUICountDown> ().time = (int)(GameState.currentServerTime - _lot.Made);
				goLotExistTimeLabel.GetComponent<KHAWUICountDown> ().startForward();
			}

			// The first positive good wins, checked in the order Food, Iron, Stone, Wood. Icon
			// names differ from field names: Food→energy, Iron→metal, Stone→fuel, Wood→plastic.
			if (_lot.OfferFood > 0) {
				_offer = _lot.OfferFood;
				KHAWUIHelper.setControlImage (spriteGoodIcon, "icon_energy");
			} else if (_lot.OfferIron > 0) {
				_offer = _lot.OfferIron;
				KHAWUIHelper.setControlImage (spriteGoodIcon, "icon_metal");
			} else if (_lot.OfferStone > 0) {
				_offer = _lot.OfferStone;
				KHAWUIHelper.setControlImage (spriteGoodIcon, "icon_fuel");
			} else if (_lot.OfferWood > 0) {
				_offer = _lot.OfferWood;
				KHAWUIHelper.setControlImage (spriteGoodIcon, "icon_plastic");
			}

			_carriageCount = getCarriagesCount();
			if (!_isMyLot) {
				// Buy is enabled only when the required silver fits in your city's stored money.
				KHAWUIHelper.SetButtonState(_lot.RequireSilver <= GameState.selfCity.getStoreMoney(), goBuyButton);
			}

			ShowControl();

			return this;
		}

		#region Private Methods

		/// <summary>
		/// Gets the carriages count.
		/// </summary>
		/// <returns>The carriages count.</returns>
		private int getCarriagesCount() {
			int count = 0;
			// Ceiling division by getCity()'s cart capacity. Others' lots count carts from the
			// silver required, your own from the amount offered. For example, 2500 with capacity
			// 1000 gives 2, plus 1 for the remainder, so 3.
			if (!_isMyLot) {
				// find count
				count = _lot.RequireSilver / getCity().carriageCapacity();
				if (_lot.RequireSilver % getCity().carriageCapacity() > 0) {
					count++;
				}
			} else {
				// my lot
				count = _offer / getCity().carriageCapacity();
				// find count
				if (_offer % getCity().carriageCapacity() > 0) {
					count++;
				}
			}

			return count;
		}

		/// <summary>
		/// Gets the good count label text.
		/// </summary>
		/// <returns>The good count label text.</returns>
		/// <param name="mLabel">M label.</param>
		private string getGoodCountLabelText(ManagedLabel mLabel) {
			// Labels stay empty while the lot Id is below 1.
			if (_lot.Id < 1) {
				return null;
			}

			return DALBELIXHelper.getFormattedNumber(_offer);
		}

		/// <summary>
		/// Gets the price count label text.
		/// </summary>
		/// <returns>The price count label text.</returns>
		/// <param name="mLabel">M label.</param>
		private string getPriceCountLabelText(ManagedLabel mLabel) {
			if (_lot.Id < 1) {
				return null;
			}

			// Price per unit to one decimal. For example, 2500 silver for 1000 gives "2.5".
			return string.Format("{0:F1}", (float)_lot.RequireSilver / (float)_offer);
		}

		/// <summary>
		/// Gets the sum count label text.
		/// </summary>
		/// <returns>The sum count label text.</returns>
		/// <param name="mLabel">M label.</param>
		private string getSumCountLabelText(ManagedLabel mLabel) {
			if (_lot.Id < 1) {
				return null;
			}
			
			// Light grey for your own lot or when you can afford it, red when stored money falls
			// short.
			if (_isMyLot || _lot.RequireSilver <= GameState.selfCity.getStoreMoney()) {
				mLabel.lbl.color = KHAWUIHelper.SetColor(233, 231, 231, 255);
			} else {
				mLabel.lbl.color = KHAWUIHelper.SetColor(215, 15, 0, 255);
			}

			return DALBELIXHelper.getFormattedNumber(_lot.RequireSilver);
		}

		/// <summary>
		/// Gets my city info label text.
		/// </summary>
		/// <returns>The my city info label text.</returns>
		/// <param name="mLabel">M label.</param>
		private string getMyCityInfoLabelText(ManagedLabel mLabel) {
			if (_lot.Id < 1 || !_isMyLot) {
				return null;
			}

			City originCity = GameState.citysList.Find(x => x.Id == _lot.CityId);
			return string.Format ("{0} ({1})", originCity.Name, originCity.GetCoordString ());
		}

		/// <summary>
		/// Gets the trucks count label text.
		/// </summary>
		/// <returns>The trucks count label text.</returns>
		/// <param name="mLabel">M label.</param>
		private string getTrucksCountLabelText(ManagedLabel mLabel) {
			if (_lot.Id < 1) {
				return null;
			}
			
			// Red when more carts are needed than your city holds.
			if (_isMyLot || _carriageCount <= GameState.selfCity.CarriageCount) {
				mLabel.lbl.color = KHAWUIHelper.SetColor(233, 231, 231, 255);
			} else {
				mLabel.lbl.color = KHAWUIHelper.SetColor(215, 15, 0, 255);
			}

			return _carriageCount.ToString();
		}

		/// <summary>
		/// Gets the name of the player name label text.
		/// </summary>
		/// <returns>The player name label text.</returns>
		/// <param name="mLabel">M label.</param>
		private string getPlayerNameLabelText(ManagedLabel mLabel) {
			if (_lot.Id < 1 || _sellerUser.Id < 1 || _isMyLot) {
				return null;
			}

            // The clan name is shown only when ClanId is above 0, otherwise "-".
            return string.Format("{0} ({1})", _sellerUser.Login, _sellerUser.ClanId > 0 ? getClanById(_sellerUser.ClanId).Name : "-");
		}

		/// <summary>
		/// Gets the name of the city name label text.
		/// </summary>
		/// <returns>The city name label text.</returns>
		/// <param name="mLabel">M label.</param>
		private string getCityNameLabelText(ManagedLabel mLabel) {
			if (_lot.Id < 1 || _sellerCity.Id < 1 || _isMyLot) {
				return null;
			}

			return string.Format("{0} ({1})", _sellerCity.Name, _sellerCity.GetCoordString());
		}

		/// <summary>
		/// Gets the move time label text.
		/// </summary>
		/// <returns>The move time label text.</returns>
		/// <param name="mLabel">M label.</param>
		private string getMoveTimeLabelText(ManagedLabel mLabel) {
			if (_lot.Id < 1 || _sellerCity.Id < 1 || _isMyLot) {
				return null;
			}

			// Walk time from the seller's city to your city at your trade cart speed.
			return DALBELIXHelper.walkTimeBetweenCoords(_sellerCity.CellCoordinates, GameState.selfCity.CellCoordinates, GameState.selfUser.getTradeCarriagesSpeed()).ToString();
		}

		/// <summary>
		/// Handles Button Cancel's click.
		/// </summary>
		/// <returns><c>true</c>, if cancel button was on button clicked, <c>false</c> otherwise.</returns>
		/// <param name="go">Go.</param>
		private bool cancelButtonClick(GameObject go) {
			HideControl();
			return true;
		}

		/// <summary>
		/// Handles Button Buy's click.
		/// </summary>
		/// <returns><c>true</c>, if buy button was on button clicked, <c>false</c> otherwise.</returns>
		/// <param name="go">Go.</param>
		private bool buyButtonClick (GameObject go) {
			if (_lot.Id < 1) {
				return false;
			}

			// A cart shortage blocks the request and shows a notice. Silver is checked only
			// through the button state.
			if (_carriageCount > GameState.selfCity.CarriageCount) {
				Controls.get<AssistantSmallControl>().Set(
					AssistantStates.NotificationMode,
					Localization.Get("NOT_ENOUGH_CARRIAGES"),
					Localization.Get("OK"),
					null
				).ShowControl();
				return false;
			}

			// Sent from GameState.selfCityId. The popup closes without waiting for a reply.
			Action_WRAPPER_TRADE_ACCEPT.create(GameState.selfCityId, _lot.Id);
			HideControl();
			return true;	
		}

		/// <summary>
		/// Handles Button Lot Cancel's click.
		/// </summary>
		/// <returns><c>true</c>, if load cancel button was on button clicked, <c>false</c> otherwise.</returns>
		/// <param name="go">Go.</param>
		private bool lotCancelButtonClick(GameObject go) {
			// make a request 
			Action_WRAPPER_TRADE_CANCEL_LOT.create(_lot.Id, _lot.CityId);
			HideControl();
			return true;
		}

		#endregion

	}
}
