/*
 * Drives a small panel for changing the player's name, built around premium item 1667 from
 * GameStateStatic.premiumItemsDict. ShowControl clears the input, registers UpdateControl against
 * the user premium-items source and loads the item. UpdateControl then shows the change button
 * when the item count is above zero and the buy button otherwise. The label getters supply text
 * for managed labels, and the description label shows the current warning. A change click sends a
 * rename action carrying the city id; a buy click sends a purchase action or, when crystals are
 * short, opens an assistant error tied to the bank.
 */
using dalbelix.components;
using dalbelix.data;
using dalbelix.data.model;
using dalbelix.data.uiHandlers;
using dalbelix.gameplay;
using dalbelix.ui.base_dialogs;
using dalbelix.ui.player_profile;
using UnityEngine;
using AssemblyCSharp;
using dalbelix.data.classesDefinition;
using dalbelix.communication.response;
using dalbelix.communication.action;
using dalbelix.ui.buildings_realisation.church;
using dalbelix.ui.model.city;
using dalbelix.ui.model.config;
using dalbelix.ui.model.user;
using dalbelix.ui.model.buildings;
using dalbelix.ui.popups;
using dalbelix.ui.bank;

namespace dalbelix.ui.player_profile {
public class UserProfileChangeNameControl : Control {
	[SerializeField] ManagedLabel lblOutputNameLabel;
	[SerializeField] ManagedLabel lblDescriptionLabel;
	[SerializeField] UISprite spriteIcon;
	[SerializeField] GameObject goColliderInputNameLabel;
	[SerializeField] GameObject goWrongNameSprite;
	[SerializeField] GameObject goChangeButton;
	[SerializeField] GameObject goBuyButton;


	PremiumItems _premiumItem;
	/// <summary>
	/// Starts empty; ShowControl sets it to the localized ONLY_LATIN text and warningWrongName
	/// replaces it.
	/// </summary>
	string _warningText = string.Empty;

	int itemCount;

	public override ControlType getType() {
		return ControlType.SmallInterface;
	}

	public override void ShowControl() {
		goColliderInputNameLabel.GetComponent<UIInput>().value = null;
		DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.UserPremiumItems, 0, "UpdateControl");
		 
		itemCount = 0;
		_premiumItem = GameStateStatic.premiumItemsDict[1667];
		spriteIcon.setControlImage(_premiumItem.Icon);

		_warningText = Localization.Get("ONLY_LATIN");

		// Must run after _premiumItem is assigned above, because UpdateControl reads its count.
		UpdateControl();
		base.ShowControl();
	}

	public override void HideControl() {
		goWrongNameSprite.SetActive(false);
		base.HideControl();
	}

	public override void UpdateControl() {
		itemCount = _premiumItem.GetItemsCount();
		// Exactly one of the two buttons is active: a count of 0 shows buy, a count of 2 shows
		// change.
		if (itemCount > 0) {
			goChangeButton.SetActive(true);
			goBuyButton.SetActive(false);
		}
		else {
			goChangeButton.SetActive(false);
			goBuyButton.SetActive(true);
		}
		base.UpdateControl();
	}

	string getOutputNameLabelText(ManagedLabel mLabel) {
		return Localization.Get("ENTER_NEW_NAME");
	}

	string getRequireLabelText(ManagedLabel mLabel) {
		return string.Format(Localization.Get("REQUIRE"), Localization.Get("NEW_IDENTITY"));
	}

	string getCountItemsLabelText(ManagedLabel mLabel) {
		// Subscribes the label itself without a callback name, then tints it light grey when any
		// items are held and pink when none are.
		DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.UserPremiumItems, 0);
		itemCount = _premiumItem.GetItemsCount();
		if (itemCount > 0) {
			mLabel.lbl.color = KHAWUIHelper.SetColor(222f, 222f, 222f, 255f);
		}
		else {
			mLabel.lbl.color = KHAWUIHelper.SetColor(255f, 182f, 182f, 255f);
		}
		return string.Format(Localization.Get("PREMIUM_ITEMS_COUNT"), itemCount);
	}

	string getCostLabelText(ManagedLabel mLabel) {
		// Ids below 1 give null cost text, and buyButtonClick returns false for them too.
		if (_premiumItem.Id < 1) {
			return null;
		}
		return _premiumItem.CrystalPrice.ToString();
	}

    bool cancelButtonClick(GameObject go)
    {
		HideControl();
		return true;
	}
    bool changeButtonClick(GameObject go)
    {
		UILabel lblNickname = lblOutputNameLabel.GetComponent<UILabel>();
		string nick = lblNickname.text;
		// Reads the UILabel on lblOutputNameLabel rather than the UIInput. Text must have at least
		// 3 characters and differ from the ENTER_NEW_NAME placeholder. "Al" gets
		// USERNAME_TOO_SMALL, and the placeholder text itself gets EMPTY_STRING_IS_NOT_ALLOWED.
		if (nick != null && nick != string.Empty && nick != Localization.Get("ENTER_NEW_NAME") && nick.Length >= 3) {
			goWrongNameSprite.SetActive(false);
			Action_WRAPPER_USER_CHANGE_NAME.create(GameState.selfCityId, nick);
		}
		else {
			if (nick.Length < 3) {
				warningWrongName(Localization.Get("USERNAME_TOO_SMALL"));
			}
			else {
				warningWrongName(Localization.Get("EMPTY_STRING_IS_NOT_ALLOWED"));
			}
		}
		return false;
	}

	public void warningWrongName(string warningText) {
		_warningText = warningText;
		goWrongNameSprite.SetActive(true);
		SetControlChanged();
	} 

    bool buyButtonClick(GameObject go)
    {
		if (_premiumItem.Id < 1) {
			return false;
		}
		const string NOT_ENOUGH_CRYSTALS = "NOT_ENOUGH_CRYSTALS";

		// Equal amounts pass: a price of 50 with 50 money buys.
		if (_premiumItem.CrystalPrice <= GameState.selfUser.Money) {
			Action_WRAPPER_USER_BUY_PREMIUM_ITEM.create(1667, GameState.selfCityId, false);
			return true;
		}
        else
        {
			// The bank control, parented to this one, is handed to the assistant. Both branches
			// return true.
			Controls.get<AssistantSmallControl>(null).Set(AssistantStates.ERROR, Localization.Get(NOT_ENOUGH_CRYSTALS), Localization.Get("BANK_TITLE"), Controls.get<BankControl>(null).SetParentControl(this)).ShowControl();
			return true;
		}
	}

    protected string getDescriptionLabelText(ManagedLabel mLabel) {
		return _warningText;
	}
}

}
