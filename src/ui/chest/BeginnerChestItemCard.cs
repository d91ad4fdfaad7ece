/*
 * Card for one reward in the chest's equipment grid, showing either an item sprite or a material
 * sprite, a count badge and a plus sign between cards. setEmptyItem blanks it, setItem fills it,
 * and the label getters read the stored name and count.
 */
using UnityEngine;
using synelix.subscription;
using log;
using dalbelix.data;
using dalbelix.data.model;
using dalbelix.components;
using dalbelix.ui;

namespace dalbelix.ui.chest {
	public class BeginnerChestItemCard : Control {

        [SerializeField]
		UISprite spriteItemImage;
        [SerializeField]
		UISprite spriteMaterialImage;

        [SerializeField]
		GameObject goCountBg;

		[SerializeField]
		GameObject goPlus;

        string _name;
		int _count;

		/// <summary>
		/// Hides every part of the card and clears name and count, leaving an empty slot.
		/// </summary>
		public BeginnerChestItemCard setEmptyItem() {
			_name = string.Empty;
			_count = 0;
			goCountBg.SetActive(false);
			spriteMaterialImage.gameObject.SetActive(false);
			spriteItemImage.gameObject.SetActive(false);
			goPlus.SetActive(false);
			return this;
		}

		public BeginnerChestItemCard setItem(int count, string name, string imageName = "", bool isMaterial = false, int index = 0) {
			_name = name;
			_count = count;
			// The badge appears only for counts above 1, so a single item shows no "x1".
			goCountBg.SetActive(count > 1);
			// The plus sign is hidden on every third card: indexes 1 and 2 show it, 3 hides it,
			// and the default index 0 hides it too.
			if (index % 3 == 0) {
				goPlus.SetActive(false);
			} else {
				goPlus.SetActive(true);
			}
			if (!isMaterial) {
				spriteMaterialImage.gameObject.SetActive(false);
				spriteItemImage.gameObject.SetActive(true);
				KHAWUIHelper.setControlImage(spriteItemImage, imageName);
			} else {
				spriteItemImage.gameObject.SetActive(false);
				spriteMaterialImage.gameObject.SetActive(true);
				KHAWUIHelper.setControlImage(spriteMaterialImage, imageName);
			}
			return this;
		}

        public override ControlType getType() {
			return ControlType.SliderCard;
		}

        public override void ShowControl() {
			base.ShowControl();
		}
        
		public override void HideControl() {
			base.HideControl();
		}
        
		protected string getItemNameText(ManagedLabel managedLabel) {
			return _name;
		}

		protected string getCountText(ManagedLabel managedLabel) {
			return string.Format("x{0}", _count);
		}
		
	}
}
