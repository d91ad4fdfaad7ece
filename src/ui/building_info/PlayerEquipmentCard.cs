/*
 * Shows one hero equipment item as a card: its image, a background colour by item type, and one of
 * several states (craft in progress, ready to create, or not yet available) with a grid of
 * required materials. SetEquipment must run first, because it stores the item that every other
 * method reads and hides all state widgets; the caller then picks a state with SetCrafting,
 * SetCreate or SetNotAvailable. The last two fill the materials grid through SetMaterials. The
 * info button rebuilds the tooltip fields (quest conditions, progress, upgrade bonus) through
 * SetToolTipConditions, and the get...LabelText methods return those fields or text derived from
 * the item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using dalbelix.components;
using dalbelix.communication.action;
using dalbelix.data;
using dalbelix.data.model;
using dalbelix.ui.acceleration;
using dalbelix.ui.items_complect;
using dalbelix.ui.treasury;
using UnityEngine;

namespace dalbelix.ui.building_info
{
    /// <summary>
    /// The card reports itself as a SliderCard control, and the base Control supplies _userId and
    /// ShowControl.
    /// </summary>
    public class PlayerEquipmentCard : Control
    {
        /// <summary>
        /// The four condition labels and four progress labels are matched by index to the first
        /// four quest conditions of the item's quest.
        /// </summary>
        [SerializeField] ManagedLabel lblCondition1Label, lblCondition2Label, lblCondition3Label, 
                                      lblCondition4Label, lblComplete1, lblComplete2, lblComplete3, lblComplete4;
                                      
        [SerializeField] UISprite spriteItemImage, spriteItemBGColor;

        [SerializeField] GameObject goUpgraidableItemInfo;
        [SerializeField] GameObject goToolTip;
        [SerializeField] GameObject goConditionIcon1, goConditionIcon2, goConditionIcon3, goConditionIcon4;
        [SerializeField] GameObject goCompleteBlock;
        [SerializeField] GameObject goAccelerateButton, goCreateButton, goBuyMaterialsButton, goAvailableButton;
        [SerializeField] GameObject goProgressBarPanel;
        [SerializeField] GameObject goProgressTimeLabel;
        [SerializeField] GameObject goMaterials;
        [SerializeField] GameObject goMaterialsGrid;

        /// <summary>
        /// Set by SetEquipment and read by every other method, so no other method should run before
        /// it.
        /// </summary>
        HeroItemsStatic _item;

        /// <summary>
        /// Tooltip condition texts filled by SetToolTipConditions and returned unchanged by
        /// getCondition1..4LabelText; slots with no condition stay empty.
        /// </summary>
        string _condition1=string.Empty, _condition2=string.Empty, _condition3=string.Empty, _condition4=string.Empty;
        string _upgradeBonus=string.Empty;

        public override ControlType getType(){
            return ControlType.SliderCard;
        }

        public PlayerEquipmentCard SetEquipment(HeroItemsStatic item)
        {
            _item = item;
            // Clearing the bonus keeps a previous item's upgrade text from showing on a reused
            // card until the tooltip is rebuilt.
            _upgradeBonus = String.Empty;
            
            KHAWUIHelper.setControlImage(spriteItemImage, _item.Image);
            spriteItemBGColor.gameObject.SetActive(true);
            KHAWUIHelper.setItemBGColor(spriteItemBGColor, _item.FType, 1f);
            
            goUpgraidableItemInfo.SetActive(_item.IsImprovable());

            // All state widgets are hidden so a reused card starts neutral; the next Set... call
            // turns on only the widgets its state needs.
            goAccelerateButton.SetActive(false);
            goCreateButton.SetActive(false);
            goBuyMaterialsButton.SetActive(false);
            goAvailableButton.SetActive(false);
            goProgressBarPanel.SetActive(false);
            goMaterials.SetActive(false);

            goToolTip.SetActive(false);

            return this;
        }

        public PlayerEquipmentCard SetCrafting(){
            goAccelerateButton.SetActive(true);
            goProgressBarPanel.SetActive(true);

            // Reads the hero's craft queue entry for this item, so it is meant only for an item
            // that is currently being crafted.
            HeroUserCraftQueue queueElement = GameState.selfHero.GetCraftElementByItemId(_item.Id);

            // The full duration comes from the queue times, and the elapsed part is cut to a whole
            // number. For example, start 1000, finish 1600 and server time 1250.7 give full 600,
            // passed 250 and a countdown of 350.
            float full = queueElement.FinishTime-queueElement.StartTime;
            float passed = (int)(GameState.currentServerTime - queueElement.StartTime);

            goProgressBarPanel.GetComponent<KHAWUIProgress>().full = full;
            goProgressBarPanel.GetComponent<KHAWUIProgress>().passed = passed;

            goProgressTimeLabel.GetComponent<KHAWUICountDown>().time = (full) - (passed);
            goProgressTimeLabel.GetComponent<KHAWUICountDown>().start();

            goProgressBarPanel.GetComponent<KHAWUIProgress>().start();

            return this;
        }

        /// <summary>
        /// The crafting flag goes to SetSpriteGrayForScroll together with the create button; it
        /// defaults to false.
        /// </summary>
        public PlayerEquipmentCard SetCreate(bool crafting=false){
            goCreateButton.SetActive(true);
            KHAWUIHelper.SetSpriteGrayForScroll(crafting, goCreateButton);

            goMaterials.SetActive(true);
            SetMaterials();
            return this;
        }

        public PlayerEquipmentCard SetNotAvailable(){
            // An item above the hero's level shows the availability button, whose text comes from
            // getAvailableLabelText. Otherwise the buy-materials button is shown. Both cases still
            // list the materials.
            if (_item.Level>GameState.selfHero.Level)
            {
                goAvailableButton.SetActive(true);
            }
            else
            {
                goBuyMaterialsButton.SetActive(true);
            }
            
            goMaterials.SetActive(true);
            SetMaterials();
            return this;
        }

        /// <summary>
        /// Fills the grid slots in order: one slot per craft material of this item, then one money
        /// slot if the item has a silver cost, then deactivates every remaining slot up to index 4.
        /// For example, two materials plus silver fill slots 0–1 with materials and slot 2 with
        /// money, and hide slots 3 and 4. The grid needs a child for each slot that gets filled.
        /// </summary>
        void SetMaterials(){
            List<HeroItemCraftStatic> materials = GameStateStatic.heroItemCraftStaticsDict.Values
                                                            .Where(x=>x.ItemId==_item.Id)
                                                            .ToList();

            MaterialCard card;
            // With hideInactive off, NGUI's UIGrid.GetChild counts inactive children too, so slot
            // indices stay stable even when an earlier call deactivated some slots.
            goMaterialsGrid.GetComponent<UIGrid>().hideInactive = false;
            int i=0;

            for (; i < materials.Count; i++)
            {
                card = goMaterialsGrid.GetComponent<UIGrid>().GetChild(i).GetComponent<MaterialCard>();
                card.SetMaterial(materials[i]);
            }

            // The money slot shows the bonus-adjusted craft cost, not the raw CostSilver.
            if(_item.CostSilver != 0){
                int cost = _item.GetHeroItemCraftMoneyCostWithBonus();
                card = goMaterialsGrid.GetComponent<UIGrid>().GetChild(i).GetComponent<MaterialCard>();
                card.SetMoney(cost);
                i++;
            }
            
            for (; i < 5; i++)
            {
                goMaterialsGrid.GetComponent<UIGrid>().GetChild(i).gameObject.SetActive(false);
            }
            // hideInactive is turned back on before Reposition, so the layout closes the gaps left
            // by the deactivated slots.
            goMaterialsGrid.GetComponent<UIGrid>().hideInactive = true;
            goMaterialsGrid.GetComponent<UIGrid>().Reposition();

        }

        /// <summary>
        /// Sets _userId to the local user before the base class shows the control.
        /// </summary>
        public override void ShowControl(){
            _userId = GameState.selfUserId;
            base.ShowControl();
        }

        /// <summary>
        /// Rebuilds the tooltip state from scratch. It hides all four condition rows and clears
        /// their texts, then finds the quest tied to this item and shows one row per quest
        /// condition, up to four. If the hero wears the item, it adds progress lines. Finally it
        /// sets the upgrade bonus of the quest's resulting item and sizes the tooltip.
        /// </summary>
        void SetToolTipConditions(){

            goConditionIcon1.SetActive(false);
            goConditionIcon2.SetActive(false);
            goConditionIcon3.SetActive(false);
            goConditionIcon4.SetActive(false);
            lblCondition1Label.gameObject.SetActive(false);
            lblCondition2Label.gameObject.SetActive(false);
            lblCondition3Label.gameObject.SetActive(false);
            lblCondition4Label.gameObject.SetActive(false);
            _condition1 = string.Empty;
            _condition2 = string.Empty;
            _condition3 = string.Empty;
            _condition4 = string.Empty;

            int questId = 0;
            HeroItemsStatic item = Defaults.HeroItemsStatic;
            HeroItemQuest heroItemQuest = Defaults.HeroItemQuest;
            // Only the first quest whose ItemId matches is used; with none, the Defaults quest is
            // kept. In that case its NewItemId must still be a key of heroItemsStaticsDict for the
            // lookup below.
            if(GameStateStatic.heroItemQuestsDict.Values.Any(x => x.ItemId == _item.Id)){
                heroItemQuest = GameStateStatic.heroItemQuestsDict.Values.First(x => x.ItemId == _item.Id);
            }
            questId = heroItemQuest.QuestId;
            item = GameStateStatic.heroItemsStaticsDict[heroItemQuest.NewItemId];

            List<QuestCondition> questConditions = GameStateStatic.questConditionsDict.Values
                                                                                      .Where(x => x.QuestId == questId)
                                                                                      .ToList();
                                                                                      
            List<UserQuestCondition> userQuestConditions = new List<UserQuestCondition>();
            foreach (var condition in questConditions)
            {
                if (GameState.userQuestConditionsList.Any(x => x.QuestConditionId == condition.Id))
                    userQuestConditions.Add(GameState.userQuestConditionsList.First(x => x.QuestConditionId == condition.Id));
            }

            for (int i = 0; i < questConditions.Count; i++)
            {       
                QuestCondition condition = GameStateStatic.questConditionsDict[questConditions[i].Id]; 
                // The condition name id becomes a string, Get() turns it into a format string, and
                // Data1, Data2 and Data3 fill placeholders {0}, {1} and {2} as quantity strings.
                string conditionText = string.Format(condition.Name.GetValueOrDefault().Id.ToString().Get(), condition.Data1.AsQuantityString(), condition.Data2.AsQuantityString(), condition.Data3.AsQuantityString());
                // Conditions past the fourth get no row, and indices 0–3 map to rows 1–4.
                switch (i)
                {
                    case 0: 
                        goConditionIcon1.SetActive(true);
                        lblCondition1Label.gameObject.SetActive(true);
                        _condition1 = conditionText;
                        break;
                    case 1: 
                        goConditionIcon2.SetActive(true);
                        lblCondition2Label.gameObject.SetActive(true);
                        _condition2 = conditionText;
                        break;
                    case 2: 
                        goConditionIcon3.SetActive(true);
                        lblCondition3Label.gameObject.SetActive(true);
                        _condition3 = conditionText;
                        break;
                    case 3: 
                        goConditionIcon4.SetActive(true);
                        lblCondition4Label.gameObject.SetActive(true);
                        _condition4 = conditionText;
                        break;
                }
            }

            // The progress block appears only while the local hero wears this item. Each line
            // reads "points, localized FROM word, target"; for example, Points 3 and Data1 10 give
            // "3 <FROM> 10".
            if(_item.IsDressed(GameState.selfHeroId)){
                goCompleteBlock.SetActive(true);

                lblComplete1.gameObject.SetActive(false);
                lblComplete2.gameObject.SetActive(false);
                lblComplete3.gameObject.SetActive(false);
                lblComplete4.gameObject.SetActive(false);
                
                List<int> conditionsId = GameStateStatic.questConditionsDict.Values
                                                                        .Where(condition => condition.QuestId == questId)
                                                                        .Select(condition => condition.Id).ToList();

                // Progress entries follow the order of userQuestConditionsList, filtered to this
                // quest's condition ids.
                List<UserQuestCondition> conditions = GameState.userQuestConditionsList.Where(condition => conditionsId.Contains(condition.QuestConditionId)).ToList();
                
                for (int i = 0; i < conditions.Count; i++)
                {       
                    QuestCondition condition = GameStateStatic.questConditionsDict[conditions[i].QuestConditionId]; 
                    string a = conditions[i].Points.AsQuantityString();
                    string m = Localization.Get("FROM");
                    string b = condition.Data1.AsQuantityString();
                    switch (i)
                    {
                        case 0: 
                            lblComplete1.gameObject.SetActive(true);
                            lblComplete1.lbl.text = string.Format("{0} {1} {2}", a, m, b);
                            break;
                        case 1: 
                            lblComplete2.gameObject.SetActive(true);
                            lblComplete2.lbl.text = string.Format("{0} {1} {2}", a, m, b);
                            break;
                        case 2: 
                            lblComplete3.gameObject.SetActive(true);
                            lblComplete3.lbl.text = string.Format("{0} {1} {2}", a, m, b);
                            break;
                        case 3: 
                            lblComplete4.gameObject.SetActive(true);
                            lblComplete4.lbl.text = string.Format("{0} {1} {2}", a, m, b);
                            break;
                    }
                }
            }
            else {
                goCompleteBlock.SetActive(false);
            }

            // The bonus shown is for the item the quest leads to (item), not for _item itself.
            SetUpgradeBonus(item);

            // The height grows 16 per condition on a base of 56, so three conditions give 104. The
            // count includes conditions beyond the four shown rows.
            goToolTip.GetComponent<UIWidget>().height = 56+(16*questConditions.Count);
        }

        /// <summary>
        /// Each item-based getter returns null for an Id below 1. The name is wrapped in NGUI
        /// colour markup, where [-] ends the colour, and gets a localized IMPROVABLE suffix when
        /// the item can be improved.
        /// </summary>
        string getNameLabelText(ManagedLabel mLabel){
                if(_item.Id<1)
                    return null;

                string improvable = _item.IsImprovable()?" [DAEBD5]("+ Localization.Get("IMPROVABLE") +")[-]":string.Empty;
                return string.Format("[00F9FF]{0}[-]{1}", _item.GetName(),improvable);
        }
        string getDescriptionLabelText(ManagedLabel mLabel){
                if(_item.Id<1)
                    return null;

                return _item.GetBonusDescriptionString();
        }

        string getComplectLabelText(ManagedLabel mLabel){
                if(_item.Id<1)
                    return null;

                // The item's ComplectId must be a key of heroComplectStaticsDict, or the
                // dictionary indexer throws.
                return GameStateStatic.heroComplectStaticsDict[_item.ComplectId].GetName();
        }

        string getCreationTimeLabelText(ManagedLabel mLabel){
                if(_item.Id<1)
                    return null;

                // Shows the craft time after bonuses, as its plain ToString form.
                return _item.GetHeroItemCraftTimeWithBonus().ToString();
        }

        string getAvailableLabelText(ManagedLabel mLabel){
                if(_item.Id<1)
                    return null;

                return string.Format(Localization.Get("AVALIABLE_FROM_LVL"), _item.Level);
        }

        

        /// <summary>
        /// Stays empty from SetEquipment until the tooltip is opened and SetUpgradeBonus succeeds.
        /// </summary>
        string getUpgradeBonusLabelText(ManagedLabel mLabel){
                return _upgradeBonus;
        }        

        string getCondition1LabelText(ManagedLabel mLabel){
            return _condition1;
        }

        string getCondition2LabelText(ManagedLabel mLabel){
            return _condition2;
        }
        
        string getCondition3LabelText(ManagedLabel mLabel){
            return _condition3;
        }

        string getCondition4LabelText(ManagedLabel mLabel){
            return _condition4;
        }

       

        /// <summary>
        /// Returns false and leaves _upgradeBonus unchanged for an Id below 1. Otherwise it takes
        /// the first bonus entry for the item and formats its bonus type description with Amount ×
        /// 100, so an Amount of 0.15 becomes 15.
        /// </summary>
        bool SetUpgradeBonus(HeroItemsStatic item){
            if(item.Id<1)
                return false;

            var bonus = GameStateStatic.heroItemsBonusDict.Values.FirstOrDefault(bonusType => bonusType.ItemId == item.Id);
            _upgradeBonus = string.Format(GameStateStatic.bonusTypesDict[bonus.BonusType].GetDescription(),
                                (bonus.Amount * 100f));
            return true;
        }

        /// <summary>
        /// Opens the acceleration control with the fixed queue value 10 and the id of this item's
        /// craft queue entry, making this card its parent.
        /// </summary>
        bool accelerateButtonClick(GameObject go){
            if(_item.Id<1)
                return false;


            Controls.get<AccelerationControl>(null).SetParentControl(this).SetQueue(10, GameState.selfHero.GetCraftElementByItemId(_item.Id).Id).ShowControl();
            return true;
        }

        bool createButtonClick(GameObject go){
            // Sends the craft start action for the local hero and this item and returns its
            // result.
            return Action_WRAPPER_HERO_CRAFT_ITEM_START.create(GameState.selfHeroId, _item.Id);
        }

        bool buyMaterialsButtonClick(GameObject go){
            // Opens the treasury control at the fixed category 15.
            Controls.get<TreasureLightControl>(null).SetCategory(15).ShowControl();
            return true;
        }

        bool itemClick(GameObject go){
            if(_item.Id<1)
                return false;

            // Shows the item's set for the card's user, with this card as parent.
            Controls.get<ItemsComplectControl>(null).SetParentControl(this)
                                                    .SetComplect(GameStateStatic.heroComplectStaticsDict[_item.ComplectId], UserId).ShowControl();
            return true;
        }

        bool infoButtonClick(GameObject go){
            // Conditions are rebuilt on every click, including the click that closes the tooltip,
            // so it reflects current progress when shown.
            SetToolTipConditions();
            goToolTip.SetActive(!goToolTip.activeSelf);
            return true;
        }
    }
}
