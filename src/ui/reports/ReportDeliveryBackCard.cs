/*
 * Plain report card control that only reports its type as SliderCard.
 */
using UnityEngine;
using dalbelix.components;
using com.synelix.proto;
using dalbelix.data;

namespace dalbelix.ui.reports {
	public class ReportDeliveryBackCard : Control {

	    public override ControlType getType() {
			return ControlType.SliderCard;
		}
	}
}
