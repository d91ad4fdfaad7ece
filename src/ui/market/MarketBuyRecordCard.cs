using UnityEngine;

using dalbelix;
using dalbelix.data;
using dalbelix.components;
using dalbelix.data.model;

namespace dalbelix.ui.market {
	/// <summary>
	/// One row of the market list. Clicking it opens MarketBuyLotControl for the same lot.
	/// </summary>
	public class MarketBuyRecordCard : Control {

		[SerializeField]
		private UISprite spriteResourceIcon;
		public GameObject ColoredBG;

		private TradeLot _lot = Defaults.TradeLot;
		private int _offer = 0;
		private bool _isMyLot = false;
		private int _index = 0;

		private User _seller = Defaults.User;
		private City _sellerCity = Defaults.City;

		#region Constructor and Override Methods

		public MarketBuyRecordCard() {
		}

		public override ControlType getType() {
			return ControlType.SliderCard;
		}

		#endregion

		public MarketBuyRecordCard SetLot(TradeLot lot, int index) {
			
			_index = index;
			_lot = lot;

			_sellerCity = getCityById(lot.CityId);
			_seller = getUserById(_sellerCity.UserId);

			// Ownership comes from the user behind the lot's city, not from a flag passed in.
			_isMyLot = (_seller.Id == GameState.selfUserId) ? true : false;
			_offer = _lot.getLotOffer();

			KHAWUIHelper.setControlImage(spriteResourceIcon, _lot.getLotIcon());

            ShowControl();
			SetControlChanged();

			// Odd indexes get the coloured background, giving alternating stripes. The index is
			// the position in the whole sorted list.
			if (_index % 2 != 0) {
                ColoredBG.SetActive(true);
			} else {
				ColoredBG.SetActive(false);
			}

			return this;
		}

		public override void ShowControl() {
			base.ShowControl();
		}

		#region Private Methods

		/// <summary>
		/// Gets the resource label text.
		/// </summary>
		/// <returns>The resource label text.</returns>
		/// <param name="mLabel">M label.</param>
		private string getResourceLabelText(ManagedLabel mLabel) {
			if (_lot.Id < 1) {
				return null;
			}

			if (_isMyLot) {
				// Green tint marks your own lot, grey everyone else's. Every label here repeats
				// this rule.
				mLabel.lbl.color = KHAWUIHelper.SetColor(89, 121, 77, 255);
			} else {
				mLabel.lbl.color = KHAWUIHelper.SetColor(172, 172, 172, 255);
			}

			return _offer.ToString();
		}

		/// <summary>
		/// Gets the cost label text.
		/// </summary>
		/// <returns>The cost label text.</returns>
		/// <param name="mLabel">M label.</param>
		private string getCostLabelText(ManagedLabel mLabel) {
			if (_lot.Id < 1) {
				return null;
			}

			if (_isMyLot) {
				mLabel.lbl.color = KHAWUIHelper.SetColor(89, 121, 77, 255);
			} else {
				mLabel.lbl.color = KHAWUIHelper.SetColor(172, 172, 172, 255);
			}

			// Unit price to one decimal. For example, 300 silver for 200 gives "1.5".
			return string.Format("{0:F1}", (float)_lot.RequireSilver / (float)_offer);
		}

		/// <summary>
		/// Gets the sum label text.
		/// </summary>
		/// <returns>The sum label text.</returns>
		/// <param name="mLabel">M label.</param>
		private string getSumLabelText(ManagedLabel mLabel) {
			if (_lot.Id < 1) {
				return null;
			}

			if (_isMyLot) {
				mLabel.lbl.color = KHAWUIHelper.SetColor(89, 121, 77, 255);
			} else {
				mLabel.lbl.color = KHAWUIHelper.SetColor(172, 172, 172, 255);
			}

			return _lot.RequireSilver.ToString();
		}

		/// <summary>
		/// Gets the time label text.
		/// </summary>
		/// <returns>The time label text.</returns>
		/// <param name="mLabel">M label.</param>
		private string getTimeLabelText(ManagedLabel mLabel) {
			if (_lot.Id < 1) {
				return null;
			}
			
			if (_isMyLot) {
				mLabel.lbl.color = KHAWUIHelper.SetColor(89, 121, 77, 255);
				// Your own lot shows its age in seconds, clamped to 0 when server time is behind
				// the lot's Made time.
				int count = (int)(GameState.currentServerTime - _lot.Made);
				if (count < 0) {
					count = 0;
				}
				return count.ToString();
			} else {
				mLabel.lbl.color = KHAWUIHelper.SetColor(172, 172, 172, 255);
				// Others' lots show walk time from the seller's city to yours at your trade cart
				// speed.
				float travelTime = DALBELIXHelper.walkTimeBetweenCoords(
                    _sellerCity.CellCoordinates,
                    GameState.selfCity.CellCoordinates, 
                    GameState.selfUser.getTradeCarriagesSpeed()
				);

				return travelTime.ToString();
			}
		}

		/// <summary>
		/// Gets the seller label text.
		/// </summary>
		/// <returns>The seller label text.</returns>
		/// <param name="mLabel">M label.</param>
		private string getSellerLabelText (ManagedLabel mLabel) {
			if (_lot.Id < 1) {
				return null;
			}

			if (_isMyLot) {
				mLabel.lbl.color = KHAWUIHelper.SetColor(89, 121, 77, 255);
			} else {
				mLabel.lbl.color = KHAWUIHelper.SetColor(172, 172, 172, 255);
			}

			// The name stays empty until the seller user is known (Id above 0).
			return (_seller.Id > 0) ? _seller.Login : string.Empty;
		}
  
		/// <summary>
		/// Handles background's click.
		/// </summary>
		/// <returns><c>true</c>, if button background was on click, <c>false</c> otherwise.</returns>
		/// <param name="go">Go.</param>
		private bool bgClick (GameObject go) {
			// show selected offer's window 
			Controls.get<MarketBuyLotControl>().SetLot(_lot, _isMyLot);
			return true;
		}

		#endregion

	}
}
