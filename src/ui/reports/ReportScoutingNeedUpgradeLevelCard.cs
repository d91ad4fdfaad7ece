/*
 * Report card that shows one localized message through its label getter. By default that is the
 * prompt to upgrade scouting for more detail; passing false selects the message about needing a
 * scouting main base.
 */
using UnityEngine;

using dalbelix.data;
using dalbelix.data.model;
using dalbelix.components;

using com.synelix.proto;
using synelix.subscription;

namespace dalbelix.ui.reports
{
	public class ReportScoutingNeedUpgradeLevelCard : Control
	{
		private string txt = string.Empty;

		public ReportScoutingNeedUpgradeLevelCard()
		{
		}
		
		public override ControlType getType()
		{
			return ControlType.SliderCard;
		}


		public ReportScoutingNeedUpgradeLevelCard SetNeedUpgrade(bool needUpgradeLevel = true)
		{
			if(needUpgradeLevel)
			{
				txt = Localization.Get("SCOUTING_UPGRADE_FOR_MORE2");
			}
			else
			{
				txt = Localization.Get("NEED_SCOUTING_MAIN_BASE");
			}

			return this;
		}

		/// <summary>
		/// Returns the text chosen by the last SetNeedUpgrade call, or an empty string before any
		/// call.
		/// </summary>
		private string getNeedLevelLabelText(ManagedLabel mLabel)
		{
			return txt;
		}
	}
}
