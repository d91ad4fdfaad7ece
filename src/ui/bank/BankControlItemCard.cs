/*
 * Premium-item slot card whose count label reads "x" followed by testCount, which starts at 3.
 */
using dalbelix.components;
using dalbelix.data.model;
using UnityEngine;

namespace dalbelix.ui.bank
{
	public class BankControlItemCard : Control
	{
		[SerializeField]
		private ManagedLabel lblCountLabel;
		[SerializeField]
		private UISprite spritePremiumIcon;
		public PremiumItems item;
		private int testCount = 3;

		public override ControlType getType()
		{
			return ControlType.SliderCard;
		}

		public override void ShowControl()
		{
			base.ShowControl();
		}

		public override void HideControl()
		{
			base.HideControl();
		}

		private string getCountLabelText(ManagedLabel managedLabel)
		{
			return "x" + testCount;
		}
	}
}
