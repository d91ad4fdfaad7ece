/*
 * Interface-type control that holds a serialized time object reference and adds no behaviour
 * beyond reporting its control type.
 */
using UnityEngine;

using dalbelix.components;
using dalbelix.data.model;
using dalbelix.data;

using dalbelix.ui.church;

namespace dalbelix.ui.tech_works {
    public class TechWorksControl : Control {
        [SerializeField] private GameObject goTime;
        public override ControlType getType() { return ControlType.Interface; }
    }
}
