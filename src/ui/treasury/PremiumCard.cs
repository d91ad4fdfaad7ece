/*
 * Slider card that shows one premium item: its icon, its description or the requirements it is
 * missing, a timer for an active bonus, and use and buy buttons. ShowControl subscribes
 * UpdateControl to changes in the city's buildings and science and the user's premium items and
 * bonuses. SetPremiumItem stores the item and refreshes the card at once. UpdateControl removes
 * the card from both treasure controls when the item can neither be bought nor used from stock.
 * The use click dispatches on the item's FType to explanation popups, dedicated dialogs or server
 * actions. The buy click sends a purchase or offers the bank when crystals fall short.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

using dalbelix.communication.action;
using dalbelix.data.model;
using dalbelix.data;
using dalbelix.components;

using dalbelix.ui.popups;
using dalbelix.ui.city_profile;

namespace dalbelix.ui.treasury {
    public class PremiumCard : Control {
        [SerializeField] private ManagedLabel lblItemNameLabel;
        [SerializeField] private ManagedLabel lblItemDescriptionLabel;
        [SerializeField] private UISprite spriteItemIcon;

        [SerializeField] private GameObject goUseButton;
        [SerializeField] private GameObject goBuyPremiumItemButton;

        [SerializeField] private GameObject goProgressBG;

        [SerializeField] private GameObject goTimeLabel;
        [SerializeField] private GameObject goItemRestrictionLabel;
        [SerializeField] private GameObject goTimePauseLabel; //"в ожидании"


        /// <summary>
        /// Every refresh, label and click method reads this field, so SetPremiumItem must run
        /// before any of them.
        /// </summary>
        public PremiumItems _premiumItem;
        /// <summary>
        /// Refilled from the item on each UpdateControl and on each restriction label request.
        /// </summary>
        private  List<PremiumItemRestriction> _restrictions = new List<PremiumItemRestriction>();
        /// <summary>
        /// Marks a crystal cost that the user cannot pay.
        /// </summary>
        private readonly UnityEngine.Color32 COLOR_RED = new UnityEngine.Color32(255, 0, 10, 255);

        //===================================================================================================
        // REGULAR
        //===================================================================================================
        public override ControlType getType() { return ControlType.SliderCard;}

        public override void ShowControl() {
            _userId = GameState.selfUserId;
            _cityId = GameState.selfCityId;

            // UpdateControl is named as the callback. City sources are keyed by CityId and user
            // sources by UserId.
            DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.CityBuilding, CityId, "UpdateControl");
            DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.CityScience, CityId, "UpdateControl");
            DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.UserPremiumItems, UserId, "UpdateControl");
            DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.UserBonus, UserId, "UpdateControl");

            base.ShowControl();
        }

        /// <summary>
        /// Returns this so that a caller can chain ShowControl or further calls.
        /// </summary>
        public PremiumCard SetPremiumItem(PremiumItems premiumItem) {
            _premiumItem = premiumItem;
            UpdateControl();

            return this;
        }

        public override void UpdateControl() {
            // An item with CanBuy 0 and no owned copies takes its card out of both treasure
            // controls and stops the refresh. For example, CanBuy 0 with 2 copies stays visible so
            // that it can still be used.
            if (_premiumItem.CanBuy == 0 && _premiumItem.GetItemsCount() <= 0) {
                Controls.get<TreasureControl>().removePremiumCard(this);
                Controls.get<TreasureLightControl>().removePremiumCard(this);
                return;
            }


            KHAWUIHelper.setControlImage(spriteItemIcon, _premiumItem.Icon);

            _restrictions = _premiumItem.GetPremiumItemRestrictions();
            // If the city still lacks a requirement for the item, the restriction label replaces
            // the description and the buy button is disabled and greyed. Otherwise the description
            // is filled from the server string and the button is enabled.
            if (GameState.selfCity.getNeededPremiumItemRestrictionsCount(_premiumItem) > 0) {
                lblItemDescriptionLabel.gameObject.SetActive(false);
                goItemRestrictionLabel.SetActive(true);

                KHAWUIHelper.SetButtonState(false, goBuyPremiumItemButton);
                KHAWUIHelper.SetSpriteGrayForScroll(true, goBuyPremiumItemButton);
            } else {
                lblItemDescriptionLabel.gameObject.SetActive(true);
                goItemRestrictionLabel.SetActive(false);

                KHAWUIHelper.SetButtonState(true, goBuyPremiumItemButton);
                KHAWUIHelper.SetSpriteGrayForScroll(false, goBuyPremiumItemButton);

                lblItemDescriptionLabel.setServerString(_premiumItem.Description);
            }


            // An active bonus belongs to this user and item and has an Expire later than server
            // time. First takes the earliest such entry in the list.
            if (GameState.userBonusList.Any(x => x.UserId == GameState.selfUserId && x.PremiumItemId == _premiumItem.Id && x.Expire > GameState.currentServerTime)) {
                UserBonus bonus = GameState.userBonusList.First(x => x.UserId == GameState.selfUserId && x.PremiumItemId == _premiumItem.Id && x.Expire > GameState.currentServerTime);
                // A bonus whose Made time has passed runs the countdown and progress bar. A bonus
                // that has not started shows only the pause label.
                if (GameState.currentServerTime > bonus.Made) {
                    goProgressBG.SetActive(true);
                    goTimePauseLabel.SetActive(false);

                    // Worked example: Made 1000, Expire 4600 and server time 1900 give full 3600,
                    // played 900 and a countdown of 2700. The played difference goes through an
                    // int cast before it is stored as a float.
                    float fullTime = bonus.Expire - bonus.Made;
                    float playedTime = (int) (GameState.currentServerTime - bonus.Made);

                    goTimeLabel.GetComponent<KHAWUICountDown>().time = fullTime - playedTime;
                    goProgressBG.GetComponent<KHAWUIProgress>().full = fullTime;
                    goProgressBG.GetComponent<KHAWUIProgress>().passed = playedTime;

                    // The countdown and progress values are assigned before start is called.
                    goTimeLabel.GetComponent<KHAWUICountDown>().start();
                    goProgressBG.GetComponent<KHAWUIProgress>().start();
                } else {
                    goProgressBG.SetActive(false);
                    goTimePauseLabel.SetActive(true);
                }
            } else {
                goProgressBG.SetActive(false);
                goTimePauseLabel.SetActive(false);
            }


            // The button shows only when the user owns this item and its FType is not 4. For item
            // 1669 the player must also be clan leader. For other ids, short-circuiting skips the
            // clan lookup.
            goUseButton.SetActive(GameState.userPremiumItemsList.Exists(x => x.ItemId == _premiumItem.Id && _premiumItem.FType != 4 && (_premiumItem.Id != 1669 || ClanHelper.getClanMemberByUserId(GameState.selfUserId).isClanLeader())) ? true : false);
        
    		
            // The buy button shows only when CanBuy is exactly 1.
            goBuyPremiumItemButton.SetActive(_premiumItem.CanBuy == 1 ? true : false);
        }


        //===================================================================================================
        // LABELS
        //===================================================================================================
        private string getItemsCountLabelText(ManagedLabel mLabel) {
            // The label subscribes itself to premium item changes with id 0, unlike ShowControl,
            // which uses UserId.
            DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.UserPremiumItems, 0);

            int count = _premiumItem.GetItemsCount();

            // Ids below 1 or no copies give null. For example, 3 copies give "x " followed by the
            // formatted 3.
            if (_premiumItem.Id < 1 || count <= 0)
                return null;

            return string.Format("x {0}", DALBELIXHelper.getFormattedNumber(count));
        }

        private string getItemRestrictionLabelText(ManagedLabel mLabel) {
            DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.CityScience, CityId);
            DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.CityBuilding, CityId);

            _restrictions = _premiumItem.GetPremiumItemRestrictions();
            // A null list gives null text, and an empty list gives an empty string.
            if (_restrictions == null)
                return null;

            string txt = string.Empty;
            int iter = 0;
            foreach(PremiumItemRestriction item in _restrictions) {
                // A CRLF goes before every entry after the first, even when the previous entry
                // added no text.
                if (iter > 0 ) txt += "\r\n";

                string tmpTxt = string.Empty;
                if (item.FType == 1) {
                    // Value packs two numbers: Value % 100 is passed as the level and Value / 100
                    // as the type. For example, 1205 gives type 12 and level 5.
                    Building b = BuildingHelper.getBuildingByLevelAndType(item.Value % 100, item.Value / 100);
                    tmpTxt = Localization.Get("BUILDING_NEEDED") + "\r\n\"" + b.GetName() + " " + b.Level + " " + Localization.Get("LVL") + "\"";
                } else if (item.FType == 5) {
                    // Science uses the same packing, and a science is named only when the lookup
                    // returns Id above 0. Other FTypes add empty text.
                    Science s = ScienceHelper.GetScienceByLevelAndType(item.Value % 100, item.Value / 100);
                    if (s.Id > 0)
                        tmpTxt = Localization.Get("SCIENCE_NEEDED") + "\r\n\"" + s.GetName() + " " + s.Level + " " + Localization.Get("LVL") + "\"";
                }

                iter++;
                txt += tmpTxt;
            }

            return txt;
        }

        private string getItemNameLabelText(ManagedLabel mLabel) {
            return _premiumItem.GetName();
        }

        private string getCostLabelText(ManagedLabel mLabel) {
            DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.User, 0);

            if (_premiumItem.Id < 1)
                return null;
            
            int crystalCost = _premiumItem.CrystalPrice;
            // Red applies only to a positive price above the user's Money. For example, a price of
            // 500 with 300 crystals is red, and a price of 0 is always white.
            if (crystalCost > 0 && crystalCost > getUser().Money)
                mLabel.lbl.color = COLOR_RED;
            else
                mLabel.lbl.color = UnityEngine.Color.white;

            return DALBELIXHelper.getFormattedNumber(crystalCost);
        }


        //===================================================================================================
        // BUTTON ACTIONS
        //===================================================================================================
        private bool useButtonClick(GameObject go) {
            switch (_premiumItem.FType) {
                // FType 40 only shows an explanation popup and sends nothing.
                case 40:
                    Controls.get<AssistantSmallControl>().Set(1, Localization.Get("EXPLICATION_CANCEL_ARMY_MOVEMENT"), Localization.Get("OK"), null).ShowControl();
                    break;
                case 5:
                    // Items 1623 and 2761 get an explanation popup. Other FType 5 items open the
                    // buy-or-use dialog with the random teleport text.
                    if (_premiumItem.Id == 1623 || _premiumItem.Id == 2761) {
                        Controls.get<AssistantSmallControl>().Set(1, Localization.Get("EXPLICATION_TELEPORT"), Localization.Get("OK"), null).ShowControl();
                    } else {
                        Controls.get<BuyOrUsePremiumItemControl>().SetPremiumItemAndDescription(_premiumItem, Localization.Get("RANDOM_TELEPORT"), string.Empty, 0).ShowControl();
                    }
                    break;
                case 31:
                    Controls.get<AssistantSmallControl>().Set(1, Localization.Get("EXPLICATION_DROP_HERO_TALENTS"), Localization.Get("OK"), null).ShowControl();
                    break;
                case 32:
                    Controls.get<AssistantSmallControl>().Set(1, Localization.Get("EXPLICATION_ADD_RUNE_SLOT"), Localization.Get("OK"), null).ShowControl();
                    break;
                case 33:
                case 39:
                case 42:
                case 43:
                case 2:
                case 7:
                case 16:
                    // chests
                    if (_premiumItem.IsTutorialBeginnerChest()) {
                        Controls.get<ui.chest.BeginnerChestControl>().SetChest(_premiumItem).ShowControl();
                        return true;
                    }

                    if (_premiumItem.GetItemsCount() > 1) {
                        Controls.get<ui.multi_use_premium_item.MultiUsePremiumItem>().SetPremiumItem(_premiumItem).ShowControl();
                        break;
                    }

                    return Action_WRAPPER_USER_USE_PREMIUM_ITEM.create(_premiumItem.Id, GameState.selfCityId, _premiumItem.Awards.GetValueOrDefault().getHeroPremiumPackType().ToString(), 1);
                // FTypes 26 and 27 send the cooldown drop action with 1 and 2. FType 41 sends 3
                // only while the VIP is active, and shows a popup otherwise.
                case 26:
                    return Action_WRAPPER_DAILY_QUEST_DROP_COOLDOWN.create(1);
                case 27:
                    return Action_WRAPPER_DAILY_QUEST_DROP_COOLDOWN.create(2);
                case 41:
                    Vip _vip = GameState.selfUser.getCurrentVip();
                    UserVipInfo vipInfo = GameState.selfUser.getVipInfo();

                    if (!_vip.isVipActive(vipInfo.ExpireDate)) {
                        Controls.get<AssistantSmallControl>().Set(1, Localization.Get("VIP_DAILY_QUESTS_INACTIVE"), Localization.Get("OK"), null).ShowControl();
                    } else {
                        return Action_WRAPPER_DAILY_QUEST_DROP_COOLDOWN.create(3);
                    }

                    break;
                case 6:
                    // Renaming is chosen by item id. Item 1669 repeats the clan leader check used
                    // for the use button. Other ids under FType 6 do nothing.
                    switch (_premiumItem.Id) {
                        case 1667:
                            Controls.get<dalbelix.ui.player_profile.UserProfileChangeNameControl>().ShowControl();
                            break;
                        case 1668:
                            Controls.get<dalbelix.ui.city_profile.CityChangeNameControl>().ShowControl();
                            break;
                        case 1669:
                            if (ClanHelper.getClanMemberByUserId(GameState.selfUserId).isClanLeader())
                                Controls.get<ChangeAllianceNameControl>().ShowControl();
                            break;
                    }
                    break;


                default:
                    // Hero packs with several copies open the multi-use control. Otherwise the use
                    // action is sent with the pack type, or with an empty string for other items.
                    // Its result is not returned, and true is returned after the switch.
                    if (_premiumItem.IsHeroPremiumPack()) {
                        if (_premiumItem.GetItemsCount() > 1) {
                            Controls.get<ui.multi_use_premium_item.MultiUsePremiumItem>().SetPremiumItem(_premiumItem).ShowControl();
                            break;
                        }

                        Action_WRAPPER_USER_USE_PREMIUM_ITEM.create(_premiumItem.Id, GameState.selfCityId, _premiumItem.Awards.GetValueOrDefault().getHeroPremiumPackType().ToString(), 1);
                    } else
                        Action_WRAPPER_USER_USE_PREMIUM_ITEM.create(_premiumItem.Id, GameState.selfCityId, string.Empty, 1);

                    break;
            }

            return true;
        }

        private bool buyPremiumItemButtonClick(GameObject go) {
            // An item id below 1 returns false without any action.
            if (_premiumItem.Id < 1)
                return false;

            // A price equal to Money is enough to buy. A shortfall shows a popup whose bank button
            // opens the bank control, with this card as its parent.
            if (_premiumItem.CrystalPrice <= getUser().Money) {
                return Action_WRAPPER_USER_BUY_PREMIUM_ITEM.create(_premiumItem.Id, CityId, false);
            } else {
                Controls.get<AssistantSmallControl>().Set(2, Localization.Get("NOT_ENOUGH_CRYSTALS"), Localization.Get("BANK_TITLE"), Controls.get<bank.BankControl>().SetParentControl(this)).ShowControl();
                return true;
            }
		}
    }
}
