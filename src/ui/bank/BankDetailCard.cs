/*
 * One category section of the bank detail view. It reads its map of item id to count from the
 * parent BankDetailControl's _awardItems by category, so SetParent must be called before SetItems.
 * Showing the section builds a BankDetailCardItem for each entry and sizes the center sprite to
 * the rows; hiding it clears the map and removes the item cards.
 */
using System.Collections.Generic;
using dalbelix.components;
using dalbelix.data;
using dalbelix.data.model;
using UnityEngine;

namespace dalbelix.ui.bank
{
	public class BankDetailCard : Control
	{
		[SerializeField]
		private ManagedLabel lblItemsGroupNameLabel;
		[SerializeField]
		private GameObject goCenterContainer;
		[SerializeField]
		private GameObject goFrameGrid;
		private int _category;
		private BankDetailControl _parentCard;
		private const int DELTA = 20;
		private List<Control> _cards = new List<Control>();
		private Dictionary<int, int> _items = new Dictionary<int, int>();

		public override ControlType getType()
		{
			return ControlType.SliderCard;
		}

		public BankDetailCard SetParent(BankDetailControl parent)
		{
			_parentCard = parent;
			return this;
		}

		public BankDetailCard SetItems(int category)
		{
			_category = category;
			if (_parentCard._awardItems.ContainsKey(category))
			{
				// This keeps a reference to the parent's inner dictionary, not a copy, so
				// _items.Clear() in HideControl also empties the parent's entry. If the category
				// is absent, the previous _items stays.
				_items = _parentCard._awardItems[category];
			}
			return this;
		}

		public override void ShowControl()
		{
			base.ShowControl();
			FillCard();
		}

		public override void HideControl()
		{
			base.HideControl();
			_items.Clear();
			clearGrid();
		}

		private void clearGrid()
		{
			foreach (Control card in _cards)
			{
				card.RemoveControl();
			}
			_cards.Clear();
		}

		private void FillCard()
		{
			clearGrid();
			foreach (int key in _items.Keys)
			{
				// The units category builds troop rows (type 2); every other category builds
				// premium-item rows (type 1).
				BankDetailCardItem itemCard = Controls.get<BankDetailCardItem>(goFrameGrid).SetItem(key, (_category == BankControl.PREMIUM_ITEM_CATEGORY_UNITS) ? 2 : 1, _items[key]);
				itemCard.ShowControl();
				_cards.Add(itemCard);
			}
			UIGrid grid = goFrameGrid.GetComponent<UIGrid>();
			grid.Reposition();
			int count = _items.Keys.Count;
			// Height is the row count times the cell height plus 20, e.g. 3 items with cellHeight
			// 100 give 320.
			goCenterContainer.GetComponent<UISprite>().height = (int)((float)count * grid.cellHeight) + 20;
		}

		protected string getItemsGroupNameLabelText(ManagedLabel mLabel)
		{
			// The resources category (2) has no case here and gets an empty string.
			switch (_category)
			{
				case BankControl.PREMIUM_ITEM_CATEGORY_ACCELERATIONS:
					return Localization.Get("ACCELERATIONS");
				case BankControl.PREMIUM_ITEM_CATEGORY_SUBSCRIPTIONS:
					return Localization.Get("BUFFS");
				case BankControl.PREMIUM_ITEM_CATEGORY_HERO_STUFF:
					return Localization.Get("HERO_OBJECTS");
				case BankControl.PREMIUM_ITEM_CATEGORY_OTHER:
					return Localization.Get("OTHERS");
				case BankControl.PREMIUM_ITEM_CATEGORY_UNITS:
					return Localization.Get("UNITS");
				default:
					return string.Empty;
			}
		}
	}
}
