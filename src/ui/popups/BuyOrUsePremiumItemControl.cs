/*
 * Shows one premium item with its icon, name, owned count and crystal price, offering Use when the
 * player owns at least one and Buy otherwise. SetPremiumItemAndDescription stores the item, header
 * text, extra data and action code, and must be called before ShowControl. ShowControl subscribes
 * to the user premium item source with UpdateControl as the callback, so an update reruns
 * fillPremiumItemInfo and fillButtons. Using sends a request chosen by the item's FType, and
 * buying checks crystals first. HideControl resets the item to Defaults.PremiumItems.
 */
using dalbelix.components;
using dalbelix.data;
using dalbelix.data.model;
using dalbelix.helper.communication;
using dalbelix.communication.action;
using com.synelix.android;
using synelix.subscription;
using KnCommon.Constants;
using UnityEngine;
using dalbelix.ui.bank;

namespace dalbelix.ui.popups
{
	class BuyOrUsePremiumItemControl : Control
	{
		[SerializeField]
		private ManagedLabel lblHeaderLabel = null;
		[SerializeField]
		private ManagedLabel lblItemNameLabel = null;
		[SerializeField]
		private ManagedLabel lblItemsExistCountLabel = null;
		[SerializeField]
		private UISprite spritePremiumItemIcon = null;
		[SerializeField]
		private GameObject goUseButton = null;
		[SerializeField]
		private GameObject goBuyButton = null;

		/// <summary>
		/// Codes for the additionalAction argument; only FType 40 reads them, to pick which
		/// movement to cancel.
		/// </summary>
		public const int ACTION_TYPE_CANCEL_TRADE_CARRIAGES = 1;
		public const int ACTION_TYPE_CANCEL_ARMY_MOVEMENT = 2;

		private PremiumItems _premiumItem = Defaults.PremiumItems;
		private int _itemsCount;
		private string _descriptionText;
		/// <summary>
		/// Passed unchanged into the use, cancel and clan-attack requests that take it.
		/// </summary>
		private string _additionalData;
		private int _actionType;

		private Color32 COLOR_RED = new Color32(255,0,10,255);

		public BuyOrUsePremiumItemControl() : base() {}

		public override ControlType getType () {
			return ControlType.SmallInterface;
		}

		public BuyOrUsePremiumItemControl SetPremiumItemAndDescription(PremiumItems premiumItem, string description, string additionalData = "", int additionalAction = 0)
		{
			_premiumItem = premiumItem;
			_descriptionText = description;
			_additionalData = additionalData;
			_actionType = additionalAction;
			return this;
		}

		public override void ShowControl () {
			_userId = GameState.selfUserId;
			_cityId = GameState.selfCityId;
			DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.UserPremiumItems, 0, "UpdateControl");
			UpdateControl();
			base.ShowControl ();
		}

		private void fillPremiumItemInfo()
		{
			_itemsCount = _premiumItem.GetItemsCount();
			spritePremiumItemIcon.setControlImage(_premiumItem.Icon);
			lblItemNameLabel.setServerString(_premiumItem.Name);
		}

		/// <summary>
		/// A count of 0 or less shows Buy; 1 or more shows Use.
		/// </summary>
		private void fillButtons()
		{
			if (_itemsCount > 0)
			{
				goUseButton.SetActive(true);
				goBuyButton.SetActive(false);
			}
			else
			{
				goUseButton.SetActive(false);
				goBuyButton.SetActive(true);
			}
		}

		public override void UpdateControl() {
			fillPremiumItemInfo();
			fillButtons();
			base.UpdateControl();
		}
	
		public override void HideControl () 
		{
			_premiumItem = Defaults.PremiumItems;
			base.HideControl ();
		}

		protected bool useButtonClick(GameObject go) {
			// Items with Id 0 or less do nothing and leave the popup open; an FType not listed
			// below sends no request but still closes the popup.
			if (_premiumItem.Id > 0)
			{
				switch (_premiumItem.FType)
				{
					case 31: // Настроение армии
						Action_WRAPPER_USER_USE_PREMIUM_ITEM.create(_premiumItem.Id, GameState.selfCityId, GameState.selfHeroId.ToString());
					break;
					
					case 28: // Переименование города
					case 32: // Смена знамени
						Action_WRAPPER_USER_USE_PREMIUM_ITEM.create(_premiumItem.Id, GameState.selfCityId, _additionalData);
						break;
					case 5:
						// For FType 5, only the two listed item ids pass _additionalData; every
						// other item of that type sends an empty string.
						if (_premiumItem.Id == (int)PremiumItemIds.PISTAPHILAK || _premiumItem.Id == (int)PremiumItemIds.PHIALIA) {
							Action_WRAPPER_USER_USE_PREMIUM_ITEM.create(_premiumItem.Id, GameState.selfCityId, _additionalData);
						} else {
							Action_WRAPPER_USER_USE_PREMIUM_ITEM.create(_premiumItem.Id, GameState.selfCityId,"");
						}
						break;
					case 3:
						Action_WRAPPER_USER_USE_PREMIUM_ITEM.create(_premiumItem.Id, GameState.selfCityId, "");
						break;
					case 40: // Голубь - отмена перемещения армии, обоза
						// The two checks are independent; an action code other than 1 or 2 sends
						// nothing for FType 40.
						if (_actionType == ACTION_TYPE_CANCEL_ARMY_MOVEMENT)
						{
							Action_WRAPPER_ARMY_CANCEL.create(_additionalData);
						}
						if (_actionType == ACTION_TYPE_CANCEL_TRADE_CARRIAGES)
						{
							Action_WRAPPER_TRADE_CARRIAGE_CANCEL.create(_additionalData);
						}
						break;
					case 29:
					case 30: // "отмена атаки поля альянса"
						Action_WRAPPER_ARMY_LEAVE_CLAN_ATTACK.create(_premiumItem.Id, _additionalData);
						break;
				}
				HideControl();
			}
			return true;
		}

		protected bool buyPremiumItemButtonClick(GameObject go) {
			if (_premiumItem.Id < 1) return false;

			// Example: a price of 120 with 100 crystals fails the check and opens the small
			// assistant with a bank button; a price of 100 with 100 crystals sends the purchase.
			if (_premiumItem.CrystalPrice <= GameState.selfUser.Money)
			{
				Action_WRAPPER_USER_BUY_PREMIUM_ITEM.create(_premiumItem.Id, CityId);
				// Only the coin autocollecting item closes the popup after buying; for other items
				// it stays open, and the subscription refresh can switch it to the Use button.
				if (_premiumItem.Id == (int)PremiumItemIds.COIN_AUTOCOLLECTING) {
					HideControl();
				}
				return true;
			}
			Controls.get<AssistantSmallControl>().Set(2, Localization.Get("NOT_ENOUGH_CRYSTALS"), Localization.Get("BANK_TITLE"),
				Controls.get<BankControl>().SetParentControl(this)).ShowControl();
			return true;
		}

		private string getItemsExistCountLabelText(ManagedLabel mLabel) {
			DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.UserPremiumItems, 0);
			if (_premiumItem.Id < 1) return null;
			return string.Format(Localization.Get("PREMIUM_ITEMS_COUNT"),_premiumItem.GetItemsCount());
		}

		private string getCostLabelText(ManagedLabel mLabel) {
			if (_premiumItem.Id < 1) return null;
			// Red only when the price is positive and above the balance, so a free item always
			// shows white.
			if (_premiumItem.CrystalPrice > 0 && _premiumItem.CrystalPrice > getUser().Money)
				mLabel.lbl.color = COLOR_RED;
			else mLabel.lbl.color = Color.white;
			return _premiumItem.CrystalPrice.ToString();
		}

		private string getHeaderLabelText(ManagedLabel mLabel) {
			return _descriptionText;
		}
	}
}
