/*
 * A report card control with no data of its own that only reports the SliderCard control type.
 */
using UnityEngine;

using dalbelix.components;
using dalbelix.data.model;
using com.synelix.proto;

namespace dalbelix.ui.reports
{
	public class ReportScoutingClanAttackCard : Control
	{
		public ReportScoutingClanAttackCard()
		{
		}
		
		public override ControlType getType()
		{
			return ControlType.SliderCard;
		}
	}
}
