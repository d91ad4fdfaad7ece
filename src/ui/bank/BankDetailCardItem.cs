/*
 * One row in a bank detail section that shows either a premium item or a mercenary troop with an
 * "x" count. SetItem chooses the mode: card type 1 loads a premium item by id, and any other value
 * loads a troop, which gets the smaller unit icon size, the troop's name and an empty description.
 */
using dalbelix.components;
using dalbelix.data.model;
using UnityEngine;

namespace dalbelix.ui.bank
{
	public class BankDetailCardItem : Control
	{
		[SerializeField]
		private ManagedLabel lblItemName;
		[SerializeField]
		private ManagedLabel lblDescription;
		[SerializeField]
		private UISprite spritePremiumIcon;
		private PremiumItems _item;
		private Troop _troop;
		private int _count;
		private int _cardType;
		public const int CARD_TYPE_PREMIUM_ITEM = 1;
		public const int CARD_TYPE_MERCENARY = 2;
		private static Vector2 ICON_SIZE_ITEM = new Vector2(200f, 151f);
		private static Vector2 ICON_SIZE_UNIT = new Vector2(92f, 92f);

		public BankDetailCardItem SetItem(int itemId, int cardType, int count)
		{
			_cardType = cardType;
			if (_cardType == 1)
			{
				_item = PremiumItemHelper.getPremiumItemById(itemId);
				_troop = Defaults.Troop;
			}
			else
			{
				_troop = TroopHelper.getTroopById(itemId);
				_item = Defaults.PremiumItems;
			}
			_count = count;
			return this;
		}

		public override ControlType getType()
		{
			return ControlType.SliderCard;
		}

		public override void ShowControl()
		{
			// Icon size and image are set before base.ShowControl runs.
			KHAWUIHelper.setImageSize(spritePremiumIcon, (_cardType == 1) ? ICON_SIZE_ITEM : ICON_SIZE_UNIT);
			KHAWUIHelper.setControlImage(spritePremiumIcon, (_cardType == 1) ? _item.Icon : TroopExt.GetImageIcon(_troop));
			base.ShowControl();
		}

		public override void HideControl()
		{
			base.HideControl();
		}

		protected string getItemNameText(ManagedLabel mLabel)
		{
			return (_cardType == 1) ? PremiumItemsExt.GetName(_item) : TroopExt.GetName(_troop);
		}

		protected string getDescriptionText(ManagedLabel mLabel)
		{
			return (_cardType == 1) ? PremiumItemsExt.GetDescription(_item) : string.Empty;
		}

		protected string getItemCountText(ManagedLabel mLabel)
		{
			return $"x{_count}";
		}
	}
}
