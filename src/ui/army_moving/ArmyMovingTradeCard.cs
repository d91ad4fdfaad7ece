/*
 * Shows a trade carriage in the army-movement list: its carriage count and five resource amounts,
 * read from the carriage given to SetCarriage, which must be set before any label is read.
 */
using dalbelix.components;
using dalbelix.data;
using dalbelix.data.model;

namespace dalbelix.ui.army_moving
{
    public class ArmyMovingTradeCard : Control
    {
        private TradeCarriage _carriage;
        private int _fuel;
        private int _money;
        private int _metal;
        private int _energy;
        private int _plastic;

        public ArmyMovingTradeCard() { }

        public override ControlType getType()
        {
            return ControlType.SliderCard;
        }

        public ArmyMovingTradeCard SetCarriage(TradeCarriage carriage)
        {
            _carriage = carriage;

            return this;
        }

        private string getCarriageCountText(ManagedLabel mLabel)
        {
            return _carriage.CarriageCount.ToString();
        }

        private string getFuelCountLabelText(ManagedLabel mLabel)
        {
            // FromMarket 2 shows 0 for fuel, metal, energy and plastic, and FromMarket 1 shows 0
            // only for money; any other value shows every stored amount.
            if(_carriage.FromMarket == 2) return "0";

            // Each label reads its own store field: fuel the stone amount, money silver, metal
            // iron, energy food and plastic wood.
            return _carriage.StoreStone.ToString();
        }

        private string getMoneyCountLabelText(ManagedLabel mLabel)
        {
            if(_carriage.FromMarket == 1) return "0";

            return _carriage.StoreSilver.ToString();
        }

        private string getMetalCountLabelText(ManagedLabel mLabel)
        {
            if(_carriage.FromMarket == 2) return "0";

            return _carriage.StoreIron.ToString();
        }

        private string getEnergyCountLabelText(ManagedLabel mLabel)
        {
            if(_carriage.FromMarket == 2) return "0";

            return _carriage.StoreFood.ToString();
        }

        private string getPlasticCountLabelText(ManagedLabel mLabel)
        {
            if(_carriage.FromMarket == 2) return "0";

            return _carriage.StoreWood.ToString();
        }
    }
}
