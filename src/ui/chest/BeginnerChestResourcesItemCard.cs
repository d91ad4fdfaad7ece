/*
 * Card for one chest resource: setResource stores an id and an amount and sets the icon, and the
 * label getters return the amount and the localized name for that id.
 */
using System.Collections.Generic;
using UnityEngine;
using synelix.subscription;
using log;
using dalbelix.data;
using dalbelix.data.model;
using dalbelix.components;
using dalbelix.ui;

namespace dalbelix.ui.chest {
	public class BeginnerChestResourcesItemCard : Control {

        [SerializeField]
        ManagedLabel lblResourceName;
        [SerializeField]
        ManagedLabel lblCount;

        [SerializeField]
        UISprite spriteImage;

        int resource = 1;
        int count = 0;

        /// <summary>
        /// Both tables are keyed 1 to 5, matching the ids passed by BeginnerChestControl; looking
        /// up any other id throws KeyNotFoundException.
        /// </summary>
        Dictionary<int, string> icons = new Dictionary<int, string>() { {1, "icon_quests_res_money"}, {2 , "icon_quests_res_fuel"}, {3,  "icon_quests_res_energy" }, {4 , "icon_quests_res_metal"}, {5 , "icon_quests_res_plastic"} };
        Dictionary<int, string> names = new Dictionary<int, string>() { {1, "MONEY"}, {2 , "FUEL"}, {3,  "ENERGY" }, {4 , "METAL"}, {5 , "PLASTIC"} };


        public override ControlType getType() {
			return ControlType.SliderCard;
		}

        public BeginnerChestResourcesItemCard setResource(int resource, int count) {
			this.resource = resource;
			this.count = count;
            // resource and count are stored before the icon lookup, so an unknown id throws after
            // both fields have already changed.
            KHAWUIHelper.setControlImage(spriteImage, icons[resource]);
            return this;
        }

        public override void ShowControl() {
			base.ShowControl();
		}
        
		public override void HideControl() {
			base.HideControl();
		}
        
		protected string getCountText(ManagedLabel managedLabel) {
			return count.ToString();
        }

        protected string getResourceNameText(ManagedLabel managedLabel) {
            return Localization.Get(names[resource]);
        }
    }
}
