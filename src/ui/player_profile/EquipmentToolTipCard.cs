/*
 * Fills a scrollable grid with one description card per item of an equipment slot, followed by one
 * card for creating a new item, and titles the grid with the slot's category. SetCard takes a
 * zero-based slot and stores it one-based for the category lookup, the create card and the
 * parent's wear view. Before adding anything, it removes every child control already in the grid,
 * and it finally points an arrow at the zero-based slot. ShowControl relies on the panel passed to
 * SetCard, because it copies that panel's depth onto the scroll view's panel before registering
 * it. HideControl empties the grid the same way SetCard does.
 */
using System;
using System.Collections.Generic;
using dalbelix.components;
using dalbelix.data;
using dalbelix.data.model;
using dalbelix.data.socialManager;
using UnityEngine;

namespace dalbelix.ui.player_profile
{
    public class EquipmentToolTipCard : Control
    {
        [SerializeField]
        ManagedLabel lblCategoryNameTitle;
        [SerializeField] private GameObject goProgressBar;
        [SerializeField] private UIScrollView goScrollView;
        [SerializeField] private UIGrid goGrid;
        [SerializeField] private UILabel goCategoryTitleName;
        [SerializeField] private GameObject[] arrows;
        /// <summary>
        /// Reset to the default item on each SetCard, then replaced by the last listed item that
        /// the own hero wears.
        /// </summary>
        public HeroItemsStatic _dressedItem = Defaults.HeroItemsStatic;
        private string _category;
        /// <summary>
        /// Holds the slot plus one. For example, SetCard with slot 2 stores 3, and that value goes
        /// to GetSlotCategoryString, NewEquipmentItemCard and showWearItem.
        /// </summary>
        public int _slot = 0;
        private UIPanel _mainUIPanel;
        public int _itemsCount;
        private Control parentControl;

        public override ControlType getType()
        {
            return ControlType.SliderCard;
        }

        /// <summary>
        /// Hides the arrows at indices 0 to 5 and activates only the one at slot. The arrows array
        /// therefore needs at least six entries, and slot must be below its length.
        /// </summary>
        private void showArrow(int slot)
        {
            for (int i = 0; i < 6; i++)
            {
                arrows[i].SetActive(false);
            }

            arrows[slot].SetActive(true);
        }

        public override void UpdateControl()
        {
            base.UpdateControl();
        }

        public EquipmentToolTipCard SetCard(List<HeroItemsStatic> items, UIPanel mainUiPanel, int slot)
        {
            _slot               = slot + 1;
            _category           = UserProfileControl.GetSlotCategoryString(_slot);
            _mainUIPanel        = mainUiPanel;
            goScrollView.ResetPosition();
            _itemsCount         = items.Count;
            _dressedItem        = Defaults.HeroItemsStatic;
            // clear cards grid
            goGrid.hideInactive = false;
            List<Transform> childCardList = goGrid.GetChildList();
            foreach (Transform child in childCardList)
            {
                var control = child.gameObject.GetComponent<Control>();
                control.RemoveControl();
            }
            goGrid.hideInactive = true;
            goGrid.clear();
            if (items.Count > 0)
            {
                showItems(items);
            }
            // The create card is added in every case, and it shows its no-items label only when
            // the list is empty.
            showCreateItem(items.Count < 1);
            goCategoryTitleName.text = _category;
            goGrid.Reposition();
            showArrow(slot);
            return this;
        }

        private void showCreateItem(bool noItems)
        {
            Controls.get<NewEquipmentItemCard>(goGrid.gameObject).SetCard(_slot, noItems).ShowControl();
        }

        private void showItems(List<HeroItemsStatic> items)
        {
            foreach (HeroItemsStatic itemsStatic in items)
            {
                if (itemsStatic.IsDressed(GameState.selfHeroId))
                {
                    _dressedItem = itemsStatic;
                }
                Controls.get<PlayerEquipmentSmallWithDescription>(goGrid.gameObject).SetCard(itemsStatic).ShowControl();
            }
        }


        public EquipmentToolTipCard SetParentControl(Control control)
        {
            parentControl = control;
            return this;
        }

        public override void ShowControl()
        {
            goScrollView.ResetPosition();
            base.ShowControl();
            // The scroll view's panel takes the depth of the panel given to SetCard, so SetCard
            // must run before ShowControl.
            goScrollView.gameObject.GetComponent<UIPanel>().depth = _mainUIPanel.depth;
            ControlManager.AddPanel(goScrollView.GetComponent<UIPanel>(), false);
            goScrollView.ResetPosition();
        }


        private String getCategoryNameTitleText(ManagedLabel go)
        {
            return _category;
        }

        public override void HideControl()
        {
            goGrid.hideInactive = false;
            List<Transform> childCardList = goGrid.GetChildList();
            foreach (var child in childCardList)
            {
                var control = child.gameObject.GetComponent<Control>();
                control.RemoveControl();
            }

            goGrid.hideInactive = true;
            goGrid.clear();
            base.HideControl();
        }


        /// <summary>
        /// Opens the wear view for the stored one-based slot. SetParentControl must have been given
        /// a control that has a UserProfileControl component.
        /// </summary>
        bool bGCloseClick(GameObject go)
        {
            parentControl.GetComponent<UserProfileControl>().showWearItem(_slot);
            return true;
        }
    }
}
