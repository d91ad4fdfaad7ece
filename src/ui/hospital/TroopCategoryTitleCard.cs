/*
 * A header row for the hospital list: it stores a troop category number and displays the text that
 * getTroopCategoryByType returns for it.
 */
using dalbelix.data.model;
using dalbelix.data;
using dalbelix.communication.steps;
using dalbelix.communication.action;
using dalbelix.ui.building_info;
using dalbelix.ui.hospital;
using dalbelix.components;

namespace dalbelix.ui.hospital
{
    public class TroopCategoryTitleCard : Control
    {
        int _troopCategory;

        public override ControlType getType()
        {
            return ControlType.SliderCard;
        }

        /// <summary>
        /// Returns itself so the caller can chain ShowControl. The window passes 4 for the shared
        /// title of categories 4 and 5.
        /// </summary>
        public TroopCategoryTitleCard SetTroopCategoryTitleCard(int troopCategory)
        {
            _troopCategory = troopCategory;

            return this;
        }

        private string getCategoryNameText(ManagedLabel mLabel)
        {
            return _troopCategory.getTroopCategoryByType();
        }


    }
}
