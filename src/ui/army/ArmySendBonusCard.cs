/*
 * Slider card showing one premium item's icon and name. setControl stores the item and shows the
 * card at once; ShowControl reads premiumItem.Icon and the name label reads the same item, so the
 * item must be set first.
 */
using dalbelix.components;
using dalbelix.data.model;
using UnityEngine;



namespace dalbelix.ui.army {
	public class ArmySendBonusCard : Control {
		[SerializeField]
		UISprite spriteItemIcon;

		public PremiumItems premiumItem;
		
		public ArmySendBonusCard() {
		}

		override public ControlType getType() {
			return ControlType.SliderCard;
		}

		public ArmySendBonusCard setControl(PremiumItems pi) {
			premiumItem = pi;
			ShowControl();
			return this;
		}

		override public void ShowControl() {
            KHAWUIHelper.setControlImage(spriteItemIcon, premiumItem.Icon);
			base.ShowControl();
		}

		override public void UpdateControl() {
			base.UpdateControl();
		}

		override public void HideControl() {
			base.HideControl();
		}

		string getBonusNameText(ManagedLabel managedLabel) {
			return premiumItem.GetName();
		}
	}
}
