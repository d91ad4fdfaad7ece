/*
 * Renders one of the player's own trade lots as a row card. SetLot stores the lot and its index,
 * sets the icon, starts a forward-counting timer from the lot's creation time and stripes odd
 * rows. The label getters then derive the amount, unit price and total silver from the stored lot.
 */
namespace dalbelix.ui.market
{
using System;
using com.synelix.json;
using dalbelix.data;
using dalbelix.data.model;
using dalbelix.components;
using UnityEngine;

public class MarketMyLotsRecordCard
	:
		Control
	{
        [SerializeField] UISprite spriteResourceIcon;
        [SerializeField] GameObject goResourceTimeCreateLabel;
        public GameObject ColoredBG;

		int _index;
		int _offer;

        private TradeLot _lot = dalbelix.data.model.Defaults.TradeLot;

		public MarketMyLotsRecordCard()
		{
		}
	
		public override ControlType getType()
		{
			return ControlType.SliderCard;
		}
	
		public MarketMyLotsRecordCard SetLot(TradeLot lot, int index)
		{			
			_index = index;
            _lot = lot;
			_offer = _lot.getLotOffer();
            KHAWUIHelper.setControlImage(spriteResourceIcon, _lot.getLotIcon());
            // Seeds the timer with the seconds already elapsed since the lot was made, so it
            // counts up from there.
            goResourceTimeCreateLabel.GetComponent<KHAWUICountDown>().time = (int)(GameState.currentServerTime - _lot.Made);
            goResourceTimeCreateLabel.GetComponent<KHAWUICountDown>().startForward();
            if (_index % 2 != 0)
            {
                ColoredBG.SetActive(true);
            }
            else
            {
                ColoredBG.SetActive(false);
            }
			return this;
		}
		string getResourceCountLabelText(ManagedLabel mLabel)
		{
            if (_lot.Id < 1)
                return null;
            return DALBELIXHelper.getFormattedNumber(_offer);
		}
		string getResourcePriceLabelText(ManagedLabel mLabel)
		{
            if (_lot.Id < 1)
                return null;
            // Unit price is silver per unit, floored at 0.1 and shown with one decimal. For
            // example, 500 silver for 1000 units gives 0.5, while 50 for 1000 gives 0.05 and is
            // raised to 0.1.
            float price = (float)_lot.RequireSilver/(float)_offer;
            if (price < 0.1f)
                price = 0.1f;
            return String.Format("{0:F1}", price);
		}
		string getResourceSumLabelText(ManagedLabel mLabel)
		{
            if (_lot.Id < 1)
                return null;
            return DALBELIXHelper.getFormattedNumber(_lot.RequireSilver);
		}
		bool bgClick(GameObject go)
		{
            Controls.get<MarketBuyLotControl>().SetLot(_lot, true);
			return true;
		}
	}
}
