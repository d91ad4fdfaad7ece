/*
 * Report card that adds no data or behavior beyond its slider card type.
 */
using dalbelix.components;

namespace dalbelix.ui.reports
{
    public class ReportFieldExhaustedCard : Control
    {
        public override ControlType getType()
        {
            return ControlType.SliderCard;
        }
    }
}
