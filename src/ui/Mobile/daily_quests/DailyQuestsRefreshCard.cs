/*
 * Shows one daily quest category's cooldown reset card. SetCard maps the category to a premium
 * reload item and shows either an update button, when the player owns that item, or a buy button.
 * It also starts a countdown from the category's last update time. Its label getters recompute the
 * owned count and colour the crystal price. The click handlers either spend the item to drop the
 * cooldown or buy it, falling back to a bank prompt when crystals are short. HideControl clears
 * the cached item.
 */
using System.Linq;
using dalbelix.ui.daily_quests;
using dalbelix.components;
using dalbelix.communication.action;
using dalbelix.data;
using dalbelix.data.model;
using dalbelix.ui.bank;
using dalbelix.ui.popups;
using UnityEngine;

namespace dalbelix.ui.Mobile.daily_quests
{
	class DailyQuestsRefreshCard : Control
	{
		[SerializeField]
		private UISprite spriteUpdateIcon;
		[SerializeField]
		private GameObject goUpdateTimeLabel;
		[SerializeField]
		private GameObject goUpdateButton;
		[SerializeField]
		private GameObject goBuyButton;

		private int _cardCategory;
		private int _reloadPremiumItemId;
		private PremiumItems _premiumItem;
		private int _premiumItemCount;

		public DailyQuestsRefreshCard() { }

		public override ControlType getType()
		{
			return ControlType.SliderCard;
		}

		public DailyQuestsRefreshCard SetCard(int category)
		{
			_cardCategory = category;

			// Only categories 1 to 3 set a reload item id, and the dictionary lookup below uses
			// whatever id results.
			switch (category)
			{
				case 1:
					_reloadPremiumItemId = 1664;
					break;
				case 2:
					_reloadPremiumItemId = 1665;
					break;
				case 3:
					_reloadPremiumItemId = 1666;
					break;
			}
			_premiumItem = GameStateStatic.premiumItemsDict[_reloadPremiumItemId];
			_premiumItemCount = _premiumItem.GetItemsCount();

			goUpdateButton.SetActive(false);
			goBuyButton.SetActive(false);
			// Exactly one of the two buttons ends up active: update when at least one item is
			// owned, buy otherwise.
			if (_premiumItemCount > 0)
			{
				goUpdateButton.SetActive(true);
			}
			else
			{
				goBuyButton.SetActive(true);
			}

			KHAWUIHelper.setControlImage(spriteUpdateIcon, _premiumItem.Icon);

			if (GameState.userDailyQuestLastUpdatesList.Any(x => x.FType == category && x.UserId == GameState.selfUserId))
			{
				// Remaining seconds are the matching record's LastUpdate plus 18000, minus server
				// time. For example, LastUpdate 1000 and current time 5000 give 14000. If the
				// result is zero or less, no countdown is started.
				int remainingTime = (int)((GameState.userDailyQuestLastUpdatesList.First(x => (x.FType == category) && (x.UserId == GameState.selfUserId)).LastUpdate + 18000) - GameState.currentServerTime);
				if (remainingTime > 0)
				{
					goUpdateTimeLabel.GetComponent<KHAWUICountDown>().time = remainingTime;
					// Registers this card with the countdown's finish hook.
					goUpdateTimeLabel.GetComponent<KHAWUICountDown>().setUpdateControlOnFinish(this);
					goUpdateTimeLabel.GetComponent<KHAWUICountDown>().start();
				}
			}

			return this;
		}

		public override void ShowControl()
		{
			base.ShowControl();
		}

		public override void UpdateControl()
		{
			base.UpdateControl();
		}

		public override void HideControl()
		{
			_premiumItem = Defaults.PremiumItems;

			base.HideControl();
		}

		//GETTERS
		///////////////////////////////////////////////////////////////////////
		private string getHaveLabelText(ManagedLabel mLabel)
		{
			//Подписываемся на премиумы игрока, чтобы обновлялся UIControl
			DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.UserPremiumItems, 0);

			// The owned count is read again on each label refresh, so it follows purchases and
			// uses made after SetCard. The subscription above ties the label to premium item data.
			_premiumItemCount = _premiumItem.GetItemsCount();

			return string.Format(Localization.Get("YOU_HAVE"), _premiumItemCount);
		}

		private string getCostLabelText(ManagedLabel mLabel)
		{
			// The price turns red only when it is positive and exceeds the user's money. Free and
			// affordable prices stay white.
			if (_premiumItem.CrystalPrice > 0)
			{
				if (_premiumItem.CrystalPrice > getUser().Money)
				{
					mLabel.lbl.color = DailyQuestsControl.COLOR_RED;
				}
				else
				{
					mLabel.lbl.color = Color.white;
				}
			}
			else
			{
				mLabel.lbl.color = Color.white;
			}

			return _premiumItem.CrystalPrice.ToString();
		}

		//CLICKS
		///////////////////////////////////////////////////////////////////////
		private bool updateButtonClick(GameObject go)
		{
			return Action_WRAPPER_DAILY_QUEST_DROP_COOLDOWN.create(_cardCategory);
		}

		/// <summary>
		/// A cached item with Id below 1 is refused. When crystals are short, a small assistant
		/// popup opens and links to the bank control instead of sending a purchase.
		/// </summary>
		private bool buyButtonClick(GameObject go)
		{
			if (_premiumItem.Id < 1) { return false; }

			if (_premiumItem.CrystalPrice <= getUser().Money)
			{
				return Action_WRAPPER_USER_BUY_PREMIUM_ITEM.create(_premiumItem.Id, CityId);
			}
			else
			{
				Controls.get<AssistantSmallControl>().
					Set(2, Localization.Get("NOT_ENOUGH_CRYSTALS"), Localization.Get("BANK_TITLE"), Controls.get<BankControl>().SetParentControl(_parent))
					.ShowControl();

				return true;
			}
		}
	}
}
