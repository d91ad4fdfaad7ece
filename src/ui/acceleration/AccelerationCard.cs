/*
 * Shows one premium item on an acceleration slider card and lets the player spend it, or buy and
 * spend it, to speed up one queue. SetPremiumItem stores the item, queue type and queue id, and
 * shows the Use or Buy button depending on whether the user owns the item. ShowControl subscribes
 * the card to the user's premium items, so later changes call UpdateControl, which reruns
 * SetPremiumItem with the stored values. The button handlers turn the stored queue type into the
 * matching accelerate action.
 */
using UnityEngine;

using dalbelix.proto;
using dalbelix.data;
using dalbelix.data.model;
using dalbelix.components;
using dalbelix.communication;
using dalbelix.communication.action;

using dalbelix.ui.popups;
using dalbelix.ui.bank;

using com.synelix.feudals2.communication.action;


namespace dalbelix.ui.acceleration
{
    public class AccelerationCard : Control
    {
        [SerializeField]
        private UISprite spriteItemIcon;

        [SerializeField]
        private GameObject goUseButton;

        [SerializeField]
        private GameObject goBuyButton;

        /// <summary>
        /// Set only by SetPremiumItem, and dereferenced by UpdateControl and every handler, so
        /// SetPremiumItem must run before the card is shown.
        /// </summary>
        private PremiumItems _premiumItem;

        /// <summary>
        /// queueType holds an AccelerationType value as int; queueId is sent to the action as is,
        /// except on the use path for research, where it is looked up as a city building id.
        /// </summary>
        private int queueId;
        private int queueType;


        public override ControlType getType()
        {
            return ControlType.SliderCard;
        }

        /// <summary>
        /// Both buttons are hidden first so exactly one ends up active: Use when
        /// userPremiumItemsList has an entry whose ItemId equals the item's Id, Buy otherwise.
        /// Returns this for chaining.
        /// </summary>
        public AccelerationCard SetPremiumItem(PremiumItems premiumItem, int accelerateType, int id)
        {
            goUseButton.SetActive(false);
            goBuyButton.SetActive(false);

            _premiumItem = premiumItem;

            queueId = id;
            queueType = accelerateType;

            spriteItemIcon.setControlImage(_premiumItem.Icon);
            if (GameState.userPremiumItemsList.Exists(x => x.ItemId == _premiumItem.Id))
                goUseButton.SetActive(true);
            else
                goBuyButton.SetActive(true);
            return this;
        }

        public override void ShowControl()
        {
            // The last argument names the callback, so changes to the user's premium items rerun
            // UpdateControl and can switch the card between Buy and Use.
            DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.UserPremiumItems, 0, "UpdateControl");

            base.ShowControl();
        }

        public override void UpdateControl()
        {
            SetPremiumItem(_premiumItem, queueType, queueId);

            base.UpdateControl();
        }

        #region LabelEvents
        private string getItemNameLabelText(ManagedLabel mLabel)
        {
            // Subscribing the label makes it refresh with the premium item data; an item Id below
            // 1 gives null text.
            DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.UserPremiumItems, 0);

            if (_premiumItem.Id < 1)
                return null;
            else
                return _premiumItem.GetName();
        }

        private string getItemsCountLabelText(ManagedLabel mLabel)
        {
            DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.UserPremiumItems, 0);

        
            int count = _premiumItem.GetItemsCount();
            // Returns null for an unset item or when the user holds none; otherwise the formatted
            // count fills the PREMIUM_ITEMS_COUNT string.
            if(_premiumItem.Id < 1 || count <= 0)
                return null;
            else
                return string.Format(Localization.Get("PREMIUM_ITEMS_COUNT"), DALBELIXHelper.getFormattedNumber(count));
        }

        private string getCostLabelText(ManagedLabel mLabel)
        {
            // Registers no subscription, unlike the two labels above.
            if (_premiumItem.Id < 1)
                return null;
            else
                return DALBELIXHelper.getFormattedNumber(_premiumItem.CrystalPrice);  
        }
        #endregion

        #region ButtonEvents
        /// <summary>
        /// Spends an owned item: each case sends 0 in the position where buyButtonClick sends 1,
        /// with the timer id taken from the item's awards. Returns the bool from create; an
        /// unlisted queue type returns false and sends nothing.
        /// </summary>
        private bool useButtonClick(GameObject go)
        {
            switch (queueType)
            {
                case (int)AccelerationType.TYPE_TROOP_QUEUE:
                    // Awards is nullable; GetValueOrDefault avoids the exception that .Value would
                    // throw when it is empty.
                    return Action_WRAPPER_TROOP_ACCELERATE.create(GameState.selfCityId, queueId, _premiumItem.Awards.GetValueOrDefault().getTimer().Id, 0, 0);

                case (int)AccelerationType.TYPE_RESEARCH:
                    {
                        // Finds the city building with id queueId, maps its ResearchId through
                        // researchsDict to a troop upgrade, and sends that upgrade's Id. If no
                        // building matches, FindIndex returns -1 and the list indexer throws.
                        int index = GameState.cityBuildingsList.FindIndex(x => x.Id == queueId);
                        CityBuilding cityBuilding = GameState.cityBuildingsList[index];
                        TroopUpgrade troopUpgrade = GameStateStatic.troopUpgradesDict[GameStateStatic.researchsDict[cityBuilding.ResearchId].Data];
                        return Action_WRAPPER_RESEARCH_ACCELERATE.create(GameState.selfCityId, troopUpgrade.Id, _premiumItem.Awards.GetValueOrDefault().getTimer().Id, 0, 0);
                    }
                case (int)AccelerationType.TYPE_SCIENCE:
                    return Action_WRAPPER_SCIENCE_ACCELERATE.create(GameState.selfCityId, queueId, _premiumItem.Awards.GetValueOrDefault().getTimer().Id, 0, 0);

                case (int)AccelerationType.TYPE_BUILDING:
                    return Action_WRAPPER_BUILDING_ACCELERATE.create(GameState.selfCityId, queueId, _premiumItem.Awards.GetValueOrDefault().getTimer().Id, 0, 0);

                case (int)AccelerationType.TYPE_ROOM:
                    return Action_WRAPPER_ROOM_ACCELERATE.create(GameState.selfCityId, queueId, _premiumItem.Awards.GetValueOrDefault().getTimer().Id, 0, 0);

                case (int)AccelerationType.TYPE_HERO_CRAFT:
                    return Action_WRAPPER_HERO_CRAFT_ACCELERATE.create(queueId, _premiumItem.Awards.GetValueOrDefault().getTimer().Id, 0, 0);

                case (int)AccelerationType.TYPE_DAILY_QUEST:
                    return Action_WRAPPER_ACCELERATE_DAILY_QUEST.create(queueId, _premiumItem.Awards.GetValueOrDefault().getTimer().Id, 0, 0);

                case (int)AccelerationType.TYPE_ARMY:
                    return Action_WRAPPER_ARMY_ACCELERATE.create(queueId, _premiumItem.Awards.GetValueOrDefault().getTimer().Id, 0, 0);

                case (int)AccelerationType.TYPE_ARMY_DROP_CAMP:
                    return Action_WRAPPER_ARMY_ACCELERATE_DROP_CAMP.create(queueId, _premiumItem.Awards.GetValueOrDefault().getTimer().Id, 0, 0);
                    
                case (int)AccelerationType.TYPE_HERO_RESURRECTION:
                    return Action_WRAPPER_HERO_RESURRECTION_ACCELERATE.create(queueId, _premiumItem.Awards.GetValueOrDefault().getTimer().Id, 0, 0);

                case (int)AccelerationType.TYPE_BUILDING_DESTROY:
                    // Destroy and restore pass the control's CityId, not GameState.selfCityId.
                    return Action_WRAPPER_BUILDING_DESTROY_ACCELERATE.create(CityId, queueId, _premiumItem.Awards.GetValueOrDefault().getTimer().Id, 0, 0);
                    
                case (int)AccelerationType.TYPE_BUILDING_RESTORE:
                    return Action_WRAPPER_BUILDING_RESTORE_ACCELERATE.create(CityId, queueId, _premiumItem.Awards.GetValueOrDefault().getTimer().Id, 0, 0);

                case (int)AccelerationType.TYPE_CRAFT_RUNE:
                    return Action_WRAPPER_RUNES_CRAFT_RUNE_ACCELERATE.create(queueId, _premiumItem.Awards.GetValueOrDefault().getTimer().Id, 0, 0);
            }

            return false;
        }

        private bool buyButtonClick(GameObject go)
        {
            int cost = _premiumItem.CrystalPrice;
            // A price equal to Money counts as affordable: price 50 with 50 money proceeds.
            if (cost <= getUser().Money)
            {
                // The sound plays before the queue type is checked, so it also plays for a type
                // with no case.
                SoundPlayerFunctions.PlaySound((int)SoundFXIndex.GOOD_CLICK);
                switch (queueType)
                {
                    case (int)AccelerationType.TYPE_TROOP_QUEUE:
                        return Action_WRAPPER_TROOP_ACCELERATE.create(GameState.selfCityId, queueId, _premiumItem.Awards.GetValueOrDefault().getTimer().Id, 1, 0);

                    case (int)AccelerationType.TYPE_RESEARCH:
                        return Action_WRAPPER_RESEARCH_ACCELERATE.create(GameState.selfCityId, queueId, _premiumItem.Awards.GetValueOrDefault().getTimer().Id, 1, 0);

                    case (int)AccelerationType.TYPE_SCIENCE:
                        return Action_WRAPPER_SCIENCE_ACCELERATE.create(GameState.selfCityId, queueId, _premiumItem.Awards.GetValueOrDefault().getTimer().Id, 1, 0);

                    case (int)AccelerationType.TYPE_BUILDING:
                        return Action_WRAPPER_BUILDING_ACCELERATE.create(GameState.selfCityId, queueId, _premiumItem.Awards.GetValueOrDefault().getTimer().Id, 1, 0);

                    case (int)AccelerationType.TYPE_ROOM:
                        return Action_WRAPPER_ROOM_ACCELERATE.create(GameState.selfCityId, queueId, _premiumItem.Awards.GetValueOrDefault().getTimer().Id, 1, 0);

                    case (int)AccelerationType.TYPE_HERO_CRAFT:
                        return Action_WRAPPER_HERO_CRAFT_ACCELERATE.create(queueId, _premiumItem.Awards.GetValueOrDefault().getTimer().Id, 1, 0);

                    case (int)AccelerationType.TYPE_DAILY_QUEST:
                        return Action_WRAPPER_ACCELERATE_DAILY_QUEST.create(queueId, _premiumItem.Awards.GetValueOrDefault().getTimer().Id, 1, 0);

                    case (int)AccelerationType.TYPE_ARMY:
                        return Action_WRAPPER_ARMY_ACCELERATE.create(queueId, _premiumItem.Awards.GetValueOrDefault().getTimer().Id, 1, 0);
                
                    case (int)AccelerationType.TYPE_ARMY_DROP_CAMP:
                        return Action_WRAPPER_ARMY_ACCELERATE_DROP_CAMP.create(queueId, _premiumItem.Awards.GetValueOrDefault().getTimer().Id, 1, 0);
                    
                    case (int)AccelerationType.TYPE_HERO_RESURRECTION:
                        return Action_WRAPPER_HERO_RESURRECTION_ACCELERATE.create(queueId, _premiumItem.Awards.GetValueOrDefault().getTimer().Id, 1, 0);

                    case (int)AccelerationType.TYPE_BUILDING_DESTROY:
                        return Action_WRAPPER_BUILDING_DESTROY_ACCELERATE.create(CityId, queueId, _premiumItem.Awards.GetValueOrDefault().getTimer().Id, 1, 0);
                    
                    case (int)AccelerationType.TYPE_BUILDING_RESTORE:
                        return Action_WRAPPER_BUILDING_RESTORE_ACCELERATE.create(CityId, queueId, _premiumItem.Awards.GetValueOrDefault().getTimer().Id, 1, 0);

                    case (int)AccelerationType.TYPE_CRAFT_RUNE:
                        return Action_WRAPPER_RUNES_CRAFT_RUNE_ACCELERATE.create(queueId, _premiumItem.Awards.GetValueOrDefault().getTimer().Id, 1, 0);

                }
            }
            else
                Controls.get<AssistantSmallControl>(null).Set(2, Localization.Get("NOT_ENOUGH_CRYSTALS"), Localization.Get("BANK_TITLE"), Controls.get<BankControl>(null).SetParentControl(this)).ShowControl();
            // Returns true both after showing the not-enough-crystals assistant, which links to
            // the bank with this card as parent, and when an affordable type has no case.
            return true;
        }
        #endregion
    }
}
