/*
 * Shows a promoted bank offer with its title, icon, gold amount, price and a countdown to the
 * sale's end, and starts a real-money purchase from the buy button. SetPromo must run first, since
 * it stores the promo and the premium item that every later step reads.
 */
using dalbelix.components;
using dalbelix.data;
using dalbelix.data.model;
using UnityEngine;
using dalbelix.data.payment;

namespace dalbelix.ui.bank {
	public class BankDetailTopCard : Control {
		[SerializeField]
		private ManagedLabel lblTitle;
		[SerializeField]
		private ManagedLabel lblTimerSaleEndLabel;
		[SerializeField]
		private UISprite spriteBankIcon;

		public PremiumItems _item;
		public PriceListNew.Promo _promo;

		public override ControlType getType() {
			return ControlType.SliderCard;
		}

		public BankDetailTopCard SetPromo(PriceListNew.Promo promo) {
			_promo = promo;
			_item = _promo.pocketPosition.getSkuPremiumItem();
			return this;
		}

		public override void ShowControl() {

			base.ShowControl();
            // Remaining time is total minus elapsed: with dateBegin 1000, dateEnd 4600 and server
            // time 2000, the countdown starts at 3600 - 1000 = 2600.
            float timerTotal = _promo.dateEnd - _promo.dateBegin;
                        float timerPassed = (int)(GameState.currentServerTime - _promo.dateBegin);
            lblTimerSaleEndLabel.GetComponent<KHAWUICountDown>().time = timerTotal - timerPassed;
            lblTimerSaleEndLabel.GetComponent<KHAWUICountDown>().start();

			lblTitle.setServerString(_item.Name);
			lblTitle.SetLabelChanged();
			KHAWUIHelper.setControlImage(spriteBankIcon, _item.Icon);

			UpdateControl();
		}

		public override void HideControl() {
			base.HideControl();
		}

		string getCrystallCountLabelText(ManagedLabel managedLabel) {
			return _item.getAward().getResources().Gold.ToString();
		}

		string getCostText(ManagedLabel managedLabel) {
			return _promo.pocketPosition.Price;
		}

		bool buyButtonClick(GameObject go) {
			PriceListNew.Position position = _promo.pocketPosition;
			// The quantity bought is the base plus the added quantity, e.g. 100 + 20 = 120.
			PaymentHelper.BuyForReal(position.currentArticul, position.marketSkuName, position.skuBaseQuantity + position.skuAddQuantity, position.Price, position.UEPrice, position.CurPrice);
			return true;
		}
	}
}
