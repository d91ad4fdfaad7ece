/*
 * Card control that shows a numbered row with a description. SetVipLevelCard stores the id and the
 * text, which getItemIdText and getDecriptionText then return to their labels, and it toggles a
 * highlight background by the parity of the id.
 */
using dalbelix.components;
using UnityEngine;
using dalbelix.data;
using dalbelix.data.model;

namespace dalbelix.ui.vip
{
    public class VipLevelCard : Control
    {
        [SerializeField]
        ManagedLabel lblItemId;
        [SerializeField]
        ManagedLabel lblDecription;
        [SerializeField]
        UISprite spriteTableVertical;
        [SerializeField]
        UISprite spriteTableHorizontalSliced;
        [SerializeField]
        GameObject goTableHorizontalLine;
        [SerializeField]
        GameObject goBgSelected;

        int _itemId;
        string _desrcr;
        const int MAX_LINES_FOR_DRAWCALLS = 38;
        const int ROW_HEIGHT = 28;
        const int ROWS_COUNT_ON_PAGE = 24;
        public override ControlType getType()
        {
            return ControlType.SliderCard;
        }
        public override string getName()
        {
            return "VipLevelCard";
        }
        public override void ShowControl()
        {
            
            base.ShowControl();
        }
        public override void UpdateControl()
        {
            
            base.UpdateControl();
        }

        /// <summary>
        /// Returns this so callers can chain it after Controls.get and other setters.
        /// </summary>
        public VipLevelCard SetVipLevelCard(int itemId, string description)
        {
            _desrcr = description;
            _itemId = itemId;
            // Odd ids show the selected background and even ids hide it. For example, 3 shows it
            // and 4 hides it. A negative odd id gives a remainder of -1, which is not 0, so it
            // also shows the background.
            goBgSelected.SetActive(itemId % 2 == 0 ? false : true);

            
            return this;
        }

        public void MakeTableLines(int rowsCount, bool isShort = false)
        {
            
        }

        string getItemIdText(ManagedLabel mLabel)
        {
            // Returns 0 until SetVipLevelCard has been called.
            return _itemId.ToString();
        }
        string getDecriptionText(ManagedLabel mLabel)
        {
            return _desrcr;
        }
    }
}
