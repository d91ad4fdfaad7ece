/*
 * Shows a rename popup whose Change or Buy button depends on how many premium items with id 30 the
 * player owns. That count is taken once, when the control is shown.
 */
using System;
using System.Linq;
using dalbelix.communication.action;
using dalbelix.data;
using dalbelix.data.model;
using dalbelix.ui.bank;
using UnityEngine;

namespace dalbelix.ui.popups
{
    public class ChangeCityNameControl : dalbelix.components.Control
    {
        [SerializeField]
        private dalbelix.components.ManagedLabel lblHasItems = null;
        [SerializeField]
        private GameObject goCloseButton = null;
        [SerializeField]
        private GameObject goChangeButton = null;
        [SerializeField]
        private GameObject goBuyButton = null;
        [SerializeField]
        private UILabel lblOutputNameLabel = null;

        private int itemCount;
        /// <summary>
        /// Compared against the ItemId of each user premium item entry.
        /// </summary>
        private const int CHANGE_ALLIANCE_NAME_ITEM_ID = 30;

        public ChangeCityNameControl() : base() { }

        public override dalbelix.components.ControlType getType()
        {
            return dalbelix.components.ControlType.Interface;
        }
        
        public override void ShowControl()
        {
            _userId = GameState.selfUserId;
            // Sums ItemCount over every list entry with that id, so several entries add up; an
            // empty list gives 0, which shows Buy.
            itemCount = GameState.userPremiumItemsList.Aggregate(0,
                (acc, x) => acc + (x.ItemId == CHANGE_ALLIANCE_NAME_ITEM_ID ? x.ItemCount:0)
            );
            goChangeButton.SetActive(itemCount > 0);
            goBuyButton.SetActive(itemCount <= 0);
            base.ShowControl();
        }

        public override void HideControl()
        {
            base.HideControl();
        }

        protected string getHasItemsText(dalbelix.components.ManagedLabel managedLabel)
        {
            // Uses the count from the last ShowControl; it is not recomputed here.
            return String.Format(Localization.Get("PREMIUM_ITEMS_COUNT"), itemCount);
        }
    }
}
