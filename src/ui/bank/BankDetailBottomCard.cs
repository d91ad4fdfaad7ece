/*
 * Bottom strip of the bank detail view that shows the price of the promo's pocket position and
 * buys it when clicked; SetPromo must be called first because both handlers read _promo.
 */
using dalbelix.components;
using dalbelix.data.model;
using dalbelix.data.payment;
using UnityEngine;

namespace dalbelix.ui.bank
{
	public class BankDetailBottomCard : Control
	{
		[SerializeField]
		private ManagedLabel lblCostLabel;
		private PriceListNew.Promo _promo;

		public override ControlType getType()
		{
			return ControlType.SliderCard;
		}

		public BankDetailBottomCard SetPromo(PriceListNew.Promo promo)
		{
			_promo = promo;
			return this;
		}

		protected string getCostLabelText(ManagedLabel ml)
		{
			return _promo.pocketPosition.Price;
		}

		/// <summary>
		/// Buys the base plus the added quantity of the pocket position.
		/// </summary>
		protected bool buyButtonClick(GameObject go)
		{
			PriceListNew.Position purchasePosition = _promo.pocketPosition;
			PaymentHelper.BuyForReal(purchasePosition.currentArticul, purchasePosition.marketSkuName, purchasePosition.skuBaseQuantity + purchasePosition.skuAddQuantity, purchasePosition.Price, purchasePosition.UEPrice, purchasePosition.CurPrice);
			return true;
		}
	}
}
