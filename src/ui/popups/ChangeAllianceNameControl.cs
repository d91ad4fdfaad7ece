/*
 * Lets the player rename their clan with the CHANGE_ALLIANCE_NAME premium item, or buy that item
 * when none is owned. ShowControl clears the name input, subscribes to premium item updates with
 * UpdateControl as the callback and looks up the item. UpdateControl then swaps the Change and Buy
 * buttons by the owned count. changeButtonClick checks the text from the output label and either
 * sends the rename request or reports a reason through warningWrongName, whose text the
 * description label shows.
 */
using dalbelix.components;
using KnCommon.ServerCommunication;
using dalbelix.data;
using dalbelix.data.model;
using dalbelix.helper.communication;
using KnCommon.Constants;
using synelix.subscription;
using dalbelix.ui.bank;
using UnityEngine;
using dalbelix.communication.action;

namespace dalbelix.ui.popups
{
    public class ChangeAllianceNameControl : Control
    {
        [SerializeField]
        private ManagedLabel lblDescriptionLabel = null;
        [SerializeField]
        private ManagedLabel lblOutputNameLabel = null;
        [SerializeField]
        private UISprite spriteIcon = null;
        [SerializeField]
        private GameObject goColliderInputNameLabel = null;
        [SerializeField]
        private GameObject goWrongNameSprite = null;
        [SerializeField]
        private GameObject goChangeButton = null;
        [SerializeField]
        private GameObject goBuyButton = null;


        private PremiumItems _premiumItem;
        private int itemCount = 0;
        /// <summary>
        /// Text of the description label; it is reset to the Latin-only hint on each ShowControl
        /// and replaced by warningWrongName.
        /// </summary>
        private string _warningText;
        public ChangeAllianceNameControl() : base()
        {
        }

        public override ControlType getType()
        {
            return ControlType.SmallInterface;
        }

        public override void ShowControl()
        {
            goColliderInputNameLabel.GetComponent<UIInput>().value = null;
            DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.UserPremiumItems, 0, "UpdateControl");

            itemCount = 0;
            // Looked up on every show, so the label getters and UpdateControl depend on
            // ShowControl having run first.
            _premiumItem = GameStateStatic.premiumItemsDict[(int)PremiumItemIds.CHANGE_ALLIANCE_NAME];

            spriteIcon.setControlImage(_premiumItem.Icon);
            _warningText = Localization.Get("ONLY_LATIN");

            UpdateControl();
            base.ShowControl();
        }

        public override void UpdateControl()
        {
            itemCount = _premiumItem.GetItemsCount();
            if (itemCount > 0)
            {
                goChangeButton.SetActive(true);
                goBuyButton.SetActive(false);
            }
            else
            {
                goBuyButton.SetActive(true);
                goChangeButton.SetActive(false);
            }

            base.UpdateControl();
        }

        public override void HideControl()
        {
            // Clears any leftover warning icon; _warningText itself is reset on the next
            // ShowControl.
            goWrongNameSprite.SetActive(false);
            base.HideControl();
        }

        private string getOutputNameLabelText(ManagedLabel mLabel)
        {
            return Localization.Get("ENTER_NEW_NAME");
        }

        private string getDescriptionLabelText(ManagedLabel mLabel)
        {
            return _warningText;
        }

        private string getRequireLabelText(ManagedLabel mLabel)
        {
            return string.Format(Localization.Get("REQUIRE"), Localization.Get("CHANGE_ALLIANCE_NAME"));
        }

        private string getCountItemsLabelText(ManagedLabel mLabel)
        {
            DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.UserPremiumItems, 0);
            itemCount = _premiumItem.GetItemsCount();

            if (itemCount > 0)
            {
                // Light grey when at least one item is owned, light red when none is.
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

        private bool cancelButtonClick(GameObject go)
        {
            HideControl();
            return true;
        }

        private bool changeButtonClick(GameObject go)
        {
            string newName = lblOutputNameLabel.GetComponent<UILabel>().text;
            // The name is read from the label bound to the input, not from the input itself; it
            // must differ from the placeholder prompt and have at least 3 characters.
            if (newName != null && newName != string.Empty && newName != Localization.Get("ENTER_NEW_NAME") && newName.Length >= 3)
            {
                goWrongNameSprite.SetActive(false);

                Action_WRAPPER_CLAN_CHANGE_CLAN_NAME.create(GameState.selfClanId, newName);
            }
            else if (newName.Length < 3)
            {
                warningWrongName(Localization.Get("USERNAME_TOO_SMALL"));
            }
            else
            {
                warningWrongName(Localization.Get("EMPTY_STRING_IS_NOT_ALLOWED"));
            }

            // Returns false in every branch, including after a successful request.
            return false;
        }

        public void warningWrongName(string warningText)
        {
            _warningText = warningText;
            goWrongNameSprite.SetActive(true);
            // Marks the control changed so the description label can pick up the new warning text.
            SetControlChanged();
        }

        private bool buyButtonClick(GameObject go)
        {
            if (_premiumItem.Id < 1) return false;

            // Enough crystals send the purchase; otherwise the small assistant offers the bank,
            // with this popup as its parent.
            if (_premiumItem.CrystalPrice <= GameState.selfUser.Money)
            {
                Action_WRAPPER_USER_BUY_PREMIUM_ITEM.create((int)PremiumItemIds.CHANGE_ALLIANCE_NAME, GameState.selfCityId);
                return true;
            }
            Controls.get<AssistantSmallControl>().Set(2, Localization.Get("NOT_ENOUGH_CRYSTALS"), Localization.Get("BANK_TITLE"),
            Controls.get<BankControl>().SetParentControl(this)).ShowControl();
            return true;
        }

    }
}
