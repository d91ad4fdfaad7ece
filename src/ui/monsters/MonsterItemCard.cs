/*
 * Card for one item, showing its icon and name, or crystals when the id is not positive, with the
 * count in a separate "x" label.
 */
using dalbelix.components;
using dalbelix.data.model;
using UnityEngine;

namespace dalbelix.ui.monsters {
	public class MonsterItemCard : Control {
		private static Vector2 ICON_SIZE_ITEM = new Vector2(122f, 92f);
		[SerializeField]
		UISprite spriteItemIcon;
		public const int CARD_TYPE_RESOURCE = 1;
		public const int CARD_TYPE_MERCENARY = 2;

		private int _itemId;
		PremiumItems _item;
		private int _count;

		public override ControlType getType() {
			return ControlType.SliderCard;
		}

		public MonsterItemCard SetItem(int itemId, int count) {
			_itemId = itemId;
			// Negative ids skip the lookup and leave the icon unchanged; id 0 is looked up but
			// named as crystals.
			if (itemId >= 0) {
				_item = itemId.getPremiumItemById();
				KHAWUIHelper.setControlImage(spriteItemIcon, _item.Icon);
			}
			_count = count;
			return this;
		}

		public override void ShowControl() {
			base.ShowControl();
		}

		public override void HideControl() {
			base.HideControl();
		}

		protected string getItemNameText(ManagedLabel mLabel) {
			return _itemId <= 0 ? Localization.Get("CRYSTALS") : _item.GetName();
		}

		/// <summary>
		/// Count label text, e.g. 3 gives "x3".
		/// </summary>
		string getCountLabelText(ManagedLabel managedLabel) {
			return "x" + _count;
		}
	}
}
