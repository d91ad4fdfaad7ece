/*
 * A window of equipment-slot buttons; each click handler fetches the shared CraftEquipmentControl,
 * sets a fixed slot number and shows it. The mapping is helmet 1, body 2, device 3, boots 4,
 * weapon 5, gloves 6, and every handler returns true.
 */
using dalbelix.ui.craft_equipment;

namespace dalbelix.ui.building_info
{
    using UnityEngine;

    using dalbelix.components;

    public class CraftEquipmentCategoryWindow : Control
    {
        public override ControlType getType()
        {
            return ControlType.Window;
        }

        private bool helmetButtonClick(GameObject go)
        {
            // SetSlot returns the control itself, so the slot is already set when ShowControl runs
            // on the same instance.
            Controls.get<CraftEquipmentControl>().SetSlot(1).ShowControl();
            return true;
        }
        
        private bool bodyButtonClick(GameObject go)
        {
            Controls.get<CraftEquipmentControl>().SetSlot(2).ShowControl();
            return true;
        }
        
        private bool glovesButtonClick(GameObject go)
        {
            Controls.get<CraftEquipmentControl>().SetSlot(6).ShowControl();
            return true;
        }
        
        private bool weaponButtonClick(GameObject go)
        {
            Controls.get<CraftEquipmentControl>().SetSlot(5).ShowControl();
            return true;
        }
        
        private bool bootsButtonClick(GameObject go)
        {
            Controls.get<CraftEquipmentControl>().SetSlot(4).ShowControl();
            return true;
        }

        private bool deviceButtonClick(GameObject go)
        {
            Controls.get<CraftEquipmentControl>().SetSlot(3).ShowControl();
            return true;
        }
    }
}
