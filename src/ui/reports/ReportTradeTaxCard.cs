/*
 * Shows the tax on a trade record: SetTax stores the record, and the two label methods compute the
 * taxed silver amount and the tax rate as a percentage.
 */
using System;
using com.synelix.proto;
using dalbelix.components;
using UnityEngine;

namespace dalbelix.ui.reports
{
    public class ReportTradeTaxCard : Control
    {
        [NonSerialized]
        private TradeRecord _tradeRecord;

        public override ControlType getType()
        {
            return ControlType.SliderCard;
        }

        public ReportTradeTaxCard SetTax(TradeRecord tradeRecord)
        {
            _tradeRecord = tradeRecord;
            return this;
        }

        private string getTaxCountLabelText(ManagedLabel mLabel)
        {
            // Silver times the tax fraction, rounded with Math.Round's default to-even rule. For
            // example, 1000 silver at a tax of 0.05 gives 50.
            return Math.Round((double)(_tradeRecord.Resources.Silver*_tradeRecord.Tax)).ToString();
        }

        private string getTaxPercentLabelText(ManagedLabel mLabel)
        {
            // A tax of 0.05 is shown as "5%".
            return Math.Round((double)(_tradeRecord.Tax * 100f)) + "%";
        }
    }
}
