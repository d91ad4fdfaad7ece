/*
 * Shows one reward entry as an icon card for either a premium resource item or a mercenary troop,
 * with a count and an optional inner value. SetItem must run first: it picks which record is real,
 * fills the other with a default, and sets the icon and its size. The label getters then read
 * those fields.
 */
using dalbelix.components;
using dalbelix.data;
using dalbelix.data.model;
using UnityEngine;

namespace dalbelix.ui.bank {
	public class BankDetailResourceItemCard : Control {
		public const int CARD_TYPE_RESOURCE = 1;
		public const int CARD_TYPE_MERCENARY = 2;

		[SerializeField]
		private UISprite spriteItemIcon;
		[SerializeField]
		private GameObject goToolTip;
		[SerializeField]
		private GameObject goInnerCountBack;

		private PremiumItems _item;
		private Troop _troop;
		private int _count;
		private int _cardType;

		private static Vector2 ICON_SIZE_ITEM = new Vector2(200, 151);
		private static Vector2 ICON_SIZE_UNIT = new Vector2(92, 92);

		public override ControlType getType() {
			return ControlType.SliderCard;
		}

		public BankDetailResourceItemCard SetItem(int itemId, int cardType, int count) {
			_cardType = cardType;
			// Only a card type of 1 reads a premium item; any other value, not just 2, is treated
			// as a troop id.
			if (_cardType == CARD_TYPE_RESOURCE) {
				_item = PremiumItemHelper.getPremiumItemById(itemId);
				_troop = Defaults.Troop;
			} else {
				_troop = TroopHelper.getTroopById(itemId);
				_item = Defaults.PremiumItems;
			}

			_count = count;

			goInnerCountBack.SetActive(_item.FType == 2 ? true : false);

			KHAWUIHelper.setImageSize(spriteItemIcon, (cardType == CARD_TYPE_RESOURCE) ? ICON_SIZE_ITEM : ICON_SIZE_UNIT);
			KHAWUIHelper.setControlImage(spriteItemIcon, (cardType == CARD_TYPE_RESOURCE) ? _item.Icon : _troop.GetImageIcon());
			return this;
		}

		public override void ShowControl() {
			
			base.ShowControl();
		}

		public override void HideControl() {
			base.HideControl();
		}

		protected string getItemNameText(ManagedLabel mLabel) {			
			return _cardType == CARD_TYPE_RESOURCE ? _item.GetName() : _troop.GetName();
		}

		string getCountLabelText(ManagedLabel managedLabel) {
			// A count of 5 shows as x5.
			return "x" + _count;
		}

		string getInnerCountLabelText(ManagedLabel mLabel) {
			// Troop cards leave the inner value empty.
			return _cardType == CARD_TYPE_RESOURCE ? _item.GetItemValue() : string.Empty;
		}

	}
}
