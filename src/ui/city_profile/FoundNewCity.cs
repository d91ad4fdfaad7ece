/*
 * Interface control with the fixed name FoundNewCity that shows itself without further setup.
 * InitControl takes a city id and returns the instance for chaining, and getValueText returns an
 * empty string that subclasses can override.
 */
using synelix.pooling;
using synelix.subscription;
using dalbelix.commands.network;
using dalbelix.communication;
using dalbelix.components;
using dalbelix.data;
using dalbelix.data.model;
using dalbelix.enums;
using dalbelix.prefabs;
using dalbelix.ui.@base;
using dalbelix.ui.popups;
using UnityEngine;

namespace dalbelix.ui.city_profile {
	public class FoundNewCity : Control {
		public override ControlType getType() {
			return ControlType.Interface;
		}

        public override string getName()
        {
            return "FoundNewCity";
        }
        
        public FoundNewCity InitControl(int cityId)
        {
            return this;
        }

        public override void ShowControl()
        {            
            base.ShowControl();               
        }
        
		protected virtual string getValueText(ManagedLabel mLabel) {
			return string.Empty;
        }
    }
}
