/*
 * Slider card control: clicking its icon frame opens the TechWorksControl interface and returns
 * true.
 */
using UnityEngine;

using dalbelix.components;
using dalbelix.data.model;
using dalbelix.data;

namespace dalbelix.ui.tech_works
{
    public class TechWorkLineCard : Control {
        [SerializeField] private GameObject goAwardTime;
        
        public override ControlType getType() {return ControlType.SliderCard;}
        
        /// <summary>
        /// The handler returns true after showing the interface.
        /// </summary>
        private bool iconFrameClick(GameObject go) {
            Controls.get<TechWorksControl>().ShowControl();
            return true;
        }
    }
}
