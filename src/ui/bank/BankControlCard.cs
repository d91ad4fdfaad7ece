/*
 * Card for one promo in the bank list. Its title and icon come from the premium item of the
 * promo's pocket position, a countdown shows the time left, and a grid previews the award. When
 * the position's promo panel type is MERCENARIES the preview lists mercenary troops; otherwise it
 * lists up to five award entries of that premium type, merged by item id. Clicking the FAQ button
 * or the gifts title opens BankDetailControl for the same promo, and the buy button starts a
 * real-money purchase of the pocket position. Child cards are kept in _cards and removed on hide.
 */
using System.Collections.Generic;
using dalbelix.components;
using dalbelix.data;
using dalbelix.data.model;
using dalbelix.data.payment;
using UnityEngine;

namespace dalbelix.ui.bank
{
	public class BankControlCard : Control
	{
		[SerializeField]
		private ManagedLabel lblTitle;
		[SerializeField]
		private ManagedLabel lblTimerSaleEndLabel;
		[SerializeField]
		private UISprite spriteBankIcon;
		[SerializeField]
		private GameObject goGiftsTitle;
		[SerializeField]
		private GameObject goGrid;
		private PremiumItems _item;
		private PriceListNew.Position _purchasePosition;
		private PriceListNew.Promo _promo;
		private List<Control> _cards = new List<Control>();

		public override ControlType getType()
		{
			return ControlType.SliderCard;
		}

		public BankControlCard SetPromo(PriceListNew.Promo promo)
		{
			_promo = promo;
			_purchasePosition = promo.pocketPosition;
			_item = _purchasePosition.getSkuPremiumItem();
			lblTitle.setServerString(_item.Name);
			KHAWUIHelper.setControlImage(spriteBankIcon, _item.Icon);
			return this;
		}

		public int GetPromoId()
		{
			return _promo.id;
		}

		public float GetPromoExpirationTime()
		{
			return _promo.dateEnd;
		}

		public override void ShowControl()
		{
			base.ShowControl();
			// Remaining time is the promo length minus the whole seconds since it began. Example:
			// begin 1000, end 4600 and server time 1500.7 give 3600 - 500 = 3100.
			float time = _promo.dateEnd - _promo.dateBegin;
			float elapsedSeconds = (int)(GameState.currentServerTime - _promo.dateBegin);
			lblTimerSaleEndLabel.GetComponent<KHAWUICountDown>().time = time - elapsedSeconds;
			lblTimerSaleEndLabel.GetComponent<KHAWUICountDown>().start();
			FillGrid();
			goGrid.GetComponent<UIGrid>().Reposition();
		}

		public override void HideControl()
		{
			base.HideControl();
			foreach (Control card in _cards)
			{
				card.RemoveControl();
				card.HideControl();
			}
			_cards.Clear();
		}

		private void FillGrid()
		{
			Dictionary<int, int> itemCounts = new Dictionary<int, int>();
			int entryCount = 0;
			int premiumType = _purchasePosition.getPromoPanelItemsType();
			if (premiumType == CommonConstants.PremiumType.MERCENARIES)
			{
				List<Mercenaries> mercenaries = PremiumItemsExt.getAward(_item).getMercenaries();
				{
					foreach (Mercenaries item in mercenaries)
					{
						BankDetailResourceItemCard mercenaryCard = Controls.get<BankDetailResourceItemCard>(goGrid).SetItem(item.TroopId, 2, item.TroopCount);
						mercenaryCard.ShowControl();
						_cards.Add(mercenaryCard);
					}
					// Mercenary promos show only troops and skip the item list.
					return;
				}
			}
			for (int i = 0; i < PremiumItemsExt.getAward(_item).PremiumItemsLength; i++)
			{
				PremiumItems premiumItem = PremiumItemsExt.getAward(_item).getPremiumItem(i);
				// Skips empty slots and items whose type differs from the panel type.
				if (premiumItem.Id <= 0 || premiumItem.FType != premiumType)
				{
					continue;
				}
				int count = PremiumItemsExt.getAward(_item).PremiumItems(i).GetValueOrDefault().Count;
				if (itemCounts.ContainsKey(premiumItem.Id))
				{
					itemCounts[premiumItem.Id] = itemCounts[premiumItem.Id] + count;
				}
				else
				{
					itemCounts.Add(premiumItem.Id, count);
				}
				// Counts matching award entries, not distinct ids, so five entries of one item
				// still end the loop with a single card.
				entryCount++;
				if (entryCount == 5)
				{
					break;
				}
			}
			foreach (int key in itemCounts.Keys)
			{
				BankDetailResourceItemCard itemCard = Controls.get<BankDetailResourceItemCard>(goGrid).SetItem(key, 1, itemCounts[key]);
				itemCard.ShowControl();
				_cards.Add(itemCard);
			}
		}

		private string getCrystallCountLabelText(ManagedLabel managedLabel)
		{
			// The gold of the award's resources, unformatted.
			return PremiumItemsExt.getAward(_item).getResources().Gold.ToString();
		}

		private string getCostText(ManagedLabel managedLabel)
		{
			return _purchasePosition.Price;
		}

		private bool ShowBankDetail()
		{
			Controls.get<BankDetailControl>(null).SetPromo(_promo).SetParentControl(this)
				.ShowControl();
			return true;
		}

		private bool fAQButtonClick(GameObject gameObject)
		{
			return ShowBankDetail();
		}

		private bool giftsTitleClick(GameObject go)
		{
			return ShowBankDetail();
		}

		private bool buyButtonClick(GameObject go)
		{
			// The quantity sent is the base plus the added sku quantity.
			PriceListNew.Position pocketPosition = _promo.pocketPosition;
			PaymentHelper.BuyForReal(pocketPosition.currentArticul, pocketPosition.marketSkuName, pocketPosition.skuBaseQuantity + pocketPosition.skuAddQuantity, pocketPosition.Price, pocketPosition.UEPrice, pocketPosition.CurPrice);
			return true;
		}
	}
}
