/*
 * Shows a dialog for using several units of one premium item at once. The caller passes the item,
 * the dialog reads how many the user holds, and a slider plus step buttons pick a count from 1
 * upward. Each refresh resets the slider to its end, so the full held count is preselected. The
 * confirm button sends that count and the player's own city through a use-item action, then hides
 * the dialog.
 */
using dalbelix.components;
using dalbelix.data;
using dalbelix.data.model;
using dalbelix.communication;
using dalbelix.communication.action;
using System;
using System.Collections.Generic;
using UnityEngine;
using synelix.subscription;
using synelix.common;
using dalbelix.mm.strings;

namespace dalbelix.ui.multi_use_premium_item
{
    public class MultiUsePremiumItem : Control
    {
        #region PUBLIC MEMBERS

        [SerializeField]
        private dalbelix.components.ManagedLabel lblHeaderLabel;
        [SerializeField]
        private dalbelix.components.ManagedLabel lblAmountLabel;
        [SerializeField]
        private UISprite spritePremiumItemIcon;
        [SerializeField]
        private GameObject goSlider;

        private UISlider _slider;
        
        #endregion
        #region PRIVATE MEMBERS

        /// <summary>
        /// Upper bound of the selection, copied from the user's held count on each refresh.
        /// </summary>
        private int _maxItemsCount;
        /// <summary>
        /// Count sent with the use action; OnSliderValueChange keeps it at least 1.
        /// </summary>
        private int _selectedItemsCount;

        private UserPremiumItems _userPremiumItem = Defaults.UserPremiumItems;
        private PremiumItems _premiumItem = Defaults.PremiumItems;

        #endregion

        #region INITIALIZATION
        public override dalbelix.components.ControlType getType()
        {
            return dalbelix.components.ControlType.SmallInterface;
        }

        public MultiUsePremiumItem SetPremiumItem(PremiumItems premItem, string data = null)
        {
            _premiumItem = premItem;
            _userPremiumItem = premItem.GetUserPremiumItem();
            return this;
        }
        
        public override void ShowControl()
        {
            _userId = GameState.selfUserId;
            DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.UserPremiumItems, UserId);

            _slider = goSlider.GetComponent<UISlider>();

            // Header, icon, refresh and show happen only when the user holds at least one unit;
            // otherwise the dialog stays hidden.
            if (_userPremiumItem.ItemCount > 0)
            {
                lblHeaderLabel.setServerString(_premiumItem.Name);
                KHAWUIHelper.setControlImage(spritePremiumItemIcon, _premiumItem.Icon);

                UpdateControl();
                base.ShowControl();
            }
            
        }

        public override void UpdateControl()
        {
            _maxItemsCount = _userPremiumItem.ItemCount;

            // Setting the slider to its end preselects the whole held count on every refresh.
            _slider.value = 1;
            OnSliderValueChange();

            base.UpdateControl();
        }

        public override void HideControl()
        {
            base.HideControl();
        }

        #endregion

        public void OnSliderValueChange()
        {
            // Maps the 0..1 slider onto 1..max. With max 5, value 0.5 gives round(2)+1 = 3 and
            // value 1 gives 5. Math.Round rounds midpoints to the even neighbour.
            _selectedItemsCount = (int)Math.Round((_maxItemsCount - 1) * _slider.value) + 1;
            // Guards the lower end. For example, with a held count of 0 and the slider at 1, the
            // formula yields 0, which becomes 1.
            _selectedItemsCount = _selectedItemsCount > 0 ? _selectedItemsCount : 1;
            SetControlChanged();
        }

        #region EVENTS
        bool sliderButtonPlusClick(GameObject go)
        {
            if (_slider.value < _maxItemsCount)
            {
                // One step equals one item: with max 5, each click moves the slider by 0.25.
                var addValue = 1.0f / (_maxItemsCount - 1);

                _slider.value = _slider.value + addValue;
                return true;
            }
            return false;
        }
        
        bool sliderButtonMinusClick(GameObject go)
        {
            if (_slider.value > 0)
            {
                var addValue = -1.0f / (_maxItemsCount - 1);

                _slider.value = _slider.value + addValue;
                return true;
            }
            return false;
        }
        
        #endregion
        #region UI DELEGATES

        protected string getAmountLabelText(dalbelix.components.ManagedLabel mLabel)
        {
            return "("+ _selectedItemsCount + ")";
        }

        #endregion

        #region ACTIONS

        protected bool openPremiumItemButtonClick(GameObject go)
        {
            // Sends the item id, own city id, the hero pack type taken from the item's awards as a
            // string, and the selected count, then closes the dialog.
            Action_WRAPPER_USER_USE_PREMIUM_ITEM.create(_premiumItem.Id, GameState.selfCityId, _premiumItem.Awards.GetValueOrDefault().getHeroPremiumPackType().ToString(), _selectedItemsCount);
            HideControl();
            return true;
        }

        protected bool cancelButtonClick(GameObject go)
        {
            // Item and holding return to defaults before hiding, so a later show without
            // SetPremiumItem works on the default objects.
            _userPremiumItem = Defaults.UserPremiumItems;
            _premiumItem = Defaults.PremiumItems;
            HideControl();
            Debug.Log("Click Cancel");
            return true;
        }

        #endregion
    }
}
