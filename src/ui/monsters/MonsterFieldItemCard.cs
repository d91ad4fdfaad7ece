/*
 * Card for one reward: a premium item's icon and name, or crystals when the id is not positive,
 * with its count in the name label.
 */
using dalbelix.components;
using dalbelix.data.model;
using UnityEngine;

namespace dalbelix.ui.monsters {
	public class MonsterFieldItemCard : Control {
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

		public MonsterFieldItemCard SetItem(int itemId, int count) {
			_itemId = itemId;
			// Id 0 still looks up an item, but getItemNameText names any id <= 0 as crystals.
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
			// Formats as name and count, e.g. "Crystals (x500)".
			string itemName = _itemId <= 0 ? Localization.Get("CRYSTALS") : _item.GetName();
			return string.Format("{0} (x{1})", itemName, _count);
		}
	}
}
