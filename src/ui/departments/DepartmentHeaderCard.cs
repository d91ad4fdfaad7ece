/*
 * Shows the department room bonus header: either a running bonus with progress bar and countdown,
 * or an activate label and button. UpdateControl picks the state from the city's room bonus data,
 * and ShowControl calls it right away so the first display is correct. The activate handler
 * charges a fixed crystal price, the same 299 the cost label shows, or opens a bank prompt when
 * money is short.
 */
using System;
using System.Linq;
using dalbelix.components;
using dalbelix.communication.action;
using dalbelix.data;
using dalbelix.data.model;
using dalbelix.ui.bank;
using dalbelix.ui.popups;
using UnityEngine;

namespace dalbelix.ui.departments
{
	public class DepartmentHeaderCard : Control
	{
		[SerializeField]
		private GameObject goBonusProgressBar;
		[SerializeField]
		private GameObject goBonusTimeLabel;
		[SerializeField]
		private GameObject goActivateLabel;
		[SerializeField]
		private GameObject goActivateBonusButton;
		[SerializeField]
		private GameObject goDescriptionPanel;

		public DepartmentHeaderCard() { }

		public override ControlType getType()
		{
			return ControlType.SliderCard;
		}

		public override void ShowControl()
		{
			base.ShowControl();

			UpdateControl();
		}

		public override void HideControl()
		{
			base.HideControl();
		}

		public override void UpdateControl()
		{
			if (getCity().roomBonusActive())
			{
				// The button stays disabled while a bonus runs, so a second activation cannot be
				// requested.
				KHAWUIHelper.SetButtonState(false, goActivateBonusButton);

				// Only the first bonus in the collection drives the display.
				CityRoomBonus bonus = getCity().roomBonus().Values.First();

				// Total duration is Expire minus Made, and elapsed time is server time minus Made,
				// truncated. For example, Made 1000, Expire 4600 and time 2000 give a full of
				// 3600, 1000 passed and a 2600 countdown.
				float bonusTime = bonus.Expire - bonus.Made;
				float bonusTimePassed = (int)(GameState.currentServerTime - bonus.Made);

				goActivateLabel.SetActive(false);
				goBonusTimeLabel.SetActive(true);

				goBonusProgressBar.GetComponent<KHAWUIProgress>().full = bonusTime;
				goBonusProgressBar.GetComponent<KHAWUIProgress>().passed = bonusTimePassed;
				goBonusTimeLabel.GetComponent<KHAWUICountDown>().time = bonusTime - bonusTimePassed;

				goBonusTimeLabel.GetComponent<KHAWUICountDown>().start();
				goBonusProgressBar.GetComponent<KHAWUIProgress>().start();
			}
			else
			{
				goActivateLabel.SetActive(true);
				goBonusTimeLabel.SetActive(false);

				// Activation is offered only when the city has at least one room.
				if (getCity().rooms().Count < 1)
				{
					KHAWUIHelper.SetButtonState(false, goActivateBonusButton);
				}
				else
				{
					KHAWUIHelper.SetButtonState(true, goActivateBonusButton);
				}
			}

			base.UpdateControl();
		}

		//Getters
		private string getBonusCostLabelText(ManagedLabel mLabel)
		{
			// This price must match the check in activateBonusButtonClick.
			return 299.ToString();
		}

		//=================
		//Button Handlers
		//=================
		private bool activateBonusButtonClick(GameObject go)
		{
			// Sends the activation request for this city only when money covers the 299 price.
			// Otherwise it opens the bank prompt with this card as the bank's parent.
			if (299 <= getUser().Money)
			{
				return Action_WRAPPER_ROOM_BONUS_ACTIVATE.create(CityId);
			}
			else
			{
				Controls.get<AssistantSmallControl>().
					Set(2, Localization.Get("NOT_ENOUGH_CRYSTALS"), Localization.Get("BANK_TITLE"), Controls.get<BankControl>().SetParentControl(this))
					.ShowControl();

				return true;
			}
		}
	}
}
