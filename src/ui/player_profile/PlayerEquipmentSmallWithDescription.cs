/*
 * An item card with the item's name, bonus description and set name, and the experience gained by
 * destroying it. It also offers wear/remove, destroy and set-name actions for the own hero.
 * SetCard stores the item and its set, looked up by ComplectId, and tints three sprites by rarity.
 * Most text getters and actions treat an item with Id below 1 as empty: texts come back null or
 * empty and actions return false. Wear and destroy refuse with an info popup when the own hero is
 * captive or dead or not in the capital.
 */
using dalbelix.components;
using dalbelix.communication.action;
using dalbelix.data;
using dalbelix.data.model;
using dalbelix.ui.items_complect;
using dalbelix.ui.popups;
using UnityEngine;

namespace dalbelix.ui.player_profile
{
    public class PlayerEquipmentSmallWithDescription : Control
    {
        [SerializeField]
        private UISprite spriteItemImage;
        [SerializeField] private UISprite spriteItemBGColor;
        [SerializeField] private GameObject goItemBorders;
        [SerializeField] private GameObject goItemSelected;
        [SerializeField] private UISprite spriteBGGlowTopColor;
        [SerializeField] private UISprite spriteBGGlowBottomColor;
        private HeroItemsStatic _heroItem;
        private HeroComplectStatic _itemComplect;
        

        public override ControlType getType()
        {
            return ControlType.SliderCard;
        }

        public PlayerEquipmentSmallWithDescription SetCard(HeroItemsStatic heroItem)
        {
            _heroItem = heroItem;
            // The item's ComplectId must be a key of heroComplectStaticsDict.
            _itemComplect = GameStateStatic.heroComplectStaticsDict[_heroItem.ComplectId];
            spriteItemImage.setControlImage(_heroItem.Image);
            spriteItemBGColor.setItemBGColor(_heroItem.FType, 0.5f);
            spriteBGGlowTopColor.setItemBGColor(_heroItem.FType, 0.5f);
            spriteBGGlowBottomColor.setItemBGColor(_heroItem.FType, 0.5f);
            return this;
        }

        public override void ShowControl()
        {
            base.ShowControl();
        }

        private string getItemNameText(ManagedLabel go)
        {
            if (_heroItem.Id < 1)
                return null;
            // The item name is shown in one colour, followed by the rarity name in white.
            return string.Format("[64CFCF]{0}[-][FFFFFF]{1}[-]",_heroItem.GetName(),
                    KHAWUIHelper.getItemRareName(_heroItem.FType));
        }
        
        private string getDescriptionText(ManagedLabel go)
        {
            if (_heroItem.Id < 1)
                return null;
            return _heroItem.GetBonusDescriptionString();

        }

        private bool itemImageClick(GameObject go)
        {
            if (_heroItem.Id < 1)
                return false;
            Controls.get<ItemInfoControl>().InitControl(_heroItem).ShowControl();
            return true;

        }
        
        private bool wearButtonClick(GameObject go)
        {
            if (_heroItem.Id < 1)
                return false;
            if (GameState.selfHero.isCaptiveOrDead())
            {
                Controls.get<AssistantSmallControl>().Set(AssistantControlType.INFO, Localization.Get("RESTR_HERO_IN_PRISON"),
                        Localization.Get("OK"), null)
                        .ShowControl();
                return false;
            }
            
            if (!GameState.selfHero.isInCapital())
            {
                Controls.get<AssistantSmallControl>().Set(AssistantControlType.INFO, Localization.Get("HERO_NOT_IN_CITY"),
                        Localization.Get("OK"), null)
                        .ShowControl();
                return false;
            }
            
            // The dressed state is read at click time for the own hero. An item that is not
            // dressed has its inventory entry placed; a dressed item is removed from its Slot.
            if (!_heroItem.IsDressed(GameState.selfHeroId)) 
                Action_WRAPPER_HERO_PLACE_ITEM_TO_SLOT.create(
                GameState.heroUserItemsList.Find(x => x.ItemId == _heroItem.Id).Id);
            else
                Action_WRAPPER_HERO_REMOVE_ITEM_FROM_SLOT.create(_heroItem.Slot);
            return true;
        }

        private bool destroyButtonClick(GameObject go)
        {
            if (_heroItem.Id < 1)
                return false;
            if (GameState.selfHero.isCaptiveOrDead())
            {
                Controls.get<AssistantSmallControl>().Set(AssistantControlType.INFO, Localization.Get("RESTR_HERO_IN_PRISON"),
                        Localization.Get("OK"), null)
                        .ShowControl();
                return false;
            }
            
            if (!GameState.selfHero.isInCapital())
            {
                Controls.get<AssistantSmallControl>().Set(AssistantControlType.INFO, Localization.Get("HERO_NOT_IN_CITY"),
                        Localization.Get("OK"), null)
                        .ShowControl();
                return false;
            }
            
            // The confirmation carries the id of the inventory entry. Unlike in ItemInfoControl,
            // no parent control is set on it.
            Controls.get<AssistantSmallControl>()
            .Set(AssistantControlType.CONFORMATION, Localization.Get("CONFIRM_HERO_ITEM_DESTROY"),
                    Localization.Get("OK"), null)
            .SetAction(AssistantControlFunctionType.HeroRemoveItemFromInventory, GameState.heroUserItemsList.Find(x => x.ItemId == _heroItem.Id).Id)
            .ShowControl();
            return true;
        }

        /// <summary>
        /// This handler has no Id check. It opens the set view for the stored complect with the own
        /// user id.
        /// </summary>
        private bool itemSetNameClick(GameObject go)
        {
            Controls.get<ItemsComplectControl>().SetComplect(_itemComplect, GameState.selfUserId).ShowControl();
            return true;
        }
        
        private string getWearLabelText(ManagedLabel mLabel)
        {
            // The label is also blank when the item's set has an Id below 1.
            if (_heroItem.Id < 1 || _itemComplect.Id < 1)
                return string.Empty;
            return Localization.Get(_heroItem.IsDressed(GameState.selfHeroId)?"REMOVE_ITEM":"WEAR_ITEM");
        }
        
        private string getItemSetNameText(ManagedLabel mLabel)
        {
            if (_heroItem.Id < 1)
                return string.Empty;
            return _itemComplect.GetName();
        }
        
        private string getDestroyExpCountText(ManagedLabel mLabel)
        {
            if (_heroItem.Id < 1)
                return string.Empty;
            // Puts the localized EXPERIENCE text and the item's Exp in parentheses. An Exp of 120,
            // for example, gives "(<EXPERIENCE text> 120)".
            return string.Format("({0} {1})",Localization.Get("EXPERIENCE"), _heroItem.Exp);
        }
    }
}
