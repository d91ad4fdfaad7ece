/*
 * Lists the equipment owned by the player's own hero for one slot, as cards in a scrollable NGUI
 * table, followed by a card for creating a new item. SetCategory chooses the slot. ShowControl
 * subscribes to hero, hero-item and hero-slot data so that a change reruns UpdateControl, and
 * UpdateControl rebuilds the whole table from GameState each time. HideControl removes the cards
 * and empties the item list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using dalbelix.components;
using dalbelix.data;
using dalbelix.data.model;
using dalbelix.ui.player_profile;
using UnityEngine;

namespace dalbelix.ui.player_profile
{
    public class HeroEquipment : Control
    {
        [SerializeField]
        private ManagedLabel lblCategoryNameTitle;

        [SerializeField]
        private UIScrollView goScrollView;

        [SerializeField]
        private UITable goTable;

        private string _category;

        private int _slot;

        private List<HeroItemsStatic> _items;

        private const int HEADER_HEIGHT = 60;

        private Control parentControl;
        public override ControlType getType()
        {
            return ControlType.Interface;
        }

        public HeroEquipment SetCategory(int slot)
        {
            // Turns the caller's zero-based index into the one-based slot stored on item
            // definitions: slot 0 becomes _slot 1, and then only items whose Slot is 1 are listed.
            _slot = slot + 1;
            _category = UserProfileControl.GetSlotCategoryString(_slot);
            return this;
        }

        private void showCreateItem(bool noItems)
        {
            Controls.get<NewEquipmentItemCard>(goTable.gameObject)
                       .SetCard(_slot, noItems)
                       .ShowControl();
        }

        private void showItems()
        {
            foreach (HeroItemsStatic itemsStatic in _items)
            {
                Controls.get<PlayerEquipmentSmallWithDescription>(goTable.gameObject)
                           .SetCard(itemsStatic)
                           .ShowControl();
            }
        }

        public HeroEquipment SetParentControl(Control control)
        {
            parentControl = control;
            return this;
        }

        public override void ShowControl()
        {
            // UpdateControl is passed by name as a string, so the compiler will not catch a rename
            // of that method in any of these three subscriptions.
            DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.HeroUser, 0, "UpdateControl");
            DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.HeroUserItems, 0, "UpdateControl");
            DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.HeroUserSlots, 0, "UpdateControl");
            base.ShowControl();
            UpdateControl();
            // Fits the scroll view to mobile screens, leaving room for a 60-unit header, once the
            // cards exist.
            goScrollView.ResizeScrollViewOnMobiles(HEADER_HEIGHT);
            goScrollView.ResetPosition();
        }

        public override void UpdateControl()
        {
            // Each update starts from an empty table: every existing child's control is removed
            // before new cards are added, with inactive children included through the hideInactive
            // toggle.
            goScrollView.ResetPosition();
            goTable.hideInactive = false;
            List<Transform> childList = goTable.GetChildList();
            foreach (Transform t in childList)
            {
                Control component = t.GetComponent<Control>();
                component.RemoveControl();
            }

            goTable.hideInactive = true;
            goTable.Clear();
            // Maps each item owned by the self hero to its static definition, keeps those for this
            // slot and sorts them by FType, then by Id; owning two copies of one ItemId yields two
            // cards.
            _items = GameState.heroUserItemsList
                                  .Where(x => x.HeroId==GameState.selfHeroId)
                                  .Select(items => GameStateStatic.heroItemsStaticsDict[items.ItemId])
                                  .Where(itemsStatic => itemsStatic.Slot == _slot)
                                  .OrderBy(x => x.FType)
                                  .ThenBy(x => x.Id).ToList();
            if (_items.Count > 0)
            {
                showItems();
            }
            // The create card is always added last, and its flag is true only when the slot holds
            // no items.
            showCreateItem(_items.Count < 1);
            goTable.Reposition();
            base.UpdateControl();
        }

        private string getCategoryNameTitleText(ManagedLabel go)
        {
            return _category;
        }

        private string getTotalCountText(ManagedLabel mLabel)
        {
            // Before the first UpdateControl the list is still null, so the count reads "0".
            if (_items == null)
            {
                return "0";
            }

            return _items.Count.ToString();
        }

        public override void HideControl()
        {
            goTable.hideInactive = false;
            List<Transform> childList = goTable.GetChildList();
            foreach (Transform t in childList)
            {
                Control component = t.GetComponent<Control>();
                component.RemoveControl();
            }

            goTable.hideInactive = true;
            _items.Clear();
            goTable.Clear();
            base.HideControl();
        }
    }
}
