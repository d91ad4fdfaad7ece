/*
 * Renders one hero item as a slider card. SetCard stores the item's static definition and sets the
 * background from its FType, the item image, and whether the card shows as worn by the player's
 * own hero. The label getters and the image click read that stored item and treat an Id below 1 as
 * no item.
 */
using dalbelix.components;
using dalbelix.data;
using dalbelix.data.model;
using dalbelix.ui.player_profile;
using UnityEngine;

namespace dalbelix.ui.player_profile
{
    public class HeroEquipmentCard : Control
    {
        [SerializeField]
        private UISprite spriteItemImage;

        [SerializeField]
        private UISprite spriteItemBGColor;

        [SerializeField]
        private GameObject goItemBorders;

        [SerializeField]
        private GameObject goItemSelected;

        private HeroItemsStatic _heroItem;
        public override ControlType getType()
        {
            return ControlType.SliderCard;
        }

        public HeroEquipmentCard SetCard(HeroItemsStatic heroItem)
        {
            _heroItem = heroItem;
            KHAWUIHelper.setItemBGImage(spriteItemBGColor, _heroItem.FType, true, 0.5f);
            KHAWUIHelper.setControlImage(spriteItemImage, _heroItem.Image);
            // Exactly one of the two objects is active: the selected marker when the hero wears
            // the item, the plain border otherwise.
            goItemSelected.SetActive(_heroItem.IsDressed(GameState.selfHeroId));
            goItemBorders.SetActive(!_heroItem.IsDressed(GameState.selfHeroId));
            return this;
        }

        public override void ShowControl()
        {
            base.ShowControl();
        }

        private string getItemNameText(ManagedLabel go)
        {
            // An Id below 1 gives null text instead of a name.
            if (_heroItem.Id < 1)
            {
                return null;
            }
            return _heroItem.GetName();
        }

        private string getDescriptionText(ManagedLabel go)
        {
            if (_heroItem.Id < 1)
            {
                return null;
            }
            return _heroItem.GetBonusDescriptionString();
        }

        /// <summary>
        /// Opens an info control for a real item and returns true; for an Id below 1 it does
        /// nothing and returns false.
        /// </summary>
        private bool itemImageClick(GameObject go)
        {
            if (_heroItem.Id < 1)
            {
                return false;
            }
            Controls.get<ItemInfoControl>(null).InitControl(_heroItem)
                       .ShowControl();
            return true;
        }
    }
}
