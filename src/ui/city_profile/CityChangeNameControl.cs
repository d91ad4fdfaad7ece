/*
 * Lets the player rename their own city by spending a premium item. The control shows either a
 * change button or a buy button, depending on whether the user owns that item. ShowControl clears
 * the input, subscribes to the user's premium items so UpdateControl reruns when they change, and
 * loads the item's icon. The change button validates the typed name and sends the rename action
 * for GameState.selfCityId. If the name is rejected, warningWrongName puts the reason into the
 * description label. The buy button either sends a purchase or, without enough money, offers the
 * bank.
 */
using dalbelix.communication;
using dalbelix.communication.action;
using dalbelix.components;
using dalbelix.data;
using dalbelix.data.model;
using dalbelix.ui.bank;
using dalbelix.ui.popups;
using UnityEngine;

namespace dalbelix.ui.city_profile
{
    public class CityChangeNameControl : Control
    {
        [SerializeField]
        private ManagedLabel lblOutputNameLabel;
        [SerializeField]
        private ManagedLabel lblDescriptionLabel;
        [SerializeField]
        private UISprite spriteIcon;
        [SerializeField]
        private GameObject goColliderInputNameLabel;
        [SerializeField]
        private GameObject goWrongNameSprite;
        [SerializeField]
        private GameObject goChangeButton;
        [SerializeField]
        private GameObject goBuyButton;

        /// <summary>
        /// This is the premium item stored under key 1668. It is looked up in ShowControl and
        /// supplies the icon, price and owned count, so ShowControl must run before any label
        /// getter or button handler.
        /// </summary>
        private PremiumItems _premiumItem;
        private string _warningText = string.Empty;
        private int itemCount = 0;

        public override ControlType getType()
        {
            return ControlType.SmallInterface;
        }

        public override void ShowControl()
        {
            // Clears any name left in the input from an earlier showing.
            goColliderInputNameLabel.GetComponent<UIInput>().value = null;
            DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.UserPremiumItems, 0, "UpdateControl");
            itemCount = 0;
            _premiumItem = GameStateStatic.premiumItemsDict[1668];
            KHAWUIHelper.setControlImage(spriteIcon, _premiumItem.Icon);
            _warningText = Localization.Get("ONLY_LATIN");

            UpdateControl();
            base.ShowControl();
        }

        public override void UpdateControl()
        {
            // Ownership is checked through the user's premium item list. An owned item reveals the
            // change button, and a missing one reveals the buy button and resets the count to 0.
            if (GameState.userPremiumItemsList.Exists(x => x.ItemId == _premiumItem.Id))
            {
                goChangeButton.SetActive(true);
                goBuyButton.SetActive(false);
                itemCount = _premiumItem.GetItemsCount();
            }
            else
            {
                itemCount = 0;
                goChangeButton.SetActive(false);
                goBuyButton.SetActive(true);
            }
            base.UpdateControl();
        }

        public override void HideControl()
        {
            goWrongNameSprite.SetActive(false);
            base.HideControl();
        }

        private string getOutputNameLabelText(ManagedLabel mLabel)
        {
            return Localization.Get("ENTER_NEW_NAME");
        }

        private string getRequireLabelText(ManagedLabel mLabel)
        {
            return string.Format(Localization.Get("REQUIRE"), Localization.Get("CITY_PATENT"));
        }

        private string getCountItemsLabelText(ManagedLabel mLabel)
        {
            // The count label subscribes itself as well, so its text and colour are recomputed
            // when the user's premium items change.
            DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.UserPremiumItems, 0);
            itemCount = _premiumItem.GetItemsCount();
            // The count turns pale grey when at least one item is owned, and pink when none is.
            if (itemCount > 0)
            {
                mLabel.lbl.color = KHAWUIHelper.SetColor(222, 222, 222, 255);
            }
            else
            {
                mLabel.lbl.color = KHAWUIHelper.SetColor(255, 182, 182, 255);
            }
            return string.Format(Localization.Get("PREMIUM_ITEMS_COUNT"), itemCount);
        }

        private string getCostLabelText(ManagedLabel mLabel)
        {
            if (_premiumItem.Id < 1) return null;
            return _premiumItem.CrystalPrice.ToString();
        }

        private string getDescriptionLabelText(ManagedLabel mLabel)
        {
            return _warningText;
        }

        private bool cancelButtonClick(GameObject go)
        {
            HideControl();
            return true;
        }

        private bool changeButtonClick(GameObject go)
        {
            // The name is taken from the label's text rather than directly from the UIInput.
            string label = lblOutputNameLabel.GetComponent<UILabel>().text;
            // A name is accepted only when it is non-empty, differs from the localized
            // ENTER_NEW_NAME prompt, and has at least 3 characters. For example, "Rome" is sent,
            // while "ab" fails.
            if (label != null
                && label != string.Empty
                && label != Localization.Get("ENTER_NEW_NAME")
                && label.Length >= 3)
            {
                goWrongNameSprite.SetActive(false);
                Action_WRAPPER_CITY_CHANGE_NAME.create(GameState.selfCityId, label);
            }
            else
            {
                // A short name, including the empty string, shows the too-short warning. Any other
                // rejection, which is the prompt text itself, shows the empty-string warning.
                if (label.Length < 3)
                {
                    warningWrongName(Localization.Get("USERNAME_TOO_SMALL"));
                }
                else
                {
                    warningWrongName(Localization.Get("EMPTY_STRING_IS_NOT_ALLOWED"));
                }
            }
            // The handler returns false on both success and failure.
            return false;
        }

        /// <summary>
        /// This method is public, so other code can set the warning text as well. SetControlChanged
        /// makes the labels reread _warningText, which getDescriptionLabelText returns.
        /// </summary>
        public void warningWrongName(string warningText)
        {
            _warningText = warningText;
            goWrongNameSprite.SetActive(true);
            SetControlChanged();
        }

        private bool buyButtonClick(GameObject go)
        {
            if (_premiumItem.Id < 1) return false;
            // The purchase is sent only when the crystal price does not exceed the user's Money,
            // and an equal amount is enough.
            if (_premiumItem.CrystalPrice <= GameState.selfUser.Money)
            {
                Action_WRAPPER_USER_BUY_PREMIUM_ITEM.create(1668, GameState.selfCityId, false);
                return true;
            }

            // Without enough money, the assistant popup opens and offers the bank control, with
            // this control set as its parent.
            Controls.get<AssistantSmallControl>().Set(2, Localization.Get("NOT_ENOUGH_CRYSTALS"), Localization.Get("BANK_TITLE"), Controls.get<BankControl>().SetParentControl(this)).ShowControl();
            return true;
        }
    }
}
