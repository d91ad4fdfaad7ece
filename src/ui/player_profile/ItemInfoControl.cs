/*
 * A popup with the details and actions for one hero item: its name with an improvable note, its
 * bonus text, its set name and its experience, plus wear/remove and destroy commands. InitControl
 * must run first. It sets the user and hero ids to the own ones, loads the hero, and caches
 * whether the item is dressed and whether any item quest references it. Both action handlers
 * refuse with an info popup when the hero is captive or dead or outside the capital. Destroy asks
 * for confirmation, while wear sends a place or remove action at once and closes the popup. The
 * upgrade-conditions tooltip is hidden on every show and hide.
 */
using System;
using System.Linq;
using dalbelix.components;
using dalbelix.communication.action;
using dalbelix.data;
using dalbelix.data.model;
using dalbelix.ui.items_complect;
using dalbelix.ui.popups;
using UnityEngine;

namespace dalbelix.ui.player_profile
{
    public class ItemInfoControl : Control
    {
        [SerializeField]
        private UISprite spriteImage;

        [SerializeField] private UISprite spriteBGColor;
        [SerializeField] private GameObject goLblExp;
        [SerializeField] private GameObject goUpgraidableItemInfo;
        [SerializeField] private GameObject goBtnDestroy;
        [SerializeField] private GameObject goBtnWear;
        [SerializeField] private GameObject goCardToolTipUpgradeConditions;
        /// <summary>
        /// Both flags are computed only in InitControl.
        /// </summary>
        private bool _isDressed;
        private bool _isImprovable;
        
        private HeroUser _hero = Defaults.HeroUser;
        private HeroItemsStatic _item = new HeroItemsStatic();

        public override ControlType getType()
        {
            return ControlType.SmallInterface;
        }

        public override void ShowControl()
        {
            goCardToolTipUpgradeConditions.SetActive(false);
            base.ShowControl();
        }

        public override void HideControl()
        {
            goCardToolTipUpgradeConditions.SetActive(false);
            base.HideControl();
        }

        public ItemInfoControl InitControl(HeroItemsStatic item)
        {
            _userId = GameState.selfUserId;
            _heroId = GameState.selfHeroId;
            _hero = getHero();
            _item = item;
            spriteImage.setControlImage(_item.Image);
            _isDressed = _item.IsDressed(_hero.Id);
            _isImprovable = IsImprovable(_item.Id);
            spriteBGColor.setItemBGColor(_item.FType, 1f);
            return this;
        }

        /// <summary>
        /// InitControl resets _userId to the own user, so this call takes effect only if it comes
        /// after InitControl.
        /// </summary>
        public ItemInfoControl isEnemyItem(int userId)
        {
            _userId = userId;
            return this;
        }

        /// <summary>
        /// True when any item quest in the static dictionary names this item's id.
        /// </summary>
        private bool IsImprovable(int itemId)
        {
            return GameStateStatic.heroItemQuestsDict.Values.Any(itemQuest => itemQuest.ItemId == itemId);
        }

        /// <summary>
        /// Reuses the conditions card already under the tooltip object and creates one only when
        /// none is found.
        /// </summary>
        private void showUpgradeConditions()
        {          
            UpgradeItemConditionsCard card = goCardToolTipUpgradeConditions.GetComponentInChildren<UpgradeItemConditionsCard>();
            if (card == null)
                card = Controls.get<UpgradeItemConditionsCard>(goCardToolTipUpgradeConditions);
            card.SetCard(_item);
            card.ShowControl();
        }

        private String getItemNameValueText(ManagedLabel label)
        {
            // Shows the name in one colour. When an item quest exists, it adds a localized
            // IMPROVABLE note on a new line in another colour.
            string text = string.Format("[DAEBD5FF]{0}[-]", _item.GetName());
            if (_isImprovable)
            {
                text += string.Format("\r\n[C3D7FFFF]({0})[-]", Localization.Get("IMPROVABLE"));
            }
            return text;
        }

        private String getDescriptionValueText(ManagedLabel label)
        {
            return _item.GetBonusDescriptionString();
        }

        private String getComplectValueText(ManagedLabel label)
        {
            // The item's ComplectId must be a key of heroComplectStaticsDict.
            return GameStateStatic.heroComplectStaticsDict[_item.ComplectId].GetName();
        }
        
        private String getExpValueText(ManagedLabel label)
        {
            return _item.Exp.ToString();
        }

        private String getWearLabelText(ManagedLabel label)
        {
            return Localization.Get(_isDressed?"REMOVE_ITEM":"WEAR_ITEM");
        }

        private bool btnDestroyClick(GameObject go)
        {
            if (_hero.isCaptiveOrDead())
            {
                Controls.get<AssistantSmallControl>().Set(AssistantControlType.INFO, Localization.Get("RESTR_HERO_IN_PRISON"),
                        Localization.Get("OK"), null)
                        .ShowControl();
                return false;
            }
            
            if (!_hero.isInCapital())
            {
                Controls.get<AssistantSmallControl>().Set(AssistantControlType.INFO, Localization.Get("HERO_NOT_IN_CITY"),
                        Localization.Get("OK"), null)
                        .ShowControl();
                return false;
            }
            
            // The confirmation carries the id of the first inventory entry whose ItemId matches,
            // not the static item id.
            Controls.get<AssistantSmallControl>()
                .Set(AssistantControlType.CONFORMATION, Localization.Get("CONFIRM_HERO_ITEM_DESTROY"),
                        Localization.Get("OK"), null)
                .SetAction(AssistantControlFunctionType.HeroRemoveItemFromInventory,
                        GameState.heroUserItemsList.Find(x => x.ItemId == _item.Id).Id)
                .SetParentControl(this)
                .ShowControl();
            
            return true;
        }

        private bool btnWearClick(GameObject go)
        {
            if (_hero.isCaptiveOrDead())
            {
                Controls.get<AssistantSmallControl>().Set(AssistantControlType.INFO, Localization.Get("RESTR_HERO_IN_PRISON"),
                        Localization.Get("OK"), null)
                        .ShowControl();
                return false;
            }
            
            if (!_hero.isInCapital())
            {
                Controls.get<AssistantSmallControl>().Set(AssistantControlType.INFO, Localization.Get("HERO_NOT_IN_CITY"),
                        Localization.Get("OK"), null)
                        .ShowControl();
                return false;
            }
            
            // An item that is not dressed has its inventory entry placed into a slot. A dressed
            // item is removed from its own Slot. The popup then closes without waiting for the
            // result.
            if (!_isDressed)
                Action_WRAPPER_HERO_PLACE_ITEM_TO_SLOT.create(
                GameState.heroUserItemsList.Find(x => x.ItemId == _item.Id).Id);
            else
                Action_WRAPPER_HERO_REMOVE_ITEM_FROM_SLOT.create(_item.Slot);
            HideControl();
            return true;
        }
      
        private bool btnInfoClick(GameObject go)
        {
            // Toggles the tooltip and fills the card only when the tooltip has just become
            // visible.
            goCardToolTipUpgradeConditions.SetActive(!goCardToolTipUpgradeConditions.activeSelf);
            if (goCardToolTipUpgradeConditions.activeSelf)
            {
                showUpgradeConditions();
            }
            return true;
        }

        private bool complectValueClick(GameObject go)
        {
            // Returns false for an item with Id below 1. Otherwise it opens the set view for the
            // item's complect with UserId, then hides this popup.
            if (_item.Id < 1)
                return false;
            Controls.get<ItemsComplectControl>().SetParentControl(this)
                .SetComplect(GameStateStatic.heroComplectStaticsDict[_item.ComplectId], UserId).ShowControl();
            HideControl();
            return true;
        }
        
    }
}
