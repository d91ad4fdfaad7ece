/*
 * Bank window that lists one BankControlCard for each active promo in the price list of the
 * current market, ordered by promo type from highest to lowest. _currentPromos records the end
 * time of each listed promo. UpdateControl rebuilds all cards only when there are none or a card's
 * end time differs from the recorded one; otherwise it just repositions the grid and scroll view.
 * Hiding the window destroys the cards, so each ShowControl builds the list again.
 */
using System.Collections.Generic;
using System.Linq;
using dalbelix.components;
using dalbelix.data;
using dalbelix.data.model;
using dalbelix.data.payment;
using UnityEngine;

namespace dalbelix.ui.bank
{
	public class BankControl : Control
	{
		[SerializeField]
		private UISprite spriteControlCloseButton;
		[SerializeField]
		private GameObject goScrollView;
		[SerializeField]
		private GameObject goBankGrid;
		/// <summary>
		/// Category ids that the bank detail views use to group award items.
		/// </summary>
		public const int PREMIUM_ITEM_CATEGORY_UNITS = 1;
		public const int PREMIUM_ITEM_CATEGORY_RESOURCES = 2;
		public const int PREMIUM_ITEM_CATEGORY_ACCELERATIONS = 3;
		public const int PREMIUM_ITEM_CATEGORY_SUBSCRIPTIONS = 4;
		public const int PREMIUM_ITEM_CATEGORY_HERO_STUFF = 5;
		public const int PREMIUM_ITEM_CATEGORY_OTHER = 6;
		public const int CONTROL_TOP_OFFSET = -120;
		public const int CONTROL_BOTTOM_OFFSET = -200;

		private Control parentControl;
		private List<BankControlCard> cards = new List<BankControlCard>();
		public Dictionary<int, float> _currentPromos = new Dictionary<int, float>();

		public override ControlType getType()
		{
			return ControlType.Interface;
		}

		public override void ShowControl()
		{
			SoundPlayerFunctions.PlaySound(8);
			// UpdateControl runs before the scroll view is set up, so the grid already holds cards
			// when the view is resized.
			_userId = GameState.selfUserId;
			base.ShowControl();
			UpdateControl();
			goScrollView.GetComponent<UIPanel>().depth = GetComponent<UIPanel>().depth;
			ControlManager.AddPanel(goScrollView.GetComponent<UIPanel>(), false);
			goScrollView.GetComponent<UIScrollView>().ResizeScrollViewOnMobiles(-320);
			PaymentHelper.getPromo();
		}

		public override void UpdateControl()
		{
			if (checkNeedChangePromos())
			{
				ClearCards();
				FillGrid();
			}
			goBankGrid.GetComponent<UIGrid>().Reposition();
			goScrollView.GetComponent<UIScrollView>().ResetPosition();
			base.UpdateControl();
		}

		private void ClearCards()
		{
			// The promo record is cleared together with the cards, so checkNeedChangePromos sees
			// an empty list and asks for a rebuild.
			_currentPromos.Clear();
			foreach (BankControlCard card in cards)
			{
				card.HideControl();
				card.RemoveControl();
			}
			cards.Clear();
		}

		public override void HideControl()
		{
			base.HideControl();
			ClearCards();
		}

		/// <summary>
		/// Returns true when there are no cards. Otherwise it returns true if any card's end time
		/// differs from the recorded one; a promo id with no record counts as 0.
		/// </summary>
		private bool checkNeedChangePromos()
		{
			if (cards.Count <= 0)
			{
				return true;
			}
			foreach (BankControlCard card in cards)
			{
				float num = _currentPromos.ContainsKey(card.GetPromoId()) ? _currentPromos[card.GetPromoId()] : 0f;
				if (card.GetPromoExpirationTime() != num)
				{
					return true;
				}
			}
			return false;
		}

		private void FillGrid()
		{
			PriceListNew priceListNew = PriceListNew.PLS[PaymentHelper.marketType];
			List<PriceListNew.Promo> allActivePromos = priceListNew.getAllActivePromos();
			foreach (PriceListNew.Promo item in from x in allActivePromos
				orderby x.promo_type descending
				select x)
			{
				BankControlCard card = Controls.get<BankControlCard>(goBankGrid).SetPromo(item);
				card.ShowControl();
				cards.Add(card);
				// Promo ids must be unique here, because Dictionary.Add throws on a repeated key.
				_currentPromos.Add(item.id, item.dateEnd);
			}
		}

		private string getCrystalsCountText(ManagedLabel mLabel)
		{
			DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.User, GameState.selfUserId);
			return DALBELIXHelper.getFormattedNumber(GameState.selfUser.Money);
		}

		public BankControl SetParentControl(Control control)
		{
			parentControl = control;
			return this;
		}
	}
}
