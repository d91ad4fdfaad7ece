/*
 * Card showing one premium item line: SetText stores a count and a name, and getItemText joins
 * them, e.g. 3 and a name give "x3 " followed by the name.
 */
using UnityEngine;
using synelix.subscription;
using log;
using dalbelix.data;
using dalbelix.data.model;
using dalbelix.components;
using dalbelix.ui;

namespace dalbelix.ui.chest {
	public class BeginnerChestTextCard : Control {
		
        [SerializeField]
		ManagedLabel lblItem;

		int _count;
		string _name;

		public override ControlType getType() {
			return ControlType.SliderCard;
		}

		public BeginnerChestTextCard SetText(int count, string name) {
			_count = count;
			_name = name;
			return this;
		}
        
		protected string getItemText(ManagedLabel managedLabel) {
			return string.Format("x{0} {1}", _count , _name);
		}
    }
}
