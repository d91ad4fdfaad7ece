/*
 * A small slot card that shows one of three states: an item, a material with its count, or an add
 * button. SetItem, SetMaterial and SetAddButton each set the name text and toggle the image and
 * count objects for their state. SetMaterial leaves the plus button, the selection frame and the
 * borders unchanged, so a reused card keeps them from its previous state. Clicking the image opens
 * the item info popup for the stored item. The plus button opens crafting for the stored category,
 * if the city has a war factory, or the treasury for materials.
 */
using dalbelix.components;
using dalbelix.data;
using dalbelix.data.model;
using dalbelix.ui.craft_equipment;
using dalbelix.ui.treasury;
using dalbelix.ui.additional_materials;
using dalbelix.ui.popups;
using UnityEngine;

namespace dalbelix.ui.player_profile
{
    public class PlayerEquipmentSmallCard : Control
    {
        [SerializeField]
        ManagedLabel lblCountItemsCountValue;
        [SerializeField] private UISprite spriteItemImage;
        [SerializeField] private UISprite spriteItemBGColor;
        [SerializeField] private UISprite spriteMaterialImage;
        [SerializeField] private UISprite spriteMaterialBGColor;
        [SerializeField] private GameObject goItemBorders;
        [SerializeField] private GameObject goItemSelected;
        [SerializeField] private GameObject goPlusButton;
        [SerializeField] private GameObject goCountItems;

        private HeroItemsStatic _heroItem;
        private HeroUserMaterials _heroMaterial;
        private HeroMaterialsStatic _heroMaterialsStatic;
        private string _itemName = string.Empty;
        private bool _isMaterial;
        private int _itemCategory;
        public override ControlType getType()
        {
            return ControlType.SliderCard;
        }

        public PlayerEquipmentSmallCard SetItem(HeroItemsStatic heroItem)
        {
            _heroItem = heroItem;
            // The name is the item's name followed by the rarity name for its FType.
            _itemName = _heroItem.GetName()+KHAWUIHelper.getItemRareName(_heroItem.FType);
            spriteItemBGColor.setItemBGImage(_heroItem.FType, true, 0.75f);
            spriteItemImage.setControlImage(_heroItem.Image);
            goPlusButton.SetActive(false);
            spriteItemImage.gameObject.SetActive(true);
            spriteMaterialImage.gameObject.SetActive(false);
            
            goCountItems.SetActive(false);
            // The selection frame and the borders are exclusive: a dressed item gets the frame,
            // any other item gets the borders.
            goItemSelected.SetActive(_heroItem.IsDressed(GameState.selfHeroId));
            goItemBorders.SetActive(!_heroItem.IsDressed(GameState.selfHeroId));
            return this;
        }
        
        public PlayerEquipmentSmallCard SetMaterial(HeroUserMaterials heroItem)
        {
            _heroMaterial = heroItem;
            // The material's MaterialId must be a key of heroMaterialsStaticsDict.
            _heroMaterialsStatic = GameStateStatic.heroMaterialsStaticsDict[_heroMaterial.MaterialId];
            _itemName = _heroMaterialsStatic.GetName()+KHAWUIHelper.getItemRareName(_heroMaterialsStatic.FType);
            spriteMaterialImage.setControlImage(_heroMaterialsStatic.Image);
            spriteItemImage.gameObject.SetActive(false);
            spriteMaterialImage.gameObject.SetActive(true);
            goCountItems.SetActive(true);
            spriteMaterialBGColor.setItemBGColor(_heroMaterialsStatic.FType, 0.75f);
            return this;
        }
        /// <summary>
        /// Clears the name so the label is empty. isMaterial decides which screen the plus button
        /// opens, and itemCategory becomes the slot passed to CraftEquipmentControl.
        /// </summary>
        public PlayerEquipmentSmallCard SetAddButton(bool isMaterial = false, int itemCategory = 0)
        {
            _itemName = string.Empty;
            _itemCategory = itemCategory;
            _isMaterial = isMaterial;
            spriteItemImage.gameObject.SetActive(false);
            spriteMaterialImage.gameObject.SetActive(false);
            goCountItems.SetActive(false);
            goPlusButton.SetActive(true);
            goItemSelected.SetActive(false);
            goItemBorders.SetActive(true);
            return this;
        }

        public override void ShowControl()
        {
            base.ShowControl();
        }

        private string getItemNameText(ManagedLabel go)
        {
            return _itemName;
        }
        
        /// <summary>
        /// Reads _heroMaterial, so it is meaningful only after SetMaterial. It gives "X " followed
        /// by the formatted count.
        /// </summary>
        private string getCountValueText(ManagedLabel go)
        {
            return string.Format("X {0}",_heroMaterial.Count.getFormattedNumber());
        }

        /// <summary>
        /// Opens the popup for whatever item SetItem last stored.
        /// </summary>
        bool itemImageClick(GameObject go)
        {
            Controls.get<ItemInfoControl>().InitControl(_heroItem).ShowControl();
            return true;
        }

        bool plusButtonClick(GameObject go)
        {
            if (!_isMaterial)
            {
                // Checks the war factory in the control's own city, not in GameState.selfCity.
                if (getCity().getCityBuildingByType(EnumCityBuildingType.WAR_FABRIC).Id > 0)
                {
                    Controls.get<CraftEquipmentControl>().SetSlot(_itemCategory).ShowControl();
                }
                else
                {
                    Controls.get<AssistantSmallControl>().Set(AssistantControlType.INFO, Localization.Get("WAR_FABRIC_REQUIRED"),
                            Localization.Get("OK"), null)
                            .ShowControl();
                }
            }
            else
            {
                Controls.get<TreasureLightControl>().SetCategory(15).ShowControl();
            }
            return true;
        }

    }
}
