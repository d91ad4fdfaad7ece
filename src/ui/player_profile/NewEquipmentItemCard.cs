/*
 * A placeholder card with two faces. The item face opens equipment crafting for a slot and can
 * show a no-items label. The material face opens the treasury or the materials info. SetCard and
 * SetMaterialsCard each activate one face and deactivate the other. Crafting opens only when the
 * own city's WAR_FABRIC building has an id above 0; otherwise an info popup says that the building
 * is required.
 */
using dalbelix.components;
using dalbelix.data;
using dalbelix.data.model;
using dalbelix.ui.treasury;
using dalbelix.ui.additional_materials;
using dalbelix.ui.craft_equipment;
using dalbelix.ui.popups;
using UnityEngine;

namespace dalbelix.ui.player_profile
{
    public class NewEquipmentItemCard : Control
    {
        [SerializeField]
        GameObject goLabelNoItems;
        [SerializeField] private GameObject goMaterialCard;
        [SerializeField] private GameObject goItemCard;
        private int _slot;

        public override ControlType getType()
        {
            return ControlType.SliderCard;
        }

        public NewEquipmentItemCard SetMaterialsCard()
        {
            goItemCard.SetActive(false);
            goMaterialCard.SetActive(true);
            return this;
        }
        
        /// <summary>
        /// noItems defaults to true, so the label shows unless the caller passes false.
        /// </summary>
        public NewEquipmentItemCard SetCard(int slot, bool noItems = true)
        {
            goItemCard.SetActive(true);
            goMaterialCard.SetActive(false);
            _slot = slot;
            goLabelNoItems.SetActive(noItems);
            return this;
        }
        
        bool addButtonClick(GameObject go)
        {
            // A building id above 0 is taken as proof that the building exists.
            if (GameState.selfCity.getCityBuildingByType(EnumCityBuildingType.WAR_FABRIC).Id > 0)
            {
                Controls.get<CraftEquipmentControl>().SetSlot(_slot).ShowControl();
            }
            else
            {
                Controls.get<AssistantSmallControl>().Set(AssistantControlType.INFO, Localization.Get("WAR_FABRIC_REQUIRED"),
                        Localization.Get("OK"), null)
                        .ShowControl();
            }
            return true;
        }
        
        bool addMaterialButtonClick(GameObject go)
        {
            // Opens the treasury on category 15, which PlayerEquipmentSmallCard also uses for
            // materials.
            Controls.get<TreasureLightControl>().SetCategory(15).ShowControl();
            return true;
        }

        bool materialInfoButtonClick(GameObject go)
        {
            Controls.get<AdditionalMaterialsControl>().ShowControl();
            return true;
        }
    }
}
