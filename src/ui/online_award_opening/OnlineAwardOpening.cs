/*
 * Shows the opening of a reward in one of two modes: a timed online gift or a clan prize chest. A
 * setter prepares icon, name, description and count for its mode, and ShowControl then refreshes
 * and shows the window. For the online gift, each refresh compares the bonus finish time with
 * server time and shows either the award panel or a waiting panel with a countdown. The clan prize
 * is displayed opened at once. The claim button sends a request only for the online gift, then
 * clears state and hides.
 */
using dalbelix.communication;
using dalbelix.communication.action;
using dalbelix.components;
using dalbelix.contentloaders;
using dalbelix.controllers;
using dalbelix.data;
using dalbelix.data.model;
using dalbelix.ui.heros;
using dalbelix.ui.resource_gain;
using dalbelix.ui.popups;
using dalbelix.ui.mail;
using System;
using System.Collections.Generic;
using UnityEngine;
using synelix.subscription;
using synelix.common;
using dalbelix.mm.strings;

namespace dalbelix.ui.online_award_opening
{
    public class OnlineAwardOpening : Control
    {
        #region PUBLIC MEMBERS
        [SerializeField]
        private dalbelix.components.ManagedLabel lblAwardItemNameLabel;
        [SerializeField]
        private dalbelix.components.ManagedLabel lblNextAwardCountDown;
        [SerializeField]
        private UISprite spriteAwardItemIcon;
        [SerializeField]
        private UISprite spriteAwardItemBGColor;
        [SerializeField]
        private UISprite spriteChestIconOpened;
        [SerializeField]
        private GameObject goAwardInfoPanel;
        [SerializeField]
        private GameObject goAwardItemsCountLabel;
        [SerializeField]
        private GameObject goAwardDiamondIcon;
        [SerializeField]
        private GameObject goInActiveAwardInfoPanel;
        #endregion
        #region PRIVATE MEMBERS

        /// <summary>
        /// Window modes: 1 for the timed online gift, 2 for a clan prize chest. _windowType holds
        /// one of them and steers the refresh, the header and the claim.
        /// </summary>
        private const int WINDOW_TYPE_ONLINE_AWARD = 1;
        private const int WINDOW_TYPE_CLAN_PRIZE_AWARD = 2;
        
        private int _windowType;
        private PremiumItems _premiumItem;
        private UserOnlineBonus _onlineBonus;
        private ClanPrizeChests _chest;
        
        private dalbelix.components.KHAWUICountDown _awardReadyTimer;
        private string _awardIcon;
        private string _awardName;
        private string _chestIcon;
        private string _descriptionText;
        /// <summary>
        /// Multiplier shown as "xN"; its label is visible only when the value is above 1.
        /// </summary>
        private int _contentCount;
        /// <summary>
        /// Crystal awards show the separate diamond object instead of the item icon sprite.
        /// </summary>
        private bool _isDiamond;

        //ICONS
        private const string ICON_CHEST_OPENED_NAME = "icon_gui_chest_open_mob";
        private const string ICON_DIAMOND_NAME = "icon_quests_res_diamonds";
        
        #endregion
        #region CONST VALUES START

        #endregion CONST VALUES END
        #region INITIALIZATION
        public override dalbelix.components.ControlType getType()
        {
            return dalbelix.components.ControlType.SmallInterface;
        }

        public OnlineAwardOpening SetWindowForClanPrize(int chestId, int awardItemId, int premiumItemsCount, int crystalsCount, int level)
        {
            spriteAwardItemBGColor.gameObject.SetActive(false);

            // Crystals take precedence over any item. The name becomes the localized crystals word
            // plus the amount, and no multiplier is shown.
            if (crystalsCount > 0)
            {
                _contentCount = 0;
                _isDiamond = true;
                _awardIcon = ICON_DIAMOND_NAME;
                _awardName = String.Format("{0} {1}", Localization.Get("CRYSTALS"), crystalsCount);
            }
            else
            {
                _premiumItem = PremiumItemHelper.getPremiumItemById(awardItemId);
                _isDiamond = false;
                _awardIcon = _premiumItem.Icon;
                _awardName = _premiumItem.GetName();

                // Only the first material, or failing that the first rune, of the item's awards
                // sets the count, as its value times the number of items won. For example, value
                // 50 and 3 items give 150.
                var aw = _premiumItem.Awards.GetValueOrDefault();
                if (aw.MaterialsLength > 0)
                {
                    var material = aw.getMaterial(0);
                    if (material.Id > 0)
                    {
                        _contentCount = aw.Materials(0).GetValueOrDefault().Value * premiumItemsCount;
                        spriteAwardItemBGColor.gameObject.SetActive(true);
                        // Materials also get a background tinted by material type; runes do not.
                        spriteAwardItemBGColor.setItemBGImage(material.FType, true, 0.5f);
                    }
                }
                else if (aw.RunesLength > 0)
                {
                    var rune = aw.getRunes(0);
                    if (rune.Id > 0)
                    {
                        _contentCount = aw.Runes(0).GetValueOrDefault().Value * premiumItemsCount;
                    }
                }
            }
            goAwardItemsCountLabel.SetActive(_contentCount > 1);

            _chest = ClanHelper.getClanPrizeChestById(chestId);
            _chestIcon = _chest.GetChestIcon();
            // Chest id 0 uses the rebel chest text with the level inserted; other ids show the
            // chest's own name.
            if (chestId == 0)
            {
                _descriptionText = string.Format(Localization.Get("REBEL_CHEST_TEXT"), level);
            }
            else
            {
                _descriptionText = _chest.GetChestName();
            }
            _windowType = WINDOW_TYPE_CLAN_PRIZE_AWARD;

            // Clan prizes are shown opened right away; UpdateControl never switches this mode
            // between panels.
            showActiveAward();
            
            return this;
        }

        public OnlineAwardOpening SetWindowForOnlineAward()
        {
            goAwardItemsCountLabel.SetActive(false);
            // Takes the first entry of the player's online bonus list, so the list must not be
            // empty when this is called.
            _onlineBonus = GameState.userOnlineBonusList[0];
            _premiumItem = _onlineBonus.getPremiumItem();
            _windowType = WINDOW_TYPE_ONLINE_AWARD;

            _awardName = _premiumItem.GetName();
            _isDiamond = false;
            _awardIcon = _premiumItem.Icon;
            _chestIcon = ICON_CHEST_OPENED_NAME;
            _descriptionText = Localization.Get("YOU_FOUND_HIDDEN_GIFT");

            spriteAwardItemBGColor.gameObject.SetActive(false);

            var aw = _premiumItem.Awards.GetValueOrDefault();
            if (aw.MaterialsLength > 0)
            {
                var material = aw.getMaterial(0);
                if (material.Id > 0)
                {
                    spriteAwardItemBGColor.gameObject.SetActive(true);
                    spriteAwardItemBGColor.setItemBGImage(material.FType, true, 0.5f);
                }
            }

            return this;
        }
        
        public override void ShowControl()
        {
            // Subscribes to online bonus data in both modes, then refreshes before the base show.
            DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.UserOnlineBonus);

            UpdateControl();

            base.ShowControl();
        }

        public override void UpdateControl()
        {
            if (_windowType == WINDOW_TYPE_ONLINE_AWARD)
            {
                // The gift is ready once its finish time is at or before server time.
                if (_onlineBonus.getFinishTime() <= GameState.currentServerTime)
                {
                    showActiveAward();
                }
                else
                {
                    showInActiveAward();
                }
            }
            base.UpdateControl();
        }

        public override void HideControl()
        {
            

            base.HideControl();
        }
        #endregion
        #region PRIVATE FUNCTIONS
        private void showInActiveAward()
        {
            goAwardInfoPanel.SetActive(false);
            goInActiveAwardInfoPanel.SetActive(true);

            var time = lblNextAwardCountDown.GetComponent<dalbelix.components.KHAWUICountDown>();
            _awardReadyTimer = time;
            // Adds one second so the timer ends just after the finish time: finish 1000 and now
            // 940 give 61.
            _awardReadyTimer.time = (int)(_onlineBonus.getFinishTime() - GameState.currentServerTime) + 1;
            // Hands this control to the countdown so that, when it finishes, a refresh can move
            // the window to the award panel.
            _awardReadyTimer.setUpdateControlOnFinish(this);
            _awardReadyTimer.start();
        }

        private void showActiveAward()
        {
            goAwardInfoPanel.SetActive(true);
            goInActiveAwardInfoPanel.SetActive(false);
            if (_isDiamond)
            {
                goAwardDiamondIcon.SetActive(true);
                spriteAwardItemIcon.gameObject.SetActive(false);
            }
            else
            {
                goAwardDiamondIcon.SetActive(false);
                spriteAwardItemIcon.gameObject.SetActive(true);
                KHAWUIHelper.setControlImage(spriteAwardItemIcon, _awardIcon);
            }
            KHAWUIHelper.setControlImage(spriteChestIconOpened, _chestIcon);
            var atlasSprite = spriteChestIconOpened.GetAtlasSprite();
            // Enlarges the opened-chest sprite beyond its atlas size by 30% of the atlas width,
            // truncated to int, in both dimensions.
            spriteChestIconOpened.width = atlasSprite.width + (int)(atlasSprite.width * 0.3f);
            spriteChestIconOpened.height = atlasSprite.height + (int)(atlasSprite.width * 0.3f);
        }
        #endregion
        #region EVENTS
        private bool getRandomAwardButtonClick(GameObject go)
        {
            switch (_windowType)
            {
                case WINDOW_TYPE_ONLINE_AWARD:
                    // Only the online gift sends a claim request; the clan prize branch sends
                    // nothing here.
                    Action_WRAPPER_USER_GET_ONLINE_BONUS.create();
                    break;
                case WINDOW_TYPE_CLAN_PRIZE_AWARD:
                    break;
            }
            // Item and chest are reset to defaults after either branch, before hiding.
            _premiumItem = Defaults.PremiumItems;
            _chest = Defaults.ClanPrizeChests;
            HideControl();
            return true;
        }
        #endregion
        #region UI DELEGATES

        private string getAwardItemNameLabelText(dalbelix.components.ManagedLabel mLabel)
        {
            return _awardName;
        }

        private string getDescriptionTextAwardLabelText(dalbelix.components.ManagedLabel mLabel)
        {
            return _descriptionText;
        }

        private string getAwardItemsCountLabelText(dalbelix.components.ManagedLabel mLabel)
        {
            // Multiplier text; for example, 3 gives "x3".
            return "x"+ _contentCount;
        }

        private string getHeaderLabelText(dalbelix.components.ManagedLabel mLabel)
        {
            // The online gift keeps the secret-gift header until server time passes finish time
            // plus one. For example, finish 1000 still shows it at time 1000, and congratulations
            // appear from 1001. Clan prizes always get congratulations.
            return Localization.Get((_windowType == WINDOW_TYPE_ONLINE_AWARD && _onlineBonus.getFinishTime()+1 > GameState.currentServerTime) ? "SECRET_GIFT" : "CONGRATULATIONS");
        }

        #endregion

        #region OTHER FUNCTIONS

        #endregion
    }
}
