/*
 * Bank detail window for one promo. FillGrid sorts every award entry of the promo's premium item
 * into _awardItems by category and item id, summing counts, and adds mercenary troops when the
 * panel type is MERCENARIES. It then builds a top card, a resources card when resources exist, and
 * one BankDetailCard for each other non-empty category in id order 1 to 6; those cards read their
 * data back from _awardItems. All child cards are kept in cards and destroyed on hide, and the
 * table is repositioned again after a short delay.
 */
using System.Collections;
using System.Collections.Generic;
using dalbelix.components;
using dalbelix.data;
using dalbelix.data.model;
using dalbelix.data.payment;
using UnityEngine;

namespace dalbelix.ui.bank
{
	public class BankDetailControl : Control
	{
		[SerializeField]
		private UISprite spriteControlCloseButton;
		[SerializeField]
		private GameObject goScrollView;
		[SerializeField]
		private GameObject goBackgroundTable;
		private PremiumItems _item ;
		private PriceListNew.Promo _promo;
		public const int CONTROL_TOP_OFFSET = -120;
		private Control parentControl;
		private List<Control> cards = new List<Control>();
		/// <summary>
		/// Category mapped to (item or troop id to count); public so BankDetailCard can read its
		/// own section.
		/// </summary>
		public Dictionary<int, Dictionary<int, int>> _awardItems = new Dictionary<int, Dictionary<int, int>>();

		public override ControlType getType()
		{
			return ControlType.Interface;
		}

		/// <summary>
		/// Must be called before ShowControl; _item is the premium item whose award is listed.
		/// </summary>
		public BankDetailControl SetPromo(PriceListNew.Promo promo)
		{
			_promo = promo;
			_item = _promo.pocketPosition.getSkuPremiumItem();
			return this;
		}

		public BankDetailControl SetParentControl(Control control)
		{
			parentControl = control;
			return this;
		}

		public override void ShowControl()
		{
			base.ShowControl();
			FillGrid();
			goScrollView.GetComponent<UIPanel>().depth = GetComponent<UIPanel>().depth;
			ControlManager.AddPanel(goScrollView.GetComponent<UIPanel>(), false);
			goScrollView.GetComponent<UIScrollView>().ResizeScrollViewOnMobiles(CONTROL_TOP_OFFSET);
			StartCoroutine(UpdatePosition());
			goScrollView.GetComponent<UIScrollView>().ResetPosition();
		}

		public override void HideControl()
		{
			// ClearGrid runs before base.HideControl, so the child cards are hidden and removed
			// first.
			ClearGrid();
			base.HideControl();
		}

		private void ClearGrid()
		{
			_awardItems.Clear();
			foreach (Control card in cards)
			{
				card.HideControl();
				card.RemoveControl();
			}
			cards.Clear();
		}

		private void FillGrid()
		{
			ClearGrid();
			for (int i = 0; i < PremiumItemsExt.getAward(_item).PremiumItemsLength; i++)
			{
				int itemCategory = 0;
				PremiumItems premiumItem = PremiumItemsExt.getAward(_item).getPremiumItem(i);
				int count = PremiumItemsExt.getAward(_item).PremiumItems(i).GetValueOrDefault().Count;
				switch (premiumItem.FType)
				{
					case CommonConstants.PremiumType.RESOURCES:
						itemCategory = BankControl.PREMIUM_ITEM_CATEGORY_RESOURCES;
						break;
					case CommonConstants.PremiumType.TIMER:
						itemCategory = BankControl.PREMIUM_ITEM_CATEGORY_ACCELERATIONS;
						break;
					case CommonConstants.PremiumType.SUBSCRIPTION:
						itemCategory = BankControl.PREMIUM_ITEM_CATEGORY_SUBSCRIPTIONS;
						break;
					case CommonConstants.PremiumType.HERO_PACK:
					case CommonConstants.PremiumType.HERO_EXPIRIENCE:
					case CommonConstants.PremiumType.DROP_HERO_TALENTS:
					case CommonConstants.PremiumType.HERO_ENERGY:
						itemCategory = BankControl.PREMIUM_ITEM_CATEGORY_HERO_STUFF;
						break;
					case CommonConstants.PremiumType.MERCENARIES:
						itemCategory = BankControl.PREMIUM_ITEM_CATEGORY_UNITS;
						break;
					default:
						itemCategory = BankControl.PREMIUM_ITEM_CATEGORY_OTHER;
						break;
				}
				// Example: two TIMER entries of item 7 with counts 2 and 3 give _awardItems[3][7]
				// = 5.
				if (!_awardItems.ContainsKey(itemCategory))
				{
					_awardItems.Add(itemCategory, new Dictionary<int, int>());
				}
				if (_awardItems[itemCategory].ContainsKey(premiumItem.Id))
				{
					_awardItems[itemCategory][premiumItem.Id] = _awardItems[itemCategory][premiumItem.Id] + count;
				}
				else
				{
					_awardItems[itemCategory].Add(premiumItem.Id, count);
				}
			}
			if (_promo.pocketPosition.getPromoPanelItemsType() == CommonConstants.PremiumType.MERCENARIES)
			{
				// The units category maps each troop id to its troop count, taken from the award's
				// mercenaries.
				_awardItems.Add(BankControl.PREMIUM_ITEM_CATEGORY_UNITS, new Dictionary<int, int>());
				List<Mercenaries> mercenaries = PremiumItemsExt.getAward(_item).getMercenaries();
				foreach (Mercenaries item in mercenaries)
				{
					_awardItems[BankControl.PREMIUM_ITEM_CATEGORY_UNITS].Add(item.TroopId, item.TroopCount);
				}
			}
			BankDetailTopCard topCard = Controls.get<BankDetailTopCard>(goBackgroundTable).SetPromo(_promo);
			topCard.ShowControl();
			// Resources get their own card, and resourcesCardShown then keeps category 2 out of
			// the loop below.
			bool resourcesCardShown = false;
			BankDetailResourcesCard resourcesCard = Controls.get<BankDetailResourcesCard>(goBackgroundTable);
			if (_awardItems.ContainsKey(BankControl.PREMIUM_ITEM_CATEGORY_RESOURCES))
			{
				resourcesCard.SetResources(_awardItems[BankControl.PREMIUM_ITEM_CATEGORY_RESOURCES], 1);
				resourcesCard.ShowControl();
				resourcesCardShown = true;
			}
			// Visits the six category ids in ascending order, so sections appear in id order.
			int category = 1;
			while (category <= 6)
			{
				if (_awardItems.ContainsKey(category) && _awardItems[category].Count > 0 && (category != BankControl.PREMIUM_ITEM_CATEGORY_RESOURCES || !resourcesCardShown))
				{
					BankDetailCard card = Controls.get<BankDetailCard>(goBackgroundTable).SetParent(this).SetItems(category);
					cards.Add(card);
					card.ShowControl();
				}
				category++;
			}
			// The top and resources cards are also added so ClearGrid removes them; the resources
			// card is added even when it was not shown.
			cards.Add(topCard);
			cards.Add(resourcesCard);
			goBackgroundTable.GetComponent<UITable>().Reposition();
		}

		protected string getCostLabelText(ManagedLabel mLabel)
		{
			return _promo.pocketPosition.Price;
		}

		protected bool buyButtonClick(GameObject go)
		{
			PriceListNew.Position pocketPosition = _promo.pocketPosition;
			PaymentHelper.BuyForReal(pocketPosition.currentArticul, pocketPosition.marketSkuName, pocketPosition.skuBaseQuantity + pocketPosition.skuAddQuantity, pocketPosition.Price, pocketPosition.UEPrice, pocketPosition.CurPrice);
			return true;
		}

		private string getCrystalsCountText(ManagedLabel mLabel)
		{
			DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.User, GameState.selfUserId);
			return DALBELIXHelper.getFormattedNumber(GameState.selfUser.Money);
		}

		/// <summary>
		/// Repeats the table reposition and scroll reset after a 0.01 s wait, following the
		/// immediate ones in ShowControl.
		/// </summary>
		public IEnumerator UpdatePosition()
		{
			yield return new WaitForSeconds(0.01f);
			goBackgroundTable.GetComponent<UITable>().Reposition();
			goScrollView.GetComponent<UIScrollView>().ResetPosition();
		}
	}
}
